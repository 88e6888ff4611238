/*
 * Runs the main coin-pusher scene frame by frame. Start finds the scene's panels, labels, buttons
 * and four walls by name, caches them, and restores saved wall and cooldown state. Update then
 * polls shared state in GameDataManager.gameData, PlayRecord, Config and Special, and drives the
 * labels, cooldown fills, slot lights, wall movement, level-up and prize animations and
 * achievement badges. Other code raises one-shot flags such as LevelUp, PrizeUp, Shock, GoldRain
 * and SlotCountChange, and Update clears each one after acting on it. Player actions arrive in
 * OnClick as integer codes. The static CoinList tracks spawned board objects, and spawning goes
 * out by SendMessage to methods such as AddCoins, AddSilverCoin and BigCoin on this GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RefreshCoin : MonoBehaviour
{
    /// <summary>
    /// Update and SpecialCoin set LongPush on this component after a level-up or a "Slider"
    /// special.
    /// </summary>
    private SliderMove Slider;
    private GameObject achieveScript;
    /// <summary>
    /// Update invokes this with the pending achievement index, and only when that index lies
    /// between 0 and Config.AchieveCount - 1.
    /// </summary>
    public Action<int> OnAchieved;
    /// <summary>
    /// Static, so every instance shares it and it outlives a scene reload. Holds every spawned
    /// board object. Entries destroyed elsewhere compare equal to null, and Update prunes them.
    /// </summary>
    public static List<GameObject> CoinList;
    private Text CoinCountStroke;
    private Text CoinCount;
    private Text Exp;
    private Text Clock;
    private Text Level;
    private Text Money;
    private Text AchieveCount;
    public Transform coin;
    public Texture2D t_Wall;
    public Texture2D t_Shock;
    /// <summary>
    /// The four coin indicators. StarTexture[0] marks a filled slot and StarTexture[1] an empty
    /// one.
    /// </summary>
    private RawImage[] Stars;
    public Texture2D[] StarTexture;
    private RawImage Process;
    private RawImage CDIcon;
    private Image RateImage;
    private GameObject Tap;
    private float TapTime;
    /// <summary>
    /// Walls, WallsMC and WallsMR share one index from 0 to 3, matching the scene names Wall1 to
    /// Wall4 and the entries of gameData.WallUp.
    /// </summary>
    private GameObject[] Walls = new GameObject[4];
    private MeshCollider[] WallsMC = new MeshCollider[4];
    private MeshRenderer[] WallsMR = new MeshRenderer[4];
    private GameObject Shop;
    private GameObject CD1;
    private GameObject CD2;
    private Button btn_slot;
    private Animator am_slot;
    private Image[] Lights;
    /// <summary>
    /// The spare fourth position in the light rotation. Each rotation step swaps it with light 0's
    /// old spot.
    /// </summary>
    private Vector3 FirstLightPos = new Vector3(-21f, 27.4f, 0f);
    private Image btn_on;
    private GameObject slot_guang;
    /// <summary>
    /// Starts true so the first SlotCountChange pass, which Start forces, refreshes the lights
    /// without playing the shine animation.
    /// </summary>
    private bool is_slot_animal = true;
    private Text btn_txt;
    private float LightTimer;
    private Image CD_image1;
    private Image CD_image2;
    private GameObject PopUpCD;
    private GameObject Pause;
    public GameObject DailyQuest;
    private GameObject LevelupImage;
    /// <summary>
    /// Any value at or below zero means idle. A level-up sets it to 3 s, and when it drops below
    /// zero the level-up banner is parked at y -600.
    /// </summary>
    private float LevelupTimer = -1f;
    /// <summary>
    /// Together with IsTo, this gives the direction of the Tap hint's bob. True means moving down.
    /// </summary>
    private bool IsBack = true;
    private GameObject btn_Prizes;
    private GameObject Prize;
    private GameObject Prize_Star;
    private GameObject QuestPause;
    private GameObject ico_done;
    private Text QuestText;
    private Text CDTime;
    /// <summary>
    /// isRiseWall is set while walls are up or rising and counting their stay time. isDownWall is
    /// set while they sink after DownWall.
    /// </summary>
    private bool isRiseWall;
    private bool isDownWall;
    /// <summary>
    /// True while the cooldown-purchase dialog is open. PopCDWall picks whether that dialog is for
    /// the wall (true) or the shock (false).
    /// </summary>
    private bool PopupCD;
    private bool PopCDWall;
    private GameObject btn_cd1;
    private GameObject btn_cd2;
    private GameObject btn_needcoin;
    /// <summary>
    /// Copied from PlayRecord when the dialog opens (OnClick 4 or 5), and charged by OnClick 6.
    /// </summary>
    private int CurrentPrice;
    public Sprite[] t_Rate;
    /// <summary>
    /// Timer and phase flag for the rating badge. CheckRateWait false means it is still sliding up,
    /// and true means it is holding for RateWait seconds.
    /// </summary>
    private float RateWait;
    private bool CheckRateWait;
    /// <summary>
    /// WaitShock marks a shock scheduled WaitShockTime seconds ahead. ShockCoins also reads it to
    /// spare "Big" objects.
    /// </summary>
    private bool WaitShock;
    private float WaitShockTime;
    private bool IsTo;
    private GameObject Broke;
    private Text txt_broke;
    private Text lb_offlineCoin;
    /// <summary>
    /// Seconds left in the level-up wall period. isLevelup keeps it counting down.
    /// </summary>
    private float LevelLastTime;
    private bool isLevelup;
    private GameObject im_shock_shine;
    private GameObject im_wall_shine;
    private GameObject UnlockEgypt;
    private GameObject Tips;
    public Material Wall_1;
    public Material Wall_2;
    public AudioClip audio_levelupac;
    public AudioClip audio_coinrainac;
    public AudioClip audio_bianshenac;
    public AudioClip audio_zengsongac;
    public AudioClip audio_toufangfavac;
    public AudioClip audio_missfav;
    public AudioClip audio_done;
    private GameObject cvs_BaseMain;
    private Text btn_gift_Text;
    private Transform go_gift;
    private Transform btn_morecoin;
    /// <summary>
    /// Set when OnClick 20 opens the full-screen ad panel. The next Escape press clears it instead
    /// of opening the pause panel.
    /// </summary>
    private bool giftShow;
    /// <summary>
    /// Bounds for the drop point in OnClick 7. The height is fixed at offset_y, x is clamped to
    /// ±offset_x, and z to offset_min_z..offset_max_z.
    /// </summary>
    public int offset_max_z = 41;
    public int offset_min_z = 28;
    public int offset_x = 26;
    public int offset_y = 40;
    /// <summary>
    /// Lets CheckGift credit the pending run gift only once until OnClick 20 re-arms it.
    /// </summary>
    private bool isCheckGift = true;
    /// <summary>
    /// Limits a collect streak of five or more to a single favorite drop. Update resets it when the
    /// streak window expires.
    /// </summary>
    private bool fallFav;
    // Use this for initialization
    void Start()
    {
        // GameObject.Find only returns active objects, so each panel is looked up while still
        // active and is deactivated only after its reference, or a child reference, has been
        // taken.
        this.LevelupImage = GameObject.Find("LevelupImage");
        this.cvs_BaseMain = GameObject.Find("Canvas");
        this.btn_Prizes = GameObject.Find("btn_Prizes");
        this.Prize = GameObject.Find("Prize");
        // The child has to be read before Prize is deactivated on the next line.
        this.Prize_Star = this.Prize.transform.Find("im_Star").gameObject;
        this.Prize.SetActive(false);
        this.Broke = GameObject.Find("Broke");
        this.Shop = GameObject.Find("Shop");
        this.Shop.SetActive(false);
        this.UnlockEgypt = GameObject.Find("UnlockEgypt");
        this.UnlockEgypt.SetActive(false);
        this.Tips = GameObject.Find("Tips");
        this.Tips.SetActive(false);
        this.Pause = GameObject.Find("Pause");
        this.QuestPause = GameObject.Find("QuestOption");
        // ResetCoin may already have created and filled the list, so it is only created when
        // missing.
        if (RefreshCoin.CoinList == null)
        {
            RefreshCoin.CoinList = new List<GameObject>();
        }
        this.CD1 = GameObject.Find("CD1");
        // The fillAmount of these overlay images shows the remaining cooldown fraction, which
        // Update refreshes.
        this.CD_image1 = (Image)this.CD1.GetComponent("Image");
        this.CD1.SetActive(false);
        this.CD2 = GameObject.Find("CD2");
        this.CD_image2 = (Image)this.CD2.GetComponent("Image");
        this.CD2.SetActive(false);
        im_shock_shine = GameObject.Find("im_shock_shine");
        im_shock_shine.SetActive(false);
        im_wall_shine = GameObject.Find("im_wall_shine");
        im_wall_shine.SetActive(false);

        this.btn_needcoin = GameObject.Find("NeedCoin");
        GameObject _t_go = GameObject.Find("CoinCount");
        this.CoinCount = (Text)_t_go.GetComponent("Text");
        _t_go = GameObject.Find("btn_slot");
        this.btn_slot = _t_go.GetComponent<Button>();
        this.am_slot = _t_go.GetComponent<Animator>();
        // The slot button stays disabled until Update sees the slot count reach 10.
        this.btn_slot.interactable = false;
        this.btn_on = btn_slot.transform.FindChild("btn_on").GetComponent<Image>();
        this.btn_txt = btn_slot.transform.FindChild("btn_txt").GetComponent<Text>();
        this.Lights = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            this.Lights[i] = btn_slot.transform.FindChild("light" + (i + 1)).GetComponent<Image>();
            Lights[i].gameObject.SetActive(false);
        }
        // Fill is count / 10, so a saved count of 6 gives 0.6 and the label "6/10".
        this.btn_on.fillAmount = GameDataManager.gameData.GetSlotCount / 10f;
        this.btn_txt.text = GameDataManager.gameData.GetSlotCount + "/" + 10;
        // Forces Update's first frame to run the slot-light refresh for the saved count.
        GameDataManager.gameData.SlotCountChange = true;
        this.slot_guang = GameObject.Find("guang");
        this.slot_guang.SetActive(false);
        this.ico_done = GameObject.Find("ico_done");
        this.ico_done.SetActive(false);
        _t_go = GameObject.Find("QuestText");
        this.QuestText = _t_go.GetComponent<Text>();
        this.QuestPause.SetActive(false);
        _t_go = GameObject.Find("BrokeTime");
        this.txt_broke = _t_go.GetComponent<Text>();
        _t_go = GameObject.Find("lb_offlineCoin");
        this.lb_offlineCoin = _t_go.GetComponent<Text>();
        this.Broke.SetActive(false);

        _t_go = GameObject.Find("CoinCountStroke");
        this.CoinCountStroke = (Text)_t_go.GetComponent("Text");
        _t_go = GameObject.Find("CDTime");
        this.CDTime = (Text)_t_go.GetComponent("Text");
        _t_go = GameObject.Find("Exp");
        this.Exp = (Text)_t_go.GetComponent("Text");
        _t_go = GameObject.Find("TimeCount");
        this.Clock = (Text)_t_go.GetComponent("Text");
        _t_go = GameObject.Find("LevelCount");
        this.Level = (Text)_t_go.GetComponent("Text");
        _t_go = GameObject.Find("Money");
        this.Money = (Text)_t_go.GetComponent("Text");

        _t_go = GameObject.Find("Rate");
        this.RateImage = _t_go.GetComponent<Image>();
        this.RateImage.gameObject.SetActive(false);

        btn_cd1 = GameObject.Find("btn_cd1");
        btn_cd2 = GameObject.Find("btn_cd2");
        // A cooldown that already ran out in saved data hides its overlay and button and shows the
        // ready shine. A positive value is picked up by Update, which shows the overlay.
        if (GameDataManager.gameData.Shock_CD <= 0f)
        {
            CD1.SetActive(false);
            btn_cd1.SetActive(false);
            im_shock_shine.SetActive(true);
        }


        if (GameDataManager.gameData.Wall_CD <= 0f)
        {
            CD2.SetActive(false);
            btn_cd2.SetActive(false);
            im_wall_shine.SetActive(true);
        }


        _t_go = GameObject.Find("Slider");
        this.Slider = (SliderMove)_t_go.GetComponent("SliderMove");
        _t_go = GameObject.Find("CDIcon");
        this.CDIcon = (RawImage)_t_go.GetComponent("RawImage");
        // Indicators are found by the names star1 to star4 and filled in order.
        this.Stars = new RawImage[4];
        for (int i = 0; i < 4; i++)
        {
            _t_go = GameObject.Find("star" + (i + 1));
            this.Stars[i] = (RawImage)_t_go.GetComponent("RawImage");
        }
        _t_go = GameObject.Find("Process");
        this.Process = (RawImage)_t_go.GetComponent("RawImage");
        this.Tap = GameObject.Find("Tap");
        // i runs from 1 to 4 to match the names Wall1 to Wall4, and each is stored at i - 1. Every
        // wall starts hidden.
        for (int i = 1; i < 5; i++)
        {
            _t_go = GameObject.Find("Wall" + i);
            this.Walls[i - 1] = _t_go;
            this.Walls[i - 1].SetActive(false);
            this.WallsMC[i - 1] = _t_go.GetComponent<MeshCollider>();
            this.WallsMR[i - 1] = _t_go.GetComponent<MeshRenderer>();
        }
        // Walls saved as raised are restored at y 8. That is above the resting height of 2, so
        // Update snaps them to 2 on the next frame. Wall_Time_Normal is not reset, so the saved
        // stay time keeps counting.
        for (int i = 0; i < GameDataManager.gameData.WallUp.Length; i++)
        {
            if (GameDataManager.gameData.WallUp[i])
            {
                this.isRiseWall = true;
                this.isDownWall = false;
                this.Walls[i].SetActive(true);
                GameObject _go = Walls[i];
                _go.transform.position = new Vector3(_go.transform.position.x, 8f, _go.transform.position.z);
                this.WallsMC[i].enabled = true;
            }
        }
        // Found while active, then hidden until OnClick 4 or 5 opens it.
        this.PopUpCD = GameObject.Find("CDLayer");
        this.PopUpCD.SetActive(false);

        // Makes sure a BuffManager exists on the main camera. runEnable is set to true so buffs
        // tick during play. The pause-style panels set it to false.
        if (BuffManager.Current == null && Camera.main.GetComponent<BuffManager>() == null)
        {
            Camera.main.gameObject.AddComponent<BuffManager>();
        }
        BuffManager.Current.runEnable = true;
        //giftbox effect

        btn_gift_Text = cvs_BaseMain.transform.Find("btn_gift/Image/Text").GetComponent<Text>();

        // CompleteTask is subscribed here and unsubscribed in OnDestroy, so the two must stay
        // paired.
        PlayRecord.Current._completeTask += CompleteTask;
        //end giftbox

        GameDataManager.Init.AchieveIndex = -2;

        // fyber rv coins
        FyberManager.Instance.RequestVirtualCurrency();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the exact counts 3, 6, 9 and 10 change the lights. Any other count leaves them as
        // they were, and Start hides them all.
        if (GameDataManager.gameData.SlotCountChange)
        {
            GameDataManager.gameData.SlotCountChange = false;
            if (GameDataManager.gameData.GetSlotCount == 3)
            {
                this.Lights[0].gameObject.SetActive(true);
                this.Lights[1].gameObject.SetActive(false);
                this.Lights[2].gameObject.SetActive(false);
            }
            else if (GameDataManager.gameData.GetSlotCount == 6)
            {
                this.Lights[0].gameObject.SetActive(true);
                this.Lights[1].gameObject.SetActive(true);
                this.Lights[2].gameObject.SetActive(false);
            }
            else if (GameDataManager.gameData.GetSlotCount == 9)
            {
                this.Lights[0].gameObject.SetActive(true);
                this.Lights[1].gameObject.SetActive(true);
                this.Lights[2].gameObject.SetActive(true);
            }
            else if (GameDataManager.gameData.GetSlotCount == 10)
            {
                this.Lights[0].gameObject.SetActive(true);
                this.Lights[1].gameObject.SetActive(true);
                this.Lights[2].gameObject.SetActive(true);
                // Reaching 10 is the only path in this method that enables the slot button.
                this.btn_slot.interactable = true;
            }
            this.btn_on.fillAmount = GameDataManager.gameData.GetSlotCount / 10f;
            this.btn_txt.text = GameDataManager.gameData.GetSlotCount + "/" + 10;
            // Skipped on the first pass (is_slot_animal starts true), so loading a scene with a
            // saved count does not play the shine.
            if (!is_slot_animal)
            {
                // The trigger fires only while the animator is in its normal state, so a running
                // shine is not restarted.
                if (GameDataManager.gameData.GetSlotCount > 0 && GameHelper.Init.IsAnimatorClip("Base Layer.btn_slot_normal", am_slot))
                {
                    this.am_slot.SetTrigger("IsShine");
                }

                if (GameDataManager.gameData.GetSlotCount > 0 && !this.slot_guang.activeSelf)
                {
                    this.slot_guang.SetActive(true);
                }
            }
            is_slot_animal = false;
        }
        // LightTimer only advances while the count is exactly 10, so the lights rotate only when
        // the slot is full.
        if (GameDataManager.gameData.GetSlotCount == 10)
        {
            this.LightTimer += Time.deltaTime;
            if (this.LightTimer > 0.5f)
            {
                this.LightTimer = 0f;
                // Every 0.5 s the three lights shift one slot along a cycle: light0 takes light1's
                // place, light1 takes light2's, and light2 takes the freed FirstLightPos.
                // FirstLightPos then stores light0's old spot. The three lights therefore rotate
                // between four positions.
                Vector3 lastLightPos = this.Lights[0].transform.localPosition;
                this.Lights[0].transform.localPosition = this.Lights[1].transform.localPosition;
                this.Lights[1].transform.localPosition = this.Lights[2].transform.localPosition;
                this.Lights[2].transform.localPosition = this.FirstLightPos;
                this.FirstLightPos = lastLightPos;
            }
        }
        //kill and recover
        if (GameDataManager.gameData.hasShowBroke)
        {
            if (GameDataManager.gameData.OwnCoins == 0)
            {
                this.txt_broke.text = ((int)GameDataManager.gameData.PlayerClock).ToString();
            }
            else
            {
                if (Broke.activeSelf)
                {
                    Broke.SetActive(false);
                }
                GameDataManager.gameData.hasShowBroke = false;
            }
        }
        if (GameDataManager.gameData.OwnCoins > 0 && GameDataManager.gameData.hasShowBroke)
        {
            GameDataManager.gameData.hasShowBroke = false;
        }

        // CollectCoin is a streak count of collected coins. CollectCheck is a one-shot request to
        // rate the streak. Once CollectTimer passes 3 seconds the streak, its timer and the
        // favorite limit all reset.
        if (PlayRecord.CollectCoin != 0)
        {
            if (PlayRecord.CollectCheck)
            {
                PlayRecord.CollectCheck = false;
                this.CheckRate();
            }

            PlayRecord.CollectTimer += Time.deltaTime;
            if (PlayRecord.CollectTimer > 3.0f)
            {
                fallFav = false;
                PlayRecord.CollectCoin = 0;
                PlayRecord.CollectTimer = 0f;
            }
        }

        #region//CD-wall

        // A negative cooldown comes from a purchase (OnClick 6 sets -1) or from the countdown
        // overshooting zero. It ends the cooldown, clamps to exactly 0 (the ready value OnClick 0
        // and 1 test for) and swaps the overlay for the shine.
        if (GameDataManager.gameData.Shock_CD < 0f)
        {
            GameDataManager.gameData.Shock_CD = 0f;
            this.CD1.SetActive(false);
            btn_cd1.SetActive(false);
            im_shock_shine.SetActive(true);
        }
        else if (GameDataManager.gameData.Shock_CD > 0f)
        {
            if (!CD1.activeSelf)
                CD1.SetActive(true);
            if (im_shock_shine.activeSelf)
                im_shock_shine.SetActive(false);
            GameDataManager.gameData.Shock_CD -= Time.deltaTime;
            CD_image1.fillAmount = GameDataManager.gameData.Shock_CD / Config.Shock_CD_Factor;
        }
        if (GameDataManager.gameData.Wall_CD < 0f)
        {
            this.CD2.SetActive(false);
            btn_cd2.SetActive(false);
            GameDataManager.gameData.Wall_CD = 0f;
            im_wall_shine.SetActive(true);
        }
        else if (GameDataManager.gameData.Wall_CD > 0f)
        {
            if (!CD2.activeSelf)
                CD2.SetActive(true);
            if (im_wall_shine.activeSelf)
                im_wall_shine.SetActive(false);
            GameDataManager.gameData.Wall_CD -= Time.deltaTime;
            CD_image2.fillAmount = GameDataManager.gameData.Wall_CD / Config.Wall_CD_Factor;
        }
        #endregion
        // While the purchase dialog is open, the need-coin hint tracks the balance every frame.
        if (this.PopupCD)
        {
            if (GameDataManager.gameData.OwnCoins >= this.CurrentPrice)
            {
                this.btn_needcoin.SetActive(false);
            }
            else
            {
                this.btn_needcoin.SetActive(true);
            }
            // Remaining time is shown as minutes and seconds, with a zero added before each part.
            // For 75.4 s this gives "01:15", and 65.2 s takes the ":0" branch and gives "01:05".
            if (this.PopCDWall)
            {
                if (GameDataManager.gameData.Wall_CD % 60f < 10f)
                {
                    this.CDTime.text = "0" + (int)(GameDataManager.gameData.Wall_CD / 60f) + ":0" + (int)(GameDataManager.gameData.Wall_CD % 60f);
                }
                else
                {
                    this.CDTime.text = "0" + (int)(GameDataManager.gameData.Wall_CD / 60f) + ":" + (int)(GameDataManager.gameData.Wall_CD % 60f);
                }
            }
            else if (GameDataManager.gameData.Shock_CD % 60f < 10f)
            {
                this.CDTime.text = "0" + (int)(GameDataManager.gameData.Shock_CD / 60f) + ":0" + (int)(GameDataManager.gameData.Shock_CD % 60f);
            }
            else
            {
                this.CDTime.text = "0" + (int)(GameDataManager.gameData.Shock_CD / 60f) + ":" + (int)(GameDataManager.gameData.Shock_CD % 60f);
            }
        }
        // wait 
        #region//wait
        if (this.WaitShock && this.WaitShockTime > 0f)
        {
            this.WaitShockTime -= Time.deltaTime;
            if (this.WaitShockTime <= 0f)
            {
                this.WaitShockTime = 0f;
                this.ShockCoins();
            }
        }

        // Another component requests a shock through Config.Shock. It is turned into a shock
        // delayed by 1 s rather than run at once.
        if (Config.Shock > 0)
        {
            Config.Shock = 0;
            WaitShock = true;
            WaitShockTime = 1.0f;
        }


        // One-shot request from other code to start a coin rain.
        if (Config.GoldRain)
        {
            Config.GoldRain = false;
            this.CoinRain();
        }
        #endregion
        #region//Tips

        // The Tap hint appears after 600 s without a drop. OnClick 7 hides it and resets TapTime.
        this.TapTime += Time.deltaTime;
        if (this.TapTime >= 600f && !this.Tap.activeSelf)
        {
            this.Tap.SetActive(true);
        }
        // The hint bobs at 80 units per second between heights 614 and 674, scaled by
        // Screen.height / Config.ScreenHeight. When it passes a bound, it is clamped and turns
        // around.
        if (this.Tap.activeSelf)
        {
            if (this.IsTo)
            {
                if (this.Tap.transform.position.y <= 674 * Screen.height / Config.ScreenHeight)
                {
                    this.Tap.transform.Translate(new Vector3(0f, 80f * Time.deltaTime, 0f));
                }
                else
                {
                    this.Tap.transform.position = new Vector3(this.Tap.transform.position.x, 674 * Screen.height / Config.ScreenHeight, this.Tap.transform.position.z);
                    this.IsBack = true;
                    this.IsTo = false;
                }
            }
            if (this.IsBack)
            {
                if (this.Tap.transform.position.y >= 614 * Screen.height / Config.ScreenHeight)
                {
                    this.Tap.transform.Translate(new Vector3(0f, -80f * Time.deltaTime, 0f));
                }
                else
                {
                    this.Tap.transform.position = new Vector3(this.Tap.transform.position.x, 614 * Screen.height / Config.ScreenHeight, this.Tap.transform.position.z);
                    this.IsBack = false;
                    this.IsTo = true;
                }
            }
        }
        #endregion
        // Achievement 0 is checked every frame.
        GameDataManager.Init.CheckAchieve(0);
        Special.Current.Update(Time.deltaTime);
        // PlayerClock counts down to the next free coin. At zero, a coin is granted only if the
        // balance is below Special.Current.RemainingUpperLimit. The sound and the reset to 30 s
        // happen even when the cap withholds the coin.
        GameDataManager.gameData.PlayerClock -= Time.deltaTime;
        // gift box countdown
        if (GameDataManager.gameData.PlayerClock <= 0f)
        {
            if (GameDataManager.gameData.OwnCoins < Special.Current.RemainingUpperLimit)
            {
                GameDataManager.Init.ChangeCoin(1, "normal");
            }
            if (GameDataManager.gameData.isSound)
            {
                audio.PlayOneShot(this.audio_zengsongac);
            }
            GameDataManager.gameData.PlayerClock = 30f;
        }
        #region//UI-20fps
        // Labels are rewritten every frame. For example, 45 of 60 experience shows as "75.00%".
        this.Level.text = GameDataManager.gameData.PlayerLevel.ToString();
        this.Exp.text = string.Format("{0}%", (PlayRecord.CurrentExperience / PlayRecord.CurrentLevelExperience * 100f).ToString("0.00"));
        this.CoinCount.text = GameDataManager.gameData.OwnCoins.ToString();
        this.CoinCountStroke.text = GameDataManager.gameData.OwnCoins.ToString();
        this.Clock.text = ((int)GameDataManager.gameData.PlayerClock).ToString();
        #endregion
        if (this.LevelupTimer > 0f)
        {
            this.LevelupTimer -= Time.deltaTime;
            if (this.LevelupTimer < 0f)
            {
                this.LevelupImage.transform.localPosition = new Vector3(0f, -600f, 0f);
            }
        }
        // The first CoinInHand indicators are filled and the rest emptied. When the balance is
        // below 4, the second pass overrides this so the filled count equals OwnCoins. For
        // example, CoinInHand 3 with OwnCoins 2 shows two filled.
        for (int i = 0; i < GameDataManager.gameData.CoinInHand; i++)
        {
            this.Stars[i].texture = this.StarTexture[0];
        }
        for (int i = GameDataManager.gameData.CoinInHand; i < 4; i++)
        {
            this.Stars[i].texture = this.StarTexture[1];
        }
        if (GameDataManager.gameData.OwnCoins < 4)
        {
            for (int i = 0; i < 4; i++)
            {
                if (GameDataManager.gameData.OwnCoins > i)
                {
                    this.Stars[i].texture = this.StarTexture[0];
                }
                else
                {
                    this.Stars[i].texture = this.StarTexture[1];
                }
            }
        }
        #region//catchRate
        // Once the badge has finished sliding, it stays for the 2 s that RateWait holds. It is
        // hidden on the frame RateWait goes below zero, and RateWait is then parked at 0.
        if (this.CheckRateWait)
        {
            if (this.RateWait < 0f)
            {
                this.RateImage.gameObject.SetActive(false);
                this.RateWait = 0f;
            }
            else
            {
                if (this.RateWait > 0f)
                {
                    this.RateWait -= Time.deltaTime;
                }
            }
        }
        // CheckRate places the badge at y -437. It slides up at 300 units per second until it
        // reaches -210, then starts the hold phase above.
        if (this.RateImage.gameObject.activeSelf && !this.CheckRateWait)
        {
            if (this.RateImage.rectTransform.localPosition.y < -210f)
            {
                this.RateImage.rectTransform.Translate(new Vector3(0f, Time.deltaTime * 300f, 0f));
            }
            else
            {
                this.CheckRateWait = true;
                this.RateWait = 2f;
            }
        }
        #endregion
        // The experience bar is scaled along x by the same ratio the Exp label shows, from 0 to 1.
        this.Process.rectTransform.transform.localScale = new Vector3(PlayRecord.CurrentExperience / PlayRecord.CurrentLevelExperience, 1f, 1f);
        #region//Levelup

        // One-shot level-up flag. It triggers the long push, three achievement checks and the
        // banner, which moves to screen centre over 2 s and is parked after 3 s. Walls rise for
        // level / 2 + 10 seconds (integer division), capped at 40. Level 25 gives 22, and level 60
        // hits the cap.
        if (PlayRecord.LevelUp)
        {
            if (GameDataManager.gameData.isSound)
            {
                audio.PlayOneShot(this.audio_levelupac);
            }
            PlayRecord.LevelUp = false;
            this.Slider.LongPush = true;
            GameDataManager.Init.CheckAchieve(8, 1);
            GameDataManager.Init.CheckAchieve(13);
            GameDataManager.Init.CheckAchieve(14);
            this.LevelupTimer = 3f;
            iTween.MoveTo(this.LevelupImage, new Vector3(Screen.width / 2, Screen.height / 1.5f, 0f), 2f);
            this.isLevelup = true;
            this.LevelLastTime = GameDataManager.gameData.PlayerLevel / 2 + 10;
            if (this.LevelLastTime > 40f)
            {
                this.LevelLastTime = 40f;
            }
            this.LevelupWall(this.LevelLastTime);
        }
        // Counts the level-up period down to zero. The wall stay itself is measured by
        // Wall_Time_Normal.
        if (this.isLevelup)
        {
            this.LevelLastTime -= Time.deltaTime;
            if (this.LevelLastTime <= 0f)
            {
                this.LevelLastTime = 0f;
                this.isLevelup = false;
            }
        }
        #endregion
        // The flag is cleared even when the prize panel is already showing, so a second prize
        // during the animation starts no new one.
        if (PlayRecord.PrizeUp)
        {
            PlayRecord.PrizeUp = false;
            if (!this.Prize.activeSelf)
            {
                this.Prize.SetActive(true);
                this.Prize_Star.SetActive(false);
                // First tween: the panel rises to the screen centre over 1 s, then calls
                // PrizeStarProduct on this object to show the star.
                iTween.MoveTo(this.Prize, new Hashtable
			    {
				     {
					    "easeType",
					    iTween.EaseType.easeOutCubic
				     },
				     {
					    "time",
					    1f
				     },
				     {
					    "position",
					    new Vector3(Screen.width / 2, Screen.height / 1.6f, 0f)
				     },
				     {
					    "oncomplete",
					    "PrizeStarProduct"
				     },
				     {
					    "oncompletetarget",
					    gameObject
				     }
			    });
                // Second tween: it starts 2 s after the first and flies the panel to the prizes
                // button in 1 s. PrizeProduct then resets it. The ScaleTo below shrinks the panel
                // to 0.3 over the same window.
                iTween.MoveTo(this.Prize, new Hashtable
			    {
				     {
					    "easeType",
					    iTween.EaseType.easeOutCubic
				     },
				     {
					    "delay",
					    2f
				     },
				     {
					    "time",
					    1f
				     },
				     {
					    "position",
					    this.btn_Prizes.transform.position
				     },
				     {
					    "oncomplete",
					    "PrizeProduct"
				     },
				     {
					    "oncompletetarget",
					    gameObject
				     }
			    });
                iTween.ScaleTo(this.Prize, new Hashtable
			    {
				     {
					    "easeType",
					    iTween.EaseType.easeOutCubic
				     },
				     {
					    "delay",
					    2f
				     },
				     {
					    "time",
					    0.8f
				     },
				     {
					    "scale",
					    new Vector3(0.3f, 0.3f, 1f)
				     }
			    });
            }
        }
        #region//removecoin
        // Destroyed entries are dropped. Objects below y -60 have left the board: notRecycling
        // decides what they pay out, and then the object is removed from the list and destroyed.
        for (int i = 0; i < RefreshCoin.CoinList.Count; i++)
        {
            if (RefreshCoin.CoinList[i] == null)
            {
                RefreshCoin.CoinList.RemoveAt(i);
            }
            else
            {
                if (RefreshCoin.CoinList[i].transform.position.y < -60f)
                {
                    GameObject _go = RefreshCoin.CoinList[i].gameObject;
                    this.notRecycling(_go);
                    // A name containing any Config.Fav_Name entry counts as a lost favorite and
                    // plays the miss sound once.
                    for (int j = 0; j < Config.Fav_Name.Length; j++)
                    {
                        if (_go.name.Contains(Config.Fav_Name[j]))
                        {
                            if (GameDataManager.gameData.isSound)
                            {
                                audio.PlayOneShot(this.audio_missfav);
                            }
                            break;
                        }
                    }

                    // The object is removed by reference rather than by index, and is destroyed
                    // only if it was still listed.
                    if (RefreshCoin.CoinList.Remove(_go))
                    {
                        Destroy(_go);
                    }
                }
            }
        }
        #endregion
        // Stay time advances only while no freeze buff is active, so freezing extends how long
        // walls stay up. Frozen walls use Wall_2 and others Wall_1. The material is compared first
        // so it is only assigned when it changes.
        if (this.isRiseWall)
        {
            bool isFreeze = BuffManager.Current.IsFreeze();
            if (!isFreeze)
            {
                GameDataManager.gameData.Wall_Time_Normal += Time.deltaTime;
            }
            for (int i = 0; i < this.Walls.Length; i++)
            {
                GameObject _go = this.Walls[i];
                if (_go.activeSelf)
                {
                    // Each active wall rises at Config.WallMoveSpeed until it reaches y 2, then is
                    // held there.
                    if (_go.transform.position.y < 2f)
                    {
                        _go.transform.Translate(new Vector3(0f, Config.WallMoveSpeed * Time.deltaTime, 0f));
                    }
                    else
                    {
                        _go.transform.position = new Vector3(_go.transform.position.x, 2f, _go.transform.position.z);
                    }

                    if (isFreeze && this.WallsMR[i].material != this.Wall_2)
                        this.WallsMR[i].material = this.Wall_2;
                    else if (!isFreeze && this.WallsMR[i].material != this.Wall_1)
                        this.WallsMR[i].material = this.Wall_1;
                }
            }
            // The walls drop once elapsed time reaches WallStayTime plus the
            // Special.Current.WallOvertime bonus.
            if (GameDataManager.gameData.Wall_Time_Normal >= GameDataManager.gameData.WallStayTime + Special.Current.WallOvertime)
            {
                this.DownWall();
            }
        }
        // Sinking walls move at the same speed down to y -35. There they are hidden and lose their
        // colliders, so they stop blocking coins.
        if (this.isDownWall)
        {
            for (int i = 0; i < this.Walls.Length; i++)
            {
                GameObject _go = this.Walls[i];
                if (_go.activeSelf)
                {
                    if (_go.transform.position.y > -35f)
                    {
                        _go.transform.Translate(new Vector3(0f, -Config.WallMoveSpeed * Time.deltaTime, 0f));
                    }
                    else
                    {
                        _go.transform.position = new Vector3(_go.transform.position.x, -35f, _go.transform.position.z);
                        _go.SetActive(false);
                        this.WallsMC[i].enabled = false;
                        this.isDownWall = false;
                    }
                }
            }
        }

        // Showing the unlock panel stops game time and buffs. OnClick 17 closes it and clears
        // IsEgyptUnlock. The panel's active state keeps this from firing again every frame.
        if (GameDataManager.gameData.IsEgyptUnlock && !this.UnlockEgypt.activeSelf)
        {
            Time.timeScale = 0f;
            this.UnlockEgypt.SetActive(true);
            BuffManager.Current.runEnable = false;
        }
        // AchieveIndex -1 means nothing is pending. Start sets -2, so the first frame refreshes
        // the badge without a popup. The badge counts achievements that are reached but not yet
        // rewarded, and hides at zero.
        if (GameDataManager.Init.AchieveIndex != -1)
        {
            GameDataManager.Init.AchieveCount = 0;
            int count = GameDataManager.gameData.PlayerAchieve.IsAchieved.Length;
            for (int i = 0; i < count; i++)
            {
                if (GameDataManager.gameData.PlayerAchieve.IsAchieved[i] && !GameDataManager.gameData.PlayerAchieve.IsGetReward[i])
                {
                    GameDataManager.Init.AchieveCount++;
                }
            }
            // The badge label is looked up by its full canvas path, and the lookup is repeated
            // each pending frame until it succeeds.
            if (AchieveCount == null)
            {
                GameObject _dotImage = GameObject.Find("Canvas/btn_Achieve/dot/lb");
                if (_dotImage != null)
                {
                    AchieveCount = _dotImage.GetComponent<Text>();
                }
            }
            if (AchieveCount != null)
            {
                if (GameDataManager.Init.AchieveCount == 0)
                {
                    AchieveCount.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    AchieveCount.transform.parent.gameObject.SetActive(true);
                    AchieveCount.text = GameDataManager.Init.AchieveCount.ToString();
                }
                // Only a real index between 0 and Config.AchieveCount - 1 raises OnAchieved and
                // spawns the popup prefab under the canvas. AchieveIndex is then reset to -1
                // regardless.
                if (GameDataManager.Init.AchieveIndex >= 0 && GameDataManager.Init.AchieveIndex < Config.AchieveCount)
                {
                    if (OnAchieved != null)
                        OnAchieved(GameDataManager.Init.AchieveIndex);
                    GameObject _anchieved = (GameObject)Instantiate(Resources.Load<GameObject>("Prefabs/UI/go_Achieved"));
                    _anchieved.transform.SetParent(GameObject.Find("Canvas").transform);
                    _anchieved.GetComponent<Achieved>().AchieveIndex = GameDataManager.Init.AchieveIndex;
                }
            }
            GameDataManager.Init.AchieveIndex = -1;
        }
        CheckGift();
        #region//gift
        // The gift badge shows the pending gift count, and is hidden at zero. SetActive is called
        // only when the state changes.
        if (GameDataManager.gameData.PlayerGift > 0)
        {
            this.btn_gift_Text.text = GameDataManager.gameData.PlayerGift.ToString();
            if (!this.btn_gift_Text.transform.parent.gameObject.activeSelf)
            {
                this.btn_gift_Text.transform.parent.gameObject.SetActive(true);
            }
        }
        else
        {
            if (this.btn_gift_Text.transform.parent.gameObject.activeSelf)
            {
                this.btn_gift_Text.transform.parent.gameObject.SetActive(false);
            }
        }
        #endregion

        // Escape closes the topmost open panel, checked in this fixed order, and only that one.
        // With nothing open it does nothing during a full-screen ad, consumes a pending giftShow,
        // or else opens the pause panel.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (this.Shop.activeSelf)
            {
                Shop _tmpShop = this.Shop.GetComponent<Shop>();
                _tmpShop.OnClick(100);
            }
            else if (this.QuestPause.activeSelf)
            {
                OnClick(14);
            }
            else if (this.Broke.activeSelf)
            {
                OnClick(13);
            }
            else if (this.DailyQuest.activeSelf)
            {
                InitCoins _InitCoins = transform.GetComponent<InitCoins>();
                _InitCoins.OnClick(0);
            }
            else if (this.Pause.activeSelf)
            {
                Pause _Pause = transform.GetComponent<Pause>();
                _Pause.OnClick(0);
            }
            else if (this.PopUpCD.activeSelf)
            {
                OnClick(3);
            }
            else if (this.UnlockEgypt.activeSelf)
            {
                OnClick(17);
            }
            else if (this.Tips.activeSelf)
            {
                this.OnClick(18);
            }
            else if (achieveScript && achieveScript.gameObject.activeSelf)
            {
                AchieveScript _achieve = achieveScript.GetComponent<AchieveScript>();
                if (_achieve != null)
                {
                    _achieve.OnClick(0);
                }
                achieveScript = null;
            }
            else if (GameObject.Find("ADC_msg(Clone)") != null)
            {
                FindObjectOfType<ADScript>().Exit();
            }
            else
            {
                if (ADController.Init.IsFullActive)
                    return;

                if (giftShow)
                    giftShow = false;
                else
                    OnClick(9);
            }
        }
    }

    /// <summary>
    /// Credits the whole pending run gift in one call, then zeroes it. isCheckGift keeps this to
    /// one credit until OnClick 20 re-arms it.
    /// </summary>
    public void CheckGift()
    {
        if (GameDataManager.gameData.PlayerRunGift > 0 && this.isCheckGift)
        {
            GameDataManager.Init.ChangeCoin(GameDataManager.gameData.PlayerRunGift, "GiftBox");
            GameDataManager.gameData.PlayerRunGift = 0;
            this.isCheckGift = false;
        }
    }

    /// <summary>
    /// Credits the pending reward-coin balance, then zeroes it so it is not credited twice.
    /// </summary>
    public void CheckFyberEffect()
    {
        if (GameDataManager.gameData.PlayerFyberCoin > 0)
        {
            GameDataManager.Init.ChangeCoin(GameDataManager.gameData.PlayerFyberCoin, "Fyber");
            GameDataManager.gameData.PlayerFyberCoin = 0;
        }
    }

    /// <summary>
    /// Spawns a "+count" label at pos under the main canvas and slides it 100 units left over 0.6
    /// s. GiftEffect then flies it to the coin counter. count only sets the label text.
    /// </summary>
    public void GiftboxEffect(Vector3 pos, int count, int type)
    {
        GameObject _effect = (GameObject)Instantiate(Resources.Load("Prefabs/UI/go_CoinEffect"));
        _effect.transform.SetParent(cvs_BaseMain.transform);
        _effect.transform.position = pos;
        _effect.transform.localScale = Vector3.one;
        Text _count = _effect.transform.Find("lb_Count").GetComponent<Text>();
        _count.text = "+" + count;
        _count.color = Color.black;
        _effect.transform.DOMoveX(_effect.transform.position.x - 100, 0.6f);
        StartCoroutine(GiftEffect(_effect, type));
    }

    /// <summary>
    /// After 1.2 s the label fades (trigger IsMiss) and flies along a three-point Catmull-Rom path
    /// to go_Coin. The middle point sits one fifth of the horizontal gap from the counter and 80
    /// above it: a label at x 300 with the counter at x 100 passes x 140.
    /// </summary>
    IEnumerator GiftEffect(GameObject _go, int type)
    {
        yield return new WaitForSeconds(1.2f);
        Animator _anim = _go.GetComponent<Animator>();
        if (_anim != null)
        {
            _anim.SetTrigger("IsMiss");
        }
        Transform go_Coin = cvs_BaseMain.transform.Find("go_Coin");
        Vector3[] _path = new Vector3[]{ _go.transform.localPosition, new Vector3 ((_go.transform.localPosition.x - go_Coin.localPosition.x) / 5 + go_Coin.localPosition.x, go_Coin.localPosition.y + 80, 0), go_Coin.localPosition };
        _go.transform.DOLocalPath (_path, 1, PathType.CatmullRom, PathMode.Full3D, 10).SetEase (Ease.OutQuart);
        if (GameDataManager.gameData.isSound)
        {
            audio.PlayOneShot(Resources.Load<AudioClip>("Audios/coin_into_pot"));
        }
        // After the 1.1 s flight the label is destroyed and the balance is credited. Type 1 pays
        // the pending run gift and type 2 the pending reward coins, each read at this moment and
        // then zeroed. Any other type credits nothing.
        yield return new WaitForSeconds(1.1f);
        Destroy(_go);
        int count;
        if (type == 1)
        {
            count = GameDataManager.gameData.PlayerRunGift;
            GameDataManager.Init.ChangeCoin(count, "GiftBox");
            GameDataManager.gameData.PlayerRunGift = 0;
        }
        else if(type == 2)
        {
            count = GameDataManager.gameData.PlayerFyberCoin;
            GameDataManager.Init.ChangeCoin(count, "Fyber");
            GameDataManager.gameData.PlayerFyberCoin = 0;
        }
    }
    #region//prizeProduct
    /// <summary>
    /// Called by name by the first prize tween's oncomplete.
    /// </summary>
    private void PrizeStarProduct()
    {
        this.Prize_Star.SetActive(true);
    }
    /// <summary>
    /// Called when the prize reaches the button. It resets the panel to its parked pose for the
    /// next prize. The first time a tip key is collected, and only if its favorite total is
    /// positive, it marks the tip as seen, shows its image and pauses until OnClick 18.
    /// </summary>
    private void PrizeProduct()
    {
        this.Prize_Star.SetActive(false);
        this.Prize.transform.localPosition = new Vector3(0f, -600f, 0f);
        this.Prize.transform.localScale = new Vector3(1f, 1f, 1f);
        this.Prize.SetActive(false);
        string _tips = GameDataManager.gameData.CurrentTips;
        if (PlayRecord.Current.MainTips[_tips] == 0 && Special.Current.GetFavoTotal(_tips) > 0)
        {
            PlayRecord.Current.MainTips[_tips] = 1;
            this.Tips.SetActive(true);
            Image im = this.Tips.transform.Find("im_tips").GetComponent<Image>();
            im.sprite = Resources.Load(string.Format("Textures/GameplayScreen/prizecollected/{0}", _tips), typeof(Sprite)) as Sprite;
            Time.timeScale = 0;
            BuffManager.Current.runEnable = false;
        }
    }
    #endregion
    #region//notRecycling
    /// <summary>
    /// Decides the payout for an object that fell below y -60, by name substring and in this order.
    /// The first match wins, so a name containing both "Silver" and "Coin" takes the Silver branch.
    /// Silver, Big, Jigsaw, Exp and Item pay nothing here.
    /// </summary>
    private void notRecycling(GameObject other)
    {
        if (other.name.Contains("Silver"))
        {
        }
        else if (other.name.Contains("Big"))
        {
        }
        else if (other.name.Contains("Coin"))
        {
            // While the dropped-coin buff is active, a lost coin is refunded. Otherwise it is
            // refunded with probability CoinGarbageProbability, drawn out of 10000. For example,
            // 0.3 means a draw below 3000. A coin that is not refunded counts toward achievement
            // 16.
            int _coinCount = BuffManager.Current.GetCoinDropped();
            if (_coinCount > 0)
            {
                GameDataManager.Init.ChangeCoin(1, "normal");
            }
            else
            {
                int _rand = UnityEngine.Random.Range(0, 10000);
                if (_rand < 10000 * Special.Current.CoinGarbageProbability)
                {
                    GameDataManager.Init.ChangeCoin(1, "normal");
                }
                else
                {
                    GameDataManager.Init.CheckAchieve(16, 1);
                }
            }
        }
        else if (other.name.Contains("Jigsaw"))
        {
        }
        else if (other.name.Contains("Exp"))
        {
        }
        else if (other.name.Contains("Item"))
        {
        }
        else
        {
            // Any other name is a favorite. With the prize-drop buff active it is counted in
            // MainGameFav, raises PrizeUp, and sets CurrentTips to the name minus its last
            // character. Otherwise it may respawn at the top with probability
            // FaveGarbageProbability.
            string _oName = other.name.Replace("(Clone)", string.Empty);
            if (BuffManager.Current.IsGetPrizeDropped())
            {
                PlayRecord.Current.MainGameFav[_oName]++;
                PlayRecord.PrizeUp = true;
                GameDataManager.gameData.CurrentTips = _oName.Substring(0, _oName.Length - 1);
            }
            else
            {
                int _rand = UnityEngine.Random.Range(0, 10000);
                int _percent = (int)(10000 * Special.Current.FaveGarbageProbability);
                if (_rand < _percent)
                {
                    this.CreatFav(_oName);
                }
            }
        }
    }
    #endregion
    #region//轮盘
    /// <summary>
    /// Swaps one board object for a silver coin at the same local position. AddSilverCoin receives
    /// that position. CoinList must hold at least one entry.
    /// </summary>
    private void ChangeSilver()
    {
        int _index = 0;
        int _withCount = CoinList.Count > 10 ? 10 : CoinList.Count;
        int tries = 0;
        do
        {
            tries++;
            // With integer arguments, Random.Range excludes the upper bound, so the picks run from
            // 0 to Count-1. The loop tries up to min(Count, 10) times to hit a plain coin and
            // otherwise keeps the last pick.
            _index = UnityEngine.Random.Range(0, CoinList.Count);
            if (GameHelper.Init.CloneEquals("Coin", CoinList[_index].name))
            {
                break;
            }
        } while (tries < _withCount);
        Vector3 _change = CoinList[_index].transform.localPosition;
        GameObject _go = CoinList[_index].gameObject;
        CoinList.RemoveAt(_index);

        Destroy(_go);
        this.SendMessage("AddSilverCoin", _change);
    }
    /// <summary>
    /// Like ChangeSilver, but Special.Current.LuckyDrawProp picks the replacement for the player's
    /// level. The string it returns is sent as a method name, so a receiver with that name has to
    /// exist.
    /// </summary>
    private void ChangeProp()
    {
        if (GameDataManager.gameData.isSound)
        {
            audio.PlayOneShot(this.audio_bianshenac);
        }
        int _index = 0;
        int _withCount = CoinList.Count > 10 ? 10 : CoinList.Count;
        int tries = 0;
        do
        {
            tries++;
            _index = UnityEngine.Random.Range(0, CoinList.Count);
            if (GameHelper.Init.CloneEquals("Coin", CoinList[_index].name))
            {
                break;
            }
        } while (tries < _withCount);

        Vector3 _change = CoinList[_index].transform.localPosition;
        GameObject _go = CoinList[_index].gameObject;
        CoinList.RemoveAt(_index);
        Destroy(_go);
        string _type = Special.Current.LuckyDrawProp(GameDataManager.gameData.PlayerLevel);
        this.SendMessage(_type, _change);
    }
    #endregion
    #region//CreatFav
    /// <summary>
    /// Rebuilds a saved object from the prefab named like it, with "(Clone)" stripped, at the
    /// stored position and rotation, and tracks it in CoinList.
    /// </summary>
    private void ResetCoin(Stuff stuff)
    {
        GameObject _pre = Resources.Load<GameObject>("Prefabs/" + stuff.name.Replace("(Clone)", string.Empty));
        GameObject _creat = (GameObject)Instantiate(_pre, stuff.position, stuff.rotation);
        // InitCoins restores the board before this script's Start makes the list.
        if (CoinList == null) CoinList = new List<GameObject>();
        CoinList.Add(_creat);
    }
    /// <summary>
    /// Spawns at a random whole x from -15 to 14 (integer Range excludes the top), height 50 and z
    /// 30, so the object falls onto the board.
    /// </summary>
    private void CreatFav(string name)
    {
        GameObject _pre = Resources.Load<GameObject>("Prefabs/" + name);
        GameObject _creat = (GameObject)Instantiate(_pre, new Vector3(UnityEngine.Random.Range(-15, 15), 50f, 30f), Quaternion.identity);
        CoinList.Add(_creat);
    }
    /// <summary>
    /// Num starts at 1: OnClick 7 passes the index from Special.Current.GetJigsaw plus one to match
    /// the prefab names.
    /// </summary>
    private void CreatJgsaw(int Num)
    {
        GameObject _pre = Resources.Load<GameObject>("Prefabs/Jigsaw" + Num);
        GameObject _creat = (GameObject)Instantiate(_pre, new Vector3(UnityEngine.Random.Range(-15, 15), 50f, 30f), Quaternion.identity);
        CoinList.Add(_creat);
    }
    /// <summary>
    /// Spawns a favorite chosen by Special.Current.LuckyDrawFavo.
    /// </summary>
    private void RandomFavo()
    {
        if (GameDataManager.gameData.isSound)
        {
            audio.PlayOneShot(this.audio_toufangfavac);
        }
        CreatFav(Special.Current.LuckyDrawFavo());
    }
    #endregion
    /// <summary>
    /// Runs the effect of a special coin whose name contains the given keyword. Checks run in order
    /// and the first match wins. Every wall variant counts toward achievement 6.
    /// </summary>
    public void SpecialCoin(string value)
    {
        if (value.Contains("AllWall"))
        {
            GameDataManager.Init.CheckAchieve(6, 1);
            for (int i = 0; i < 4; i++)
            {
                this.RiseWall(i);
            }
        }
        else if (value.Contains("HalfWall"))
        {
            GameDataManager.Init.CheckAchieve(6, 1);
            // A 50/50 choice between the wall pairs 0 and 3 or 1 and 2. The SideWall branch below
            // picks 0 and 1 or 2 and 3 instead.
            bool _f = UnityEngine.Random.Range(0, 2) % 2 == 0;
            if (_f)
            {
                this.RiseWall(0);
                this.RiseWall(3);
            }
            else
            {
                this.RiseWall(1);
                this.RiseWall(2);
            }
        }
        else if (value.Contains("SideWall"))
        {
            GameDataManager.Init.CheckAchieve(6, 1);
            bool _f = UnityEngine.Random.Range(0, 2) % 2 == 0;
            if (_f)
            {
                this.RiseWall(1);
                this.RiseWall(0);
            }
            else
            {
                this.RiseWall(3);
                this.RiseWall(2);
            }
        }
        else if (value.Contains("Slider"))
        {
            this.Slider.LongPush = true;
            GameDataManager.Init.CheckAchieve(8, 1);
        }
        else if (value.Contains("Blue"))
        {
            this.CoinRain();
        }
        else if (value.Contains("Red"))
        {
            this.FallBig();
        }
        else if (value.Contains("Random"))
        {
            this.RandomCoin();
        }
    }
    /// <summary>
    /// Special.Current.CoinRain sets how many coins are sent to AddCoins, each at a random whole
    /// position with x from -10 to 9, y from 40 to 79 and z from 30 to 39.
    /// </summary>
    private void CoinRain()
    {
        if (GameDataManager.gameData.isSound)
        {
            audio.PlayOneShot(this.audio_coinrainac);
        }
        int count = Special.Current.CoinRain;
        for (int i = 0; i < count; i++)
        {
            Vector3 _pos = new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(40, 80), UnityEngine.Random.Range(30, 40));
            this.SendMessage("AddCoins", _pos);
        }
    }
    /// <summary>
    /// Transforms up to two board objects, with the count capped at the list size so an empty board
    /// does nothing. Each one becomes a prop or a silver coin with equal chance.
    /// </summary>
    private void RandomCoin()//轮盘
    {
        int count = 2;
        if (CoinList.Count < 2)
        {
            count = CoinList.Count;
        }
        for (int i = 0; i < count; i++)
        {
            if (UnityEngine.Random.Range(0, 2) % 2 == 0)
            {
                this.ChangeProp();
            }
            else
            {
                this.ChangeSilver();
            }
        }
    }
    /// <summary>
    /// UI entry point: each code is one button or panel action. Codes 10 and any unlisted value do
    /// nothing.
    /// </summary>
    public void OnClick(int i)
    {
        switch (i)
        {
            case 0://9999wall.btn
                #region
                // Raises all four walls only when no walls are up and the wall cooldown is exactly
                // 0. It then starts the full wall cooldown and completes the day's wall task if
                // that task is still open.
                if (!this.isRiseWall && GameDataManager.gameData.Wall_CD == 0f)
                {
                    GameDataManager.Init.CheckAchieve(6, 1);
                    for (int j = 0; j < 4; j++)
                    {
                        this.RiseWall(j);
                    }
                    this.btn_cd2.SetActive(true);
                    GameDataManager.gameData.Wall_CD = Config.Wall_CD_Factor;
                    if (GameDataManager.gameData.TaskType == TaskType.wall && !PlayRecord.Current.getTodayMossion())
                    {
                        CompleteTask();
                    }
                }
                #endregion
                break;
            case 1://10000Shock.btn
                #region
                // Shocks immediately when the shock cooldown is exactly 0, then completes the
                // day's shock task if it is still open.
                if (GameDataManager.gameData.Shock_CD == 0f)
                {
                    this.ShockCoins();
                    this.btn_cd1.SetActive(true);
                    // Update's fillAmount divides by the same factor, so the fill starts at 1 and
                    // empties as the cooldown runs down.
                    GameDataManager.gameData.Shock_CD = Config.Shock_CD_Factor;
                    if (GameDataManager.gameData.TaskType == TaskType.shock && !PlayRecord.Current.getTodayMossion())
                    {
                        CompleteTask();
                    }
                }
                #endregion
                break;
            case 2://11suofang
                #region
                // Saves, then tells the next scene through Config.HourglassUsable whether any wall
                // is currently up, and loads FavScene.
                GameDataManager.Init.Save(false);
                Config.HourglassUsable = false;
                foreach (GameObject _go in this.Walls)
                {
                    if (_go.activeSelf)
                    {
                        Config.HourglassUsable = true;
                        break;
                    }
                }
                Application.LoadLevel("FavScene");
                #endregion
                break;
            case 3://22//14quxiao
                #region
                // Closes the cooldown dialog without buying and resumes buffs.
                this.PopUpCD.SetActive(false);
                this.PopupCD = false;
                BuffManager.Current.runEnable = true;
                #endregion
                break;
            case 4://10-400000cd
                #region 
                // Opens the dialog for the shock cooldown at PlayRecord.CurrentShockPrice. The
                // need-coin hint is set immediately, and Update keeps it current while the dialog
                // stays open.
                this.PopCDWall = false;
                CurrentPrice = PlayRecord.CurrentShockPrice;
                this.Money.text = CurrentPrice.ToString();

                if (GameDataManager.gameData.OwnCoins >= this.CurrentPrice)
                {
                    this.btn_needcoin.SetActive(false);
                }
                else
                {
                    this.btn_needcoin.SetActive(true);
                }
                this.CDIcon.texture = t_Shock;
                this.PopupCD = true;
                this.PopUpCD.SetActive(true);
                BuffManager.Current.runEnable = false;
                #endregion
                break;
            case 5://9-600000dcd
                #region
                // Same as code 4, for the wall cooldown and its price.
                this.PopCDWall = true;
                CurrentPrice = PlayRecord.CurrentWallPrice;
                this.Money.text = this.CurrentPrice.ToString();
                if (GameDataManager.gameData.OwnCoins >= this.CurrentPrice)
                {
                    this.btn_needcoin.SetActive(false);
                }
                else
                {
                    this.btn_needcoin.SetActive(true);
                }
                this.CDIcon.texture = t_Wall;
                this.PopupCD = true;
                this.PopUpCD.SetActive(true);
                BuffManager.Current.runEnable = false;
                #endregion
                break;
            case 6://15shifoucdq
                #region
                // Charges the dialog price. Setting the cooldown to -1 makes Update's negative
                // branch end it next frame and clamp it to 0. The day's purchase counters are
                // incremented.
                GameDataManager.Init.ChangeCoin(-this.CurrentPrice, "normal");
                if (this.PopCDWall)
                {
                    GameDataManager.gameData.Wall_CD = -1;
                    GameDataManager.gameData.BuyWallInDay++;
                }
                else
                {
                    GameDataManager.gameData.Shock_CD = -1;
                    GameDataManager.gameData.BuyShockInDay++;
                }
                this.PopupCD = false;
                this.PopUpCD.SetActive(false);
                BuffManager.Current.runEnable = true;
                #endregion
                break;

            case 7://0coin-block
                #region
                // Any drop attempt hides the Tap hint and restarts its 600 s timer.
                if (this.Tap.activeSelf)
                {
                    this.Tap.SetActive(false);
                    this.TapTime = 0f;
                }
                // A drop needs coins, a coin in hand, and the purchase dialog closed. The raycast
                // hit point is moved to height offset_y and clamped: a hit at (30, 0, 50) becomes
                // (26, 40, 41). If the ray hits nothing, the point stays zero and the clamp gives
                // (0, 40, 28).
                if (GameDataManager.gameData.OwnCoins > 0 && GameDataManager.gameData.CoinInHand > 0 && !this.PopupCD)
                {
                    Ray _r = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit _hit;
                    Physics.Raycast(_r, out _hit);
                    Vector3 _pos = _hit.point;
                    _pos = new Vector3(_pos.x, offset_y, _pos.z);
                    if (_pos.z > offset_max_z)
                    {
                        _pos = new Vector3(_pos.x, offset_y, offset_max_z);
                    }
                    if (_pos.z < offset_min_z)
                    {
                        _pos = new Vector3(_pos.x, offset_y, offset_min_z);
                    }
                    if (_pos.x > offset_x)
                    {
                        _pos = new Vector3(offset_x, offset_y, _pos.z);
                    }
                    if (_pos.x < -offset_x)
                    {
                        _pos = new Vector3(-offset_x, offset_y, _pos.z);
                    }
                    // Each drop spends a coin and a coin in hand, and advances InsertCounter. Only
                    // the first matching periodic rule fires: favorite, prop, silver, then jigsaw.
                    // A frequency of 20 with offset 5 fires on inserts 5, 25 and 45.
                    GameDataManager.Init.ChangeCoin(-1, "normal");
                    GameDataManager.Init.CheckAchieve(4, 1);
                    Special.Current.ResetLoad();
                    GameDataManager.gameData.CoinInHand--;
                    GameDataManager.gameData.InsertCounter++;
                    if (GameDataManager.gameData.InsertCounter % Config.Favo_Frequency == Config.Favo_Offset)
                    {
                        this.RandomFavo();
                    }
                    else if (GameDataManager.gameData.InsertCounter % Config.Prop_Frequency == Config.Prop_Offset)
                    {
                        this.ChangeProp();
                    }
                    else if (GameDataManager.gameData.InsertCounter % Config.Silver_Frequency == Config.Silver_Offset)
                    {
                        this.ChangeSilver();
                    }
                    else if (GameDataManager.gameData.PlayerLevel >= 10 && GameDataManager.gameData.InsertCounter % Config.Jigsaw_Frequency == Config.Jigsaw_Offset && DateTime.Now - GameDataManager.gameData.LastJigsaw > TimeSpan.FromHours(12))
                    {
                        int _jigsaw = Special.Current.GetJigsaw();
                        if (_jigsaw != -1)
                        {
                            this.CreatJgsaw(_jigsaw + 1);
                        }
                    }
                    // The dropped coin itself is always spawned, after any extra.
                    this.SendMessage("AddCoins", _pos);
                }
                else if (GameDataManager.gameData.OwnCoins <= 0 && !GameDataManager.gameData.hasShowBroke)
                {
                    GameDataManager.gameData.hasShowBroke = true;
                    lb_offlineCoin.text = ((int)Special.Current.PayrollIntervals).ToString();
                    Broke.SetActive(true);
                }
                #endregion
                break;
            case 8://slotBtn
                #region
                // Saves first. If the slot is today's open task, the task is completed instead of
                // loading the Slot scene.
                GameDataManager.Init.Save(false);
                if (GameDataManager.gameData.TaskType == TaskType.slot && !PlayRecord.Current.getTodayMossion())
                {
                    PlayRecord.Current.CompleteTask();
                }
                else
                {
                    Application.LoadLevel("Slot");
                }
                #endregion
                break;
            case 9://17Pause.btn
                #region
                // Pause freezes time and buffs. The pause panel itself handles resuming.
                Time.timeScale = 0f;
                this.Pause.SetActive(true);
                BuffManager.Current.runEnable = false;
                #endregion
                break;
            case 11://Shop.tab
                #region
                Time.timeScale = 0f;
                this.Shop.SetActive(true);
                BuffManager.Current.runEnable = false;
                #endregion
                break;
            case 12://Shop.btn
                #region
                BuffManager.Current.runEnable = true;
                Time.timeScale = 1f;
                this.Shop.SetActive(false);
                #endregion
                break;
            // Clears hasShowBroke so the next empty-handed drop can show the broke panel again.
            case 13://DailyQuest/Broke.btn
                #region
                BuffManager.Current.runEnable = true;
                this.Broke.SetActive(false);
                GameDataManager.gameData.hasShowBroke = false;
                #endregion
                break;
            case 14:
                #region
                BuffManager.Current.runEnable = true;
                this.QuestPause.SetActive(false);
                Time.timeScale = 1f;
                // With a slot task, closing the quest panel goes on to the slot button action.
                if (GameDataManager.gameData.TaskType == TaskType.slot)
                {
                    this.OnClick(8);
                }
                #endregion
                break;
            case 15:
                #region
                BuffManager.Current.runEnable = false;
                Time.timeScale = 0f;
                this.Shop.SetActive(true);
                #endregion
                break;
            case 16:
                #region
                // timeScale is reset because the next scene starts with the current scale.
                GameDataManager.Init.Save(false);
                Application.LoadLevel("MainMenu");
                Time.timeScale = 1f;
                #endregion
                break;
            case 17:
                #region//Egypt
                Time.timeScale = 1f;
                GameDataManager.gameData.IsEgyptUnlock = false;
                this.UnlockEgypt.SetActive(false);
                BuffManager.Current.runEnable = true;
                #endregion
                break;
            case 18:
                #region//Tips
                Time.timeScale = 1f;
                this.Tips.SetActive(false);
                BuffManager.Current.runEnable = true;
                #endregion
                break;
            case 19:
                #region
                // The instance is kept so Escape can find and close it.
                achieveScript = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Achieve"));
                break;
            #endregion
            case 20://gift
                #region
                // Opens the full-screen ad panel under the canvas. It arms giftShow for Escape and
                // isCheckGift for CheckGift.
                GameObject _nativeGo = Instantiate(Resources.Load("Prefabs/UI/Fb_NativeFull")) as GameObject;
                NativeAdScript _script = _nativeGo.GetComponent<NativeAdScript>();
                _script.transform.SetParent(cvs_BaseMain.transform, false);
                giftShow = true;
                isCheckGift = true;
                break;
            #endregion
            case 21:
                FyberManager.Instance.ShowOfferWall();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Detaches CompleteTask from PlayRecord.Current, which stays reachable after this object is
    /// gone.
    /// </summary>
    void OnDestroy()
    {
        PlayRecord.Current._completeTask -= CompleteTask;
    }
    /// <summary>
    /// Pays out the daily task at most once a day. TaskDateTime stamps when it was done, and the
    /// reward is 10 coins and 10 experience. When experience reaches the next threshold, the level
    /// goes up and PlayRecord.LevelUp triggers Update's level-up handling. The quest panel is shown
    /// last.
    /// </summary>
    private void CompleteTask()
    {
        if (!PlayRecord.Current.getTodayMossion())
        {
            GameDataManager.gameData.TaskDateTime = System.DateTime.Now;
            // 任务每日
            //task coin

            GameDataManager.Init.ChangeCoin(10, "normal");

            GameDataManager.gameData.PlayerExp += 10;

            if (GameDataManager.gameData.PlayerExp >= PlayRecord.NextLevelUpExperience)
            {
                GameDataManager.gameData.PlayerLevel++;
                PlayRecord.LevelUp = true;
            }

            GameDataManager.Init.CheckAchieve(2, 10);

            GameDataManager.Init.CheckAchieve(7, 1);

            OepnQuest();
        }
    }
    /// <summary>
    /// RiseWall resets WallStayTime to 20, so the level-up duration has to be written after the
    /// loop.
    /// </summary>
    private void LevelupWall(float time)
    {
        GameDataManager.Init.CheckAchieve(6, 1);
        for (int j = 0; j < 4; j++)
        {
            this.RiseWall(j);
        }
        GameDataManager.gameData.WallStayTime = time;
    }
    /// <summary>
    /// Raising any single wall restarts the shared stay timer, which extends every wall already up.
    /// The flag in WallUp is saved state that Start restores.
    /// </summary>
    private void RiseWall(int i)
    {
        this.isRiseWall = true;
        this.isDownWall = false;
        GameDataManager.gameData.WallUp[i] = true;
        GameDataManager.gameData.Wall_Time_Normal = 0f;
        GameDataManager.gameData.WallStayTime = 20f;
        this.Walls[i].SetActive(true);
        GameObject _go = this.Walls[i];
        MeshCollider _mc = _go.GetComponent<MeshCollider>();
        _mc.enabled = true;
    }
    /// <summary>
    /// Clears all saved raised flags. Update's lowering branch then moves every visible wall down.
    /// </summary>
    private void DownWall()
    {
        for (int i = 0; i < GameDataManager.gameData.WallUp.Length; i++)
        {
            GameDataManager.gameData.WallUp[i] = false;
        }
        this.isRiseWall = false;
        this.isDownWall = true;
    }
    /// <summary>
    /// Drops a big coin at (0, 25, 32) and schedules a shock in 1 s. While WaitShock is set, that
    /// shock leaves "Big" objects alone, so the new coin is not thrown.
    /// </summary>
    private void FallBig()
    {
        Vector3 _pos = new Vector3(0f, 25f, 32f);
        this.SendMessage("BigCoin", _pos);
        this.WaitShock = true;
        this.WaitShockTime = 1f;
    }
    /// <summary>
    /// Every tracked object below y 10 is moved 5 up and 6 + Special.Current.Magnitude back in
    /// world space. A magnitude of 2 moves it -8 in z. Objects at y 10 or above are untouched.
    /// </summary>
    private void ShockCoins()
    {
        foreach (GameObject _go in RefreshCoin.CoinList)
        {
            if (this.WaitShock && _go.name.Contains("Big"))
            {
            }
            else
            {
                if (_go.transform.position.y < 10)
                {
                    _go.transform.Translate(new Vector3(0f, 5f, -6f - Special.Current.Magnitude), Space.World);
                }
            }
        }
        if (this.WaitShock)
        {
            this.WaitShock = false;
        }
    }
    /// <summary>
    /// Rates the streak, capped at 5. Three collected coins spawn a silver coin, four a prop, and
    /// five or more a single favorite per streak. Other counts only show the badge.
    /// </summary>
    private void CheckRate()
    {
        int _count = PlayRecord.CollectCoin;
        if (_count > 5)
        {
            _count = 5;
        }
        switch (_count)
        {
            case 3:
                this.ChangeSilver();
                break;
            case 4:
                this.ChangeProp();
                break;
            case 5:
                if (!fallFav)
                {
                    fallFav = true;
                    this.RandomFavo();
                }
                break;
            default:
                break;
        }

        this.RateImage.gameObject.SetActive(true);
        this.CheckRateWait = false;
        // _count is between 1 and 5 here, so t_Rate needs at least five sprites. A CollectCoin of 1
        // uses t_Rate[0], and any count of 5 or more uses t_Rate[4].
        this.RateImage.sprite = t_Rate[_count - 1];
        this.RateImage.SetNativeSize();
        this.RateImage.rectTransform.transform.localPosition = new Vector3(122.9f, -437f, 0f);
    }
    /// <summary>
    /// Shows the quest panel with the text for the current task type and stops time. An unlisted
    /// type shows empty text. When today's task is done, the done icon appears, and it plays its
    /// shrink-in animation only once, guarded by Config.IsPlayDoneAni. The pause panel is hidden.
    /// </summary>
    public void OepnQuest()
    {
        string _quest = string.Empty;
        switch (GameDataManager.gameData.TaskType)
        {
            case TaskType.coin20:
                _quest = "Get 20 coins";
                break;
            case TaskType.exp20:
                _quest = "Get 20 exp";
                break;
            case TaskType.wall:
                _quest = "Use the coin wall once";
                break;
            case TaskType.shock:
                _quest = "Use the shake once";
                break;
            case TaskType.prize:
                _quest = "Get a prize";
                break;
            case TaskType.slot:
                _quest = "Use the slot once";
                break;
            default:
                break;
        }


        this.QuestText.text = _quest;
        this.QuestPause.SetActive(true);
        Time.timeScale = 0f;
        if (PlayRecord.Current.getTodayMossion())
        {
            this.ico_done.SetActive(true);
            if (Config.IsPlayDoneAni)
            {
                this.ico_done.transform.localScale = new Vector3(5f, 5f, 5f);
                // ignoretimescale is needed because timeScale was set to 0 just above. Without it
                // the tween would never advance.
                iTween.ScaleTo(this.ico_done, new Hashtable
				{
					{
						"easeType",
						iTween.EaseType.easeInCubic
					},
					{
						"time",
						0.25f
					},
					{
						"scale",
						new Vector3(1f, 1f, 1f)
					},
					{
						"islocal",
						true
					},
					{
						"oncomplete",
						"done_Complete"
					},
					{
						"oncompletetarget",
						gameObject
					},
					{
						"ignoretimescale",
						true
					}
				});
                Config.IsPlayDoneAni = false;
            }
            else
            {
                this.ico_done.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        this.Pause.SetActive(false);
    }
    /// <summary>
    /// Called by name when the done icon's tween finishes.
    /// </summary>
    private void done_Complete()
    {
        if (GameDataManager.gameData.isSound)
        {
            this.audio.PlayOneShot(this.audio_done);
        }
    }
    /// <summary>
    /// Public hook that resumes game time after a panel stopped it.
    /// </summary>
    public void ContinueTime()
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Starts the gift-box effect from tranPos on the main canvas, aimed at the position of the
    /// gift label's grandparent.
    /// </summary>
    public void CollectGiftBox(Vector3 tranPos)
    {
        EffectManager.Instance.StartGiftboxEffect(tranPos, cvs_BaseMain.transform, this.btn_gift_Text.transform.parent.parent.position);
    }


}
