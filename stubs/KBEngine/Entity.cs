// Stands in for the KBEngine client plugin's Entity: the base of the generated entity classes.
using UnityEngine;

namespace KBEngine
{
    public abstract class Entity
    {
        public int id;
        public string className = "";
        public bool inited;
        public bool inWorld;
        public Vector3 position;
        public Vector3 direction;

        /// <summary>
        /// This stub gives false when there is no app and otherwise compares against the app's
        /// player object, whereas the plugin compares id with the app's entity_id.
        /// </summary>
        public bool isPlayer()
        {
            return KBEngineApp.app != null && KBEngineApp.app.player() == this;
        }

        public virtual void __init__() { }
        public virtual void onPositionChanged(Vector3 oldValue) { }
        public virtual void onDirectionChanged(Vector3 oldValue) { }
        public virtual void onComponentsEnterworld() { }
        public virtual void onComponentsLeaveworld() { }
        public virtual void onGetBase() { }
        public virtual void onGetCell() { }
        public virtual void onLoseCell() { }
        public virtual EntityCall getBaseEntityCall() { return null; }
        public virtual EntityCall getCellEntityCall() { return null; }
        public virtual void attachComponents() { }
        public virtual void detachComponents() { }
        public virtual void onRemoteMethodCall(MemoryStream stream) { }
        public virtual void onUpdatePropertys(MemoryStream stream) { }
        public virtual void callPropertysSetMethods() { }
    }
}
