// Stand-in for the iTween animation plug-in: a plain, small replacement written for this
// project, not the library. Only what src/ calls: MoveTo and ScaleTo. Each call adds an iTween
// component to the moved object; in its Update it waits its delay, tweens from the value at its
// start to the target, then sends "oncomplete" to "oncompletetarget" and removes itself.
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening.Core.Easing;
using Ease = DG.Tweening.Ease;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInCubic, easeOutCubic, easeOutExpo }

    enum Kind { Move, Scale }

    Kind kind;
    Vector3 from, to;
    float time = 1f, delay, delayElapsed, elapsed;
    bool isLocal, ignoreTimeScale, started, finished;
    EaseType easeType = EaseType.easeOutExpo;
    string onComplete;
    GameObject onCompleteTarget;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Hashtable args = new Hashtable();
        args["position"] = position;
        args["time"] = time;
        MoveTo(target, args);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move, "position");
    }

    /// <summary>Scales the local scale (the only scale that can be set).</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale, "scale");
    }

    static void Launch(GameObject target, Hashtable args, Kind kind, string valueKey)
    {
        if (target == null || args == null) return;
        // Keys are matched without regard to case; unknown keys (e.g. "easyType") are ignored.
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry d in args) a[d.Key.ToString().ToLowerInvariant()] = d.Value;
        if (!(a[valueKey] is Vector3)) return;

        iTween tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.to = (Vector3)a[valueKey];
        if (a["time"] != null) tw.time = Convert.ToSingle(a["time"]);
        if (a["delay"] != null) tw.delay = Convert.ToSingle(a["delay"]);
        if (a["islocal"] is bool) tw.isLocal = (bool)a["islocal"];
        if (a["ignoretimescale"] is bool) tw.ignoreTimeScale = (bool)a["ignoretimescale"];
        object ease = a["easetype"];
        if (ease is EaseType) tw.easeType = (EaseType)ease;
        else if (ease is string && Enum.TryParse((string)ease, true, out EaseType parsed)) tw.easeType = parsed;
        tw.onComplete = a["oncomplete"] as string;
        tw.onCompleteTarget = a["oncompletetarget"] as GameObject;
        if ((object)tw.onCompleteTarget == null) tw.onCompleteTarget = target;
    }

    Vector3 Value
    {
        get
        {
            if (kind == Kind.Scale) return transform.localScale;
            return isLocal ? transform.localPosition : transform.position;
        }
        set
        {
            if (kind == Kind.Scale) transform.localScale = value;
            else if (isLocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        if (finished) return;
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delayElapsed < delay)
        {
            delayElapsed += dt;
            if (delayElapsed < delay) return;
            dt = delayElapsed - delay;
        }
        if (!started)
        {
            started = true;
            from = Value;
        }
        elapsed += dt;
        float p = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        Value = p >= 1f ? to : Vector3.LerpUnclamped(from, to, Curve(easeType, p));
        if (p < 1f) return;
        finished = true;
        if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null) onCompleteTarget.SendMessage(onComplete);
        Destroy(this);
    }

    static float Curve(EaseType e, float t)
    {
        // easeInCubic -> InCubic, and so on.
        return EaseCurves.Evaluate((Ease)Enum.Parse(typeof(Ease), e.ToString().Substring(4)), t);
    }
}
