// Stand-in for the FingerGestures 2.x input plug-in: a plain, small replacement written for
// this project, not the library. Only the three static finger events that src/ subscribes to,
// raised by the host console for a typed tap or drag (always finger 0).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FingerGestures
{
    public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
    public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
    public delegate void FingerDragEndEventHandler(int fingerIndex, Vector2 fingerPos);

    public static event FingerUpEventHandler OnFingerUp;
    public static event FingerDragMoveEventHandler OnFingerDragMove;
    public static event FingerDragEndEventHandler OnFingerDragEnd;

    /// <summary>Host: a finger lifted at pos (screen pixels) after being held timeHeldDown seconds.</summary>
    public static void RaiseFingerUp(Vector2 pos, float timeHeldDown)
    {
        foreach (FingerUpEventHandler h in Live(OnFingerUp)) h(0, pos, timeHeldDown);
    }

    /// <summary>Host: a finger dragged to pos, moved by delta since the last move.</summary>
    public static void RaiseFingerDragMove(Vector2 pos, Vector2 delta)
    {
        foreach (FingerDragMoveEventHandler h in Live(OnFingerDragMove)) h(0, pos, delta);
    }

    /// <summary>Host: the drag ended at pos.</summary>
    public static void RaiseFingerDragEnd(Vector2 pos)
    {
        foreach (FingerDragEndEventHandler h in Live(OnFingerDragEnd)) h(0, pos);
    }

    /// <summary>The handlers, less those of destroyed components (a reset of the engine destroys
    /// objects without OnDisable, so their handlers may still be subscribed).</summary>
    static List<Delegate> Live(Delegate handlers)
    {
        List<Delegate> live = new List<Delegate>();
        if (handlers == null) return live;
        foreach (Delegate d in handlers.GetInvocationList())
        {
            UnityEngine.Object owner = d.Target as UnityEngine.Object;
            if ((object)owner == null || owner != null) live.Add(d);
        }
        return live;
    }
}
