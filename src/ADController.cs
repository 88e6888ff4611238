/*
 * Keeps one persistent Audience Network ad controller for a banner and an interstitial. Update
 * watches the loaded scene name: entering MainMenu turns the banner on, and the two Fav scenes
 * load an interstitial. A banner request waits 0.3 s, replaces any old AdView and shows the new
 * one centred at the bottom when it loads. If a load fails, the banner or full-screen ad falls
 * back to a platform call forwarded through GameHelper.Init.JavaCall. Those calls are skipped in
 * the Windows and macOS editors.
 */
using UnityEngine;
using System.Collections;
using AudienceNetwork;

public class ADController : MonoBehaviour
{
    private const string FbBannerID = "YOUR_FB_BANNER_PLACEMENT_ID";
    private const string FbInterID = "YOUR_FB_INTERSTITIAL_PLACEMENT_ID";

    /// <summary>
    /// Set by the first instance to wake. Later instances destroy their own GameObject, so this one
    /// survives scene loads.
    /// </summary>
    public static ADController Init;
    /// <summary>
    /// Starts as "Splash", so the first Update in any other scene runs the scene switch once. The
    /// Splash scene itself triggers nothing.
    /// </summary>
    private string currentLevelName = "Splash";

    private bool isShowBanner;

    private InterstitialAd fb_InterstitialAd;
    private AdView fb_BannerAd;

    /// <summary>
    /// True while either full-screen flag is set.
    /// </summary>
    public bool IsFullActive { get { return IsFbFullVisible || IsAbFullVisible; } }
    public bool IsFbFullVisible { get; private set; }
    public bool IsAbFullVisible { get; private set; }
    /// <summary>
    /// SetBannerActive runs before the field is stored. Showing still works because the banner
    /// loads after a 0.3 s delay, and by then bannerDidLoad reads the new value. Hiding disposes
    /// the view whatever the field holds.
    /// </summary>
    public bool IsShowBanner
    {
        get { return isShowBanner; }
        private set
        {
            SetBannerActive(value);
            isShowBanner = value;
        }
    }
    private bool IsFbBannerVisible;
    private bool IsFbBannerLoaded;

    /// <summary>
    /// Converts the screen height to ad units and subtracts the 50-unit banner height, so the
    /// banner sits flush with the bottom edge.
    /// </summary>
    public double FbBannerPos
    {
        get
        {
            return AudienceNetwork.Utility.AdUtility.convert(Screen.height) - 50;
        }
    }

    void Awake()
    {
        if (Init == null)
        {
            DontDestroyOnLoad(gameObject);
            Init = this;
        }
        else if (Init != this)
        {
            Destroy(gameObject);
        }
    }

    void OnLog(string message)
    {
    }

    void Update()
    {
        // Runs the switch only when the scene name changes. Re-entering MainMenu sets IsShowBanner
        // again, which starts a fresh banner load.
        if (Application.loadedLevelName != currentLevelName)
        {
            currentLevelName = Application.loadedLevelName;
            switch (currentLevelName)
            {
                case "MainMenu":
                    IsShowBanner = true;
                    break;
                case "FavScene":
                    RefreshFullAd(1);
                    break;
                case "EgyptFavScene":
                    RefreshFullAd(1);
                    break;
                default:

                    break;
            }
        }
    }

    #region Banner
    public void SetBannerActive(bool isshow)
    {
        // Showing always starts a new load. Hiding disposes the view and also hides any platform
        // banner.
        if (isshow)
        {
            LoadFbBanner(FbBannerID);
        }
        else
        {
            FbBannerActive(false);
            PlatformCall("hideBannerAds");
        }
    }
    #endregion

    public void RefreshFullAd(int id)
    {
        OnLog("RefreshFullAd : " + id);
        LoadFbInterstitial();
    }

    public void SetBannerActivePlatform(string isbanner)
    {

    }

    public void CustomRequestFailed(string msg)
    {
        OnLog(msg);
    }

    public void Message(string message)
    {
        bool mOpen = false;
        bool.TryParse(message, out mOpen);
    }

    public void PlatformCall(string methodName, params object[] args)
    {
        // In the editor nothing is forwarded. On devices only the three listed names reach
        // JavaCall, and any other name is ignored.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            return;
        switch (methodName)
        {
            case "hideBannerAds":
                GameHelper.Init.JavaCall(methodName);
                break;
            case "showBannerAds":
                GameHelper.Init.JavaCall(methodName);
                break;
            case "showFullScreenAds":
                GameHelper.Init.JavaCall(methodName);
                break;
            default:
                break;
        }
    }

    #region FBBanner

    private void bannerDidLoad()
    {
        IsFbBannerLoaded = true;
        // Shows the banner only if it is still wanted after the delay and records whether Show
        // succeeded. FbBannerActive(true) then hides the platform banner, and since the banner is
        // already marked visible it does not show it again.
        if (IsShowBanner)
        {
            IsFbBannerVisible=ShowBanner();
            FbBannerActive(true);
        }
        else
        {
            FbBannerActive(false);
        }
        OnLog("#### Fb Ad view loaded : "+IsFbBannerVisible +" current id : "+FbBannerID);
    }

