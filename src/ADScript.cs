/*
 * Runs a rewarded-video offer button capped at UpperLimit views per local calendar day. Vungle
 * playable events turn the offer on or off, and Update slides the button in after 20 s, counts 7 s
 * down, then slides it back out. Pupup pauses the game, opens the message box and picks its state.
 * PlayBtn_Released plays the video, and a finished event runs RewardAndExit, which animates coins,
 * counts the view, stores the time and credits the coins. The methods share hideTime, uistate,
 * btn_enable and Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using UnityEngine.UI;

public class ADScript : MonoBehaviour
{
    /// <summary>
    /// Five views per day. The box advertises UpperLimit * 2 = 10 coins, which matches the 10 that
    /// ADFinished awards.
    /// </summary>
    public const int UpperLimit = 5;
    /// <summary>
    /// Assigned on every Awake, so the last instance to wake is the one ADCMsgBoxScript calls.
    /// </summary>
    public static ADScript Init;
    public int currencyAwarded = 0;
    public bool VungleEnable = false;

    private float stayTime;
    //AD 展示位置
    private RectTransform mRectTransform;

    //AD特效
    public GameObject SpecialEffectControl;
    //AD彈跳視窗
    public GameObject Go_MsgBox;
    //光圈
    public GameObject shine;
    public Text time;

    private GameObject Go_MsgBox_Clone;
    //UI state
    private int uistate = 0;

    private Action<bool> FinishCallback;
    private bool PopupMsgBox;

    /// <summary>
    /// −1 means no timer is running. Otherwise it counts seconds, and reaching 20 slides the button
    /// in.
    /// </summary>
    private float hideTime = -1f;

    /// <summary>
    /// False during the reward animation, so Exit and PlayBtn_Released do nothing until it ends.
    /// </summary>
    private bool btn_enable = true;

    private float ro_z = 0;

    private bool isstay = false;

    void Awake()
    {
        Init = this;
    }

    // Use this for initialization
    void Start()
    {
        mRectTransform = GetComponent<RectTransform>();
        // The daily count resets whenever the stored view date is not today.
        if (IsNewDay())
        {
            GameDataManager.gameData.ADCPlayCount = 0;
        }
        RegisterEvent();
        // Passes the current playable state through the handler so the button matches it at start.
        Vungle.Init.Vungle_adPlayableEvent(Vungle.Playable ? "1" : "0");
    }

    private void RegisterEvent()
    {
        Vungle.onAdFinishedEvent += Vungle_onAdFinishedEvent;
        Vungle.adPlayableEvent += Vungle_adPlayableEvent;
    }

    private void Vungle_adPlayableEvent(object sender, ADEventArgs obj)
    {
        print("obj.Result : " + obj.Result + " ADCPlayCount : " + GameDataManager.gameData.ADCPlayCount);
        // Once the cap is reached the button slides up to y 40, off screen, and the timer stops.
        if (GameDataManager.gameData.ADCPlayCount >= UpperLimit)
        {
            shine.SetActive(false);
            mRectTransform.DOAnchorPosY(40, 0.5f).SetUpdate(true).SetEase(Ease.InBack);
            hideTime = -1;
            return;
        }
        VungleEnable = obj.Result;
        if (VungleEnable)
        {
            // Starts the 20 s wait before the button slides in.
            hideTime = 0;
            shine.SetActive(true);
        }
        else
        {
            mRectTransform.DOAnchorPosY(40, 0.5f).SetUpdate(true).SetEase(Ease.InBack);
            hideTime = -1;
            shine.SetActive(false);
        }
    }

    private void Vungle_onAdFinishedEvent(object sender, ADEventArgs obj)
    {
        // Coins are granted only on a completed view started from the message box. FinishCallback
        // gets the result either way.
        if (obj.Result&&PopupMsgBox)
        {
            ADFinished();
        }
        if (FinishCallback != null)
        {
            FinishCallback(obj.Result);
        }
    }

    void CancelEvent()
    {
        Vungle.onAdFinishedEvent -= Vungle_onAdFinishedEvent;
        Vungle.adPlayableEvent -= Vungle_adPlayableEvent;
    }

    private void ADFinished()
    {
        Time.timeScale = 1;
        // Sets the reward to 10 coins and plays the animation without forcing the box to close.
        currencyAwarded = 10;
        StartCoroutine(RewardAndExit(false));
    }

    public void Exit()
    {
        if (btn_enable)
        {
            // With a reward pending, Exit plays the reward and closes the box. With none, it just
            // closes the box and resumes time.
            if (this.currencyAwarded > 0)
            {
                StartCoroutine(RewardAndExit(true));
            }
            else if (currencyAwarded == 0)
            {
                if (Go_MsgBox_Clone != null)
                {
                    Time.timeScale = 1;
                    Destroy(Go_MsgBox_Clone);
                    Go_MsgBox_Clone = null;
                }
            }
        }
    }

    IEnumerator RewardAndExit(bool exit)
    {
        Time.timeScale = 1;
        btn_enable = false;
        GameObject go = (GameObject)Instantiate(SpecialEffectControl);
        GameObject cvs_Main = GameObject.Find("Canvas");
        go.transform.SetParent(cvs_Main.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        Text lb_count = go.transform.Find("Text").GetComponent<Text>();
        lb_count.text = "x" + currencyAwarded;
        Vector3 targetPos = cvs_Main.transform.Find("go_Coin").transform.localPosition + new Vector3(-15f, 0, 0);
        // The middle point lies one fifth of the way from the target toward the start and 20 units
        // below the target. For example, a start of (0,0) and a target of (200,300) give a middle
        // point of (160,280).
        Vector3[] path = { go.transform.localPosition, new Vector3((go.transform.localPosition.x - targetPos.x) / 5 + targetPos.x , targetPos.y - 20 , 0), targetPos };
        go.transform.DOLocalPath(path, 1, PathType.CatmullRom).SetEase(Ease.OutQuart);
        // The view count, date and coins are updated only after the 1 s flight.
        yield return StartCoroutine(GameHelper.Init.WaitForRealSeconds(1));
        GameDataManager.gameData.ADCPlayCount++;
        GameDataManager.gameData.ADCLastTime = DateTime.Now;
        GameDataManager.Init.ChangeCoin(currencyAwarded, "normal");
        Destroy(go);
        currencyAwarded = 0;
        btn_enable = true;
        // PlayAD clears VungleEnable, so the box closes unless a playable event has arrived since.
        // It also closes when exit is requested or the cap is reached; otherwise the 20 s timer
        // restarts.
        if (exit || GameDataManager.gameData.ADCPlayCount >= UpperLimit || !VungleEnable)
        {
            shine.SetActive(false);
            if (Go_MsgBox_Clone != null)
            {
                Destroy(Go_MsgBox_Clone);
                Go_MsgBox_Clone = null;
            }
            hideTime = -1;
        }
        else
        {
            hideTime = 0;
        }
    }

    public void Pupup()
    {
        // Pauses the game while the box is open. An existing box is reused instead of building a
        // second one.
        Time.timeScale = 0;
        uistate = 3;
        if (Go_MsgBox_Clone == null)
        {
            GameObject Canvas = GameObject.Find("Canvas");
            Go_MsgBox_Clone = Instantiate(Go_MsgBox) as GameObject;
            Go_MsgBox_Clone.transform.SetParent(Canvas.transform, false);
        }
        Go_MsgBox_Clone.SetActive(true);
        if (IsNewDay())
        {
            GameDataManager.gameData.ADCPlayCount = 0;            
        }
        // At the cap the state is 4. With a video ready it is 0 on a new day or 5 otherwise, and
        // with no video it is 3. For example, 2 views today with a video ready gives state 5.
        if (GameDataManager.gameData.ADCPlayCount >= UpperLimit)
        {
            uistate = 4;
            shine.SetActive(false);
            hideTime = -1;
        }
        else if (GameDataManager.gameData.ADCPlayCount < UpperLimit && VungleEnable)
        {
            if (IsNewDay())
            {
                uistate = 0;
            }
            else
            {
                uistate = 5;
            }
        }
        else
        {
            uistate = 3;
        }
        // Passes 10 as args[0], the coin figure the box shows.
        Go_MsgBox_Clone.GetComponent<ADCMsgBoxScript>().InitUI(uistate, UpperLimit * 2);
    }

    private bool IsNewDay()
    {
        // Compares local dates only, so the time of day does not matter.
        return DateTime.Now.Date != GameDataManager.gameData.ADCLastTime.Date;
    }


    void OnDestroy()
    {
        CancelEvent();
    }

    public void PlayAD(Action<bool> finishCallback , bool popupMsgBox)
    {
        FinishCallback = finishCallback;
        PopupMsgBox = popupMsgBox;
        // The button counts as unavailable until the next playable event sets this again.
        VungleEnable = false;
        Vungle.Init.playAd();
    }

    public void PlayBtn_Released()
    {
        if (btn_enable)
        {
            // States 0, 1 and 5 start a video and close the box. States 3 and 4 only close the box
            // and resume time.
            switch (uistate)
            {
                case 0:                
                case 1:                
                case 5:
                    PlayAD(null, true);                    
                    // Slides the button out and restarts the 20 s timer.
                    mRectTransform.DOAnchorPosY(40, 0.5f).SetUpdate(true).SetEase(Ease.OutBack);
                    hideTime = 0;
                    if (Go_MsgBox_Clone != null)
                    {
                        Time.timeScale = 1;
                        Destroy(Go_MsgBox_Clone);
                        Go_MsgBox_Clone = null;
                    }
                    break;
                case 3:
                case 4:
                    if (Go_MsgBox_Clone != null)
                    {
                        Destroy(Go_MsgBox_Clone);
                    }
                    Go_MsgBox_Clone = null;
                    Time.timeScale = 1;
                    break;
                default:
                    break;
            }
        }
    }

    void Update()
    {
        // Nothing runs while no video is ready or the cap is reached, so the glow also stops
        // turning.
        if (!VungleEnable || GameDataManager.gameData.ADCPlayCount >= UpperLimit)
            return;
        if (shine.activeSelf)
        {
            shine.transform.rotation = Quaternion.AngleAxis(ro_z, Vector3.forward);
            // Turns the glow one degree per frame, so its speed depends on the frame rate.
            ro_z++;
        }
        if (hideTime >= 0)
        {
            // Time.deltaTime is scaled, so time spent paused with timeScale 0 does not count
            // toward the 20 s.
            hideTime += Time.deltaTime;
            if (hideTime >= 20)
            {
                shine.SetActive(true);
                mRectTransform.DOAnchorPosY(-40, 0.5f).SetUpdate(true).SetEase(Ease.OutBack);
                transform.DOShakeScale(1.25f, 0.35f, 10, 90).SetDelay(0.4f).SetUpdate(true).OnComplete(() => transform.localScale = Vector3.one);
                this.time.text = "7";
                this.stayTime = 7;
                this.isstay = true;
                hideTime = -1;
            }
        }
        if (this.isstay)
        {
            this.stayTime -= Time.deltaTime;
            // Shows the whole seconds left, truncated. Once stayTime drops below 0 the button
            // slides out and the 20 s wait starts again.
            this.time.text = ((int)this.stayTime).ToString();
            if (this.stayTime < 0)
            {
                mRectTransform.DOAnchorPosY(40, 0.5f).SetUpdate(true).SetEase(Ease.InBack);
                isstay = false;
                hideTime = 0;
            }
        }
    }

}
