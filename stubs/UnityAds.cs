// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): a plain, small replacement
// written for this project, not the library. Only what src/ calls. Supported everywhere, ready
// once initialized; Show "plays" the video and reports ShowResult.Finished on the next frame
// (Failed if Unity Ads was never initialized).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }
        const string Driver = "[UnityAds]";
        static AudienceNetwork.NextFrame initializedWith;

        /// <summary>Initialized in this run of the engine (a reset of the engine destroys the driver and forgets it).</summary>
        public static bool isInitialized { get { return initializedWith != null; } }

        public static void Initialize(string gameId, bool testMode)
        {
            initializedWith = AudienceNetwork.NextFrame.Get(Driver);
            Debug.Log("[ad] unity ads initialized " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady() { return isInitialized; }

        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
            Action<ShowResult> callback = options == null ? null : options.resultCallback;
            Debug.Log("[ad] video " + placementId + (isInitialized ? " playing" : " not ready"));
            AudienceNetwork.NextFrame.Post(Driver, () =>
            {
                Debug.Log("[ad] video " + placementId + " " + result);
                if (callback != null) callback(result);
            });
        }
    }
}
