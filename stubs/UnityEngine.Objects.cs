// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// RectTransform, Behaviour, MonoBehaviour, coroutines). Written from Unity's documented behaviour for this
// project's console host, simplified where the game doesn't depend on it; it is not the Unity engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        internal string objName = "";

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objName;
        internal virtual void SetName(string value) => objName = value;
        /// <summary>
        /// Unity prints the type's full name, as in "Cube (UnityEngine.GameObject)"; this stub
        /// prints only the short name, giving "Cube (GameObject)".
        /// </summary>
        public override string ToString() => $"{name} ({GetType().Name})";
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object x, Object y) => Dead(x) || Dead(y) ? Dead(x) && Dead(y) : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !Dead(exists);

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            // A child object or a component on a child marks its whole root as kept here; Unity
            // documents DontDestroyOnLoad as working only for root objects and components on root
            // objects, and logs a warning for others.
            var g = target as GameObject ?? (target as Component)?.go;
            if (g != null) g.tr.root.go.keep = true;
        }
        public static Object Instantiate(Object original) => Engine.Instantiate(original, null, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, Quaternion.identity);
        public static T FindObjectOfType<T>() where T : Object => Engine.LiveComponents<T>().FirstOrDefault();
        internal Object CloneAsset() { var o = (Object)MemberwiseClone(); o.id = ++lastId; o.objName += "(Clone)"; return o; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform tr;
        internal readonly bool inScene;     // false: a prefab or placeholder asset (not in the scene, no messages)
        internal bool activeFlag = true, keep;

        public GameObject(string name) : this(name, Engine.prefabDepth == 0) { }
        internal GameObject(string name, bool inScene)
        {
            objName = name; this.inScene = inScene;
            tr = new RectTransform { go = this };
            components.Add(tr);
            (inScene ? Engine.scene : Engine.assets).Add(this);
        }

        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && (tr.par == null || tr.par.go.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            if (was != activeInHierarchy) Engine.Propagate(this);
        }
        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>Unity 4 shortcut (obsolete in Unity 5) for GetComponent&lt;Renderer&gt;().</summary>
        public Renderer renderer => GetComponent<Renderer>();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Engine.Add(this, componentType);
        public T GetComponent<T>() => (T)(object)Engine.Get(this, typeof(T), true);
        public Component GetComponent(Type type) => Engine.Get(this, type, true);
        public Component GetComponent(string type) => Engine.Get(this, type);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            found.AddRange(g.components.OfType<T>());
            foreach (var k in g.tr.kids) Collect(k.go, found, includeInactive);
        }
        public void SendMessage(string methodName) => Engine.Send(this, methodName, null);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value);
        public static GameObject Find(string name) => Engine.Find(name);
    }

    public class Component : Object
    {
        [EngineState] internal GameObject go;
        internal override string GetName() => go.objName;
        internal override void SetName(string value) => go.objName = value;
        internal virtual void Refresh() { }

        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        /// <summary>Unity 4 shortcut (obsolete in Unity 5) for GetComponent&lt;AudioSource&gt;().</summary>
        public AudioSource audio => GetComponent<AudioSource>();
    }

    /// <summary>Simplified hierarchy: world position = parent's world position + localPosition; world
    /// rotation = localRotation; lossyScale = product of the local scales.</summary>
    public class Transform : Component
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        [EngineState] internal Transform par;
        [EngineState] internal List<Transform> kids = new List<Transform>();
        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 position { get => par == null ? lp : par.position + lp; set => lp = par == null ? value : value - par.position; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Quaternion rotation { get => lr; set => lr = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Transform parent { get => par; set => SetParent(value, true); }
        public Transform root => par == null ? this : par.root;

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == null) parent = null;   // a destroyed parent counts as none
            if (ReferenceEquals(parent, par)) return;
            for (var a = parent; a != null; a = a.par) if (ReferenceEquals(a, this)) return;
            var world = position;
            bool was = go.activeInHierarchy;
            par?.kids.Remove(this);
            par = parent;
            parent?.kids.Add(this);
            if (worldPositionStays) position = world;
            if (was != go.activeInHierarchy) Engine.Propagate(go);
        }

        /// <summary>Relative path through children (inactive ones too); a missing part is created as a
        /// blank active child, since the scene's objects are placeholders.</summary>
        public Transform Find(string name)
        {
            var t = this;
            // A missing part creates a new object here, whereas Unity's Transform.Find returns
            // null, so the result of this method is never null.
            foreach (var part in name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var next = t.Child(part, false);
                if (next == null) { next = new GameObject(part, go.inScene).tr; next.SetParent(t, false); }
                t = next;
            }
            return t;
        }
        /// <summary>Unity 4 name (obsolete in Unity 5) of Find.</summary>
        public Transform FindChild(string name) => Find(name);
        internal Transform Child(string name, bool activeOnly) =>
            kids.FirstOrDefault(k => k.go.objName == name && (!activeOnly || k.go.activeInHierarchy));

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        internal RectTransform() { }
        public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// offsetMin and offsetMax are plain stored values in this stub; in Unity they are derived
        /// from the anchors, anchoredPosition, sizeDelta and pivot, and setting them changes those.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        /// <summary>
        /// Unity also moves both anchors to the chosen edge; this RectTransform has no anchors, so
        /// only sizeDelta and anchoredPosition change, worked out as if anchored there: Left, inset
        /// 10, size 50, pivot x 0.5 gives x = 10 + 25 = 35.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            if (edge == Edge.Left || edge == Edge.Right)
            {
                sizeDelta = new Vector2(size, sizeDelta.y);
                anchoredPosition = new Vector2(edge == Edge.Left ? inset + size * pivot.x : -inset - size * (1f - pivot.x), anchoredPosition.y);
            }
            else
            {
                sizeDelta = new Vector2(sizeDelta.x, size);
                anchoredPosition = new Vector2(anchoredPosition.x, edge == Edge.Top ? -inset - size * (1f - pivot.y) : inset + size * pivot.y);
            }
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled { get => on; set { if (on == value) return; on = value; Refresh(); } }
    }

    public class MonoBehaviour : Behaviour
    {
        [EngineState] internal bool hasAwoken, isLive, hasStarted;   // isLive: OnEnable ran and OnDisable not yet
        [EngineState] Engine.Messages msgs;
        internal Engine.Messages M => msgs ??= Engine.MessagesOf(GetType());

        internal override void Refresh()
        {
            if (destroyed || !go.inScene) return;
            if (!hasAwoken && go.activeInHierarchy) { hasAwoken = true; Engine.Call(this, M.Awake); }
            bool on = !destroyed && enabled && go.activeInHierarchy;
            if (on && !isLive) { isLive = true; Engine.Call(this, M.OnEnable); }
            else if (!on && isLive) { isLive = false; Engine.Call(this, M.OnDisable); }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.done = true; }
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation(this, methodName, time, repeatRate));
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => !i.dead && i.mb == this && i.name == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator it;
        internal bool done;
        internal object wait;     // what the routine yielded last
        internal double until;    // scaled time a WaitForSeconds ends
        internal int frame;       // frame of the last yield
        internal Coroutine() { }
    }
}
