/*
 * Adjusts a UI element's RectTransform size, anchored position and local scale to the screen's
 * aspect ratio. Init sorts the aspect into one of three cases only once, storing the result in the
 * shared static Config.SizeType and guarding it with Config.IsCalcSize, so every later instance
 * reuses that result. Each instance then applies only the adjustments its own IsSetSize,
 * IsSetPosition and IsSetScale flags select.
 */
using UnityEngine;

public class AdaptiveHelper : MonoBehaviour
{
    /// <summary>
    /// Each flag turns on one independent adjustment in Init, and all three may be combined on one
    /// element.
    /// </summary>
    public bool IsSetSize, IsSetPosition, IsSetScale;

    public Vector3 Position = Vector3.zero;

    /// <summary>
    /// Holds the scale after adjustment, and is written only when IsSetScale is true.
    /// </summary>
    public Vector3 LocalScale { get; set; }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    /// <summary>
    /// Each call multiplies or divides the element's current values again, so calling Init more
    /// than once compounds the adjustment.
    /// </summary>
    public void Init()
    {
        if (!Config.IsCalcSize)
        {
            Config.ScreenWidthS = Screen.width;
            Config.ScreenHeightS = Screen.height;
            // A wider aspect than normal selects width scaling and a narrower one selects height
            // scaling, while only an exact float match selects None.
            if (Config.CurrentAspect == Config.NormalAspect)
            {
                Config.SizeType = SizeType.None;
            }
            else if (Config.CurrentAspect > Config.NormalAspect)
            {
                Config.SizeType = SizeType.CalcWidth;
            }
            else
            {
                Config.SizeType = SizeType.CalcHeight;
            }
            Config.IsCalcSize = true;
        }

        if (IsSetSize)
        {
            RectTransform rectTransform = GetComponent<RectTransform>();
            Vector2 size = rectTransform.sizeDelta;
            switch (Config.SizeType)
            {
                case SizeType.None:
                    break;
                case SizeType.CalcWidth:
                    // For example, with sizeDelta (100, 50) and a SizeFactor of 1.2, CalcWidth
                    // gives (120, 50), while CalcHeight would give (100, about 41.7).
                    rectTransform.sizeDelta = new Vector2(size.x * Config.SizeFactor, size.y);
                    break;
                case SizeType.CalcHeight:
                    rectTransform.sizeDelta = new Vector2(size.x, size.y / Config.SizeFactor);
                    break;
                default:
                    break;
            }
        }

        if (IsSetPosition)
        {
            RectTransform rectTransform = GetComponent<RectTransform>();
            Vector2 positiontemp = rectTransform.anchoredPosition;
            switch (Config.SizeType)
            {
                case SizeType.None:
                    break;
                case SizeType.CalcWidth:
                    rectTransform.anchoredPosition = new Vector2(positiontemp.x * Config.SizeFactor, positiontemp.y);
                    break;
                case SizeType.CalcHeight:
                    rectTransform.anchoredPosition = new Vector2(positiontemp.x, positiontemp.y / Config.SizeFactor);
                    break;
                default:
                    break;
            }
        }

        if (IsSetScale)
        {
            RectTransform rectTransform = GetComponent<RectTransform>();
            Vector3 scale = rectTransform.localScale;

            switch (Config.SizeType)
            {
                case SizeType.None:
                    break;
                case SizeType.CalcWidth:
                    // Scale uses ScaleFactor rather than SizeFactor, and z is kept unchanged in
                    // every case.
                    rectTransform.localScale = new Vector3(scale.x * Config.ScaleFactor, scale.y, scale.z);
                    break;
                case SizeType.CalcHeight:
                    rectTransform.localScale = new Vector3(scale.x, scale.y / Config.ScaleFactor, scale.z);
                    break;
                default:
                    break;
            }
            this.LocalScale = rectTransform.localScale;
        }
    }
}
