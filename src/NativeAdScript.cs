/*
 * Shows an Audience Network native ad inside a UI panel. LoadAd picks the placement id from
 * NativaAdPlace, shows a random tip, disposes any earlier ad, and creates a new one with its
 * buttons and event handlers. The load handler fills the texts and starts the image coroutines,
 * and OnGUI copies the images into the UI as they arrive. The failure handler clears the UI and
 * notifies a listener. OnDestroy unsubscribes and disposes.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

using AudienceNetwork;


public class NativeAdScript : MonoBehaviour {
	public Button actionButton;
	public Button actionButton1;
	public Button actionButton2;
	public Button actionButton3;
	public Image iconImage;
	public Image coverImage;
	[HideInInspector]
	public RectTransform mRectTransform;
	public NativaAdPlace NativaAdPlace;
	/// <summary>
	/// Optional listener callbacks, raised after a successful load fills the texts or when loading
	/// fails. Both are null-checked.
	/// </summary>
	public Action NativeAdCoverFinished;
	public Action NativeAdLoadFailed;
	public Text title;
	public Text socialContext;
	public Text callToAction;
	public Text TipText;
	
	private NativeAd nativeAd;
	private string AdId = string.Empty;
	
	private string[] TipString = new string[] {
		"Money is not everything. There's Mastercard & Visa.",
		"One should love animals. They are so tasty.",
		"Save water. Shower with your girlfriend.",
		"Love the neighbor. But don't get caught.",
		"Every man should marry. After all, happiness is not the only thing in life.",
		"The wise never marry, And when they marry they become otherwise.",
		"Success is a relative term. It brings so many relatives.",
		"Never put off the work till tomorrow what you can put off today.",
		"Love is photogenic. It needs darkness to develop.",
		"Children in backseats cause accidents. Accidents in backseats cause children.",
		"\"Your future depends on your dreams.\" So go to sleep.",
		"There should be a better way to start a day than waking up every morning.",
		"\"Hard work never killed anybody.\" But why take the risk?",
		"\"Work fascinates me.\" I can look at it for hours!",
		"God made relatives; Thank God we can choose our friends.",
		"When two's company, three's the result!",
		"A dress is like a barbed fence. It protects the premises without restricting the view."
	};
	/// <summary>
	/// Set after each successful setup, so the next LoadAd disposes the previous ad before
	/// replacing it.
	/// </summary>
	private bool load = false;
	
	public void LoadAd()
	{
		mRectTransform = GetComponent<RectTransform>();
		switch (NativaAdPlace) {
		case global::NativaAdPlace.PackagePage:
			AdId = "YOUR_PLACEMENT_ID";
			break;
		case global::NativaAdPlace.ShopPage:
			AdId = string.Empty;
			break;
		}
		// Integer Range excludes its upper bound, so any tip index can be drawn.
		TipText.text = TipString [UnityEngine.Random.Range (0, TipString.Length)];
		// A setup exception is logged and swallowed. In that case load is not updated and the
		// callbacks are not raised.
		try
		{
			if(load)
			{
				nativeAd.Dispose();
			}
			nativeAd = new NativeAd(AdId);
			// The listed buttons are registered with the ad along with this object for
			// impressions.
			nativeAd.RegisterGameObjectForImpression(gameObject, new Button[] {actionButton, actionButton1, actionButton2,actionButton3});
			nativeAd.NativeAdDidLoad += Custom_NativeAdDidLoad;
			nativeAd.NativeAdDidFailWithError += Custom_NativeAdDidFailWithError;
			nativeAd.NativeAdWillLogImpression += Custom_NativeAdWillLogImpression;
			nativeAd.NativeAdDidClick += Custom_NativeAdDidClick;
			nativeAd.LoadAd();
			load = true;
		}catch(Exception error)
		{
			Debug.Log("Init native ad error : " + error.Message);
			return;
		}
	}
	
	/// <summary>
	/// Handlers are removed before Dispose, so no event can reach this destroyed object.
	/// </summary>
	void OnDestroy()
	{
		if (nativeAd == null)
			return;
		nativeAd.NativeAdDidLoad -= Custom_NativeAdDidLoad;
		nativeAd.NativeAdDidFailWithError -= Custom_NativeAdDidFailWithError;
		nativeAd.NativeAdWillLogImpression -= Custom_NativeAdWillLogImpression;
		nativeAd.NativeAdDidClick -= Custom_NativeAdDidClick;
		nativeAd.Dispose();
	}
	
	/// <summary>
	/// The image coroutines finish after the load callback, so the sprites are pulled on every GUI
	/// pass until they appear.
	/// </summary>
	void OnGUI()
	{
		if (nativeAd != null) {
			if(iconImage != null) {
				iconImage.sprite = nativeAd.IconImage;
			}
			if(coverImage != null){
				coverImage.sprite = nativeAd.CoverImage;
			}
		}
	}
	
	private void Custom_NativeAdDidClick()
	{
		Debug.Log("Native ad clicked.");
	}
	
	private void Custom_NativeAdWillLogImpression()
	{
		Debug.Log("Native ad logged impression.");
	}
	
	/// <summary>
	/// Clears whatever an earlier ad left in the panel and disposes this ad.
	/// </summary>
	private void Custom_NativeAdDidFailWithError(string error)
	{
		Debug.Log("Native ad failed to load with error: " + error);
		if(NativeAdLoadFailed != null)
		{
			NativeAdLoadFailed();
		}
		if(iconImage != null){
			iconImage.sprite = null;
		}
		if(coverImage != null){
			coverImage.sprite = null;
		}
		if(title != null){
			title.text = string.Empty;
		}
		if(socialContext != null){
			socialContext.text = string.Empty;
		}
		if(nativeAd != null)
		{
			nativeAd.Dispose();
		}
	}
	
	private void Custom_NativeAdDidLoad()
	{
		Debug.Log("Native ad loaded.");
		
		Debug.Log("Loading images...");
		// The coroutines run on this component and deliver the images later. OnGUI picks them up.
		StartCoroutine(nativeAd.LoadIconImage(nativeAd.IconImageURL));
		StartCoroutine(nativeAd.LoadCoverImage(nativeAd.CoverImageURL));
		Debug.Log("Images loaded.");
		
		title.text = nativeAd.Title;
		// socialContext is optional.
		if(socialContext != null)
		{
			socialContext.text = nativeAd.Body;
		}
		callToAction.text = nativeAd.CallToAction;
		// The listener is told only after the texts are in place.
		if(NativeAdCoverFinished != null)
		{
			NativeAdCoverFinished();
		}
	}
}
