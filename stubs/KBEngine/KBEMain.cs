// Stands in for the KBEngine client plugin's KBEMain: the component that owns the KBEngineApp and runs it each frame.
using UnityEngine;

namespace KBEngine
{
    public class KBEMain : MonoBehaviour
    {
        public string ip = "127.0.0.1";
        public int port = 20013;

        void Awake()
        {
            KBEngineApp.app = new KBEngineApp(this);
        }

        void Update()
        {
            if (KBEngineApp.app != null)
                KBEngineApp.app.process();
            Event.processOutEvents();
        }

        void OnDestroy()
        {
            if (KBEngineApp.app != null && KBEngineApp.app.owner == this)
                KBEngineApp.app.destroy();
        }
    }
}
