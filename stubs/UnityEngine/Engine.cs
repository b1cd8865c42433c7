// Stand-in of the Unity engine (not Unity): the player loop on a simulated clock, scenes, and what the start program
// needs to play Unity's part (build scenes, run frames, reset the world).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances the clock by this fixed 0.05 s, so Time.deltaTime never varies,
        /// unlike Unity, where it follows the real time each frame took.
        /// </summary>
        const float frameTime = 0.05f;
        internal static List<GameObject> world = new List<GameObject>();
        internal static List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static bool building;
        internal static double time;
        internal static int frame;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static List<AsyncOperation> sceneLoads = new List<AsyncOperation>();

        /// <summary>Registers the builder of a scene index, as a build's scene list does.</summary>
        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        /// <summary>Destroys what the current scene holds (DontDestroyOnLoad objects stay), builds the scene, then wakes it.</summary>
        public static void LoadScene(int index)
        {
            // The scene swap is immediate here, inside the calling frame; in Unity a LoadScene
            // call finishes in the following frame.
            foreach (var go in world.Where(g => g.transform.parent == null && !g.keep).ToList()) Destroy(go);
            Build(scenes[index]);
        }

        /// <summary>Runs build with no lifecycle calls, then Awake/OnEnable for every active object, as after a scene load.</summary>
        public static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var go in world.ToList())
                if (go.activeInHierarchy)
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
        }

        /// <summary>Takes an object tree out of the world: a prefab, copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (var go in Subtree(root)) { go.inWorld = false; world.Remove(go); }
            return root;
        }

        /// <summary>Runs frames until the simulated clock has moved on by seconds (at least one frame).</summary>
        public static void Run(float seconds)
        {
            double end = time + seconds - 1e-6;
            do Frame(); while (time < end);
        }

        public static void Frame()
        {
            frame++;
            time += frameTime;
            Time.deltaTime = frameTime;
            Time.time = (float)time;
            StartPending();
            // Only Start, Update, invokes and coroutines run in this loop; Unity's FixedUpdate and
            // LateUpdate are never called by it.
            foreach (var mb in Behaviours().Where(b => b.started).ToList())
                if (mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "Update");
            foreach (var inv in invokes.Where(i => i.at <= time + 1e-6).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method);
            }
            Coroutines.Step(false);
            foreach (var op in sceneLoads.ToList())
            {
                // Loading progress climbs a fixed 0.1 per frame, unlike Unity, where it follows
                // the real load; both stop at 0.9 until allowSceneActivation is set.
                op.progress = Math.Min(0.9f, op.progress + 0.1f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    sceneLoads.Remove(op);
                    LoadScene(((SceneManagement.SceneLoad)op).index);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
            Coroutines.Step(true);
            PlayerPrefs.Flush();
        }

        /// <summary>Start for each active behaviour that has not started: before its first Update, and before any input reaches it.</summary>
        public static void StartPending()
        {
            foreach (var mb in Behaviours().Where(b => !b.started).ToList())
            {
                if (!mb.isActiveAndEnabled || mb.destroyed) continue;
                mb.started = true;
                Call(mb, "Start");
            }
        }

        /// <summary>Destroys every object, DontDestroyOnLoad ones included, and sets the clock back to zero.</summary>
        public static void Reset()
        {
            foreach (var go in world.Where(g => g.transform.parent == null).ToList()) Destroy(go);
            world.Clear();
            invokes.Clear();
            sceneLoads.Clear();
            Coroutines.all.Clear();
            time = 0;
            frame = 0;
            Time.time = 0;
        }

        /// <summary>The objects at the top of the hierarchy, active or not.</summary>
        public static List<GameObject> Roots() => world.Where(g => g.transform.parent == null).ToList();
        internal static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        public static IEnumerable<GameObject> Subtree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Subtree(c.gameObject)));

        static IEnumerable<MonoBehaviour> Behaviours() =>
            world.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Sleep(MonoBehaviour mb)
        {
            if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void ActivationChanged(GameObject root, List<GameObject> before)
        {
            if (building) return;
            foreach (var go in Subtree(root).ToList())
            {
                bool was = before.Contains(go), now = go.activeInHierarchy;
                if (was == now) continue;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (now) Wake(mb);
                    else { Sleep(mb); Coroutines.StopAll(mb); }
                }
            }
        }

        /// <summary>
        /// Destruction is immediate: OnDestroy runs for awoken behaviours and the objects leave the
        /// world inside this call, whereas Unity defers destruction to the end of the current
        /// frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in Subtree(go).Reverse().ToList())
                {
                    foreach (var c in g.components.ToList()) DestroyComponent(c);
                    g.destroyed = true;
                    world.Remove(g);
                }
                go.transform._parent?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (c.gameObject.activeInHierarchy) Sleep(mb);
                Coroutines.StopAll(mb);
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        /// <summary>Calls a method by name, private ones included, as Unity does; an exception is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                var r = m.Invoke(mb, args.Length == 0 ? null : args);
                if (r is IEnumerator e && mb.gameObject.activeInHierarchy) Coroutines.Start(mb, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static MethodInfo FindMethod(Type type, string name, int count)
        {
            if (methods.TryGetValue((type, name + count), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
            return methods[(type, name + count)] = found;
        }

        /// <summary>Public serialized fields start non-null, as after a scene load.</summary>
        internal static void InitSerialized(object c)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null || f.IsInitOnly) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (typeof(UnityEventBase).IsAssignableFrom(t) || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        /// <summary>Copies an object tree; references inside the tree point into the copy.</summary>
        internal static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<object, object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject copy = CloneTree(source, null, map, pairs);
            copy.name = source.name + "(Clone)";
            // Every field of each copied component is carried over, private and non-serialized
            // ones included, with references into the source tree redirected to the copy; Unity's
            // Instantiate copies serialized fields only.
            foreach (var (from, to) in pairs)
                for (var t = to.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
            if (!building && copy.activeInHierarchy)
                foreach (var go in Subtree(copy).Where(g => g.activeInHierarchy).ToList())
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name);
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform._parent = parent;
            parent?.children.Add(go.transform);
            // Only local position, local scale and size carry over to the copy; Unity's
            // Instantiate copies the whole transform.
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (var c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                // A UnityEvent comes out new and empty, so listeners set up on the source are
                // lost, unlike Unity, which copies an event's persistent listeners.
                case UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in l) list.Add(Remap(item, map));
                    return list;
                // Other values, including class instances that Unity would serialize and copy, end
                // up shared by the source and the copy.
                default: return value;
            }
        }
    }

    internal static class Coroutines
    {
        internal static List<Coroutine> all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            all.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in all.Where(c => c.owner == (object)owner)) co.done = true;
            all.RemoveAll(c => c.done);
        }

        /// <summary>Resumes what waits on null, on seconds or on an operation (endOfFrame false), or on the end of the frame.</summary>
        internal static void Step(bool endOfFrame)
        {
            foreach (var co in all.ToList())
            {
                if (co.done) continue;
                bool ready = co.wait switch
                {
                    WaitForEndOfFrame _ => endOfFrame && co.readyFrame <= Engine.frame,
                    _ when endOfFrame => false,
                    WaitForSeconds _ => co.readyTime <= Engine.time + 1e-6,
                    AsyncOperation op => op.isDone,
                    Coroutine other => other.done,
                    _ => co.readyFrame <= Engine.frame,
                };
                if (ready) Advance(co);
            }
            all.RemoveAll(c => c.done);
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                co.wait = top.Current;
                if (co.wait is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.readyFrame = Engine.frame + 1;
                if (co.wait is WaitForEndOfFrame) co.readyFrame = Engine.frame;
                if (co.wait is WaitForSeconds s) co.readyTime = Engine.time + s.seconds;
                return;
            }
        }
    }
}
