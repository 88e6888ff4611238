/*
 * Calls the no-argument Java methods Feedback and Review on the current Unity Android activity
 * through JNI, and logs an error and returns when the activity cannot be obtained.
 */
using UnityEngine;

public static class PlatformHelper
{
    public static void Feedback()
    {
        // The using blocks release the Java references once the call returns.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (jo == null)
                {
                    Debug.LogError("获得不到Java对象");
                    return;
                }
                jo.Call("Feedback");//调用安卓 反馈方法
            }
        }
    }

    ///评论
    public static void Review()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (jo == null)
                {
                    Debug.LogError("获得不到Java对象");
                    return;
                }
                // The activity class has to define a matching Review method for this call to
                // succeed.
                jo.Call("Review");//调用安卓 评论方法
            }
        }
    }
}
