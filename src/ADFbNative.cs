/*
 * Fills UI fields on this object from one Audience Network native ad. Start calls LoadFbNative,
 * which picks the placement id once from Type and then starts the loadNative coroutine, guarded by
 * isEnable. The coroutine hides both error groups, waits, creates a NativeAd bound to the target
 * object and up to four buttons, and subscribes the callbacks. On success it shows
 * HideObjectIfError again, copies the texts, starts the image loads and raises NativeSuccessed,
 * while OnGUI keeps copying the sprites. On failure it shows ShowObjectIfError and raises
 * NativeFailed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using AudienceNetwork;
using System;

[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]
public class ADFbNative : MonoBehaviour
{
    private const string FbNativeID_Achieve = "YOUR_FB_NATIVE_ACHIEVE_PLACEMENT_ID";
    private const string FbNativeID_Test = "YOUR_FB_NATIVE_TEST_PLACEMENT_ID";

    private const string AbNativeID_Test = "YOUR_ADMOB_NATIVE_TEST_UNIT_ID";

    /// <summary>
    /// Receives the source and a message: either the caught exception text or the error string from
    /// the library.
    /// </summary>
    public Action<NativeType,string> NativeFailed;
    public Action<NativeType> NativeSuccessed;

    private NativeAd fb_NativeAd;
    /// <summary>
    /// Becomes true after a successful load, so the next LoadFbNative disposes the old ad and
    /// reloads.
    /// </summary>
    private bool isLoaded;
    /// <summary>
    /// Set while a loadNative run is in progress, so overlapping requests are dropped.
    /// </summary>
    private bool isEnable;
    /// <summary>
    /// Ensures the id is chosen from Type only once.
    /// </summary>
    private bool isInit;
    private string fbId;

    [Header("Common:")]
    public NativeRequestType Type;
    public GameObject TargetGameObject;
    [Tooltip("Facebook request failed should hide some gameObject")]
    public Transform[] HideObjectIfError;
    [Tooltip("Facebook request failed should show some gameObject")]
    public Transform[] ShowObjectIfError;
    [Header("Text:")]
    public Text title;
    public Text socialContext;
    public Text body;

    [Header("Images:")]
    public Image coverImage;
    public Image iconImage;

    [Header("Buttons:")]
    public Text callToAction;
    public Button callToActionButton;
    public Button callToActionButton1;
    public Button callToActionButton2;
    public Button callToActionButton3;

    private bool isAutoShow;
    
    void Start()
    {
        LoadFbNative();
    }

    public void LoadFbNative()
    {
        if (!isInit)
        {
            // Only the Achieve case assigns fbId here.
            switch (Type)
            {
                case NativeRequestType.Achieve:
                    fbId = FbNativeID_Achieve;
                    break;
                case NativeRequestType.Gift:
                    isAutoShow = false;
                    break;
                case NativeRequestType.Package:
                    break;
                case NativeRequestType.Vole:
                    break;
                case NativeRequestType.Quit:
                    break;
                default:
                    break;
            }
            isInit = true;
        }
        // Cleared only at the end of loadNative, so a second call during a load returns at once.
        if (isEnable)
            return;
        isEnable = true;
        // A reload disposes the old ad and waits 1 s, while a first load waits 0.1 s. Counting the
        // closing wait of time * 2, the guard lasts about 0.3 s for a first load and 3 s for a
        // reload.
        if (isLoaded)
        {
            hideFacebookNative();
            isLoaded = false;
            StartCoroutine(loadNative(1f));
        }
        else
        {
            StartCoroutine(loadNative(0.1f));
        }
    }

    IEnumerator loadNative(float time)
    {
        // Both groups are hidden while loading. On success HideObjectIfError is shown again, on
        // failure ShowObjectIfError.
        foreach (var hide in HideObjectIfError)
        {
            hide.gameObject.SetActive(false);
        }
        foreach (var show in ShowObjectIfError)
        {
            show.gameObject.SetActive(false);
        }
        yield return StartCoroutine(GameHelper.Init.WaitForRealSeconds(time));
        OnLog("#### Native ad start loading : " + Type);
        try
        {
            // Falls back to this component's own GameObject when no target is set.
            GameObject _gameObject = TargetGameObject == null ? gameObject : TargetGameObject;
            fb_NativeAd = new NativeAd(fbId);
            // Registers the target for impressions and the four buttons as click areas; unassigned
            // buttons are passed as null.
            fb_NativeAd.RegisterGameObjectForImpression(_gameObject, callToActionButton, callToActionButton1, callToActionButton2, callToActionButton3);
            fb_NativeAd.NativeAdDidLoad += nativeAdDidLoad;
            fb_NativeAd.NativeAdDidFailWithError += nativeAdDidFailWithError;
            fb_NativeAd.NativeAdWillLogImpression += nativeAdWillLogImpression;
            fb_NativeAd.NativeAdDidClick += nativeAdDidClick;
            fb_NativeAd.LoadAd();
        }
        catch (Exception e)
        {
            string msg = "#### Native ad loading exception : " + e.Message + " .request id : " + fbId;
            OnLog(msg);
            hideFacebookNative();
            if (NativeFailed != null)
            {
                NativeFailed(NativeType.Facebook,msg);
            }
        }
        // Keeps the guard set a little longer after LoadAd returns, while the callbacks may still
        // arrive.
        yield return StartCoroutine(GameHelper.Init.WaitForRealSeconds(time * 2));
        isEnable = false;
    }

    void OnLog(string msg)
    {
    }

    private void nativeAdDidLoad()
    {
        OnLog("#### Facebook Native ad loaded.request id : " + fbId);
        OnLog("#### Facebook Loading images...");
        OnLog("####" + fb_NativeAd.ToString());
        isLoaded = true;
        foreach (var show in HideObjectIfError)
        {
            show.gameObject.SetActive(true);
        }

        // The image loads run as coroutines on this behaviour, so they stop if its GameObject is
        // disabled or destroyed.
        StartCoroutine(fb_NativeAd.LoadIconImage(fb_NativeAd.IconImageURL));
        StartCoroutine(fb_NativeAd.LoadCoverImage(fb_NativeAd.CoverImageURL));
        if (title != null)
        {
            title.text = fb_NativeAd.Title;
        }
        if (body != null)
        {
            body.text = fb_NativeAd.Body;
        }
        if (socialContext != null)
        {
            socialContext.text = fb_NativeAd.SocialContext;
        }
        // A label that already has text keeps it and is not overwritten by the ad's call to
        // action.
        if (callToAction != null && string.IsNullOrEmpty(callToAction.text))
        {
            callToAction.text = fb_NativeAd.CallToAction;
        }
        if (NativeSuccessed != null)
        {
            NativeSuccessed(NativeType.Facebook);
        }
    }

    private void nativeAdDidFailWithError(string error)
    {
        isLoaded = false;
        // Only the failure group is shown; the success group stays hidden from loadNative.
        foreach (var show in ShowObjectIfError)
        {
            show.gameObject.SetActive(true);
        }
        if (NativeFailed != null)
        {
            NativeFailed(NativeType.Facebook,error);
        }
        OnLog("#### Facebook Native ad failed to load with error: " + error + " .request id : " + fbId);
        OnLog("#### Facebook NativeAd was destroyed! because failed");
    }

    private void nativeAdWillLogImpression()
    {
        OnLog("#### Facebook Native ad logged impression .request id : " + fbId);
    }

    private void nativeAdDidClick()
    {
        OnLog("#### Facebook Native ad clicked .request id : " + fbId);
    }

    public void hideFacebookNative()
    {
        // The handlers are removed before Dispose, so no callback reaches this object afterwards.
        // Calling this again, or with no ad, is harmless.
        if (fb_NativeAd != null)
        {
            fb_NativeAd.NativeAdDidLoad -= nativeAdDidLoad;
            fb_NativeAd.NativeAdDidFailWithError -= nativeAdDidFailWithError;
            fb_NativeAd.NativeAdWillLogImpression -= nativeAdWillLogImpression;
            fb_NativeAd.NativeAdDidClick -= nativeAdDidClick;
            fb_NativeAd.Dispose();
            fb_NativeAd = null;
        }
        OnLog("#### Facebook NativeAd was destroyed!");
    }

    void OnGUI()
    {
        // Runs on every GUI event and reassigns both sprites each time, so the images appear once
        // their load coroutines finish.
        if (fb_NativeAd != null)
        {
            if (coverImage != null)
            {
                if (!coverImage.gameObject.activeSelf)
                {
                    coverImage.gameObject.SetActive(true);
                }
                coverImage.sprite = fb_NativeAd.CoverImage;
            }
            if (iconImage != null)
            {
                if (!iconImage.gameObject.activeSelf)
                {
                    iconImage.gameObject.SetActive(true);
                }
                iconImage.sprite = fb_NativeAd.IconImage;
            }
        }
    }

    void OnDestroy()
    {
        // Releases the ad when the component goes away.
        hideFacebookNative();
    }
}
