// Stands in for the KBEngine client plugin's KBEngineApp: the connection to the game server, login, account creation and the player entity.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace KBEngine
{
    public class KBEngineApp
    {
        public static KBEngineApp app;

        // one TCP connection: its reader thread queues the frames (null when the connection is lost) and counts End frames
        class Connection
        {
            public TcpClient tcp = new TcpClient();
            public NetworkStream net;
            public ConcurrentQueue<byte[]> frames = new ConcurrentQueue<byte[]>();
            public int sent;
            public int ended;
            public volatile bool lost;
        }

        internal KBEMain owner;
        Connection conn;
        Dictionary<int, Entity> entities = new Dictionary<int, Entity>();
        Entity _player;

        public KBEngineApp(KBEMain owner)
        {
            this.owner = owner;
        }

        public static KBEngineApp getSingleton()
        {
            return app;
        }

        internal bool connected
        {
            get { return conn != null; }
        }

        public Entity player()
        {
            return _player;
        }

        /// <summary>
        /// Login here is one message to the single address set in KBEMain, answered by LoginFailed
        /// or a created player; the plugin instead goes through a login server and then a base
        /// server.
        /// </summary>
        public void login(string username, string password, byte[] datas)
        {
            sendAccount(Frame.Login, username, password, datas);
        }

        public void createAccount(string username, string password, byte[] datas)
        {
            sendAccount(Frame.CreateAccount, username, password, datas);
        }

        void sendAccount(byte message, string username, string password, byte[] datas)
        {
            if (!connect())
                return;
            MemoryStream s = Frame.begin(message);
            s.writeUnicode(username);
            s.writeUnicode(password);
            s.writeBlob(datas);
            send(s);
        }

        bool connect()
        {
            if (conn != null)
                return true;
            Connection c = new Connection();
            try
            {
                // The connection is made synchronously and can hold the caller for up to 5 s,
                // whereas the plugin connects without blocking the frame.
                if (!c.tcp.ConnectAsync(owner.ip, owner.port).Wait(5000))
                    throw new TimeoutException();
                c.tcp.NoDelay = true;
                c.net = c.tcp.GetStream();
            }
            catch (Exception)
            {
                c.tcp.Dispose();
                Event.fireOut("onConnectionState", false);
                return false;
            }
            conn = c;
            new Thread(() => receive(c)) { IsBackground = true }.Start();
            Event.fireOut("onConnectionState", true);
            return true;
        }

        static void receive(Connection c)
        {
            try
            {
                while (true)
                {
                    byte[] frame = Frame.read(c.net);
                    if (frame[0] == Frame.End)
                        Interlocked.Increment(ref c.ended);
                    else
                        c.frames.Enqueue(frame);
                }
            }
            catch (Exception)
            {
            }
            c.lost = true;
            c.frames.Enqueue(null);
        }

        internal void send(MemoryStream frame)
        {
            if (conn == null)
                return;
            try
            {
                Frame.write(conn.net, frame);
                conn.sent++;
            }
            catch (Exception)
            {
                // the reader thread sees the connection go and process reports it
            }
        }

        // waits (5 s at most) until every message sent has its answer, then handles what came
        public void process()
        {
            Connection c = conn;
            if (c == null)
                return;
            // process blocks for up to 5 s until each sent message has its End frame or the
            // connection is lost; the plugin's process handles only what has already arrived and
            // never waits.
            SpinWait.SpinUntil(() => c.lost || Volatile.Read(ref c.ended) >= c.sent, 5000);
            while (c.frames.TryDequeue(out byte[] frame))
            {
                if (frame == null)
                {
                    drop();
                    Event.fireOut("onDisconnected");
                    return;
                }
                try
                {
                    handle(new MemoryStream(frame));
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        void handle(MemoryStream s)
        {
            byte message = s.readUint8();
            Entity entity;
            switch (message)
            {
                case Frame.LoginFailed:
                    UInt16 failedcode = s.readUint16();
                    Event.fireOut("onLoginFailed", failedcode, s.readBlob());
                    break;
                case Frame.CreateAccountResult:
                    UInt16 retcode = s.readUint16();
                    Event.fireOut("onCreateAccountResult", retcode, s.readBlob());
                    break;
                case Frame.CreatedPlayer:
                    int eid = s.readInt32();
                    createPlayer(eid, s.readString(), s);
                    break;
                case Frame.UpdatePropertys:
                    if (entities.TryGetValue(s.readInt32(), out entity))
                        entity.onUpdatePropertys(s);
                    break;
                case Frame.RemoteMethodCall:
                    if (entities.TryGetValue(s.readInt32(), out entity))
                        entity.onRemoteMethodCall(s);
                    break;
            }
        }

        // the class comes from its name: the plugin knows no entity class of the game
        void createPlayer(int eid, string className, MemoryStream s)
        {
            Type type = null;
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType("KBEngine." + className);
                if (type != null)
                    break;
            }
            if (type == null)
                throw new Exception("KBEngineApp: no entity class KBEngine." + className);
            Entity entity = (Entity)Activator.CreateInstance(type);
            entity.id = eid;
            entity.className = className;
            entities.Clear();
            entities[eid] = entity;
            _player = entity;
            entity.onGetBase();
            entity.onUpdatePropertys(s);
            entity.__init__();
            entity.inited = true;
            entity.callPropertysSetMethods();
        }

        void drop()
        {
            if (conn != null)
                conn.tcp.Dispose();
            conn = null;
            entities.Clear();
            _player = null;
        }

        public void destroy()
        {
            drop();
            if (app == this)
                app = null;
        }
    }
}
