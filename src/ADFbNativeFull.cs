/*
 * Shows a full-screen native ad panel. Start stretches the panel over its parent and slides the bg
 * child up from below. It hides the action button and the message, then asks the NativeAdScript on
 * the same object to load. The two load callbacks decide whether the message or the button
 * appears, and a successful load sets isGetAd. OnClick(0), which Escape also reaches, moves a
 * pending gift into PlayerRunGift only when an ad was loaded, and then destroys the panel.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ADFbNativeFull : MonoBehaviour
{
		private void Start()
		{
				RectTransform rectTransform = GetComponent<RectTransform>();
				rectTransform.offsetMin = new Vector2(0f, 0f);
				rectTransform.offsetMax = new Vector2(0f, 0f);
				transform.localScale = Vector3.one;
				Transform bg = transform.Find("bg");
				float y = bg.localPosition.y;
				// The designed Y is read first so the OutBack tween can return there from -1280.
				// SetUpdate(true) runs the tween on unscaled time, so it still plays when the time
				// scale is zero.
				bg.localPosition = new Vector3(0f, -1280f);
				bg.DOLocalMoveY(y, 0.6f, false).SetEase(Ease.OutBack).SetUpdate(true);
				this.noadshow = bg.Find("noadshow").GetComponent<Text>();
				this.btn = bg.Find("btn");
				this.btn_frash = bg.Find("btn_frash");
				this.btn_close = bg.Find("btn_close");
				this.btn_close.gameObject.SetActive(false);
				this.isGetAd = false;
				this.noadshow.text = "No ad show.";
				this.noadshow.gameObject.SetActive(false);
				this.btn.gameObject.SetActive(false);
				this.adFbNative = GetComponent<NativeAdScript>();
				this.adFbNative.NativeAdLoadFailed = delegate()
				{
						this.noadshow.gameObject.SetActive(true);
						this.btn.gameObject.SetActive(false);
				};
				this.adFbNative.NativeAdCoverFinished = delegate()
				{
						this.noadshow.gameObject.SetActive(false);
						this.btn.gameObject.SetActive(true);
						this.isGetAd = true;
				};
				this.adFbNative.LoadAd();
		}

		public void OnClick(int i)
		{
				switch (i)
				{
				case 0:
						if (this.isGetAd && GameDataManager.gameData.PlayerGift > 0)
						{
								GameDataManager.gameData.PlayerRunGift = GameDataManager.gameData.PlayerGift;
								GameDataManager.gameData.PlayerGift = 0;
						}
						Destroy(gameObject);
						break;
				case 1:
						break;
				}
		}

		private void Update()
		{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
						this.OnClick(0);
				}
		}

		private Transform btn;

		private Transform btn_frash;

		private Transform btn_close;

		private NativeAdScript adFbNative;

		private Image mask;

		private Text noadshow;

		private string key;

		private bool isGetAd;
}
