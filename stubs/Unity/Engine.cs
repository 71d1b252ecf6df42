// Stand-in for the Unity engine's player loop (the host's part): the live objects, the scene
// list and scene loads, the frame loop at 30 frames a second, message methods found by name,
// coroutines, deferred Destroy, and the placeholder content that stands where Unity's scene
// files would have supplied objects. Nothing here draws anything.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public const int FrameRate = 30;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> destroyQueue = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;

        /// <summary>Set by Application.Quit; the loop ends after the frame.</summary>
        public static bool QuitRequested { get; internal set; }
        public static int FrameCount { get; private set; }
        public static string ActiveScene { get; private set; }

        /// <summary>The live objects, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }

        /// <summary>The scene list: a scene's name and the action that creates its root objects.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static bool HasScene(string name) { return scenes.ContainsKey(name); }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Loads a scene at once: every object not kept is destroyed and the scene is built.</summary>
        public static void LoadSceneNow(string name)
        {
            foreach (GameObject root in Objects.Where(o => o.transform.parentTr == null).ToList())
                if (!Kept(root)) DestroyNow(root);
            objects.RemoveAll(o => o.destroyed);
            ActiveScene = name;
            Console.WriteLine("scene loaded: " + name);
            scenes[name]();
        }

        static bool Kept(GameObject root)
        {
            if (root.keep) return true;
            GameObject owner = root.owner?.gameObject;
            return owner != null && owner != root && !owner.destroyed && Kept(owner.transform.root.gameObject);
        }

        /// <summary>Starts over as a new run of the program would: every object goes, kept ones too.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Objects.Where(o => o.transform.parentTr == null).ToList()) DestroyNow(root);
            objects.Clear();
            routines.Clear();
            destroyQueue.Clear();
            while (posted.TryDequeue(out Action ignored)) { }
            pendingScene = null;
            QuitRequested = false;
        }

        /// <summary>Queues an action (a typed command, a socket event) for the main thread, between frames.</summary>
        public static void Post(Action action)
        {
            posted.Enqueue(action);
        }

        /// <summary>Runs frames until the program quits or keepGoing says stop; in real time, or as fast as the machine allows with a short pause per frame.</summary>
        public static void Run(Func<bool> keepGoing, bool realTime)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!QuitRequested && keepGoing())
            {
                Frame();
                if (realTime)
                {
                    long due = (long)(FrameCount * 1000.0 / FrameRate);
                    long wait = due - clock.ElapsedMilliseconds;
                    if (wait > 0) Thread.Sleep((int)wait);
                }
                else Thread.Sleep(1);
            }
        }

        /// <summary>
        /// One frame: Start, Update, posted actions (input is handled during Update, as Unity's
        /// event system does), coroutines, end of frame, destroys, scene load.
        /// </summary>
        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList())
                if (Live(b) && !b.started) { b.started = true; Message(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList())
                if (Live(b)) Message(b, "Update");
            while (posted.TryDequeue(out Action action)) Guard(action, "action");
            foreach (Routine r in routines.ToList())
                if (!r.atEndOfFrame && Time.time >= r.resumeAt) Step(r);
            foreach (Routine r in routines.Where(r => r.atEndOfFrame).ToList()) Step(r);
            foreach (GameObject go in destroyQueue.ToList()) DestroyNow(go);
            destroyQueue.Clear();
            objects.RemoveAll(o => o.destroyed);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadSceneNow(scene);
            }
            FrameCount++;
            Time.time += Time.deltaTime;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>The components on an object, for the host (Unity's inspector view).</summary>
        public static IEnumerable<Component> ComponentsOf(GameObject go) { return go.components.ToList(); }

        /// <summary>An object's parent as it stands, without adding a placeholder parent.</summary>
        public static Transform ParentOf(Transform t) { return t.parentTr; }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.attached);
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.go != null && b.go.activeInHierarchy;
        }

        internal static void Attach(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            b.attached = true;
            if (b.go.activeInHierarchy) Message(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (MonoBehaviour b in go.AllComponentsInTree().OfType<MonoBehaviour>().Where(b => b.attached).ToList())
                if (b.go.activeInHierarchy == nowActive) Message(b, nowActive ? "OnEnable" : "OnDisable");
        }

        internal static void QueueDestroy(GameObject go)
        {
            if (!destroyQueue.Contains(go)) destroyQueue.Add(go);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            bool active = go.activeInHierarchy;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.attached))
            {
                if (active) Message(b, "OnDisable");
                Message(b, "OnDestroy");
            }
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            routines.RemoveAll(r => r.owner.go == go);
            if (go.transform.parentTr != null) go.transform.parentTr.children.Remove(go.transform);
        }

        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message method (Start, Update, OnEnable, ...) found by name, as Unity does.</summary>
        static void Message(MonoBehaviour b, string name)
        {
            var key = (b.GetType(), name);
            if (!messageCache.TryGetValue(key, out MethodInfo m))
            {
                m = null;
                for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messageCache[key] = m;
            }
            if (m != null) Guard(() => m.Invoke(b, null), b.GetType().Name + "." + name);
        }

        /// <summary>An exception from a message, coroutine or callback is printed and the loop goes on.</summary>
        public static void Guard(Action action, string where)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine("exception in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
            }
        }

        static string FirstFrame(Exception e)
        {
            string trace = e.StackTrace ?? "";
            string line = trace.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
            return line.Length > 0 ? "(" + line + ")" : "";
        }

        // ---- coroutines ----

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public bool atEndOfFrame;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            routines.Remove(r);
            if (r.owner.destroyed) return;
            bool more = false;
            Guard(() => more = r.body.MoveNext(), r.owner.GetType().Name + " coroutine");
            if (!more) return;
            object y = r.body.Current;
            r.atEndOfFrame = y is WaitForEndOfFrame;
            r.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : Time.time + Time.deltaTime / 2;
            routines.Add(r);
        }

        // ---- placeholder scene content ----

        internal static GameObject NewPlaceholder(string name, Component owner)
        {
            var go = new GameObject(name);
            go.placeholder = true;
            go.owner = owner;
            go.ReplaceTransform(new RectTransform());
            return go;
        }

        internal static IEnumerable<FieldInfo> InstanceFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>
        /// Fills every null public or [SerializeField] field of an Object type with a blank
        /// placeholder named after the field (arrays and lists get 32), where a scene would have
        /// wired one.
        /// </summary>
        internal static void FillPlaceholders(Component c)
        {
            foreach (FieldInfo f in InstanceFields(c.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Engine).Assembly) continue;
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (typeof(Object).IsAssignableFrom(t))
                    f.SetValue(c, Placeholder(t, f.Name, c));
                else if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()))
                {
                    Array a = Array.CreateInstance(t.GetElementType(), 32);
                    for (int i = 0; i < 32; i++) a.SetValue(Placeholder(t.GetElementType(), f.Name + "[" + i + "]", c), i);
                    f.SetValue(c, a);
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(t.GetGenericArguments()[0]))
                {
                    var list = (IList)Activator.CreateInstance(t);
                    for (int i = 0; i < 32; i++) list.Add(Placeholder(t.GetGenericArguments()[0], f.Name + "[" + i + "]", c));
                    f.SetValue(c, list);
                }
            }
        }

        static Object Placeholder(Type t, string name, Component owner)
        {
            if (t == typeof(GameObject)) return NewPlaceholder(name, owner);
            if (typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = NewPlaceholder(name, owner);
                return t.IsAssignableFrom(typeof(RectTransform)) ? go.transform : go.AddComponent(t);
            }
            var asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }
    }
}
