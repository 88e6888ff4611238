// Stand-in for the Facebook Audience Network ad SDK (AudienceNetwork, AudienceNetwork.Utility):
// a plain, small replacement written for this project, not the library. Only what src/ calls.
// A placement with a non-empty id fills on the next frame with a blank creative and calls the
// load delegate or event; a null or empty id fails on the next frame with an error. A shown
// interstitial closes on the next frame. Callbacks are run by a hidden "[AudienceNetwork]"
// MonoBehaviour; none is run once the ad is disposed or the object it was registered with is
// destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);

    public enum AdSize { BANNER_HEIGHT_50, BANNER_HEIGHT_90, RECTANGLE_HEIGHT_250 }

    /// <summary>What the three ad kinds share: the placement, its registered object, the next-frame fill.</summary>
    internal sealed class AdRequest
    {
        internal readonly string placementId;
        internal GameObject registered;
        internal bool disposed;

        internal AdRequest(string placementId) { this.placementId = placementId; }

        /// <summary>Runs the action next frame, unless the ad is disposed or its object destroyed by then.</summary>
        internal void Later(Action action)
        {
            NextFrame.Post("[AudienceNetwork]", () =>
            {
                if (disposed || ((object)registered != null && registered == null)) return;
                action();
            });
        }

        /// <summary>Logs the request and, next frame, calls loaded() or failed(error).</summary>
        internal void Load(string kind, Action loaded, Action<string> failed)
        {
            bool fill = !string.IsNullOrEmpty(placementId);
            Debug.Log("[ad] " + kind + " load " + (fill ? placementId : "(empty placement id)"));
            Later(() =>
            {
                if (fill) loaded();
                else
                {
                    Debug.Log("[ad] " + kind + " failed: No fill: empty placement id");
                    failed("No fill: empty placement id");
                }
            });
        }
    }

    public class AdView
    {
        readonly AdRequest ad;
        readonly AdSize size;
        public FBAdViewBridgeCallback AdViewDidLoad { internal get; set; }
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError { internal get; set; }

        public AdView(string placementId, AdSize size)
        {
            ad = new AdRequest(placementId);
            this.size = size;
        }

        public void Register(GameObject gameObject) { ad.registered = gameObject; }

        public void LoadAd()
        {
            ad.Load("banner " + size,
                () => { if (AdViewDidLoad != null) AdViewDidLoad(); },
                e => { if (AdViewDidFailWithError != null) AdViewDidFailWithError(e); });
        }

        public bool Show(double x, double y, double width, double height)
        {
            Debug.Log("[ad] banner shown at (" + x + ", " + y + ") size " + width + "x" + height + " " + ad.placementId);
            return true;
        }

        public void Dispose() { ad.disposed = true; }
    }

    public class InterstitialAd
    {
        readonly AdRequest ad;
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad { internal get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdDidClose { internal get; set; }
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError { internal get; set; }

        public InterstitialAd(string placementId) { ad = new AdRequest(placementId); }

        public void Register(GameObject gameObject) { ad.registered = gameObject; }

        public void LoadAd()
        {
            ad.Load("interstitial",
                () => { if (InterstitialAdDidLoad != null) InterstitialAdDidLoad(); },
                e => { if (InterstitialAdDidFailWithError != null) InterstitialAdDidFailWithError(e); });
        }

        /// <summary>Shows the interstitial; it closes on the next frame.</summary>
        public bool Show()
        {
            Debug.Log("[ad] interstitial shown " + ad.placementId);
            ad.Later(() =>
            {
                Debug.Log("[ad] interstitial closed " + ad.placementId);
                if (InterstitialAdDidClose != null) InterstitialAdDidClose();
            });
            return true;
        }

        public void Dispose() { ad.disposed = true; }
    }

    public class NativeAd
    {
        readonly AdRequest ad;
#pragma warning disable 67 // impressions and clicks never happen here
        public event FBNativeAdBridgeCallback NativeAdWillLogImpression;
        public event FBNativeAdBridgeCallback NativeAdDidClick;
#pragma warning restore 67
        public event FBNativeAdBridgeCallback NativeAdDidLoad;
        public event FBNativeAdBridgeErrorCallback NativeAdDidFailWithError;

        public string Title { get; private set; }
        public string Body { get; private set; }
        public string SocialContext { get; private set; }
        public string CallToAction { get; private set; }
        public string IconImageURL { get; private set; }
        public string CoverImageURL { get; private set; }
        public Sprite IconImage { get; private set; }
        public Sprite CoverImage { get; private set; }

        public NativeAd(string placementId) { ad = new AdRequest(placementId); }

        public void RegisterGameObjectForImpression(GameObject gameObject, params Button[] clickableButtons)
        {
            ad.registered = gameObject;
        }

        public void LoadAd()
        {
            ad.Load("native", () =>
            {
                Title = "Sponsored title";
                Body = "Sponsored body text";
                SocialContext = "Sponsored";
                CallToAction = "Install";
                IconImageURL = "AudienceNetwork/icon";
                CoverImageURL = "AudienceNetwork/cover";
                if (NativeAdDidLoad != null) NativeAdDidLoad();
            }, e => { if (NativeAdDidFailWithError != null) NativeAdDidFailWithError(e); });
        }

        /// <summary>"Downloads" the icon: one frame, then a blank sprite.</summary>
        public IEnumerator LoadIconImage(string url)
        {
            yield return null;
            IconImage = Resources.Load<Sprite>("AudienceNetwork/icon");
        }

        /// <summary>"Downloads" the cover image: one frame, then a blank sprite.</summary>
        public IEnumerator LoadCoverImage(string url)
        {
            yield return null;
            CoverImage = Resources.Load<Sprite>("AudienceNetwork/cover");
        }

        public void Dispose() { ad.disposed = true; }
    }

    /// <summary>A hidden object's component that runs posted actions on the next frame. Shared with the
    /// Unity Ads stand-in. A new one is made if the old one was destroyed (its pending actions go with it).</summary>
    internal sealed class NextFrame : MonoBehaviour
    {
        static readonly Dictionary<string, NextFrame> drivers = new Dictionary<string, NextFrame>();
        readonly List<KeyValuePair<int, Action>> posted = new List<KeyValuePair<int, Action>>();

        /// <summary>The live driver of that name, made if there is none.</summary>
        internal static NextFrame Get(string driverName)
        {
            NextFrame d;
            drivers.TryGetValue(driverName, out d);
            if (d == null)
            {
                GameObject go = new GameObject(driverName);
                UnityEngine.Object.DontDestroyOnLoad(go);
                d = go.AddComponent<NextFrame>();
                drivers[driverName] = d;
            }
            return d;
        }

        internal static void Post(string driverName, Action action)
        {
            Get(driverName).posted.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        void Update()
        {
            // Runs what was posted in an earlier frame; what is posted now waits for the next one.
            List<Action> run = new List<Action>();
            posted.RemoveAll(p =>
            {
                if (p.Key >= Time.frameCount) return false;
                run.Add(p.Value);
                return true;
            });
            // A callback's exception doesn't stop the others; the first is rethrown to the engine after them.
            ExceptionDispatchInfo first = null;
            foreach (Action a in run)
            {
                try { a(); }
                catch (Exception ex)
                {
                    if (first == null) first = ExceptionDispatchInfo.Capture(ex);
                    else Debug.Log("[ad] callback failed: " + ex);
                }
            }
            if (first != null) first.Throw();
        }
    }
}

namespace AudienceNetwork.Utility
{
    public static class AdUtility
    {
        public static double width() { return Screen.width; }
        public static double height() { return Screen.height; }
        public static double convert(double deviceSize) { return deviceSize; }
    }
}
