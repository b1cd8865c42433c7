// Stands in for the KBEngine client plugin's EntityCall: calls to the server part of an entity.
using System;

namespace KBEngine
{
    public class EntityCall
    {
        public enum ENTITYCALL_TYPE
        {
            ENTITYCALL_TYPE_CELL = 0,
            ENTITYCALL_TYPE_BASE = 1,
        }

        public int id;
        public string className;
        public ENTITYCALL_TYPE type;
        Bundle bundle;

        public EntityCall(int eid, string ename)
        {
            id = eid;
            className = ename;
        }

        // starts a call frame [BaseCall][int32 entity id][string method name], the arguments follow; null when not connected
        public Bundle newCall(string methodName, UInt16 entitycomponentPropertyID)
        {
            if (KBEngineApp.app == null || !KBEngineApp.app.connected)
                return null;
            bundle = new Bundle();
            bundle.stream.writeUint8(Frame.BaseCall);
            bundle.stream.writeInt32(id);
            bundle.stream.writeString(methodName);
            return bundle;
        }

        // null sends the bundle newCall made
        public void sendCall(Bundle inbundle)
        {
            if (inbundle == null)
                inbundle = bundle;
            bundle = null;
            if (KBEngineApp.app != null)
                KBEngineApp.app.send(inbundle.stream);
        }
    }
}
