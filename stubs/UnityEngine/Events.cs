// Stand-in of the Unity engine (not Unity): UnityEvent and UnityAction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal static void Run(Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    /// <summary>Listeners run in the order added, a scene's (persistent) ones first; RemoveAllListeners keeps the scene's.</summary>
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> persistent = new List<UnityAction>(), runtime = new List<UnityAction>();
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void RemoveListener(UnityAction call) => runtime.Remove(call);
        public void RemoveAllListeners() => runtime.Clear();
        /// <summary>A binding saved in the scene, as the editor makes it.</summary>
        public void AddPersistentListener(UnityAction call) => persistent.Add(call);
        public void Invoke()
        {
            foreach (var call in persistent.Concat(runtime).ToList()) Run(() => call());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> persistent = new List<UnityAction<T0>>(), runtime = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => runtime.Add(call);
        public void RemoveAllListeners() => runtime.Clear();
        public void AddPersistentListener(UnityAction<T0> call) => persistent.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (var call in persistent.Concat(runtime).ToList()) Run(() => call(arg0));
        }
    }
}
