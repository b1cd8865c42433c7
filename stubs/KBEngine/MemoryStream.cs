// Stands in for the KBEngine client plugin's MemoryStream: a byte buffer, read and written little endian.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;
using UnityEngine;

namespace KBEngine
{
    // string: UTF-8 bytes and a 0 terminator; unicode and blob: uint32 length and the bytes; Vector3: 3 floats
    public class MemoryStream
    {
        /// <summary>
        /// Only the readers and writers that the game's messages use are here; the plugin's own
        /// MemoryStream also has others, such as readInt16, readInt64 and readDouble.
        /// </summary>
        byte[] data;
        int rpos, wpos;

        public MemoryStream()
        {
            data = new byte[64];
        }

        public MemoryStream(byte[] bytes)
        {
            data = bytes;
            wpos = bytes.Length;
        }

        // bytes left to read
        public int length()
        {
            return wpos - rpos;
        }

        // the bytes left to read
        public byte[] getbuffer()
        {
            return data[rpos..wpos];
        }

        Span<byte> take(int n)
        {
            if (n < 0 || n > length())
                throw new EndOfStreamException("KBEngine.MemoryStream: read past the end");
            rpos += n;
            return data.AsSpan(rpos - n, n);
        }

        public byte readUint8() { return take(1)[0]; }
        public UInt16 readUint16() { return BinaryPrimitives.ReadUInt16LittleEndian(take(2)); }
        public UInt32 readUint32() { return BinaryPrimitives.ReadUInt32LittleEndian(take(4)); }
        public UInt64 readUint64() { return BinaryPrimitives.ReadUInt64LittleEndian(take(8)); }
        public Int32 readInt32() { return BinaryPrimitives.ReadInt32LittleEndian(take(4)); }
        public float readFloat() { return BinaryPrimitives.ReadSingleLittleEndian(take(4)); }
        public byte[] readBlob() { return take((int)readUint32()).ToArray(); }
        public string readUnicode() { return Encoding.UTF8.GetString(readBlob()); }

        public string readString()
        {
            int end = Array.IndexOf(data, (byte)0, rpos, length());
            if (end < 0)
                throw new EndOfStreamException("KBEngine.MemoryStream: string without its 0");
            string s = Encoding.UTF8.GetString(data, rpos, end - rpos);
            rpos = end + 1;
            return s;
        }

        public Vector3 readVector3()
        {
            float x = readFloat(), y = readFloat(), z = readFloat();
            return new Vector3(x, y, z);
        }

        Span<byte> put(int n)
        {
            if (wpos + n > data.Length)
                Array.Resize(ref data, Math.Max(data.Length * 2, wpos + n));
            wpos += n;
            return data.AsSpan(wpos - n, n);
        }

        public void writeUint8(byte v) { put(1)[0] = v; }
        public void writeUint16(UInt16 v) { BinaryPrimitives.WriteUInt16LittleEndian(put(2), v); }
        public void writeUint32(UInt32 v) { BinaryPrimitives.WriteUInt32LittleEndian(put(4), v); }
        public void writeUint64(UInt64 v) { BinaryPrimitives.WriteUInt64LittleEndian(put(8), v); }
        public void writeInt32(Int32 v) { BinaryPrimitives.WriteInt32LittleEndian(put(4), v); }
        public void writeUnicode(string v) { writeBlob(Encoding.UTF8.GetBytes(v)); }

        public void writeBlob(byte[] v)
        {
            writeUint32((UInt32)v.Length);
            v.CopyTo(put(v.Length));
        }

        public void writeString(string v)
        {
            byte[] b = Encoding.UTF8.GetBytes(v);
            b.CopyTo(put(b.Length));
            writeUint8(0);
        }
    }
}
