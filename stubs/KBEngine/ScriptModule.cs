// Stands in for the KBEngine client plugin's entity definition types: ScriptModule, Property and Method.
using System;
using System.Collections.Generic;

namespace KBEngine
{
    public class ScriptModule
    {
        public bool usePropertyDescrAlias;
        public bool useMethodDescrAlias;
        public Dictionary<UInt16, Property> idpropertys = new Dictionary<UInt16, Property>();
        public Dictionary<UInt16, Method> idmethods = new Dictionary<UInt16, Method>();

        public ScriptModule(string modulename)
        {
        }
    }

    public class Property
    {
        public UInt16 properUtype;
        bool onBase;

        public Property(string name, UInt16 properUtype, bool onBase)
        {
            this.properUtype = properUtype;
            this.onBase = onBase;
        }

        public bool isBase() { return onBase; }

        // no property of the game is visible to its owner only
        public bool isOwnerOnly() { return false; }
    }

    public class Method
    {
        public UInt16 methodUtype;

        public Method(string name, UInt16 methodUtype)
        {
            this.methodUtype = methodUtype;
        }
    }
}
