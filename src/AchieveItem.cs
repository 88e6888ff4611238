/*
 * Renders one achievement row from its AchieveInfo and the saved PlayerAchieve flags, and lets the
 * player claim the row's coin bonus. Start picks one of three states: claimed, achieved but
 * unclaimed (a shaking claim button), or in progress (a fill bar and a "current / target" label).
 * Achieved switches a live row to the claim state. OnClick(0) records the claim, pays the bonus
 * and stamps the done mark. SetPosition and Move let a containing list place rows and slide them
 * relative to a stored base Y.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AchieveItem : MonoBehaviour
{
		/// <summary>
		/// Fetches the component on first access and caches it, so repeated SetPosition and Move
		/// calls look it up only once.
		/// </summary>
		public RectTransform RectTransform
		{
				get
				{
						if (this.rect == null)
						{
								this.rect = GetComponent<RectTransform>();
						}
						return this.rect;
				}
		}

		private void Start()
		{
				// The enum value doubles as the index into IsGetReward and IsAchieved, so each
				// AchieveType value has to be a valid index into both arrays.
				this.AchieveIndex = (int)this.AchieveInfo.Type;
				Text title = transform.Find("title").GetComponent<Text>();
				title.text = this.AchieveInfo.Title;
				Text desc = transform.Find("desc").GetComponent<Text>();
				// Desc is a format string whose {0} receives Target; a Desc of "Play {0} hours"
				// with Target 5 shows "Play 5 hours".
				desc.text = string.Format(this.AchieveInfo.Desc, this.AchieveInfo.Target);
				this.bonus = transform.Find("coin/count").GetComponent<Text>();
				this.pgs_bg = transform.Find("pgs_bg");
				Image progress = transform.Find("pgs_bg/pgs").GetComponent<Image>();
				Text progressLabel = transform.Find("pgs_bg/lb").GetComponent<Text>();
				this.done = transform.Find("done");
				this.btn_claim = transform.Find("btn_claim");
				// The claimed check comes before the achieved one, so a row that is both is shown
				// as finished. This branch leaves done in whatever state the prefab gives it.
				if (GameDataManager.gameData.PlayerAchieve.IsGetReward[this.AchieveIndex])
				{
						this.bonus.transform.parent.gameObject.SetActive(false);
						this.pgs_bg.gameObject.SetActive(false);
						this.btn_claim.gameObject.SetActive(false);
				}
				else if (GameDataManager.gameData.PlayerAchieve.IsAchieved[this.AchieveIndex])
				{
						this.bonus.text = this.AchieveInfo.Bonus.ToString();
						this.pgs_bg.gameObject.SetActive(false);
						// Unlike Achieved, this branch does not activate btn_claim, so the button
						// keeps its prefab active state while it shakes for 1.25 s.
						this.btn_claim.DOShakeScale(1.25f, 0.35f, 10, 90f).SetUpdate(true).OnComplete(delegate()
						{
								transform.localScale = Vector3.one;
						});
						this.done.gameObject.SetActive(false);
				}
				else
				{
						this.bonus.text = this.AchieveInfo.Bonus.ToString();
						this.btn_claim.gameObject.SetActive(false);
						switch (this.AchieveInfo.Type)
						{
						case AchieveType.TimeKiller:
								// TotalPlayTime is divided by 3600, so it is treated as seconds
								// and shown in whole hours. For example, 9000 with Target 5 gives
								// a fill of 0.5 and the label "2 / 5".
								progress.fillAmount = GameDataManager.gameData.PlayerAchieve.TotalPlayTime / 3600f / this.AchieveInfo.Target;
								progressLabel.text = (int)(GameDataManager.gameData.PlayerAchieve.TotalPlayTime / 3600f) + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.ReallyLike:
								// SimPlayTime is treated as seconds and shown in whole minutes, in
								// the same way as the case above.
								progress.fillAmount = GameDataManager.gameData.PlayerAchieve.SimPlayTime / 60f / this.AchieveInfo.Target;
								progressLabel.text = (int)(GameDataManager.gameData.PlayerAchieve.SimPlayTime / 60f) + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.BeRich:
								// The float cast keeps the ratio fractional. Image.fillAmount
								// clamps to 0..1, so a count past the target simply shows a full
								// bar.
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.GetCoinCount / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.GetCoinCount + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.GoldFinger:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.OncePushCount / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.OncePushCount + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.CoinArchieve:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.TotalUseCount / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.TotalUseCount + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.BigShot:
								// BigShot reads the current coin balance rather than a running
								// total, so spending coins lowers its progress.
								progress.fillAmount = (float)GameDataManager.gameData.OwnCoins / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.OwnCoins + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.GreatWall:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.TotalWallCount / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.TotalWallCount + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.HardWorking:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.TotalDailyQuestCount / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.TotalDailyQuestCount + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.LongArm:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.TotalLongPushCount / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.TotalLongPushCount + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.SkillsStorm:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.GetSpecialCoin / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.GetSpecialCoin + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.LuckySlot:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.TotalSlotCoinsCount / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.TotalSlotCoinsCount + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.Compulsive:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.TotalFavCount / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.TotalFavCount + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.NotBad:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.GetFavPkgCount / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.GetFavPkgCount + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.GodofDozer:
								// GodofDozer and AboveandBeyond both measure PlayerLevel and
								// differ only in the Target their AchieveInfo supplies.
								progress.fillAmount = (float)GameDataManager.gameData.PlayerLevel / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerLevel + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.AboveandBeyond:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerLevel / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerLevel + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.CoinMaster:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.SoldFavCount / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.SoldFavCount + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.Incurable:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.TotalLostCount / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.TotalLostCount + " / " + this.AchieveInfo.Target;
								break;
						case AchieveType.ToLayalty:
								progress.fillAmount = (float)GameDataManager.gameData.PlayerAchieve.TotalRowDays / this.AchieveInfo.Target;
								progressLabel.text = GameDataManager.gameData.PlayerAchieve.TotalRowDays + " / " + this.AchieveInfo.Target;
								break;
						}
						this.done.gameObject.SetActive(false);
				}
		}

		/// <summary>
		/// Switches a row that is showing progress into the claim state, with an active, shaking
		/// button. It does not change any saved flag.
		/// </summary>
		public void Achieved()
		{
				this.pgs_bg.gameObject.SetActive(false);
				this.btn_claim.gameObject.SetActive(true);
				this.btn_claim.DOShakeScale(1.25f, 0.35f, 10, 90f).SetUpdate(true).OnComplete(delegate()
				{
						transform.localScale = Vector3.one;
				});
		}

		/// <summary>
		/// Stores y as the resting position that every later Move offsets from.
		/// </summary>
		public void SetPosition(float y)
		{
				this.originalY = y;
				this.RectTransform.anchoredPosition = new Vector3(0f, y);
		}

		/// <summary>
		/// The target is always originalY plus delta rather than the current position, so calls
		/// never accumulate; Move(50) followed by Move(0) returns the row to its rest Y.
		/// </summary>
		public void Move(float delta)
		{
				this.RectTransform.DOLocalMoveY(this.originalY + delta, 0.8f, false).SetUpdate(true);
		}

		/// <summary>
		/// Only index 0 acts. It sets the reward flag before paying the bonus and hides the claim
		/// and bonus views, which leaves the row in Start's claimed state plus the done stamp.
		/// </summary>
		public void OnClick(int index)
		{
				if (index == 0)
				{
						GameDataManager.gameData.PlayerAchieve.IsGetReward[this.AchieveIndex] = true;
						GameDataManager.Init.ChangeCoin(this.AchieveInfo.Bonus, "normal");
						this.btn_claim.gameObject.SetActive(false);
						this.bonus.transform.parent.gameObject.SetActive(false);
						this.done.gameObject.SetActive(true);
						// done starts at five times its size and shrinks to 1 over 0.4 s of
						// unscaled time, which gives a stamping effect.
						this.done.localScale = new Vector3(5f, 5f, 5f);
						this.done.DOScale(1f, 0.4f).SetUpdate(true);
						// The sound plays only when the saved isSound setting is on, through the
						// AudioSource on this row.
						if (GameDataManager.gameData.isSound)
						{
								GetComponent<AudioSource>().PlayOneShot(this.ac_Done);
						}
				}
		}

		public AchieveInfo AchieveInfo;

		public AudioClip ac_Done;

		private RectTransform rect;

		private int AchieveIndex;

		private float originalY;

		private Transform done;

		private Transform btn_claim;

		private Transform pgs_bg;

		private Text bonus;
}
