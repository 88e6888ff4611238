// Stand-in for the Unity engine's built-in components, assets, physics queries and attributes
// (Renderer, Collider, Camera, AudioSource, Animator, Physics.Raycast, Sprite, Material, ...). Blank art:
// no rendering, no physics simulation, no audio output; sounds are logged. It is not the Unity engine.
using System;
using System.Linq;

namespace UnityEngine
{
    // Assets: objects that live outside the scene.
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text ?? ""; }
        public override string ToString() => content;
    }

    public abstract class Renderer : Component
    {
        Material[] mats = new Material[1];
        Material instance;
        public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { mats = new[] { value }; } }
        /// <summary>As in Unity, the getter returns this renderer's own instance of the material (a copy
        /// named "... (Instance)"), so it never equals the assigned asset.</summary>
        public Material material
        {
            get
            {
                if (mats.Length == 0) mats = new Material[1];
                if (instance == null || !ReferenceEquals(instance, mats[0]))
                    mats[0] = instance = new Material { name = (mats[0] != null ? mats[0].name : "Default-Material") + " (Instance)" };
                return instance;
            }
            set => sharedMaterial = value;
        }
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
    }
    public class MeshRenderer : Renderer { }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }
    public class MeshCollider : Collider { }
    public class CanvasRenderer : Component { }

    /// <summary>A plain orthographic view: s = 2 * orthographicSize / Screen.height world units a pixel,
    /// the screen centre on the camera's position, x along its right, y along its up.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public static Camera main => Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == "MainCamera")?.GetComponent<Camera>();
        float PixelSize => 2f * orthographicSize / Screen.height;
        public Ray ScreenPointToRay(Vector3 position)
        {
            var t = transform; float s = PixelSize;
            return new Ray(t.position + t.right * ((position.x - Screen.width / 2f) * s) + t.up * ((position.y - Screen.height / 2f) * s), t.forward);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var t = transform; var d = position - t.position; float s = PixelSize;
            return new Vector3(Vector3.Dot(d, t.right) / s + Screen.width / 2f, Vector3.Dot(d, t.up) / s + Screen.height / 2f, Vector3.Dot(d, t.forward));
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) => Log("plays " + ClipName(clip));
        public void Play() => Log("plays " + ClipName(clip));
        public void Stop() => Log("stops");
        void Log(string what) => Host.Out.WriteLine($"[audio] {name} {what}{(mute ? " (muted)" : "")}");
        static string ClipName(AudioClip c) => c == null ? "nothing" : c.name;
    }

    /// <summary>A blank animator: no controller, so it is in no named state.</summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }
    public struct AnimatorStateInfo
    {
        public bool IsName(string name) => false;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    /// <summary>Ray casts against every enabled collider of an active scene object, each taken as an
    /// axis-aligned box around its object (scaled by lossyScale). No simulation.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = default;
            bool any = false;
            foreach (var g in Engine.scene)
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.components)
                    if (c is Collider col && col.enabled && Hit(ray, col, out float d) && d <= maxDistance && (!any || d < hitInfo.distance))
                    {
                        any = true;
                        hitInfo = new RaycastHit { collider = col, distance = d, point = ray.GetPoint(d) };
                    }
            }
            return any;
        }

        static bool Hit(Ray ray, Collider c, out float distance)
        {
            var t = c.transform;
            var size = c is BoxCollider b ? b.size : Vector3.one;
            var center = t.position + (c is BoxCollider bc ? bc.center : Vector3.zero);
            var extent = Vector3.Scale(size, t.lossyScale);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], half = Mathf.Abs(extent[i]) / 2f, lo = center[i] - half, hi = center[i] + half;
                if (Mathf.Abs(d) < 1e-9f) { if (o < lo || o > hi) return false; continue; }
                float a = (lo - o) / d, e = (hi - o) / d;
                if (a > e) (a, e) = (e, a);
                if (a > near) near = a;
                far = Mathf.Min(far, e);
                if (near > far) return false;
            }
            if (near < 0f) return false;
            distance = near;
            return true;
        }
    }

    // Inspector attributes: markers only.
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
