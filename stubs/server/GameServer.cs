// Stands in for the KBEngine server side of the game: accounts and the Account entity's base methods, data in memory, over the client stand-in's frames (KBEngine.Frame).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using KBEngine;

namespace StandIn
{
    public class GameServer
    {
        // Account property aliases and client method ids, as in src/KBEngine/EntityDef.cs
        const byte DBID = 4, MAILS = 5, MODE = 6, NICKNAME = 7;
        const byte ON_INT_DATA_CHANGED = 17, ON_STR_DATA_CHANGED = 18, ONCHONGZHI = 21, PRINT = 22, SHOW = 23;
        const UInt16 NAME_TAKEN = 1, PASSWORD_WRONG = 4, NO_ACCOUNT = 23;

        class Player
        {
            public string password;
            public ulong dbid;
            public string nickName = "";
            public int mode;
            public List<mail> mails = new List<mail>();
            // game key -> data key -> value
            public Dictionary<string, Dictionary<string, int>> ints = new Dictionary<string, Dictionary<string, int>>();
            public Dictionary<string, Dictionary<string, string>> strs = new Dictionary<string, Dictionary<string, string>>();
            public Client online;
        }

        class Client
        {
            public TcpClient tcp;
            public NetworkStream net;
            public Player player;
            public int eid;
        }

        // names whose Account gets mode 1000, read at login
        public HashSet<string> Admins = new HashSet<string>();
        public int Port { get; private set; }

        readonly object gate = new object();
        TcpListener listener;
        Dictionary<string, Player> players = new Dictionary<string, Player>();
        List<Client> clients = new List<Client>();
        int lastEid;

        // on a free port
        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            TcpListener l = listener;
            new Thread(() => accept(l)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            DropConnections();
        }

        // closes every client connection; still listening
        public void DropConnections()
        {
            lock (gate)
            {
                foreach (Client c in clients)
                    c.tcp.Dispose();
                clients.Clear();
            }
        }

