// Stand-in for the Unity engine's static services (UnityEngine.Time, Random, Application, Resources, Screen,
// Input, Debug, Handheld, AndroidJavaObject/AndroidJavaClass, WWW). Deterministic: time advances 1/30 s a
// host frame, never the wall clock; no device, store or network is reached. It is not the Unity engine.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow;   // kept in double so that waits end on exact frames
        public static float realtimeSinceStartup => (float)unscaledNow;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        internal const double Step = 1.0 / 30.0;
        internal static void Advance()
        {
            unscaledDeltaTime = (float)Step;
            deltaTime = (float)(Step * timeScale);
            now += Step * timeScale;
            unscaledNow += Step;
            frameCount++;
        }
        internal static void Reset() { now = unscaledNow = 0; deltaTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1f; }
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random(0);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".coinpusher");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        /// <summary>Unity 4 API (obsolete in Unity 5): the load happens at the end of the current frame (or of
        /// the next one when no frame is running).</summary>
        public static void LoadLevel(string name) => Engine.pendingLoad = name;
        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void OpenURL(string url) => Host.Out.WriteLine("[url] " + url);
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.LoadResource(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance) => Engine.LoadResource(path, systemTypeInstance);
        public static T Load<T>(string path) where T : Object => Engine.LoadResource(path, typeof(T)) as T;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 480;
        public static int height { get; internal set; } = 800;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, Menu = 319, Mouse0 = 323
    }

    public static class Input
    {
        internal static readonly System.Collections.Generic.HashSet<KeyCode> pressed = new(), current = new();
        public static Vector3 mousePosition { get; internal set; }
        // A key the host pressed is down, released and held during the next frame only.
        public static bool GetKeyUp(KeyCode key) => current.Contains(key);
        internal static void BeginFrame() { current.Clear(); current.UnionWith(pressed); pressed.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Out.WriteLine(message ?? "Null");
        public static void LogError(object message) => Host.Out.WriteLine("ERROR: " + (message ?? "Null"));
        public static void LogException(Exception exception) => LogError(exception.GetType().Name + ": " + exception.Message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Host.Out.WriteLine("[vibrate]");
    }

    /// <summary>The Java side is absent: each Call is logged and nothing ever answers.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        internal AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args) =>
            Host.Out.WriteLine($"[android] {methodName}({string.Join(", ", args ?? Array.Empty<object>())})");
        public T GetStatic<T>(string fieldName) =>
            className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject)
                ? (T)(object)new AndroidJavaObject("android.app.Activity") : default;
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>Unity 4 web request (obsolete later). No network: one frame after it is made, it is done
    /// with an error and no text.</summary>
    public sealed class WWW
    {
        readonly int made = Time.frameCount;
        public WWW(string url, byte[] postData) { Engine.requests.Add(this); }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text => "";
        internal void Tick()
        {
            if (Time.frameCount <= made) return;
            isDone = true;
            error = "refused: no network here (stand-in)";
        }
    }
}
