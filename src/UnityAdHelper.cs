/*
 * Keeps one persistent instance that initializes Unity Ads on supported platforms and shows the
 * "rewardedVideo" placement on request, reporting the result to
 * Vungle.Init.Vungle_onAdFinishedEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UnityAdHelper : MonoBehaviour {

	public static UnityAdHelper Instance;

	private void Awake () {
		// The first instance becomes the singleton and survives scene loads; any later copy
		// destroys its own GameObject.
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else
		if (Instance != this)
		{
			Destroy(this.gameObject);
		}
	}

	private void Start () {

		//Initialize
		if(Advertisement.isSupported){
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);	
		}
	
	}

	private void ResultCallback (ShowResult showResult) {

		Debug.Log (showResult.ToString());

		// Skipped and failed results both report "0".
		if (showResult == ShowResult.Finished) {
			Vungle.Init.Vungle_onAdFinishedEvent ("1");
		} else {
			Vungle.Init.Vungle_onAdFinishedEvent ("0");
		}

	}


	public bool ShowFullAd () {

		//Show Unity Ad
		if (Advertisement.IsReady ("rewardedVideo") ) {

			//Set options
			ShowOptions so = new ShowOptions();
			so.resultCallback += ResultCallback;

			//Show ad
			Advertisement.Show ("rewardedVideo", so);

			// True only means the show was requested; completion arrives later through
			// ResultCallback.
			return true;

		}

		return false;
	}


	public bool IsReady () {
		return Advertisement.IsReady ("rewardedVideo");
	}

}
