// Stand-in for DOTween (DG.Tweening, with the uGUI shortcuts of DOTween46): a plain, small
// replacement written for this project, not the library. Only the members that src/ calls.
// A tween moves its value from the one current when it starts (after its delay) to the target
// over its duration, on scaled time or, after SetUpdate(true), on unscaled time. The tweens are
// stepped by a hidden "[DOTween]" MonoBehaviour that the first tween creates (again after it
// has been destroyed). A tween whose target has been destroyed stops silently.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InCubic, OutCubic, OutQuart, OutExpo, InBack, OutBack }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    /// <summary>Timing, ease, delay and completion of one tween.</summary>
    public abstract class Tween
    {
        internal float duration;
        internal float delay;
        internal bool isIndependentUpdate;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        float delayElapsed, elapsed;
        bool started;

        /// <summary>The Unity object whose destruction stops the tween.</summary>
        internal abstract UnityEngine.Object Target { get; }
        /// <summary>Captures the start value, when the delay is over.</summary>
        protected abstract void Begin();
        /// <summary>Sets the value at linear progress p (0..1), eased progress e.</summary>
        protected abstract void Apply(float p, float e);

        internal bool TargetAlive
        {
            get
            {
                UnityEngine.Object t = Target;
                if (t == null) return false;
                Component c = t as Component;
                return (object)c == null || c.gameObject != null;
            }
        }

        /// <summary>One frame; false once the tween is over (completed or its target gone).</summary>
        internal bool Step()
        {
            if (!TargetAlive) return false;
            float dt = isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return true;
                dt = delayElapsed - delay;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed += dt;
            float p = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            Apply(p, EaseCurves.Evaluate(ease, p));
            if (p < 1f) return true;
            if (onComplete != null) onComplete();
            return false;
        }
    }

    /// <summary>A tween of one value, built by the shortcut extensions.</summary>
    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Action begin;
        readonly Action<float, float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float, float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            TweenDriver.Add(this);
        }

        internal override UnityEngine.Object Target { get { return target; } }
        protected override void Begin() { begin(); }
        protected override void Apply(float p, float e) { apply(p, e); }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.localPosition.y, (p, e) =>
            {
                Vector3 v = target.localPosition;
                v.y = Snap(Mathf.LerpUnclamped(from, endValue, e), snapping);
                target.localPosition = v;
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.position, (p, e) =>
            {
                Vector3 v = Vector3.LerpUnclamped(from, endValue, e);
                target.position = snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
            });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.position.x, (p, e) =>
            {
                Vector3 v = target.position;
                v.x = Snap(Mathf.LerpUnclamped(from, endValue, e), snapping);
                target.position = v;
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = Vector3.one;
            Vector3 to = new Vector3(endValue, endValue, endValue);
            return new Tweener(target, duration, () => from = target.localScale,
                (p, e) => target.localScale = Vector3.LerpUnclamped(from, to, e));
        }

        /// <summary>Wobbles the scale around the start scale, dying out, and ends exactly on it.</summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            Vector3 start = Vector3.one;
            Vector3[] offsets = null;
            return new Tweener(target, duration, () =>
            {
                start = target.localScale;
                // One random offset per shake, each turned up to `randomness` degrees from the last,
                // alternating in sign, the amplitude fading out to 0.
                int n = Math.Max(2, (int)(vibrato * duration));
                offsets = new Vector3[n + 1];
                float angle = UnityEngine.Random.Range(0f, 360f);
                for (int i = 0; i < n; i++)
                {
                    float amp = strength * (fadeOut ? 1f - (float)i / n : 1f);
                    float rad = angle * Mathf.PI / 180f;
                    float sign = i % 2 == 0 ? 1f : -1f;
                    offsets[i] = new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0f) * (amp * sign);
                    angle += UnityEngine.Random.Range(-randomness, randomness);
                }
                offsets[n] = Vector3.zero;
            }, (p, e) =>
            {
                if (p >= 1f)
                {
                    target.localScale = start;
                    return;
                }
                float x = p * (offsets.Length - 1);
                int i = (int)x;
                target.localScale = start + Vector3.Lerp(offsets[i], offsets[i + 1], x - i);
            }).SetEase(Ease.Linear);
        }

        /// <summary>Moves the local position through the points, starting from the current position.</summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10,
            Color? gizmoColor = null)
        {
            Vector3[] pts = null;
            return new Tweener(target, duration, () =>
            {
                pts = new Vector3[(path == null ? 0 : path.Length) + 1];
                pts[0] = target.localPosition;
                if (path != null) Array.Copy(path, 0, pts, 1, path.Length);
            }, (p, e) => target.localPosition = PathPoint(pts, pathType, e));
        }

        static Vector3 PathPoint(Vector3[] pts, PathType type, float e)
        {
            int segs = pts.Length - 1;
            if (segs <= 0 || e <= 0f) return pts[0];
            if (e >= 1f) return pts[segs];
            float x = e * segs;
            int i = (int)x;
            float t = x - i;
            if (type == PathType.Linear) return Vector3.LerpUnclamped(pts[i], pts[i + 1], t);
            // Uniform Catmull-Rom through the points, the end points doubled.
            Vector3 p0 = pts[Math.Max(i - 1, 0)], p1 = pts[i], p2 = pts[i + 1], p3 = pts[Math.Min(i + 2, segs)];
            float t2 = t * t, t3 = t2 * t;
            return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
        }

        internal static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.anchoredPosition.x, (p, e) =>
            {
                Vector2 v = target.anchoredPosition;
                v.x = ShortcutExtensions.Snap(Mathf.LerpUnclamped(from, endValue, e), snapping);
                target.anchoredPosition = v;
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.anchoredPosition.y, (p, e) =>
            {
                Vector2 v = target.anchoredPosition;
                v.y = ShortcutExtensions.Snap(Mathf.LerpUnclamped(from, endValue, e), snapping);
                target.anchoredPosition = v;
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = 0f;
            endValue = Mathf.Clamp01(endValue);
            return new Tweener(target, duration, () => from = target.fillAmount,
                (p, e) => target.fillAmount = Mathf.LerpUnclamped(from, endValue, e));
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The hidden "[DOTween]" object's component: steps every live tween once a frame.</summary>
    internal sealed class TweenDriver : MonoBehaviour
    {
        static TweenDriver driver;
        readonly List<Tween> tweens = new List<Tween>();
        readonly List<Tween> added = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (driver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<TweenDriver>();
            }
            driver.added.Add(t);
        }

        void Update()
        {
            // Tweens started during this step (e.g. from an OnComplete) begin next frame.
            tweens.AddRange(added);
            added.Clear();
            // A tween that throws (e.g. in its OnComplete) stops; the others go on, and the first
            // exception is rethrown to the engine after them.
            ExceptionDispatchInfo first = null;
            for (int i = 0; i < tweens.Count; i++)
            {
                bool live;
                try { live = tweens[i].Step(); }
                catch (Exception ex)
                {
                    if (first == null) first = ExceptionDispatchInfo.Capture(ex);
                    else Debug.Log("[DOTween] tween stopped by an exception: " + ex);
                    live = false;
                }
                if (!live) tweens[i] = null;
            }
            tweens.RemoveAll(t => t == null);
            if (first != null) first.Throw();
        }
    }
}

namespace DG.Tweening.Core.Easing
{
    /// <summary>The easing curves, shared with the iTween stand-in.</summary>
    internal static class EaseCurves
    {
        const float Back = 1.70158f;

        internal static float Evaluate(DG.Tweening.Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InCubic: return Mathf.Pow(t, 3f);
                case Ease.OutCubic: return Out(t, 3f);
                case Ease.OutQuart: return Out(t, 4f);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
                case Ease.InBack: return t * t * ((Back + 1f) * t - Back);
                case Ease.OutBack: { float u = t - 1f; return 1f + u * u * ((Back + 1f) * u + Back); }
                default: return Out(t, 2f); // OutQuad
            }
        }

        static float Out(float t, float pow) { return 1f - Mathf.Pow(1f - t, pow); }
    }
}

namespace DG.Tweening.Core.Enums { internal enum Placeholder { None } }

namespace DG.Tweening.Plugins { internal static class Placeholder { } }

namespace DG.Tweening.Plugins.Options { internal static class Placeholder { } }
