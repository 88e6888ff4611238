// Stand-in for the Unity engine's player loop and scene management: the frame loop (Start, Update,
// Invoke, coroutines, OnGUI, end-of-frame destroys and scene loads), messages, Instantiate, GameObject.Find
// and Resources. `Host` is the only API the host console uses to drive it. It is not the Unity engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>What the host console drives: scenes, prefabs, frames, input.</summary>
    public static class Host
    {
        public static TextWriter Out { get; set; } = Console.Out;
        public static void Reset(int seed) => Engine.Reset(seed);
        public static void RegisterScene(string name, Action setup) => Engine.scenes[name] = setup;
        public static void RegisterPrefab(string path, Action<GameObject> build) => Engine.prefabBuilders[path] = build;
        public static void LoadScene(string name) => Engine.Load(name);
        public static void Frame() => Engine.Frame();
        public static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(); }
        public static Vector3 MousePosition { get => Input.mousePosition; set => Input.mousePosition = value; }
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void TriggerEnter(GameObject receiver, Collider other)
        {
            if (receiver == null || !receiver.activeInHierarchy) return;
            foreach (var c in receiver.components.ToArray())
                if (c is MonoBehaviour mb && mb.isLive && !mb.destroyed && mb.M.OnTriggerEnter != null)
                    Engine.Invoke(mb.M.OnTriggerEnter, mb, new object[] { other });
        }
        public static List<GameObject> SceneObjects() => Engine.scene.ToList();
    }

    /// <summary>Marks the engine's own bookkeeping fields, which Instantiate does not copy.</summary>
    [AttributeUsage(AttributeTargets.Field)] internal sealed class EngineStateAttribute : Attribute { }

    internal static class Engine
    {
        internal static readonly List<GameObject> scene = new(), assets = new();   // live objects, creation order
        internal static readonly List<MonoBehaviour> behaviours = new(), starting = new();
        internal static readonly List<Coroutine> coroutines = new();
        internal static readonly List<Invocation> invokes = new();
        internal static readonly List<WWW> requests = new();
        static readonly Queue<Object> doomed = new();
        internal static readonly Dictionary<string, Action> scenes = new();
        internal static readonly Dictionary<string, Action<GameObject>> prefabBuilders = new();
        static readonly Dictionary<string, Object> resources = new();
        static Dictionary<string, string> textFiles;
        internal static int prefabDepth;
        internal static string pendingLoad;
        internal static bool inFrame;
        const double Eps = 1e-6;

        internal static void Reset(int seed)
        {
            foreach (var g in scene.Concat(assets).ToArray()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            foreach (var o in resources.Values) o.destroyed = true;
            scene.Clear(); assets.Clear(); behaviours.Clear(); starting.Clear(); coroutines.Clear(); invokes.Clear();
            requests.Clear(); doomed.Clear(); scenes.Clear(); prefabBuilders.Clear(); resources.Clear();
            textFiles = null; prefabDepth = 0; pendingLoad = null; frameError = null;
            Time.Reset(); Screen.width = 480; Screen.height = 800;
            Input.pressed.Clear(); Input.current.Clear(); Input.mousePosition = Vector3.zero;
            Application.loadedLevelName = "";
            Random.rng = new System.Random(seed);
        }

        // ---- The frame -------------------------------------------------------------------------------
        /// <summary>One frame. A script's exception does not cut the frame short: the frame finishes (so the
        /// engine stays consistent), then the first exception is rethrown as it was; later ones are logged.</summary>
        internal static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("Host.Frame() called while a frame is running");
            inFrame = true;
            try
            {
                Time.Advance();
                foreach (var w in requests.ToArray()) w.Tick();
                requests.RemoveAll(w => w.isDone);
                Input.BeginFrame();
                for (int i = 0; i < starting.Count; i++)   // Start, in the order added (those added meanwhile too)
                {
                    var mb = starting[i];
                    if (mb.hasStarted || mb.destroyed || !mb.isLive) continue;
                    mb.hasStarted = true;
                    Safely(mb, mb.M.Start);
                }
                starting.RemoveAll(mb => mb.hasStarted || mb.destroyed);
                foreach (var mb in behaviours.ToArray()) if (mb.hasStarted && mb.isLive && !mb.destroyed) Safely(mb, mb.M.Update);
                RunInvokes();
                RunCoroutines();
                foreach (var mb in behaviours.ToArray()) if (mb.hasStarted && mb.isLive && !mb.destroyed) Safely(mb, mb.M.OnGUI);
                while (doomed.Count > 0) { var o = doomed.Dequeue(); Safely(() => DestroyNow(o)); }
                if (pendingLoad != null) Safely(() => Load(pendingLoad));
                Input.current.Clear();
            }
            finally { inFrame = false; }
            // Unity logs an exception thrown by a script callback and goes on, never passing it to
            // whoever runs the player loop. This stub instead finishes the frame and then rethrows
            // the first such exception to the host with its original stack. So a failing Start,
            // Update, Invoke or coroutine step ends the host's call to Frame or Frames unless the
            // host catches it.
            var error = frameError;
            frameError = null;
            error?.Throw();
        }

        static ExceptionDispatchInfo frameError;
        static void Safely(MonoBehaviour mb, MethodInfo m) { if (m != null) Safely(() => Invoke(m, mb, null)); }
        static void Safely(Action action)
        {
            try { action(); }
            catch (Exception e) { if (frameError == null) frameError = ExceptionDispatchInfo.Capture(e); else Debug.LogException(e); }
        }

        internal static void Load(string name)
        {
            pendingLoad = null;
            foreach (var g in scene.ToArray()) if (!g.destroyed && g.tr.par == null && !g.keep) DestroyTree(g);
            Application.loadedLevelName = name;
            if (scenes.TryGetValue(name, out var setup)) setup();
            else Debug.LogError($"Scene '{name}' couldn't be loaded: the host registered no setup for it");
        }

        // ---- Messages ------------------------------------------------------------------------------------
        internal sealed class Messages { internal MethodInfo Awake, OnEnable, Start, Update, OnGUI, OnDisable, OnDestroy, OnTriggerEnter; }
        static readonly Dictionary<Type, Messages> messageCache = new();
        static readonly Dictionary<(Type, string), MethodInfo[]> receiverCache = new();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Messages MessagesOf(Type t)
        {
            if (!messageCache.TryGetValue(t, out var m))
                messageCache[t] = m = new Messages
                {
                    Awake = Message(t, "Awake"), OnEnable = Message(t, "OnEnable"), Start = Message(t, "Start"),
                    Update = Message(t, "Update"), OnGUI = Message(t, "OnGUI"), OnDisable = Message(t, "OnDisable"),
                    OnDestroy = Message(t, "OnDestroy"), OnTriggerEnter = Message(t, "OnTriggerEnter", typeof(Collider)),
                };
            return m;
        }
        static MethodInfo Message(Type t, string name, Type arg = null) => Receivers(t, name).FirstOrDefault(m =>
        {
            var p = m.GetParameters();
            return arg == null ? p.Length == 0 : p.Length == 1 && p[0].ParameterType == arg;
        });

        /// <summary>Methods of that name taking at most one argument, public or private, declared on the type
        /// or its bases below MonoBehaviour, most derived first, each override once.</summary>
        internal static MethodInfo[] Receivers(Type t, string name)
        {
            if (receiverCache.TryGetValue((t, name), out var found)) return found;
            var list = new List<MethodInfo>();
            var seen = new HashSet<MethodInfo>();
            for (var x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(object); x = x.BaseType)
                foreach (var m in x.GetMethods(Declared))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && seen.Add(m.GetBaseDefinition())) list.Add(m);
            return receiverCache[(t, name)] = list.ToArray();
        }

        // Exceptions thrown by the script surface as they are (not wrapped in TargetInvocationException).
        internal static object Invoke(MethodInfo m, object target, object[] args) =>
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        internal static void Call(MonoBehaviour mb, MethodInfo m) { if (m != null) Invoke(m, mb, null); }

        internal static void Send(GameObject g, string name, object arg)
        {
            bool received = false;
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed)
                    foreach (var m in Receivers(c.GetType(), name))
                    {
                        received = true;
                        Invoke(m, c, m.GetParameters().Length == 0 ? null : new[] { arg });
                    }
            if (!received) Debug.LogError($"SendMessage {name} has no receiver!");
        }

        // ---- Components ----------------------------------------------------------------------------------
        internal static Component Add(GameObject g, Type t)
        {
            if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
                throw new ArgumentException($"AddComponent: {t} is not a concrete Component type");
            if (typeof(Transform).IsAssignableFrom(t)) return g.tr;   // every object has its RectTransform
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = g;
            g.components.Add(c);
            if (c is MonoBehaviour mb && g.inScene) { behaviours.Add(mb); starting.Add(mb); mb.Refresh(); }
            return c;
        }

        internal static Component Get(GameObject g, Type t, bool addEngineType)
        {
            foreach (var c in g.components) if (t.IsInstanceOfType(c)) return c;
            // Unity's GetComponent gives null when the object has no component of that type. Here,
            // when addEngineType is set, a missing engine part is created, added and returned
            // instead; for example, asking for Collider adds a BoxCollider. A missing script type,
            // or an abstract part with no mapped kind, still gives null.
            var blank = addEngineType ? BlankType(t) : null;
            return blank == null ? null : Add(g, blank);
        }

        internal static Component Get(GameObject g, string typeName)
        {
            foreach (var c in g.components) if (c.GetType().Name == typeName) return c;
            var asm = typeof(Object).Assembly;
            // Unity's GetComponent(string) gives null when no component of that name is attached.
            // This stub first matches attached components by their short type name. Failing that,
            // it looks the name up as a UnityEngine or UnityEngine.UI type and adds a blank one,
            // through the lookup above.
            var t = asm.GetType("UnityEngine." + typeName) ?? asm.GetType("UnityEngine.UI." + typeName);
            return t == null ? null : Get(g, t, true);
        }

        /// <summary>The engine component added on demand when absent: only blank engine parts (types of
        /// this assembly that are not scripts); abstract ones get their usual concrete kind.</summary>
        static Type BlankType(Type t)
        {
            if (t.Assembly != typeof(Object).Assembly || !typeof(Component).IsAssignableFrom(t) || typeof(MonoBehaviour).IsAssignableFrom(t)) return null;
            if (t == typeof(Renderer)) return typeof(MeshRenderer);
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (t == typeof(UI.Graphic)) return typeof(UI.Image);
            return t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) ? null : t;
        }

        internal static IEnumerable<T> LiveComponents<T>() =>
            scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

        /// <summary>Runs Awake/OnEnable or OnDisable where an object's active state changed, recursively.</summary>
        internal static void Propagate(GameObject g)
        {
            if (!g.inScene || g.destroyed) return;
            bool active = g.activeInHierarchy;
            foreach (var c in g.components.ToArray())
            {
                c.Refresh();
                if (!active && c is MonoBehaviour mb) StopCoroutines(mb);
            }
            foreach (var k in g.tr.kids.ToArray()) Propagate(k.go);
        }

        // ---- Destroy -------------------------------------------------------------------------------------
        internal static void Destroy(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            doomed.Enqueue(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject g) DestroyTree(g);
            else if (o is Transform) Debug.LogError("Can't destroy Transform component. Destroy its GameObject instead.");
            else if (o is Component c)
            {
                try { Farewell(c); }
                finally { Kill(c); c.go.components.Remove(c); }
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject root)
        {
            var all = new List<GameObject>();
            void Gather(GameObject g) { all.Add(g); foreach (var k in g.tr.kids) Gather(k.go); }
            Gather(root);
            try
            {
                foreach (var g in all) foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb && mb.isLive) { mb.isLive = false; Call(mb, mb.M.OnDisable); }
                foreach (var g in all) foreach (var c in g.components.ToArray()) Farewell(c);
            }
            finally
            {
                foreach (var g in all)
                {
                    foreach (var c in g.components) Kill(c);
                    g.destroyed = true;
                    (g.inScene ? scene : assets).Remove(g);
                }
                root.tr.par?.kids.Remove(root.tr);
                root.tr.par = null;
            }
        }

        static void Farewell(Component c)   // OnDisable then OnDestroy, each once
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (mb.isLive) { mb.isLive = false; Call(mb, mb.M.OnDisable); }
            if (mb.hasAwoken) { mb.hasAwoken = false; Call(mb, mb.M.OnDestroy); }
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopCoroutines(mb); CancelInvoke(mb, null); }
        }

        // ---- Coroutines and Invoke -----------------------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (mb.destroyed || !mb.go.inScene || !mb.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be hasStarted because the the game object '{mb.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, it = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.it.MoveNext(); }
            catch { co.done = true; throw; }
            if (!more) { co.done = true; return; }
            co.wait = co.it.Current;
            co.frame = Time.frameCount;
            if (co.wait is WaitForSeconds w) co.until = Time.now + w.seconds;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                bool ready = Time.frameCount > co.frame && co.wait switch
                {
                    WaitForSeconds _ => Time.now >= co.until - Eps,
                    Coroutine inner => inner.done,
                    WWW request => request.isDone,
                    _ => true,
                };
                if (ready) Safely(() => Step(co));
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour mb) { foreach (var c in coroutines) if (ReferenceEquals(c.owner, mb)) c.done = true; }

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour mb;
            internal readonly string name;
            internal readonly float rate;   // < 0: once
            internal double due;
            internal bool dead;
            internal Invocation(MonoBehaviour mb, string name, float time, float rate) { this.mb = mb; this.name = name; this.rate = rate; due = Time.now + time; }
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (var i in invokes) if (ReferenceEquals(i.mb, mb) && (name == null || i.name == name)) i.dead = true;
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
                while (!i.dead && Time.now >= i.due - Eps)
                {
                    if (i.rate < 0f) i.dead = true; else i.due += i.rate;
                    var m = Receivers(i.mb.GetType(), i.name).FirstOrDefault(x => x.GetParameters().Length == 0);
                    if (m == null) Debug.LogError($"Trying to Invoke method: {i.mb.GetType().Name}.{i.name} couldn't be called.");
                    else Safely(() => Invoke(m, i.mb, null));
                    if (i.rate <= 0f) break;
                }
            invokes.RemoveAll(i => i.dead);
        }

        // ---- Instantiate ---------------------------------------------------------------------------------
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new();

        internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.go;
            if (source == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>();
            bool inScene = prefabDepth == 0;
            var copy = CloneTree(source, null, map, inScene);
            foreach (var pair in map) if (pair.Key is Component c) CopyFields(c, pair.Value, map);
            copy.objName = source.objName + "(Clone)";
            if (position.HasValue) { copy.tr.position = position.Value; copy.tr.rotation = rotation; }
            if (inScene)
            {
                foreach (var o in map.Values) if (o is MonoBehaviour mb) { behaviours.Add(mb); starting.Add(mb); }
                Propagate(copy);
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map, bool inScene)
        {
            var g = new GameObject(s.objName, inScene) { tag = s.tag, activeFlag = s.activeFlag };
            map[s] = g;
            map[s.tr] = g.tr;
            if (parent != null) { g.tr.par = parent; parent.kids.Add(g.tr); }
            foreach (var c in s.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var k in s.tr.kids) CloneTree(k.go, g.tr, map, inScene);
            return g;
        }

        /// <summary>Copies every instance field (the engine's own bookkeeping excepted), with references into
        /// the copied hierarchy remapped to the copies.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            var type = from.GetType();
            if (!fieldCache.TryGetValue(type, out var fields))
            {
                var list = new List<FieldInfo>();
                for (var t = type; t != typeof(Object); t = t.BaseType)
                    list.AddRange(t.GetFields(Declared).Where(f => !f.IsDefined(typeof(EngineStateAttribute), false)));
                fieldCache[type] = fields = list.ToArray();
            }
            // Unity's Instantiate copies only serialized fields, so private fields without
            // SerializeField start at their defaults in the clone. This stub copies every instance
            // field, whether public, private or non-serialized. Any reference other than an
            // Object, a one-dimensional array or a List<T> is shared between the original and the
            // copy, not duplicated.
            foreach (var f in fields) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            object One(object x) => x is Object o && map.TryGetValue(o, out var m) ? m : x;
            switch (v)
            {
                case Object _: return One(v);
                case Array a when a.Rank == 1:
                    var b = (Array)a.Clone();
                    for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object) b.SetValue(One(b.GetValue(i)), i);
                    return b;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var n = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) n.Add(One(x));
                    return n;
                default: return v;
            }
        }

        // ---- GameObject.Find -----------------------------------------------------------------------------
        internal static GameObject Find(string path)
        {
            var parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            (int depth, GameObject end) Walk(GameObject g, bool activeOnly)
            {
                int d = 1;
                for (; d < parts.Length; d++) { var next = g.tr.Child(parts[d], activeOnly); if (next == null) break; g = next.go; }
                return (d, g);
            }
            foreach (var g in scene)
                if (g.objName == parts[0] && g.activeInHierarchy) { var (d, end) = Walk(g, true); if (d == parts.Length) return end; }
            GameObject best = null;
            int bestDepth = 0, bestScore = -1;
            foreach (var g in scene)
            {
                if (g.objName != parts[0]) continue;
                var (d, end) = Walk(g, false);
                if (d == parts.Length) return null;   // it exists, but inactive: not found, as in Unity
                int score = d * 2 + (end.activeInHierarchy ? 1 : 0);
                if (score > bestScore) { bestScore = score; best = end; bestDepth = d; }
            }
            // Nothing of that name in the scene: a blank active placeholder (the missing part of the path).
            // Only Instantiate makes "(Clone)" objects, so no scene holds one to stand in for.
            if (path.EndsWith("(Clone)")) return null;
            // Unity's GameObject.Find gives null when nothing matches. This stub instead builds
            // the missing tail of the path under the deepest existing match and returns its last
            // object. For example, for "A/B/C" with only A in the scene, it creates B under A and
            // C under B, and returns C. With no match for the first name at all, the whole chain
            // is built from a new root.
            var t = best?.tr;
            for (int i = bestDepth; i < parts.Length; i++)
            {
                var n = new GameObject(parts[i], true).tr;
                if (t != null) n.SetParent(t, false);
                t = n;
            }
            return t.go;
        }

        // ---- Resources -----------------------------------------------------------------------------------
        internal static Object LoadResource(string path, Type type)
        {
            type ??= typeof(Object);
            string last = path.Substring(path.LastIndexOf('/') + 1);
            bool gameObject = type.IsAssignableFrom(typeof(GameObject));
            if (gameObject && prefabBuilders.TryGetValue(path, out var build))
            {
                if (resources.TryGetValue("prefab:" + path, out var built)) return built;
                prefabDepth++;
                try { var root = new GameObject(last); resources["prefab:" + path] = root; build(root); return root; }
                finally { prefabDepth--; }
            }
            if (type.IsAssignableFrom(typeof(TextAsset)) && TextFile(path) is string file)
                return Cached("text:" + path, () => new TextAsset(File.ReadAllText(file)) { name = last });
            // Unity's Resources.Load gives null when nothing is stored at the path. Here, a path
            // that is neither a registered prefab nor a text file still yields a blank object of
            // the asked type: an inactive GameObject, or a Texture2D when Texture is asked. It is
            // cached per type and path, so later loads return the same object. Only abstract
            // types, non-Object types and Component types give null.
            var t = gameObject ? typeof(GameObject) : type == typeof(Texture) ? typeof(Texture2D) : type;
            if (!gameObject && (t.IsAbstract || !typeof(Object).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t))) return null;
            return Cached(t.Name + ":" + path, () =>
            {
                if (gameObject) return new GameObject(last, false);
                var asset = (Object)Activator.CreateInstance(t, true);
                asset.name = last;
                return asset;
            });
        }

        static Object Cached(string key, Func<Object> make)
        {
            if (!resources.TryGetValue(key, out var o)) resources[key] = o = make();
            return o;
        }

        /// <summary>Resources/&lt;path&gt;.&lt;any extensions&gt; next to the program, e.g. AD/GameData.xml.txt for "AD/GameData".</summary>
        static string TextFile(string path)
        {
            if (textFiles == null)
            {
                textFiles = new Dictionary<string, string>();
                var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
                if (Directory.Exists(dir))
                    foreach (var f in Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories))
                    {
                        var rel = Path.GetRelativePath(dir, f).Replace('\\', '/');
                        int dot = rel.IndexOf('.', rel.LastIndexOf('/') + 1);
                        textFiles.TryAdd(dot < 0 ? rel : rel.Substring(0, dot), f);
                    }
            }
            return textFiles.TryGetValue(path, out var file) ? file : null;
        }
    }
}
