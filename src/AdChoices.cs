/*
 * Drives a small expandable badge. When isAuto is set, Start anchors the badge to the parent
 * corner named by direction, mirrors bg and icon to match, and parks a hidden mask beside it.
 * OnClick(0) toggles the badge. Expanding tweens the anchored X outward by the mask width while
 * the mask fills, and schedules a coroutine that collapses the badge after 2.5 real seconds.
 * OnClick(1) opens a fixed ad-choices page. The isexpand and coroutine fields tie the toggle to
 * its auto-collapse.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class AdChoices : MonoBehaviour
{
		private void Start()
		{
				this.transform.localScale = Vector3.one;
				this.rect = GetComponent<RectTransform>();
				// The size is captured before Start re-anchors the rect, so it is the designed
				// size that both SetInsetAndSizeFromParentEdge calls and the mask offsets reuse.
				this.rect_sizeDelta = this.rect.sizeDelta;
				this.bg = this.transform.Find("bg");
				this.icon = this.transform.Find("icon");
				this.mask = this.transform.Find("mask");
				this.im_mask = this.mask.GetComponent<Image>();
				this.im_mask.fillAmount = 0f;
				this.im_mask.gameObject.SetActive(false);
				RectTransform maskRect = this.mask.GetComponent<RectTransform>();
				// The mask's width and X are read once here, and every expand tween moves the rect
				// by exactly this width.
				this.mask_sizedelta_x = maskRect.sizeDelta.x;
				this.mask_pos_x = maskRect.anchoredPosition.x;
				if (this.isAuto)
				{
						switch (this.direction)
						{
						// The pivot sits at the anchored corner, so the rect grows away from it.
						// bg is mirrored horizontally for the leftward cases and vertically for
						// the top ones, while icon is mirrored only horizontally.
						case AdChoices.ExpandDirection.TopToLeft:
								this.rect.pivot = new Vector2(1f, 1f);
								this.rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, this.rect_Pos_Offest.y, this.rect_sizeDelta.y);
								this.rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, this.rect_Pos_Offest.x, this.rect_sizeDelta.x);
								this.bg.localScale = new Vector3(-1f, -1f, 1f);
								this.icon.localScale = new Vector3(-1f, 1f, 1f);
								// The stored mask X is negated for leftward cases. The half-size
								// term measures the mask position from the rect's centre rather
								// than from the moved pivot.
								this.mask.localPosition = new Vector2(-this.mask_pos_x, 0f) + new Vector2(-this.rect_sizeDelta.x * 0.5f, -this.rect_sizeDelta.y * 0.5f);
								// fillOrigin differs between the leftward and rightward cases so
								// the fill starts from opposite sides.
								this.im_mask.fillOrigin = 0;
								break;
						case AdChoices.ExpandDirection.TopToRight:
								this.rect.pivot = new Vector2(0f, 1f);
								this.rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, this.rect_Pos_Offest.y, this.rect_sizeDelta.y);
								this.rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, this.rect_Pos_Offest.x, this.rect_sizeDelta.x);
								this.bg.localScale = new Vector3(1f, -1f, 1f);
								this.icon.localScale = new Vector3(1f, 1f, 1f);
								this.mask.localPosition = new Vector2(this.mask_pos_x, 0f) + new Vector2(this.rect_sizeDelta.x * 0.5f, -this.rect_sizeDelta.y * 0.5f);
								this.im_mask.fillOrigin = 1;
								break;
						case AdChoices.ExpandDirection.BottomToLeft:
								this.rect.pivot = new Vector2(1f, 0f);
								this.rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, this.rect_Pos_Offest.y, this.rect_sizeDelta.y);
								this.rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, this.rect_Pos_Offest.x, this.rect_sizeDelta.x);
								this.bg.localScale = new Vector3(-1f, 1f, 1f);
								this.icon.localScale = new Vector3(-1f, 1f, 1f);
								this.mask.localPosition = new Vector2(-this.mask_pos_x, 0f) + new Vector2(-this.rect_sizeDelta.x * 0.5f, this.rect_sizeDelta.y * 0.5f);
								this.im_mask.fillOrigin = 0;
								break;
						case AdChoices.ExpandDirection.BottomToRight:
								this.rect.pivot = new Vector2(0f, 0f);
								this.rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, this.rect_Pos_Offest.y, this.rect_sizeDelta.y);
								this.rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, this.rect_Pos_Offest.x, this.rect_sizeDelta.x);
								this.bg.localScale = new Vector3(1f, 1f, 1f);
								this.icon.localScale = new Vector3(1f, 1f, 1f);
								this.mask.localPosition = new Vector2(this.mask_pos_x, 0f) + new Vector2(this.rect_sizeDelta.x * 0.5f, this.rect_sizeDelta.y * 0.5f);
								this.im_mask.fillOrigin = 1;
								break;
						}
				}
		}

		/// <summary>
		/// Waits 2.5 s of real time and then repeats click 0; it is started only on expansion, so
		/// it collapses the badge.
		/// </summary>
		private IEnumerator DelayOnClick(int index)
		{
				yield return StartCoroutine(GameHelper.Init.WaitForRealSeconds(2.5f));
				this.OnClick(index);
		}

		/// <summary>
		/// Index 0 acts only when isAuto is set, and index 2 does nothing.
		/// </summary>
		public void OnClick(int index)
		{
				switch (index)
				{
				case 0:
						if (this.isAuto)
						{
								if (this.isexpand)
								{
										// Stopping the pending auto-collapse first keeps a manual
										// collapse from being followed by a second OnClick(0) that
										// would expand the badge again.
										StopCoroutine(this.coroutine);
										// Slides back to where Start anchored it: minus the offset
										// for the right-anchored leftward cases, plus it for the
										// others; 0.5 s, unscaled time, matching the expand tween.
										bool toLeft = this.direction == AdChoices.ExpandDirection.TopToLeft || this.direction == AdChoices.ExpandDirection.BottomToLeft;
										this.rect.DOAnchorPosX(toLeft ? -this.rect_Pos_Offest.x : this.rect_Pos_Offest.x, 0.5f, false).SetUpdate(true);
										// The mask is hidden only after the fill reaches 0, so the
										// shrink animation stays visible, and not if the button has
										// expanded again meanwhile.
										this.im_mask.DOFillAmount(0f, 0.5f).SetUpdate(true).OnComplete(delegate()
										{
												if (!this.isexpand) this.im_mask.gameObject.SetActive(false);
										});
										this.isexpand = false;
								}
								else
								{
										// The mask is activated before its fill tween starts so
										// that the growth is visible.
										this.im_mask.gameObject.SetActive(true);
										switch (this.direction)
										{
										case AdChoices.ExpandDirection.TopToLeft:
												// Leftward cases rest at minus the offset and
												// subtract the mask width; with offset.x 10 and
												// mask width 120 the target X is -130.
												this.rect.DOAnchorPosX(-this.mask_sizedelta_x - this.rect_Pos_Offest.x, 0.5f, false).SetUpdate(true);
												this.im_mask.DOFillAmount(1f, 0.5f).SetUpdate(true);
												this.isexpand = true;
												break;
										case AdChoices.ExpandDirection.TopToRight:
												// Rightward cases mirror the leftward ones with
												// positive values; offset.x 10 and a mask width of
												// 120 give X 130.
												this.rect.DOAnchorPosX(this.mask_sizedelta_x + this.rect_Pos_Offest.x, 0.5f, false).SetUpdate(true);
												this.im_mask.DOFillAmount(1f, 0.5f).SetUpdate(true);
												this.isexpand = true;
												break;
										case AdChoices.ExpandDirection.BottomToLeft:
												this.rect.DOAnchorPosX(-this.mask_sizedelta_x - this.rect_Pos_Offest.x, 0.5f, false).SetUpdate(true);
												this.im_mask.DOFillAmount(1f, 0.5f).SetUpdate(true);
												this.isexpand = true;
												break;
										case AdChoices.ExpandDirection.BottomToRight:
												this.rect.DOAnchorPosX(this.mask_sizedelta_x + this.rect_Pos_Offest.x, 0.5f, false).SetUpdate(true);
												this.im_mask.DOFillAmount(1f, 0.5f).SetUpdate(true);
												this.isexpand = true;
												break;
										}
										// Each expansion starts a new coroutine and keeps it so
										// that a manual collapse can stop it.
										this.coroutine = StartCoroutine(this.DelayOnClick(0));
								}
						}
						break;
				case 1:
						// Hands the fixed page address to the platform, which opens it outside the
						// game.
						Application.OpenURL(AdChoices.FbChoicesUrl);
						break;
				case 2:
						break;
				}
		}

		private const string FbChoicesUrl = "https://m.facebook.com/ads/ad_choices";

		public bool isAuto = true;

		public AdChoices.ExpandDirection direction;

		public Vector2 rect_Pos_Offest;

		private RectTransform rect;

		private Transform bg;

		private Transform icon;

		private Transform mask;

		private Image im_mask;

		private float mask_sizedelta_x;

		private float mask_pos_x;

		private bool isexpand;

		private Coroutine coroutine;

		private Vector2 rect_sizeDelta;
}