        void accept(TcpListener l)
        {
            while (true)
            {
                Client c = new Client();
                try
                {
                    c.tcp = l.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                c.tcp.NoDelay = true;
                c.net = c.tcp.GetStream();
                lock (gate)
                    clients.Add(c);
                new Thread(() => serve(c)) { IsBackground = true }.Start();
            }
        }

        void serve(Client c)
        {
            try
            {
                while (true)
                {
                    byte[] frame = Frame.read(c.net);
                    lock (gate)
                    {
                        try
                        {
                            handle(c, new MemoryStream(frame));
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("GameServer: " + e.Message);
                        }
                        send(c, Frame.begin(Frame.End));
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (gate)
            {
                clients.Remove(c);
                if (c.player != null && c.player.online == c)
                    c.player.online = null;
            }
            c.tcp.Dispose();
        }

        static void send(Client c, MemoryStream frame)
        {
            try
            {
                Frame.write(c.net, frame);
            }
            catch (Exception)
            {
                // that client's own thread sees it go
            }
        }

        void handle(Client c, MemoryStream s)
        {
            byte message = s.readUint8();
            if (message == Frame.CreateAccount)
            {
                string name = s.readUnicode(), password = s.readUnicode();
                UInt16 code = NAME_TAKEN;
                if (!players.ContainsKey(name))
                {
                    players[name] = new Player { password = password, dbid = (ulong)players.Count + 1 };
                    code = 0;
                }
                MemoryStream answer = Frame.begin(Frame.CreateAccountResult);
                answer.writeUint16(code);
                answer.writeBlob(new byte[0]);
                send(c, answer);
            }
            else if (message == Frame.Login)
            {
                string name = s.readUnicode(), password = s.readUnicode();
                players.TryGetValue(name, out Player p);
                if (p == null || p.password != password)
                {
                    MemoryStream answer = Frame.begin(Frame.LoginFailed);
                    answer.writeUint16(p == null ? NO_ACCOUNT : PASSWORD_WRONG);
                    answer.writeBlob(new byte[0]);
                    send(c, answer);
                    return;
                }
                p.mode = Admins.Contains(name) ? 1000 : 0;
                p.online = c;
                c.player = p;
                c.eid = ++lastEid;
                MemoryStream created = Frame.begin(Frame.CreatedPlayer);
                created.writeInt32(c.eid);
                created.writeString("Account");
                send(c, propertys(created, p, DBID, NICKNAME, MODE, MAILS));
            }
            else if (message == Frame.BaseCall && c.player != null)
            {
                s.readInt32();
                call(c, c.player, s.readString(), s);
            }
        }

        // Account base methods, arguments in the order EntityBaseEntityCall_AccountBase writes them
        void call(Client c, Player p, string method, MemoryStream s)
        {
            switch (method)
            {
                case "setGameName":
                    s.readString();
                    break;
                case "setNickName":
                    p.nickName = s.readUnicode();
                    push(p, NICKNAME);
                    break;
                case "saveIntData":
                {
                    Dictionary<string, int> ints = table(p.ints, s.readString());
                    string key = s.readString();
                    ints[key] = s.readInt32();
                    break;
                }
                case "saveStrData":
                {
                    Dictionary<string, string> strs = table(p.strs, s.readString());
                    string key = s.readString();
                    strs[key] = s.readString();
                    break;
                }
                case "test_save":
                    break;
                case "loadData":
                {
                    string game = s.readString();
                    foreach (KeyValuePair<string, int> kv in table(p.ints, game))
                    {
                        MemoryStream r = remoteCall(c, ON_INT_DATA_CHANGED);
                        r.writeString(kv.Key);
                        r.writeInt32(kv.Value);
                        send(c, r);
                    }
                    foreach (KeyValuePair<string, string> kv in table(p.strs, game))
                    {
                        MemoryStream r = remoteCall(c, ON_STR_DATA_CHANGED);
                        r.writeString(kv.Key);
                        r.writeString(kv.Value);
                        send(c, r);
                    }
                    break;
                }
                case "aboutPlayer":
                {
                    Player q = find(s.readUint64());
                    if (q == null)
                    {
                        text(c, PRINT, "没有这个玩家");
                        break;
                    }
                    text(c, PRINT, string.Format("ID:{0} 呢称:{1}", q.dbid, q.nickName));
                    foreach (KeyValuePair<string, Dictionary<string, int>> game in q.ints)
                        foreach (KeyValuePair<string, int> kv in game.Value)
                            text(c, PRINT, string.Format("{0} {1}:{2}", game.Key, kv.Key, kv.Value));
                    foreach (KeyValuePair<string, Dictionary<string, string>> game in q.strs)
                        foreach (KeyValuePair<string, string> kv in game.Value)
                            text(c, PRINT, string.Format("{0} {1}:{2}", game.Key, kv.Key, kv.Value));
                    break;
                }
                case "chongzhi":
                {
                    ulong dbid = s.readUint64();
                    s.readString();
                    string title = s.readUnicode(), content = s.readUnicode();
                    Player q = find(dbid);
                    if (q == null)
                    {
                        text(c, SHOW, "没有这个玩家");
                        break;
                    }
                    q.mails.Add(new mail { title = title, content = content });
                    push(q, MAILS);
                    text(c, SHOW, "邮件已发送给ID:" + dbid);
                    break;
                }
                case "handle_mail":
                {
                    s.readString();
                    string title = s.readUnicode(), content = s.readUnicode();
                    mail m = p.mails.Find(x => x.title == title && x.content == content);
                    if (m == null)
                        break;
                    p.mails.Remove(m);
                    MemoryStream r = remoteCall(c, ONCHONGZHI);
                    r.writeUnicode(title);
                    r.writeUnicode(content);
                    send(c, r);
                    push(p, MAILS);
                    break;
                }
                default:
                    Console.WriteLine("GameServer: no base method " + method);
                    break;
            }
        }

        static Dictionary<string, T> table<T>(Dictionary<string, Dictionary<string, T>> games, string game)
        {
            if (!games.ContainsKey(game))
                games[game] = new Dictionary<string, T>();
            return games[game];
        }

        Player find(ulong dbid)
        {
            foreach (Player p in players.Values)
                if (p.dbid == dbid)
                    return p;
            return null;
        }

        // property bytes: [uint8 0][uint8 alias][value] for each alias
        static MemoryStream propertys(MemoryStream s, Player p, params byte[] aliases)
        {
            foreach (byte alias in aliases)
            {
                s.writeUint8(0);
                s.writeUint8(alias);
                if (alias == DBID)
                    s.writeUint64(p.dbid);
                else if (alias == NICKNAME)
                    s.writeUnicode(p.nickName);
                else if (alias == MODE)
                    s.writeInt32(p.mode);
                else
                {
                    s.writeUint32((UInt32)p.mails.Count);
                    foreach (mail m in p.mails)
                    {
                        s.writeUnicode(m.title);
                        s.writeUnicode(m.content);
                    }
                }
            }
            return s;
        }

        // to the player's client, when online
        static void push(Player p, byte alias)
        {
            if (p.online == null)
                return;
            MemoryStream s = Frame.begin(Frame.UpdatePropertys);
            s.writeInt32(p.online.eid);
            send(p.online, propertys(s, p, alias));
        }

        // a client method call: [uint8 0][uint8 method id], the arguments follow
        static MemoryStream remoteCall(Client c, byte method)
        {
            MemoryStream s = Frame.begin(Frame.RemoteMethodCall);
            s.writeInt32(c.eid);
            s.writeUint8(0);
            s.writeUint8(method);
            return s;
        }

        static void text(Client c, byte method, string line)
        {
            MemoryStream s = remoteCall(c, method);
            s.writeUnicode(line);
            send(c, s);
        }
    }
}
