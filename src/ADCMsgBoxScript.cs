/*
 * Builds a reward-video message box by switching its child elements on or off for a numbered
 * state. InitUI picks the state, and four helpers each look up one child under "msgBox" by path
 * and set whether it shows and what its Text says. OnClick sends the box's two buttons back to the
 * ADScript singleton, which opened the box and decides what happens next.
 */
using UnityEngine;
using UnityEngine.UI;

public class ADCMsgBoxScript : MonoBehaviour {

    private string key;
	// Use this for initialization
	void Start () {
	    
	}

    /// <summary>
    /// Handles states 0 to 5; any other value matches no case and leaves every element as it was.
    /// States 0, 2 and 5 cast args[0] to int, so it must be a boxed int or the cast throws.
    /// ADScript.Pupup passes UpperLimit * 2, which is 10, so the coin count reads "x10".
    /// </summary>
    public void InitUI(int msg, params object[] args)
    {
        switch (msg)
        {
            case 0:
                CenterMsg(false, string.Empty);
                BottomMsg(true,"Would you like to watch a short video to get this reward?");
                CoinReward(true, (int)args[0]);
                PlayButton(true, "WATCH");
                break;
            case 1:
                CenterMsg(false, string.Empty);
                BottomMsg(true, "Get next reward by watching again.");
                CoinReward(false, 0);
                PlayButton(true, "WATCH");
                break;
            case 2:
                CenterMsg(false, string.Empty);
                BottomMsg(true, "Thanks for watching, this is your reward.");
                CoinReward(true, (int)args[0]);
                PlayButton(true, "CLAIM");
                break;
            case 3:
                // State 3 only calls ToString on args[0], so any argument type works here.
                CenterMsg(true, string.Format("Watch a short video to get {0} coins.\n\n Video is not ready, please come back later.", args[0].ToString()));
                BottomMsg(false, string.Empty);
                CoinReward(false, 0);
                PlayButton(true, "OK");
                break;
            case 4:
                CenterMsg(true, "Thanks for watching.\nPlease come back tomorrow!");
                // The bottom label is made visible but given an empty string.
                BottomMsg(true, string.Empty);
                CoinReward(false, 0);
                PlayButton(true, "OK");
                break;
            case 5:
                CenterMsg(false, string.Empty);
                BottomMsg(true, "Get another reward by watching again.");
                CoinReward(true, (int)args[0]);
                PlayButton(true, "WATCH");
                break;
        }
    }

    /// <summary>
    /// Index 0 closes the box through ADScript.Exit, and index 1 runs the play button logic. Both
    /// go through ADScript.Init, which ADScript sets in its Awake.
    /// </summary>
    public void OnClick(int index)
    {
        switch (index)
        {
            case 0:
                ADScript.Init.Exit();
                break;
            case 1:        
                ADScript.Init.PlayBtn_Released();
                break;
        }
    }

    /// <summary>
    /// Each helper finds its child on every call. A missing path makes Find return null, and
    /// reading .gameObject then throws. Text is written only when the element is shown, so a hidden
    /// element keeps its old text.
    /// </summary>
    private void PlayButton(bool visable, string text)
    {
        GameObject playBtn = transform.Find("msgBox/btn_playVideo").gameObject;
        playBtn.SetActive(visable);
        if (visable)
        {
            GameObject Txt_play = playBtn.transform.Find("Text").gameObject;
            Txt_play.GetComponent<Text>().text = text;
        }
    }
    private void CoinReward(bool visable, int count)
    {
        GameObject Im_Coin = transform.Find("msgBox/im_coin").gameObject;
        GameObject Txt_Count = transform.Find("msgBox/lb_count").gameObject;
        Im_Coin.SetActive(visable);
        // The count label shows only for a positive count. For example, CoinReward(true, 0) shows
        // the coin icon with no "xN" label.
        if (visable&&count>0)
        {
            Txt_Count.SetActive(visable);
            Txt_Count.GetComponent<Text>().text = "x" + count.ToString();
        }
        else
        {
            Txt_Count.SetActive(false);
        }
    }
    private void CenterMsg(bool visable, string text)
    {
        GameObject Txt_center = transform.Find("msgBox/lb_tips_center").gameObject;
        Txt_center.SetActive(visable);
        if (visable)
            Txt_center.GetComponent<Text>().text = text;
    }
    private void BottomMsg(bool visable, string text)
    {
        GameObject Txt_bottom = transform.Find("msgBox/lb_tips_bottom").gameObject;
        Txt_bottom.SetActive(visable);
        if (visable)
            Txt_bottom.GetComponent<Text>().text = text;
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
