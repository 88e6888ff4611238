/*
 * Keeps one persistent instance that relays ad availability and completion as static events.
 * Availability arrives as "1" or "0" through Vungle_adPlayableEvent. Once Playable is true, later
 * reports are only re-broadcast until playAd clears the flag and plays from whichever source last
 * reported. While unityRequest is set and ADCPlayCount is below ADScript.UpperLimit, Update polls
 * UnityAdHelper every 20 s.
 */
using System;
using UnityEngine;

public class Vungle : MonoBehaviour
{
		public static event EventHandler<ADEventArgs> onAdFinishedEvent;

		public static event EventHandler<ADEventArgs> adPlayableEvent;

		public static bool Playable { get; private set; }

		private void Awake()
		{
				// The first instance survives scene loads and becomes Init, and any later copy
				// destroys itself.
				if (Vungle.Init == null)
				{
						DontDestroyOnLoad(gameObject);
						Vungle.Init = this;
				}
				else if (Vungle.Init != this)
				{
						Destroy(gameObject);
				}
		}

		private void DebugLog(string message)
		{
		}

		public void Vungle_onAdFinishedEvent(string obj)
		{
				// Any string other than "1" counts as not finished.
				bool result = obj == "1";
				if (Vungle.onAdFinishedEvent != null)
				{
						Vungle.onAdFinishedEvent(this, new ADEventArgs(result));
				}
		}

		public void Vungle_adPlayableEvent(string obj)
		{
				this.Vungle_adPlayableEvent(obj, VideoSource.Vungle);
		}

		public void Vungle_adPlayableEvent(string obj, VideoSource vs)
		{
				this.DebugLog("Vungle_adPlayableEvent " + obj + "," + vs.ToString());
				if (Vungle.Playable)
				{
						if (Vungle.adPlayableEvent != null)
						{
								Vungle.adPlayableEvent(this, new ADEventArgs(Vungle.Playable));
						}
				}
				else
				{
						bool playable = obj == "1";
						this.videoSource = vs;
						Vungle.Playable = playable;
						if (Vungle.Playable)
						{
								// A failed report from the Vungle source turns polling on. A
								// success from either source turns it off, and a failure from the
								// polled source leaves it on.
								this.unityRequest = false;
						}
						else if (vs == VideoSource.Vungle)
						{
								this.unityRequest = true;
						}
						if (Vungle.adPlayableEvent != null)
						{
								Vungle.adPlayableEvent(this, new ADEventArgs(playable));
						}
				}
		}

		public void playAd()
		{
				Vungle.Playable = false;
				if (this.videoSource == VideoSource.Vungle)
				{
						GameHelper.Init.JavaCall("PlayVungle");
				}
				else
				{
						UnityAdHelper.Instance.ShowFullAd();
				}
		}

		private void Update()
		{
				if (this.unityRequest && GameDataManager.gameData.ADCPlayCount < ADScript.UpperLimit)
				{
						this.unityWaitTime -= Time.deltaTime;
						if (this.unityWaitTime <= 0f)
						{
								this.DebugLog("Unity ads Start ");
								bool ready = UnityAdHelper.Instance.IsReady();
								this.Vungle_adPlayableEvent(ready ? "1" : "0", VideoSource.UnityAds);
								this.unityWaitTime = 20f;
						}
				}
		}

		public static Vungle Init;

		private VideoSource videoSource;

		public bool unityRequest;

		private float unityWaitTime = 20f;
}
