// Stands in for the KBEngine network layer: the stand-in's own frames over TCP, shared by the client and the server stand-in.
using System;
using System.Buffers.Binary;
using System.IO;

namespace KBEngine
{
    // A frame is [uint32 length][uint8 message id][body], little endian.
    // The server ends its answer to every client message with an End frame.
    public static class Frame
    {
        // client to server
        public const byte Login = 1;            // unicode name, unicode password, blob datas
        public const byte CreateAccount = 2;    // unicode name, unicode password, blob datas
        public const byte BaseCall = 3;         // int32 entity id, string method name, the arguments
        // server to client
        public const byte LoginFailed = 10;         // uint16 code, blob serverdatas
        public const byte CreateAccountResult = 11; // uint16 code, blob serverdatas
        public const byte CreatedPlayer = 12;       // int32 entity id, string class name, property bytes
        public const byte UpdatePropertys = 13;     // int32 entity id, property bytes
        public const byte RemoteMethodCall = 14;    // int32 entity id, call bytes
        public const byte End = 15;

        public static MemoryStream begin(byte message)
        {
            MemoryStream s = new MemoryStream();
            s.writeUint8(message);
            return s;
        }

        public static void write(Stream net, MemoryStream frame)
        {
            byte[] body = frame.getbuffer();
            byte[] bytes = new byte[4 + body.Length];
            BinaryPrimitives.WriteUInt32LittleEndian(bytes, (UInt32)body.Length);
            body.CopyTo(bytes, 4);
            net.Write(bytes);
        }

        // the next frame (message id first); throws when the connection is gone
        public static byte[] read(Stream net)
        {
            byte[] head = new byte[4];
            net.ReadExactly(head);
            byte[] body = new byte[BinaryPrimitives.ReadUInt32LittleEndian(head)];
            net.ReadExactly(body);
            if (body.Length == 0)
                throw new IOException("empty frame");
            return body;
        }
    }
}
