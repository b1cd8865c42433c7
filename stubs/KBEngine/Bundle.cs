// Stands in for the KBEngine client plugin's Bundle: the bytes of one outgoing message.
using System;

namespace KBEngine
{
    public class Bundle
    {
        public MemoryStream stream = new MemoryStream();

        public void writeUint64(UInt64 v) { stream.writeUint64(v); }
        public void writeInt32(Int32 v) { stream.writeInt32(v); }
        public void writeString(string v) { stream.writeString(v); }
        public void writeUnicode(string v) { stream.writeUnicode(v); }
    }
}
