using System.Collections;
using UnityEngine;

/// <summary>
/// Small helpers shared by the scripts.
/// </summary>
public class GameHelper
{
    public static readonly GameHelper Init = new GameHelper();

    /// <summary>
    /// Waits in real time, so it also ends while Time.timeScale is 0.
    /// </summary>
    public IEnumerator WaitForRealSeconds(float seconds)
    {
        float end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end)
        {
            yield return null;
        }
    }

    /// <summary>
    /// True when the object is that prefab or a copy of it.
    /// </summary>
    public bool CloneEquals(string prefabName, string objectName)
    {
        return objectName.Replace("(Clone)", string.Empty) == prefabName;
    }

    public bool IsAnimatorClip(string stateName, Animator animator)
    {
        return animator.GetCurrentAnimatorStateInfo(0).IsName(stateName);
    }

    /// <summary>
    /// Calls a method of the Android activity.
    /// </summary>
    public void JavaCall(string methodName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(methodName, args);
            }
        }
    }
}