    private void bannerDidFailWithError(string error)
    {
        IsFbBannerLoaded = false;
        // If the banner is still wanted, the platform banner takes its place, and the failed view
        // is released.
        if (IsShowBanner)
        {
            PlatformCall("showBannerAds");
        }
        FbBannerActive(false);
        OnLog("#### Fb Ad view failed to load with error: " + error + " current id : " + FbBannerID);
    }

    /// <summary>
    /// Create an ad, register our bridge delegates and load it
    /// </summary>
    public void LoadFbBanner(string bannerid)
    {
        StartCoroutine(DelayLoadFb(bannerid));
    }

    IEnumerator DelayLoadFb(string bannerid)
    {
        // The delay gives the IsShowBanner setter time to store its value before any load callback
        // can read it.
        yield return StartCoroutine(GameHelper.Init.WaitForRealSeconds(0.3f));
        OnLog("#### LoadFbBanner id " + bannerid);
        // Only one AdView is held: any earlier one is released before the new one is made.
        DisposeBanner();

        fb_BannerAd = new AdView(bannerid, AdSize.BANNER_HEIGHT_50);
        fb_BannerAd.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        fb_BannerAd.AdViewDidLoad = bannerDidLoad;
        fb_BannerAd.AdViewDidFailWithError = bannerDidFailWithError;
        fb_BannerAd.LoadAd();
    }

    public void FbBannerActive(bool isshow)
    {
        OnLog("#### FbBannerActive  " + isshow);
        // With no view there is nothing to show or hide, so a call made before the first load has
        // no effect.
        if (fb_BannerAd == null)
            return;
        if (isshow)
        {
            // Hides the platform banner first so only one banner is on screen. After that the
            // banner is shown if loaded and not yet visible, reloaded if not loaded, or disposed
            // if it is no longer wanted.
            PlatformCall("hideBannerAds");
            if (IsShowBanner)
            {
                if (IsFbBannerLoaded)
                {
                    if (!IsFbBannerVisible)
                    {
                        IsFbBannerVisible = ShowBanner();
                    }
                }
                else
                {
                    LoadFbBanner(FbBannerID);
                }
            }
            else
            {
                DisposeBanner();
            }
        }
        else
        {
            DisposeBanner();
        }
    }

    private bool ShowBanner()
    {
        // The width is the smaller screen side, and xpos centres it. For example, a 640 × 360
        // screen gives width 360 and xpos (640 − 360) / 2 = 140.
        var width = Mathf.Min((float)AudienceNetwork.Utility.AdUtility.height(), (float)AudienceNetwork.Utility.AdUtility.width());
        var xpos = (AudienceNetwork.Utility.AdUtility.width() - width) / 2d;
        return fb_BannerAd.Show(xpos, FbBannerPos, width, 50);
    }

    private bool DisposeBanner()
    {
        // Returns false when there is no view to release, including after a failed load.
        if (fb_BannerAd != null)
        {
            fb_BannerAd.Dispose();
            fb_BannerAd = null;
            // Clearing both flags makes the next show request reload rather than reuse the
            // released view.
            IsFbBannerLoaded = false;
            IsFbBannerVisible = false;
            return true;
        }
        return false;
    }
    #endregion

    #region FBFullScreen
    /// <summary>
    /// Called when the interstitial ad is loaded.
    /// </summary>
    private void interAdDidLoad()
    {
        // The interstitial is shown as soon as it loads, so loading one also displays it.
        // IsFbFullVisible stays true until the close or failure callback.
        IsFbFullVisible = true;
        fb_InterstitialAd.Show();
        OnLog("#### Interstitial ad loaded.");
    }

    /// <summary>
    /// Called when the interstitial ad encounters an error, and pass the error message as a parameter.
    /// </summary>
    private void interAdDidFailWithError(string error)
    {
        IsFbFullVisible = false;
        // A failed interstitial falls back to the platform full-screen ad.
        PlatformCall("showFullScreenAds");
        OnLog("#### Interstitial ad failed to load with error: " + error);
    }

    /// <summary>
    /// Called when the interstitial ad is closed. After the interstitial ad is closed, all delegates are unregistered automatically.
    /// </summary>
    private void interAdDidClose()
    {
        IsFbFullVisible = false;
        OnLog("#### Interstitial ad closed.");
    }

    /// <summary>
    /// Create an interstitial ad, and loads it.
    /// </summary>
    public void LoadFbInterstitial()
    {
        if (string.IsNullOrEmpty(FbInterID))
            return;
        // The previous visit's interstitial is released before the next one is made.
        if (fb_InterstitialAd != null) fb_InterstitialAd.Dispose();
        // Each call builds and loads a new interstitial, and the delegates are assigned with "=",
        // replacing any set before.
        fb_InterstitialAd = new InterstitialAd(FbInterID);
        fb_InterstitialAd.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        fb_InterstitialAd.InterstitialAdDidLoad = interAdDidLoad;
        fb_InterstitialAd.InterstitialAdDidFailWithError = interAdDidFailWithError;
        fb_InterstitialAd.InterstitialAdDidClose = interAdDidClose;
        fb_InterstitialAd.LoadAd();
    }
    #endregion

    void OnDestroy()
    {
    }
}
