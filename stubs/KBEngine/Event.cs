// Stands in for the KBEngine client plugin's Event: named events, fired anywhere and delivered on the main loop by KBEMain.Update.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace KBEngine
{
    public class Event
    {
        class Handler
        {
            public object obj;
            public string funcname;
        }

        static Dictionary<string, List<Handler>> handlers = new Dictionary<string, List<Handler>>();
        /// <summary>
        /// Nothing here is locked, whereas the plugin guards its event queues for its network
        /// thread.
        /// </summary>
        static List<KeyValuePair<string, object[]>> fired = new List<KeyValuePair<string, object[]>>();

        /// <summary>
        /// The plugin looks the method up at registration and refuses a name it cannot find; this
        /// stub stores only the name, so a missing method shows up at delivery as a logged
        /// MissingMethodException.
        /// </summary>
        public static void registerOut(string eventname, object obj, string funcname)
        {
            if (!handlers.ContainsKey(eventname))
                handlers[eventname] = new List<Handler>();
            handlers[eventname].Add(new Handler { obj = obj, funcname = funcname });
        }

        public static void deregisterOut(object obj)
        {
            foreach (List<Handler> list in handlers.Values)
                list.RemoveAll(h => h.obj == obj);
        }

        // only queues: processOutEvents delivers
        public static void fireOut(string eventname, params object[] args)
        {
            fired.Add(new KeyValuePair<string, object[]>(eventname, args));
        }

        public static void clear()
        {
            handlers.Clear();
            fired.Clear();
        }

        // delivers what was fired before this call; events fired by the handlers wait for the next call
        public static void processOutEvents()
        {
            List<KeyValuePair<string, object[]>> batch = fired;
            fired = new List<KeyValuePair<string, object[]>>();
            foreach (KeyValuePair<string, object[]> e in batch)
            {
                if (!handlers.ContainsKey(e.Key))
                    continue;
                foreach (Handler h in handlers[e.Key].ToArray())
                {
                    if (h.obj is UnityEngine.Object uo && uo == null)
                        continue;
                    try
                    {
                        invoke(h.obj, h.funcname, e.Value);
                    }
                    catch (TargetInvocationException ex)
                    {
                        UnityEngine.Debug.LogException(ex.InnerException);
                    }
                    catch (Exception ex)
                    {
                        UnityEngine.Debug.LogException(ex);
                    }
                }
            }
        }

        // the method of that name and argument count on the target or its bases, private included
        static void invoke(object obj, string funcname, object[] args)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != funcname || ps.Length != args.Length)
                        continue;
                    object[] a = new object[args.Length];
                    for (int i = 0; i < a.Length; i++)
                        a[i] = args[i] == null || ps[i].ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], ps[i].ParameterType);
                    m.Invoke(obj, a);
                    return;
                }
            }
            throw new MissingMethodException(obj.GetType().Name, funcname);
        }
    }
}
