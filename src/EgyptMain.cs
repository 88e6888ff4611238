/*
 * Runs the main coin-pusher scene. Start finds UI and scene objects by name, restores any walls
 * saved as raised, and subscribes to task completion. Update then animates the slot lights, the
 * tap hint, the walls, the rating image and the prize each frame. It also counts down the
 * free-coin clock, removes fallen objects and routes the Escape key. Player actions come in
 * through OnClick, which spends coins, fills the shock and wall meters, and on set insert counts
 * turns a board coin into a prop, a silver coin or a favourite. Board objects live in the static
 * EgyptCoinList, which the SendMessage spawn targets feed and ShockCoins reads. Other scripts set
 * flags on GameDataManager.gameData, PlayRecord and Config, and Update reads and clears them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class EgyptMain : MonoBehaviour
{
    /// <summary>
    /// Update sets its LongPush on level-up, and SpecialCoin sets it for the Slider special coin.
    /// </summary>
    private EgyptSlider Slider;
    private GameObject achieveScript;

    /// <summary>
    /// Update raises this with the achievement index when GameDataManager.Init.AchieveIndex holds a
    /// value from 0 up to Config.AchieveCount - 1 and the achievement badge text has been found.
    /// </summary>
    public System.Action<int> OnAchieved;

    private Text QuestText;

    /// <summary>
    /// Walls, WallsMC and WallsMR are parallel arrays. Index i holds scene object "Wall{i+1}", and
    /// the saved EWallUp flags use the same indexes.
    /// </summary>
    private const int walls_count = 4;
    private GameObject[] Walls = new GameObject[walls_count];
    private MeshCollider[] WallsMC = new MeshCollider[walls_count];
    private MeshRenderer[] WallsMR = new MeshRenderer[walls_count];

    /// <summary>
    /// Static, so the list outlives this component across scene loads; Start only creates it when
    /// it is null. Entries can turn null once destroyed elsewhere, and Update removes those.
    /// </summary>
    public static List<GameObject> EgyptCoinList;
    private Text CoinCountStroke;
    private Text CoinCount;
    private Text Exp;
    private Text Clock;
    private Text Level;
    private Text Money;
    public Transform coin;

    public Texture2D t_Wall, t_Shock;
    private RawImage[] Stars;
    public Texture2D[] StarTexture;
    private Text AchieveCount;

    private RawImage Process;
    private RawImage CDIcon;
    private RawImage RateImage;
    private GameObject Tap;
    private GameObject CD1, CD2, Shop;
    private Button btn_slot;
    private Animator am_slot;
    private Image CD_image1, CD_image2;
    private Image[] Lights;
    private Image btn_on;
    private GameObject slot_guang;
    private bool is_slot_animal;
    private Text btn_txt;
    /// <summary>
    /// Adds up frame time while the slot count is 10; the lights shift one step each time it passes
    /// 0.5 seconds.
    /// </summary>
    private float LightTimer = 0f;
    /// <summary>
    /// A fourth slot position for the light rotation; it takes a new value on every step, so four
    /// positions cycle among three lights.
    /// </summary>
    private Vector3 FirstLightPos = new Vector3(-21.0f, 27.4f, 0.0f);
    private GameObject PopUpCD, Pause;
    public GameObject DailyQuest;
    private GameObject Welcome, ico_done;
    private Text CDTime;
    /// <summary>
    /// isRiseWall holds the walls up and runs their stay timer; isDownWall sinks them. RiseWall and
    /// DownWall switch between the two.
    /// </summary>
    private bool isRiseWall = false;
    private bool isDownWall = false;
    /// <summary>
    /// PopupCD is true while the meter purchase popup is open and blocks coin drops. PopCDWall
    /// picks what the popup sells: the wall meter when true, the shock meter when false.
    /// </summary>
    private bool PopupCD = false;
    private bool PopCDWall = false;
    private GameObject btn_cd1, btn_cd2, btn_needcoin;
    /// <summary>
    /// Set when the popup opens and deducted by ConfirmPayCD; the need-coin hint compares it with
    /// OwnCoins every frame.
    /// </summary>
    private int CurrentPrice;

    public Texture2D[] t_Rate;
    /// <summary>
    /// The rating image has two phases: it slides up while CheckRateWait is false, then waits out
    /// RateWait before it hides.
    /// </summary>
    private float RateWait;
    private bool CheckRateWait;

    //道具某段时间生效
    private bool WaitShock = false;
    /// <summary>
    /// A one-second delay before a shock fires; while WaitShock is set, ShockCoins leaves objects
    /// whose name contains "Big" in place.
    /// </summary>
    private float WaitShockTime;


    private GameObject Broke;
    private Text txt_broke;
    private Text lb_offlineCoin;
    private GameObject LevelupImage;
    private GameObject btn_Prizes;   
    private GameObject Prize, Prize_Star;

    /// <summary>
    /// -1 means idle. A positive value counts down, and when it drops below zero the level-up image
    /// moves off screen.
    /// </summary>
    private float LevelupTimer = -1;
    private float LevelLastTime;
    private bool isLevelup = false;

    private GameObject QuestPause;
    /// <summary>
    /// Seconds since the last Collect click; at 600 the tap hint appears.
    /// </summary>
    private float TapTime = 0;
    /// <summary>
    /// IsTo and IsBack choose the direction of the tap hint's bob, up and down; only one of them is
    /// true at a time after the first turn.
    /// </summary>
    private bool IsBack = true;

    private GameObject im_shock_shine, im_wall_shine;
    private GameObject Tips;
    public GameObject CoinStar;

    /// <summary>
    /// Bounds for the drop point of an inserted coin: z is clamped to 22..41, x to -20..20, and the
    /// height is fixed at offset_y.
    /// </summary>
    public int offset_max_z = 41;
    public int offset_min_z = 22;
    public int offset_x = 20;
    public int offset_y = 50;

    /// <summary>
    /// Wall_1 is the normal material set and Wall_2 the set shown while BuffManager reports a
    /// freeze.
    /// </summary>
    public Material[] Wall_1, Wall_2;

    public AudioClip audio_levelupac, audio_coinrainac, audio_bianshenac, audio_zengsongac, audio_toufangfavac, audio_missfav, audio_done;

    GameObject cvs_BaseMain;
    Text btn_gift_Text;

    /// <summary>
    /// True while the tap hint is moving up.
    /// </summary>
    bool IsTo = true;

    Transform go_gift;
    Transform btn_morecoin;

    void Start()
    {
        // Every object is looked up before any SetActive(false), because GameObject.Find does not
        // return inactive objects; a panel hidden first could not be found later.
        LevelupImage = GameObject.Find("LevelupImage");
        cvs_BaseMain = GameObject.Find("Canvas");
        btn_Prizes = GameObject.Find("btn_Prizes");

        Prize = GameObject.Find("Prize");
        Prize_Star = Prize.transform.Find("im_Star").gameObject;
        Prize.SetActive(false);

        Broke = GameObject.Find("Broke");
        Shop = GameObject.Find("Shop");
        Shop.SetActive(false);
        Pause = GameObject.Find("Pause");
        Welcome = GameObject.Find("Welcome");
        ico_done = GameObject.Find("ico_done");
        ico_done.SetActive(false);
        QuestPause = GameObject.Find("QuestOption");
        QuestText = GameObject.Find("QuestText").GetComponent<Text>();
        QuestPause.SetActive(false);

        // Clearing the flag means the welcome panel shows only on the first visit to this scene.
        if (GameDataManager.gameData.FirstOpenEgypt)
        {
            GameDataManager.gameData.FirstOpenEgypt = false;
            Welcome.SetActive(true);
        }
        else
        {
            Welcome.SetActive(false);
        }

        Tips = GameObject.Find("Tips");
        Tips.SetActive(false);

        // Only created when null, so coins tracked from an earlier visit and any restored by
        // ResetCoin are kept.
        if (EgyptCoinList == null)
        {
            EgyptCoinList = new List<GameObject>();
        }
        CD1 = GameObject.Find("CD1");
        CD_image1 = CD1.GetComponent("Image") as Image;
        CD1.SetActive(false);

        CD2 = GameObject.Find("CD2");
        CD_image2 = CD2.GetComponent("Image") as Image;
        CD2.SetActive(false);

        im_shock_shine = GameObject.Find("im_shock_shine");
        im_shock_shine.SetActive(false);
        im_wall_shine = GameObject.Find("im_wall_shine");
        im_wall_shine.SetActive(false);

        btn_needcoin = GameObject.Find("NeedCoin");

        var go = GameObject.Find("CoinCount");
        CoinCount = go.GetComponent("Text") as Text;

        go = GameObject.Find("btn_slot");
        btn_slot = go.GetComponent<Button>();
        am_slot = go.GetComponent<Animator>();
        btn_slot.interactable = false;
        // The three lights start hidden; the first Update turns on those the saved slot count has
        // earned.
        btn_on = btn_slot.transform.FindChild("btn_on").GetComponent<Image>();
        btn_txt = btn_slot.transform.FindChild("btn_txt").GetComponent<Text>();
        Lights = new Image[3];
        for (int i = 0; i < Lights.Length; i++)
        {
            Lights[i] = btn_slot.transform.FindChild("light" + (i + 1)).GetComponent<Image>();
            Lights[i].gameObject.SetActive(false);
        }
        // Slot progress counts to 10, so for example 6 gives a fill of 0.6 and the text "6/10".
        // Setting SlotCountChange makes the first Update refresh the lights.
        btn_on.fillAmount = GameDataManager.gameData.GetSlotCount / 10f;
        btn_txt.text = GameDataManager.gameData.GetSlotCount + "/" + 10;
        GameDataManager.gameData.SlotCountChange = true;
        slot_guang = GameObject.Find("guang");
        slot_guang.SetActive(false);
        // Keeps the first refresh, caused by the line above, from playing the shine animation and
        // glow for a count that was already saved.
        is_slot_animal = true;

        go = GameObject.Find("BrokeTime");
        txt_broke = go.GetComponent<Text>();

        go = GameObject.Find("lb_offlineCoin");
        lb_offlineCoin = go.GetComponent<Text>();

        Broke.SetActive(false);

        go = GameObject.Find("CoinCountStroke");
        CoinCountStroke = go.GetComponent("Text") as Text;

        go = GameObject.Find("CDTime");
        CDTime = go.GetComponent("Text") as Text;

        go = GameObject.Find("Exp");
        Exp = go.GetComponent("Text") as Text;

        go = GameObject.Find("TimeCount");
        Clock = go.GetComponent("Text") as Text;

        go = GameObject.Find("Level");
        Level = go.GetComponent("Text") as Text;

        go = GameObject.Find("Money");
        Money = go.GetComponent("Text") as Text;

        go = GameObject.Find("Rate");
        RateImage = go.GetComponent("RawImage") as RawImage;
        RateImage.gameObject.SetActive(false);

        // CheckWallShock uses btn_cd1, btn_cd2, both CD images and both shine objects, so it can
        // only run after all of them are found.
        btn_cd1 = GameObject.Find("btn_cd1");

        btn_cd2 = GameObject.Find("btn_cd2");
        CheckWallShock();

        go = GameObject.Find("EgyptSlider");
        Slider = (EgyptSlider)go.GetComponent("EgyptSlider");

        go = GameObject.Find("CDIcon");
        CDIcon = go.GetComponent("RawImage") as RawImage;

        Stars = new RawImage[4];
        for (int i = 0; i < 4; i++)
        {
            go = GameObject.Find("star" + (i + 1));
            Stars[i] = go.GetComponent("RawImage") as RawImage;
        }
        go = GameObject.Find("Process");
        Process = go.GetComponent("RawImage") as RawImage;

        Tap = GameObject.Find("Tap");

        // Maps scene objects Wall1..Wall4 to indexes 0..3 and hides every wall before the saved
        // state is applied.
        for (int i = 1; i < 5; i++)
        {
            go = GameObject.Find("Wall" + i);
            Walls[i - 1] = go;
            Walls[i - 1].SetActive(false);
            WallsMC[i - 1] = go.GetComponent<MeshCollider>();
            WallsMR[i - 1] = go.GetComponent<MeshRenderer>();
        }

        // Walls saved as raised are shown at y 9.5 with colliders on. The next Update clamps them
        // to the rest height of -0.5. Wall_Time_Egypt is not reset, so the stay time left over
        // from before carries on.
        for (int i = 0; i < GameDataManager.gameData.EWallUp.Length; i++)
        {
            if (GameDataManager.gameData.EWallUp[i])
            {
                isRiseWall = true;
                isDownWall = false;
                Walls[i].SetActive(true);
                GameObject wall = Walls[i];
                wall.transform.position = new Vector3(wall.transform.position.x, 9.5f, wall.transform.position.z);
                WallsMC[i].enabled = true;
            }
        }

        PopUpCD = GameObject.Find("CDLayer");
        PopUpCD.SetActive(false);

        // Adds a BuffManager to the main camera only when neither Current nor a camera component
        // exists, so there is just one.
        if (BuffManager.Current == null && Camera.main.GetComponent<BuffManager>() == null)
        {
            Camera.main.gameObject.AddComponent<BuffManager>();
        }
        BuffManager.Current.runEnable = true;

        // Unsubscribed again in OnDestroy, so a destroyed scene object is not called when a task
        // completes.
        PlayRecord.Current._completeTask += CompleteTask;

        btn_gift_Text = cvs_BaseMain.transform.Find("btn_gift/Image/Text").GetComponent<Text>();

        // -2 is neither -1 nor a valid index. The first Update therefore recounts the
        // unclaimed-achievement badge, but shows no achievement popup.
        GameDataManager.Init.AchieveIndex = -2;

        FyberManager.Instance.RequestVirtualCurrency();

    }

    void Update()
    {
        #region 旋转灯闪烁

        // Counts 3, 6 and 9 light one, two and three lights; 10 lights all three and enables the
        // slot button. Any other count leaves the lights as they were and only updates the fill
        // and text.
        if (GameDataManager.gameData.SlotCountChange)
        {
            GameDataManager.gameData.SlotCountChange = false;
            if (GameDataManager.gameData.GetSlotCount == 3)
            {
                Lights[0].gameObject.SetActive(true);
                Lights[1].gameObject.SetActive(false);
                Lights[2].gameObject.SetActive(false);
            }
            else if (GameDataManager.gameData.GetSlotCount == 6)
            {
                Lights[0].gameObject.SetActive(true);
                Lights[1].gameObject.SetActive(true);
                Lights[2].gameObject.SetActive(false);
            }
            else if (GameDataManager.gameData.GetSlotCount == 9)
            {
                Lights[0].gameObject.SetActive(true);
                Lights[1].gameObject.SetActive(true);
                Lights[2].gameObject.SetActive(true);
            }
            else if (GameDataManager.gameData.GetSlotCount == 10)
            {
                Lights[0].gameObject.SetActive(true);
                Lights[1].gameObject.SetActive(true);
                Lights[2].gameObject.SetActive(true);
                btn_slot.interactable = true;
            }
            btn_on.fillAmount = GameDataManager.gameData.GetSlotCount / 10f;
            btn_txt.text = GameDataManager.gameData.GetSlotCount + "/" + 10;

            // Skipped on the refresh right after Start. After that, a positive count plays the
            // shine trigger, but only if the animator is in its normal state, so a running shine
            // is not restarted.
            if (!is_slot_animal)
            {
                if (GameDataManager.gameData.GetSlotCount > 0 && GameHelper.Init.IsAnimatorClip("Base Layer.btn_slot_normal", am_slot))
                {
                    am_slot.SetTrigger("IsShine");
                }
                if (GameDataManager.gameData.GetSlotCount > 0 && !slot_guang.activeSelf)
                {
                    slot_guang.SetActive(true);
                }
            }
            is_slot_animal = false;
        }

        // At a full slot count the lights rotate every half second. Each light takes the next
        // one's position, the third takes FirstLightPos, and FirstLightPos keeps the position
        // light 0 gave up.
        if (GameDataManager.gameData.GetSlotCount == 10)
        {
            LightTimer += Time.deltaTime;
            if (LightTimer > 0.5f)
            {
                LightTimer = 0f;

                Vector3 lastLightPos = Lights[0].transform.localPosition;
                Lights[0].transform.localPosition = Lights[1].transform.localPosition;
                Lights[1].transform.localPosition = Lights[2].transform.localPosition;
                Lights[2].transform.localPosition = FirstLightPos;

                FirstLightPos = lastLightPos;
            }
        }
        #endregion

        // The bar's x scale is the share of the current level's experience earned, and Exp below
        // shows the same share as a percentage.
        Process.rectTransform.transform.localScale = new Vector3(PlayRecord.CurrentExperience / PlayRecord.CurrentLevelExperience, 1.0f, 1.0f);

        if (LevelupTimer > 0)
        {
            LevelupTimer -= Time.deltaTime;
            if (LevelupTimer < 0)
            {
                LevelupImage.transform.localPosition = new Vector3(0, -600, 0);
            }
        }

        // The hint appears after 600 seconds with no Collect click; case Collect hides it and
        // resets TapTime.
        TapTime += Time.deltaTime;
        if (TapTime >= 600 && !Tap.activeSelf)
        {
            Tap.SetActive(true);
        }
        // The hint bobs between heights 614 and 674, given for a reference screen height and
        // scaled by Screen.height / Config.ScreenHeight, at 80 units per second. On passing a
        // bound it snaps to it and turns around.
        if (Tap.activeSelf)
        {
            if (IsTo)
            {
                if (Tap.transform.position.y <= 674 * Screen.height / Config.ScreenHeight)
                {
                    Tap.transform.Translate(new Vector3(0, 80 * Time.deltaTime, 0));
                }
                else
                {
                    Tap.transform.position = new Vector3(Tap.transform.position.x, 674 * Screen.height / Config.ScreenHeight, Tap.transform.position.z);
                    IsBack = true;
                    IsTo = false;
                }
            }
            if (IsBack)
            {
                if (Tap.transform.position.y >= 614 * Screen.height / Config.ScreenHeight)
                {
                    Tap.transform.Translate(new Vector3(0, -80 * Time.deltaTime, 0));
                }
                else
                {
                    Tap.transform.position = new Vector3(Tap.transform.position.x, 614 * Screen.height / Config.ScreenHeight, Tap.transform.position.z);
                    IsBack = false;
                    IsTo = true;
                }
            }
        }

        #region 城墙移动
        
        // The stay timer only advances while there is no freeze, so a freeze makes the walls stay
        // up longer. Each active wall rises at Config.WallMoveSpeed until it reaches y -0.5.
        if (isRiseWall)
        {
            bool isFreeze = BuffManager.Current.IsFreeze();
            if (!isFreeze)
            {
                GameDataManager.gameData.Wall_Time_Egypt += Time.deltaTime;
            }
            for (int i = 0; i < Walls.Length; i++)
            {
                GameObject wall = Walls[i];
                if (wall.activeSelf)
                {
                    if (wall.transform.position.y < -0.5f)
                    {
                        wall.transform.Translate(new Vector3(0, Config.WallMoveSpeed * Time.deltaTime, 0));
                    }
                    else
                    {
                        wall.transform.position = new Vector3(wall.transform.position.x, -0.5f, wall.transform.position.z);
                    }

                    // Shows the freeze material set while frozen and the normal set otherwise.
                    if (isFreeze && WallsMR[i].materials != Wall_2)
                    {
                        WallsMR[i].materials = Wall_2;
                    }
                    else if (!isFreeze && WallsMR[i].materials != Wall_1)
                    {
                        WallsMR[i].materials = Wall_1;
                    }
                }
            }
            // The walls start to sink once the unfrozen time reaches the stay time plus
            // Special.Current.WallOvertime. For example, a stay of 20 and an overtime of 5 lower
            // them after 25 seconds.
            if (GameDataManager.gameData.Wall_Time_Egypt >= GameDataManager.gameData.EWallStayTime + Special.Current.WallOvertime)
            {
                DownWall();
            }
        }
        // Each active wall sinks until y -58.7. There it is snapped into place, hidden, its
        // collider is turned off, and the lowering phase ends.
        if (isDownWall)
        {
            for (int i = 0; i < Walls.Length; i++)
            {
                GameObject wall = Walls[i];
                if (wall.activeSelf)
                {
                    if (wall.transform.position.y > -58.7f)
                    {
                        wall.transform.Translate(new Vector3(0, -Config.WallMoveSpeed * Time.deltaTime, 0));
                    }
                    else
                    {
                        wall.transform.position = new Vector3(wall.transform.position.x, -58.7f, wall.transform.position.z);
                        wall.SetActive(false);
                        WallsMC[i].enabled = false;
                        isDownWall = false;
                    }
                }
            }
        }
        #endregion

        #region 右上角星星
        // Lights one star per coin in hand. When OwnCoins is under 4, the lit count follows
        // OwnCoins instead: for example 3 in hand and 2 owned lights two stars.
        for (int i = 0; i < GameDataManager.gameData.CoinInHand; i++)
        {
            Stars[i].texture = StarTexture[0];
        }
        for (int i = GameDataManager.gameData.CoinInHand; i < 4; i++)
        {
            Stars[i].texture = StarTexture[1];
        }
        if (GameDataManager.gameData.OwnCoins < 4)
        {
            for (int i = 0; i < 4; i++)
            {
                if (GameDataManager.gameData.OwnCoins > i)
                {
                    Stars[i].texture = StarTexture[0];
                }
                else
                {
                    Stars[i].texture = StarTexture[1];
                }
            }
        }
        #endregion

        #region 破产
        // While the broke panel's flag is set and no coins remain, it shows the seconds left until
        // the next free coin. Once coins arrive, the panel is hidden and the flag cleared.
        if (GameDataManager.gameData.hasShowBroke)
        {
            if (GameDataManager.gameData.OwnCoins == 0)
            {
                txt_broke.text = ((int)GameDataManager.gameData.PlayerClock).ToString();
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
        #endregion

        #region 倒计时
        // Every 30 seconds the player gets one coin, but only while OwnCoins is below
        // Special.Current.RemainingUpperLimit. The gift sound plays either way, and the clock
        // restarts at exactly 30, so any overshoot is dropped.
        GameDataManager.gameData.PlayerClock -= Time.deltaTime;
        if (GameDataManager.gameData.PlayerClock <= 0)
        {
            if (GameDataManager.gameData.OwnCoins < Special.Current.RemainingUpperLimit)
            {
                GameDataManager.Init.ChangeCoin(1, "normal");
            }
            if (GameDataManager.gameData.isSound)
            {
                audio.PlayOneShot(audio_zengsongac);
            }
            GameDataManager.gameData.PlayerClock = 30f;
        }
        #endregion

        #region 更新UI
        Level.text = GameDataManager.gameData.PlayerLevel.ToString();
        Exp.text = string.Format("{0}%", ((PlayRecord.CurrentExperience / PlayRecord.CurrentLevelExperience) * 100f).ToString("0.00"));
        CoinCount.text = GameDataManager.gameData.OwnCoins.ToString();
        CoinCountStroke.text = GameDataManager.gameData.OwnCoins.ToString();
        Clock.text = ((int)GameDataManager.gameData.PlayerClock).ToString();

        // CollectCheck is set by other code and triggers one CheckRate for the current combo.
        // Three seconds after the combo starts counting, it resets, and fallFav is cleared so a
        // later big combo can drop a favourite again.
        if (PlayRecord.CollectCoin != 0)
        {
            if (PlayRecord.CollectCheck)
            {
                PlayRecord.CollectCheck = false;
                CheckRate();
            }
            PlayRecord.CollectTimer += Time.deltaTime;
            if (PlayRecord.CollectTimer > 3.0f)
            {
                fallFav = false;
                PlayRecord.CollectCoin = 0;
                PlayRecord.CollectTimer = 0f;
            }
        }

        // While the purchase popup is open, the need-coin hint and the count still missing on the
        // chosen meter update live.
        if (PopupCD)
        {
            if (GameDataManager.gameData.OwnCoins >= CurrentPrice)
            {
                btn_needcoin.SetActive(false);
            }
            else
            {
                btn_needcoin.SetActive(true);
            }
            if (PopCDWall)
            {
                CDTime.text = (Config.WallNeedCoins - GameDataManager.gameData.EWall_CD).ToString();
            }
            else
            {
                CDTime.text = (Config.ShockNeedCoins - GameDataManager.gameData.EShock_CD).ToString();
            }
        }
        #endregion


        #region 震动时长判断
        // Runs the delayed shock once its one-second timer ends; ShockCoins then clears WaitShock.
        if (WaitShock && WaitShockTime > 0)
        {
            WaitShockTime -= Time.deltaTime;
            if (WaitShockTime <= 0)
            {
                WaitShockTime = 0;
                ShockCoins();
            }
        }
        #endregion

        #region 奖励道具触发
        // Config.Shock and Config.GoldRain are set by other code and consumed here once. The shock
        // goes through the one-second delay, while the rain starts at once.
        if (Config.Shock > 0)
        {
            Config.Shock = 0;
            WaitShock = true;
            WaitShockTime = 1;
        }
        if (Config.GoldRain)
        {
            Config.GoldRain = false;
            CoinRain();
        }
        #endregion

        GameDataManager.Init.CheckAchieve(0);

        Special.Current.Update(Time.deltaTime);

        #region 评价图片
        // The image starts at local y -437 from CheckRate and rises 300 units per second to -210.
        // It then stays for 2 seconds and is hidden when RateWait goes below zero.
        if (CheckRateWait)
        {
            if (RateWait < 0)
            {
                RateImage.gameObject.SetActive(false);
                RateWait = 0;
            }
            else if (RateWait > 0)
            {
                RateWait -= Time.deltaTime;
            }
        }
        if (RateImage.gameObject.activeSelf && !CheckRateWait)
        {
            if (RateImage.rectTransform.localPosition.y < -210)
            {
                RateImage.rectTransform.Translate(new Vector3(0, Time.deltaTime * 300, 0));
            }
            else
            {
                CheckRateWait = true;
                RateWait = 2f;
            }
        }
        #endregion

        #region 升级
        // PlayRecord.LevelUp is set by CompleteTask or by other code and handled once here. It
        // plays the sound, starts the slider push, checks the level achievements and moves the
        // level-up image in for 3 seconds.
        if (PlayRecord.LevelUp)
        {
            if (GameDataManager.gameData.isSound)
            {
                audio.PlayOneShot(audio_levelupac);
            }

            PlayRecord.LevelUp = false;
            Slider.LongPush = true;
            GameDataManager.Init.CheckAchieve(8, 1);
            GameDataManager.Init.CheckAchieve(13);
            GameDataManager.Init.CheckAchieve(14);
            LevelupTimer = 3.0f;

            iTween.MoveTo(LevelupImage, new Vector3(Screen.width / 2, Screen.height / 1.5f, 0), 2.0f);

            isLevelup = true;
            // Wall time is PlayerLevel / 2 + 10 seconds, capped at 40. For example, level 20 gives
            // 20 seconds, and level 60 or above reaches the cap.
            LevelLastTime = GameDataManager.gameData.PlayerLevel / 2 + 10;
            if (LevelLastTime > 40)
            {
                LevelLastTime = 40;
            }
            // LevelupWall sets the stay time after its RiseWall calls, which each reset it to 20,
            // so the level-based time is the one that holds.
            LevelupWall(LevelLastTime);
        }

        if (isLevelup)
        {
            LevelLastTime -= Time.deltaTime;
            if (LevelLastTime <= 0)
            {
                LevelLastTime = 0;
                isLevelup = false;
            }
        }
        #endregion

        #region 奖状
        // The prize is skipped if it is already on screen. The first tween brings it to the middle
        // and calls PrizeStarProduct. The second waits 2 seconds, then flies it to the prizes
        // button while it shrinks to 0.3, and calls PrizeProduct.
        if (PlayRecord.EPrizeUp)
        {
            PlayRecord.EPrizeUp = false;
            if (!Prize.activeSelf)
            {
                Prize.SetActive(true);
                Prize_Star.SetActive(false);

                iTween.MoveTo(Prize, new Hashtable() {
                    { "easeType", iTween.EaseType.easeOutCubic },
                    { "time", 1.0f }, { "position", new Vector3(Screen.width / 2, Screen.height / 1.6f, 0) },
                    { "oncomplete", "PrizeStarProduct" }, { "oncompletetarget", this.gameObject }
                });

                iTween.MoveTo(Prize, new Hashtable() {
                    { "easeType", iTween.EaseType.easeOutCubic },
                    { "delay", 2.0f }, { "time", 1.0f },
                    { "position", btn_Prizes.transform.position },
                    { "oncomplete", "PrizeProduct" }, 
                    { "oncompletetarget", this.gameObject }
                });

                iTween.ScaleTo(Prize, new Hashtable() {
                    { "easeType", iTween.EaseType.easeOutCubic },
                    { "delay", 2.0f }, { "time", 0.8f }, { "scale", new Vector3(0.3f, 0.3f, 1f) }
                });
            }
        }
        #endregion

        #region 清理无用物体
        // Null entries are removed; objects below y -60 have left the board. notRecycling decides
        // any refund or re-drop, a name that matches Config.Fav_Name plays the miss sound, and the
        // object is destroyed only if the list held it.
        for (int i = 0; i < EgyptCoinList.Count; i++)
        {
            if (EgyptCoinList[i] == null)
            {
                EgyptCoinList.RemoveAt(i);
                continue;
            }

            if (EgyptCoinList[i].transform.position.y < -60)
            {
                GameObject other = EgyptCoinList[i].gameObject;
                notRecycling(other);

                for(int j=0; j<Config.Fav_Name.Length; j++)
                {
                    if(other.name.Contains(Config.Fav_Name[j]))
                    {
                        if (GameDataManager.gameData.isSound)
                        {
                            audio.PlayOneShot(audio_missfav);
                        }
                        break;
                    }
                }

                if (EgyptCoinList.Remove(other))
                {
                    Destroy(other);
                }
            }
        }
        #endregion

        // Any index other than -1 recounts the achievements that are achieved but unclaimed for
        // the badge. A valid index also fires OnAchieved and spawns the popup. Resetting to -1 at
        // the end makes this run once per change.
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
            // Looked up lazily and kept once found, because the badge may not exist yet when Start
            // runs.
            if (AchieveCount == null)
            {
                GameObject go = GameObject.Find("Canvas/btn_Achieve/dot/lb");
                if (go != null)
                {
                    AchieveCount = go.GetComponent<Text>();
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

                if (GameDataManager.Init.AchieveIndex >= 0 && GameDataManager.Init.AchieveIndex < Config.AchieveCount)
                {
                    if (OnAchieved != null)
                    {
                        OnAchieved(GameDataManager.Init.AchieveIndex);
                    }

                    GameObject go_Achieved = (GameObject)Instantiate(Resources.Load<GameObject>("Prefabs/UI/go_Achieved"));
                    go_Achieved.transform.SetParent(GameObject.Find("Canvas").transform);
                    go_Achieved.GetComponent<Achieved>().AchieveIndex = GameDataManager.Init.AchieveIndex;
                }
            }

            GameDataManager.Init.AchieveIndex = -1;
        }

        // Credits a pending gift once; case 20 arms it again.
        CheckGift();

        if (GameDataManager.gameData.PlayerGift > 0)
        {
            btn_gift_Text.text = GameDataManager.gameData.PlayerGift.ToString();

            if (!btn_gift_Text.transform.parent.gameObject.activeSelf)
            {
                btn_gift_Text.transform.parent.gameObject.SetActive(true);
            }
        }
        else
        {
            if (btn_gift_Text.transform.parent.gameObject.activeSelf)
            {

                btn_gift_Text.transform.parent.gameObject.SetActive(false);
            }
        }

        #region 手机返回键
        // Escape closes the topmost open panel, in this order: shop, quest, broke, welcome, daily
        // quest, pause, purchase popup, tips, achievements, ad message. With none open it pauses
        // the game, unless a full ad is showing or a gift ad was just opened; then the press is
        // used up.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Shop.activeSelf)
            {
                Shop _shop = Shop.GetComponent<Shop>();
                _shop.OnClick(100);
            }
            else if (QuestPause.activeSelf)
            {
                OnClick(14);
            }
            else if (Broke.activeSelf)
            {
                OnClick((int)ClickType.CancelBroke);
            }
            else if (Welcome.activeSelf)
            {
                OnClick((int)ClickType.Welcome);
            }
            else if (DailyQuest.activeSelf)
            {
                InitCoins Quest = transform.GetComponent<InitCoins>();
                Quest.OnClick(0);
            }
            else if (Pause.activeSelf)
            {
                Pause _pause = transform.GetComponent<Pause>();
                _pause.OnClick(0);
            }
            else if (PopUpCD.activeSelf)
            {
                OnClick((int)ClickType.CancelPayCD);
            }
            else if (Tips.activeSelf)
            {
                OnClick((int)ClickType.CancelTips);
            }
            else if (achieveScript && achieveScript.gameObject.activeSelf)
            {
                AchieveScript _achievement = achieveScript.GetComponent<AchieveScript>();
                if (_achievement != null)
                {
                    _achievement.OnClick(0);
                }
                achieveScript = null;
            }
            else if (GameObject.Find("ADC_msg(Clone)") != null)
            {
                GameObject.FindObjectOfType<ADScript>().Exit();
            }
            else
            {
                if(ADController.Init.IsFullActive)//原生广告
                {
                    return;
                }

                if (giftShow)//领取礼品广告
                {
                    giftShow = false;
                    return;
                }

                OnClick((int)ClickType.Pause);
            }
        }
        #endregion
    }

    bool isCheckGift = true;
    /// <summary>
    /// Adds PlayerRunGift coins and zeroes it. After that, isCheckGift stays false until case 20
    /// sets it again, so one ad gives one credit.
    /// </summary>
    public void CheckGift()
    {
        if (GameDataManager.gameData.PlayerRunGift > 0 && isCheckGift)
        {
            GameDataManager.Init.ChangeCoin(GameDataManager.gameData.PlayerRunGift, "GiftBox");
            GameDataManager.gameData.PlayerRunGift = 0;
            isCheckGift = false;
        }
    }

    /// <summary>
    /// Credits any pending virtual-currency coins and zeroes them, so each amount is paid once.
    /// </summary>
    public void CheckFyberEffect()
    {
        if(GameDataManager.gameData.PlayerFyberCoin > 0)
        {
            GameDataManager.Init.ChangeCoin(GameDataManager.gameData.PlayerFyberCoin, "Fyber");
            GameDataManager.gameData.PlayerFyberCoin = 0;
        }
    }

    /// <summary>
    /// Spawns a black "+count" label under the canvas at pos and slides it 100 units left over 0.6
    /// seconds. GiftEffect then flies it to the coin counter and credits the coins.
    /// </summary>
    public void GiftboxEffect(Vector3 pos,int count,int type)
    {
        GameObject go_coin = (GameObject)Instantiate(Resources.Load("Prefabs/UI/go_CoinEffect"));
        go_coin.transform.SetParent(cvs_BaseMain.transform);
        go_coin.transform.position = pos;
        go_coin.transform.localScale = Vector3.one;

        Text lb_Count = go_coin.transform.Find("lb_Count").GetComponent<Text>();
        lb_Count.text = "+" + count;
        lb_Count.color = Color.black;
        go_coin.transform.DOMoveX(go_coin.transform.position.x - 100f, 0.6f);

        StartCoroutine(GiftEffect(go_coin, type));
    }

    /// <summary>
    /// The label flies to go_Coin along a curve. The middle point sits one fifth of the way from
    /// go_Coin toward the label and 80 higher: for example, label x 300 and go_Coin x 100 give x
    /// 140. The pending amount is read when the label arrives, not taken from the count shown.
    /// </summary>
    System.Collections.IEnumerator GiftEffect(GameObject _go,int type)
    {
        yield return new WaitForSeconds(1.2f);

        Animator am = _go.GetComponent<Animator>();
        if (am != null)
        {
            am.SetTrigger("IsMiss");
        }

        Transform go_Coin = cvs_BaseMain.transform.Find("go_Coin");
        Vector3[] path = new Vector3[]
        {
                _go.transform.localPosition,new Vector3((_go.transform.localPosition.x - go_Coin.localPosition.x) / 5 +go_Coin.localPosition.x,go_Coin.localPosition.y+80,0),go_Coin.localPosition
        };
        _go.transform.DOLocalPath(path, 1f, PathType.CatmullRom).SetEase(Ease.OutQuart);
        if (GameDataManager.gameData.isSound)
        {
            audio.PlayOneShot(Resources.Load<AudioClip>("Audios/coin_into_pot"));
        }

        yield return new WaitForSeconds(1.1f);
        Destroy(_go);

        // Type 1 credits the pending gift and type 2 the pending virtual currency; any other type
        // only plays the effect.
        int count = 0;
        if (type == 1)
        {
            count = GameDataManager.gameData.PlayerRunGift;
            GameDataManager.Init.ChangeCoin(count, "GiftBox");
            GameDataManager.gameData.PlayerRunGift = 0;

        }
        else if (type == 2)
        {
            count = GameDataManager.gameData.PlayerFyberCoin;
            GameDataManager.Init.ChangeCoin(count, "Fyber");
            GameDataManager.gameData.PlayerFyberCoin = 0;
        }


    }

    /// <summary>
    /// Called by name as the first prize tween's oncomplete, so renaming it breaks the star.
    /// </summary>
    private void PrizeStarProduct()
    {
        Prize_Star.SetActive(true);
    }

    /// <summary>
    /// Called by name as the second prize tween's oncomplete. It puts the prize back off screen at
    /// full scale for the next award.
    /// </summary>
    private void PrizeProduct()
    {
        Prize_Star.SetActive(false);
        Prize.transform.localPosition = new Vector3(0, -600, 0);
        Prize.transform.localScale = new Vector3(1, 1, 1);
        Prize.SetActive(false);

        string name = GameDataManager.gameData.CurrentETips;
        // The first time a favourite kind with a nonzero total is collected, its tip is shown. The
        // game is paused with timeScale 0 and buffs stopped until CancelTips; CurrentETips without
        // its first character names the sprite.
        if (PlayRecord.Current.EgyptTips[name] == 0 && Special.Current.GetFavoTotal(name) > 0)
        {
            PlayRecord.Current.EgyptTips[name] = 1;
            Tips.SetActive(true);
            Image tip = Tips.transform.Find("im_tips").GetComponent<Image>();
            tip.sprite = Resources.Load(string.Format("Textures/GameplayScreen/prizecollected_E/{0}", name.Substring(1)), typeof(Sprite)) as Sprite;
            Time.timeScale = 0;
            BuffManager.Current.runEnable = false;
        }
    }

    /// <summary>
    /// Handles every button of the scene. Most cases use ClickType values, and 14, 19, 20 and 21
    /// are matched as raw numbers.
    /// </summary>
    public void OnClick(int i)
    {
        switch (i)
        {
            // Only works while the walls are not rising and the wall meter is full. It spends one
            // full meter, raises all four walls and may complete a wall task.
            case (int)ClickType.WallCD:
            if (!isRiseWall && GameDataManager.gameData.EWall_CD >= Config.WallNeedCoins)
            {
                GameDataManager.Init.CheckAchieve(6, 1);
                for (int j = 0; j < walls_count; j++)
                {
                    RiseWall(j);
                }

                GameDataManager.gameData.EWall_CD -= Config.WallNeedCoins;
                CheckWallShock();
                if (GameDataManager.gameData.TaskType == TaskType.wall && !PlayRecord.Current.getTodayMossion())
                {
                    CompleteTask();
                }
            }
            break;

            // Needs a full shock meter. The shock fires at once with no delay, and one full meter
            // is subtracted.
            case (int)ClickType.ShockCD:
            if (GameDataManager.gameData.EShock_CD >= Config.ShockNeedCoins)
            {
                ShockCoins();

                GameDataManager.gameData.EShock_CD -= Config.ShockNeedCoins;
                CheckWallShock();
                if (GameDataManager.gameData.TaskType == TaskType.shock && !PlayRecord.Current.getTodayMossion())
                {
                    CompleteTask();
                }
            }
            break;

            // Saves first. Config.HourglassUsable tells the favourites scene whether any wall is
            // up at the moment of leaving.
            case (int)ClickType.Favo:
            GameDataManager.Init.Save(false);

            Config.HourglassUsable = false;
            foreach (var wall in Walls)
            {
                if (wall.activeSelf)
                {
                    Config.HourglassUsable = true;
                    break;
                }
            }

            Application.LoadLevel("EgyptFavScene");
            break;

            case (int)ClickType.CancelPayCD:
            PopUpCD.SetActive(false);

            BuffManager.Current.runEnable = true;
            PopupCD = false;
            break;

            // Opens the shop-style popup for the shock meter at PlayRecord.CurrentShockPrice and
            // stops buffs while it is open.
            case (int)ClickType.PayShock:
            PopCDWall = false;
            CurrentPrice = PlayRecord.CurrentShockPrice;
            Money.text = CurrentPrice.ToString();
            if (GameDataManager.gameData.OwnCoins >= CurrentPrice)
            {
                btn_needcoin.SetActive(false);
            }
            else
            {
                btn_needcoin.SetActive(true);
            }
            CDIcon.texture = t_Shock;
            PopupCD = true;
            PopUpCD.SetActive(true);

            BuffManager.Current.runEnable = false;
            break;

            case (int)ClickType.PayWall:
            PopCDWall = true;
            CurrentPrice = PlayRecord.CurrentWallPrice;
            Money.text = CurrentPrice.ToString();
            if (GameDataManager.gameData.OwnCoins >= CurrentPrice)
            {
                btn_needcoin.SetActive(false);
            }
            else
            {
                btn_needcoin.SetActive(true);
            }
            CDIcon.texture = t_Wall;
            PopupCD = true;
            PopUpCD.SetActive(true);

            BuffManager.Current.runEnable = false;
            break;

            // Deducts the price and sets the chosen meter straight to full rather than adding to
            // it, then counts the purchase for the day and closes the popup.
            case (int)ClickType.ConfirmPayCD:
            GameDataManager.Init.ChangeCoin(-CurrentPrice, "normal");
            if (PopCDWall)
            {
                GameDataManager.gameData.EWall_CD = Config.WallNeedCoins;
                CheckWallShock();
                GameDataManager.gameData.BuyWallInDay++;
            }
            else
            {
                GameDataManager.gameData.EShock_CD = Config.ShockNeedCoins;
                CheckWallShock();
                GameDataManager.gameData.BuyShockInDay++;
            }

            PopUpCD.SetActive(false);
            PopupCD = false;
            BuffManager.Current.runEnable = true;
            break;

            // Any tap hides the tap hint. A coin drops only with coins owned, a coin in hand and
            // no open purchase popup.
            case (int)ClickType.Collect:
            if (Tap.activeSelf)
            {
                Tap.SetActive(false);
                TapTime = 0f;
            }

            if (GameDataManager.gameData.OwnCoins > 0 && GameDataManager.gameData.CoinInHand > 0 && !PopupCD)
            {          
                // The hit point of a ray from the tap is clamped into the drop box. For example, a
                // hit at x 27, z 50 becomes (20, offset_y, 41).
                Ray TapPoint = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                Physics.Raycast(TapPoint, out hit);
                Vector3 vector = hit.point;
                vector = new Vector3(vector.x, offset_y, vector.z);
                if (vector.z > offset_max_z)
                {
                    vector = new Vector3(vector.x, offset_y, offset_max_z);
                }
                if (vector.z < offset_min_z)
                {
                    vector = new Vector3(vector.x, offset_y, offset_min_z);
                }
                if (vector.x > offset_x)
                {
                    vector = new Vector3(offset_x, offset_y, vector.z);
                }
                if (vector.x < -offset_x)
                {
                    vector = new Vector3(-offset_x, offset_y, vector.z);
                }
                // Each drop adds one to each meter that is not yet full, up to its needed count.
                if (GameDataManager.gameData.EWall_CD < Config.WallNeedCoins)
                {
                    GameDataManager.gameData.EWall_CD += 1;
                }
                if (GameDataManager.gameData.EShock_CD < Config.ShockNeedCoins)
                {
                    GameDataManager.gameData.EShock_CD += 1;
                }

                GameDataManager.Init.ChangeCoin(-1, "normal");
                GameDataManager.Init.CheckAchieve(4, 1);

                Special.Current.ResetLoad();
                GameDataManager.gameData.CoinInHand--;

                // Only the first matching rule runs: favourite, then prop, then silver. For
                // example, with a frequency of 10 and an offset of 3, inserts 3, 13 and 23 match.
                GameDataManager.gameData.InsertCounter += 1;
                if (GameDataManager.gameData.InsertCounter % Config.Favo_Frequency == Config.Favo_Offset)
                {
                    RandomFavo();
                }
                else if (GameDataManager.gameData.InsertCounter % Config.Prop_Frequency == Config.Prop_Offset)
                {
                    ChangeProp();
                }
                else if (GameDataManager.gameData.InsertCounter % Config.Silver_Frequency == Config.Silver_Offset)
                {
                    ChangeSilver();
                }
                CheckWallShock();

                // AddCoins is a method on another component of this GameObject that spawns the
                // coin at the clamped point.
                SendMessage("AddCoins", vector);

            }else if (GameDataManager.gameData.OwnCoins <= 0 && !GameDataManager.gameData.hasShowBroke)
            {
                GameDataManager.gameData.hasShowBroke = true;
                lb_offlineCoin.text = ((int)Special.Current.PayrollIntervals).ToString();
                Broke.SetActive(true);
            }

            break;

            // Saves first. If the day's task is the slot and not yet done, the task is completed
            // here instead of loading. Case 14 calls Slot again when the quest panel closes, and
            // the scene then loads.
            case (int)ClickType.Slot:
                GameDataManager.Init.Save(false);

            if (GameDataManager.gameData.TaskType == TaskType.slot && !PlayRecord.Current.getTodayMossion())
            {
                PlayRecord.Current.CompleteTask();
            }
            else
            {
                Application.LoadLevel("Slot");
            }
            break;

            // Stops time and buffs; ContinueTime and the Pause component undo this.
            case (int)ClickType.Pause:
            Time.timeScale = 0;
            Pause.SetActive(true);


            BuffManager.Current.runEnable = false;
            break;

            case (int)ClickType.Welcome:
            Welcome.SetActive(false);
            break;

            case (int)ClickType.Shop:
            Time.timeScale = 0;
            Shop.SetActive(true);
            BuffManager.Current.runEnable = false;
            break;

            case (int)ClickType.CancelShop:
            Time.timeScale = 1;
            Shop.SetActive(false);
            BuffManager.Current.runEnable = true;
            break;

            case (int)ClickType.CancelBroke:
            BuffManager.Current.runEnable = true;
            Broke.SetActive(false);
            GameDataManager.gameData.hasShowBroke = false;
            break;

            // Closes the quest panel and resumes. For a slot task it goes on to the slot scene.
            case 14:
            BuffManager.Current.runEnable = true;
            QuestPause.SetActive(false);
            Time.timeScale = 1;

            if (GameDataManager.gameData.TaskType == TaskType.slot)
            {
                OnClick((int)ClickType.Slot);
            }
            break;

            case (int)ClickType.PayQuest:
            Time.timeScale = 0;
            Shop.SetActive(true);
            BuffManager.Current.runEnable = false;
            break;

            case (int)ClickType.CancelTips:
            Time.timeScale = 1;
            Tips.SetActive(false);
            BuffManager.Current.runEnable = true;
            break;

            case 19:
            {
                // Kept so Escape can close this panel through its AchieveScript.
                achieveScript = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Achieve"));
                break;
            }
            
            case 20:
            {
                GameObject go_showAd = Instantiate(Resources.Load("Prefabs/UI/Fb_NativeFull")) as GameObject;
                NativeAdScript nativeAdScript = go_showAd.GetComponent<NativeAdScript>();
                nativeAdScript.transform.SetParent(cvs_BaseMain.transform, false);

                // giftShow makes the next Escape only clear this flag, and isCheckGift lets
                // CheckGift credit one more gift.
                giftShow = true;
                isCheckGift = true;
                break;
            }

            case 21:
            {
                FyberManager.Instance.ShowOfferWall();
                break;
            }
        }
    }
    bool giftShow = false;

    /// <summary>
    /// A full meter hides its cooldown overlay and buy button and shows the shine. Otherwise the
    /// overlay fill is the share still missing: for example, needing 20 with 5 gives 0.75.
    /// </summary>
    private void CheckWallShock()
    {
        if (GameDataManager.gameData.EShock_CD >= Config.ShockNeedCoins)
        {
            CD1.SetActive(false);
            btn_cd1.SetActive(false);
            im_shock_shine.SetActive(true);
        }
        else
        {
            CD1.SetActive(true);
            btn_cd1.SetActive(true);
            im_shock_shine.SetActive(false);
            CD_image1.fillAmount = (float)(Config.ShockNeedCoins - GameDataManager.gameData.EShock_CD) / Config.ShockNeedCoins;
        }
        if (GameDataManager.gameData.EWall_CD >= Config.WallNeedCoins)
        {
            CD2.SetActive(false);
            btn_cd2.SetActive(false);
            im_wall_shine.SetActive(true);
        }
        else
        {
            CD2.SetActive(true);
            btn_cd2.SetActive(true);
            im_wall_shine.SetActive(false);
            CD_image2.fillAmount = (float)(Config.WallNeedCoins - GameDataManager.gameData.EWall_CD) / Config.WallNeedCoins;
        }
    }

    void OnDestroy()
    {
        PlayRecord.Current._completeTask -= CompleteTask;
    }

    /// <summary>
    /// Runs only if the day's task is not done. It stamps the time, gives 10 coins and 10
    /// experience, and opens the quest panel. It raises the level by at most one even if experience
    /// passes more than one threshold.
    /// </summary>
    void CompleteTask()
    {
        if (!PlayRecord.Current.getTodayMossion())
        {
            GameDataManager.gameData.TaskDateTime = DateTime.Now;
            GameDataManager.Init.ChangeCoin(10, "normal");
            GameDataManager.gameData.PlayerExp += 10f;
            if (GameDataManager.gameData.PlayerExp >= PlayRecord.NextLevelUpExperience)
            {
                GameDataManager.gameData.PlayerLevel += 1;
                PlayRecord.LevelUp = true;
            }

            GameDataManager.Init.CheckAchieve(7, 1);

            OepnQuest();
        }
    }

    /// <summary>
    /// Raises every wall and sets the stay time after the RiseWall calls, replacing the 20 seconds
    /// they set.
    /// </summary>
    void LevelupWall(float time)
    {
        GameDataManager.Init.CheckAchieve(6, 1);
        for (int i = 0; i < walls_count; i++)
        {
            RiseWall(i);
        }
        GameDataManager.gameData.EWallStayTime = time;
    }

    /// <summary>
    /// Each call restarts the shared stay timer at 0 with 20 seconds. So raising any wall renews
    /// the time for all raised walls, and the saved EWallUp flag lets Start restore it.
    /// </summary>
    void RiseWall(int i)
    {
        isRiseWall = true;
        isDownWall = false;
        GameDataManager.gameData.EWallUp[i] = true;
        GameDataManager.gameData.Wall_Time_Egypt = 0f;
        GameDataManager.gameData.EWallStayTime = 20f;
        Walls[i].SetActive(true);

        GameObject wall = Walls[i];
        MeshCollider mc = wall.GetComponent<MeshCollider>();
        mc.enabled = true;
    }

    /// <summary>
    /// Clears every saved flag so a restart does not raise the walls again. The actual sinking
    /// happens over the following frames in Update.
    /// </summary>
    void DownWall()
    {
        for (int i = 0; i < GameDataManager.gameData.EWallUp.Length; i++)
        {
            GameDataManager.gameData.EWallUp[i] = false;
        }
        isRiseWall = false;
        isDownWall = true;
    }

    /// <summary>
    /// Drops the big coin at (0, 25, 32), then arms the one-second shock that leaves "Big" objects
    /// alone, so the new coin is not pushed.
    /// </summary>
    void FallBig()
    {
        Vector3 bigvector = new Vector3(0.0f, 25, 32.0f);
        SendMessage("BigCoin", bigvector);

        WaitShock = true;
        WaitShockTime = 1;
    }

    /// <summary>
    /// Every object below height 10 is moved, not pushed, by 5 up and by -6 -
    /// Special.Current.Magnitude along its own z axis.
    /// </summary>
    void ShockCoins()
    {
        foreach (var obj in EgyptCoinList)
        {
            if (WaitShock && obj.name.Contains("Big"))
            {
                continue;
            }
            if (obj.transform.position.y < 10f)
            {
                obj.transform.Translate(new Vector3(0, 5, -6 - Special.Current.Magnitude), Space.Self);
            }
        }

        if (WaitShock)
        {
            WaitShock = false;
        }
    }

    /// <summary>
    /// Up to min(10, count) random picks are tried, stopping at the first plain EgyptCoin clone. If
    /// no pick matches, the last one is used anyway. The picked object is destroyed and a silver
    /// coin spawns in its place.
    /// </summary>
    void ChangeSilver()
    {
        int n = 0;
        int count = EgyptCoinList.Count > 10 ? 10 : EgyptCoinList.Count;
        int c = 0;
        do
        {
            c++;
            n = UnityEngine.Random.Range(0, EgyptCoinList.Count);

            if (GameHelper.Init.CloneEquals("EgyptCoin", EgyptCoinList[n].name))
            {
                break;
            }
        }
        while (c < count);

        Vector3 vector = EgyptCoinList[n].transform.localPosition;
        GameObject gold_coin = EgyptCoinList[n].gameObject;
        EgyptCoinList.RemoveAt(n);
        Destroy(gold_coin);

        SendMessage("AddSilverCoin", vector);
    }

    /// <summary>
    /// Chooses a coin the same way as ChangeSilver. Special.Current.LuckyDrawProp picks a method
    /// name from the player level, and SendMessage calls it with the old coin's position.
    /// </summary>
    void ChangeProp()
    {
        if(GameDataManager.gameData.isSound)
        {
            audio.PlayOneShot(audio_bianshenac);
        }

        int n = 0;
        int count = EgyptCoinList.Count > 10 ? 10 : EgyptCoinList.Count;
        int c = 0;
        do
        {
            c++;
            n = UnityEngine.Random.Range(0, EgyptCoinList.Count);

            if (GameHelper.Init.CloneEquals("EgyptCoin", EgyptCoinList[n].name))
            {
                break;
            }
        }
        while (c < count);

        Vector3 vector = EgyptCoinList[n].transform.localPosition;
        GameObject gold_coin = EgyptCoinList[n].gameObject;
        EgyptCoinList.RemoveAt(n);
        Destroy(gold_coin);

        string methodName = Special.Current.LuckyDrawProp(GameDataManager.gameData.PlayerLevel);
        SendMessage(methodName, vector);
    }

    /// <summary>
    /// Strips "(Clone)" so the saved object reloads from the same prefab it came from, keeping its
    /// position and rotation.
    /// </summary>
    void ResetCoin(Stuff stuff)
    {
        GameObject p = Resources.Load<GameObject>("Prefabs/" + stuff.name.Replace("(Clone)", string.Empty));
        var GoldCoin = (GameObject)Instantiate(p, stuff.position, stuff.rotation);
        // InitCoins restores the board before this script's Start makes the list.
        if (EgyptCoinList == null) EgyptCoinList = new List<GameObject>();
        EgyptCoinList.Add(GoldCoin);
    }

    /// <summary>
    /// The prefab path is "Prefabs/E" + name. The favourite drops at height 50, depth 30 and a
    /// random whole x from -15 to 14, since integer Random.Range excludes its maximum.
    /// </summary>
    void CreatFav(string name)
    {
        GameObject p = Resources.Load<GameObject>("Prefabs/E" + name);
        var GoldCoin = (GameObject)Instantiate
        (
            p, 
            new Vector3(UnityEngine.Random.Range(-15, 15), 50, 30), 
            Quaternion.identity
        );
        EgyptCoinList.Add(GoldCoin);
    }

    void RandomFavo()
    {
        if(GameDataManager.gameData.isSound)
        {
            audio.PlayOneShot(audio_toufangfavac);
        }
        CreatFav(Special.Current.LuckyDrawFavo());
    }

    /// <summary>
    /// The first matching substring wins, so a value containing both "AllWall" and "Red" only
    /// raises walls. Random.Range(0, 2) yields 0 or 1, so each wall pair below has even odds.
    /// </summary>
    public void SpecialCoin(string value)
    {
        if (value.Contains("AllWall"))
        {
            GameDataManager.Init.CheckAchieve(6, 1);
            for (int i = 0; i < walls_count; i++)
            {
                RiseWall(i);
            }
        }
        else if (value.Contains("HalfWall"))
        {
            GameDataManager.Init.CheckAchieve(6, 1);
            bool isFristIndexBig = UnityEngine.Random.Range(0, 2) % 2 == 0;
            if (isFristIndexBig)
            {
                RiseWall(0);
                RiseWall(3);
            }
            else
            {
                RiseWall(1);
                RiseWall(2);
            }
        }
        else if (value.Contains("SideWall"))
        {
            GameDataManager.Init.CheckAchieve(6, 1);
            bool isFristIndexBig = UnityEngine.Random.Range(0, 2) % 2 == 0;
            if (isFristIndexBig)
            {
                RiseWall(0);
                RiseWall(1);
            }
            else
            {
                RiseWall(2);
                RiseWall(3);
            }
        }
        else if (value.Contains("Slider"))
        {
            Slider.LongPush = true;
            GameDataManager.Init.CheckAchieve(8, 1);
        }
        else if (value.Contains("Blue"))
        {
            CoinRain();
        }
        else if (value.Contains("Red"))
        {
            FallBig();
        }
        else if (value.Contains("Random"))
        {
            RandomCoin();
        }
    }

    /// <summary>
    /// Spawns Special.Current.CoinRain coins at random whole positions: x -10..9, y 40..79, z
    /// 30..39.
    /// </summary>
    void CoinRain()
    {
        if (GameDataManager.gameData.isSound)
        {
            audio.PlayOneShot(audio_coinrainac);
        }
        int count = Special.Current.CoinRain;
        for (int i = 0; i < count; i++)
        {
            Vector3 vector = new Vector3(
                UnityEngine.Random.Range(-10, 10),
                UnityEngine.Random.Range(40, 80),
                UnityEngine.Random.Range(30, 40));
            
            SendMessage("AddCoins", vector);
        }
    }

    /// <summary>
    /// Converts up to two board coins, or fewer when the list is smaller, each one a coin flip
    /// between a prop and a silver coin.
    /// </summary>
    void RandomCoin()
    {
        int count = 2;
        if (EgyptCoinList.Count < 2)
        {
            count = EgyptCoinList.Count;
        }
        for (int i = 0; i < count; i++)
        {
            if (UnityEngine.Random.Range(0, 2) % 2 == 0)
            {
                ChangeProp();
            }
            else
            {
                ChangeSilver();
            }
        }
    }

    /// <summary>
    /// Blocks a second favourite within the same combo; Update clears it when the combo resets.
    /// </summary>
    bool fallFav = false;
    /// <summary>
    /// The combo size is capped at 5. Three coins give a silver coin, four a prop, and five or more
    /// one favourite per combo. The rating texture is t_Rate[n - 1]: for example, 7 coins give n 5
    /// and t_Rate[4].
    /// </summary>
    void CheckRate()
    {
        int n = PlayRecord.CollectCoin;
        if (n > 5)
        {
            n = 5;
        }
        switch (n)
        {
            case 3:
                {
                    ChangeSilver();
                    break;
                }
            case 4:
                {
                    ChangeProp();
                    break;
                }
            case 5:
                {
                    if (!fallFav)
                    {
                        fallFav = true;
                        RandomFavo();
                    }
                    break;
                }
            default:
                break;
        }
        RateImage.gameObject.SetActive(true);
        CheckRateWait = false;
        RateImage.texture = t_Rate[n - 1];
        RateImage.SetNativeSize();
        // The image starts low, and Update slides it up to -210.
        RateImage.rectTransform.transform.localPosition = new Vector3(122.9f, -437, 0);
    }

    /// <summary>
    /// Fills the quest text from the task type and shows the quest panel over the hidden pause
    /// panel. A finished task shows the done icon.
    /// </summary>
    public void OepnQuest()
    {
        string _quest = String.Empty;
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
        }
        QuestText.text = _quest;
        QuestPause.SetActive(true);

        if (PlayRecord.Current.getTodayMossion())
        {
            ico_done.SetActive(true);
            if (Config.IsPlayEDoneAni)
            {
                ico_done.transform.localScale = new Vector3(5, 5, 5);               
                // Shrinks from 5 to 1 in 0.25 seconds, ignoring timeScale so it runs while paused.
                // Config.IsPlayEDoneAni makes this play only once.
                iTween.ScaleTo(ico_done, new Hashtable()
                    {
                        {"easeType",iTween.EaseType.easeInCubic },
                        {"time",0.25f },
                        {"scale",new Vector3(1,1,1) },
                        {"islocal",true},
                        {"oncomplete","done_Complete"},
                        {"oncompletetarget",gameObject},
                        {"ignoretimescale",true}
                    });
                Config.IsPlayEDoneAni = false;
            }
            else
            {
                ico_done.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        Pause.SetActive(false);
    }

    /// <summary>
    /// Called by name as the done-icon tween's oncomplete.
    /// </summary>
    void done_Complete()
    {
        if (GameDataManager.gameData.isSound)
        {
            audio.PlayOneShot(audio_done);
        }
    }

    public void ContinueTime()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Decides what a fallen object gives back. "Silver" and "Big" are checked before "Coin"
    /// because their names may also contain "Coin". Jigsaw, Exp and Item objects give nothing, and
    /// every other name counts as a favourite.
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
            // With the coin-drop buff on, a fallen coin is refunded. Otherwise it is refunded with
            // chance CoinGarbageProbability: for example 0.3 refunds when the roll is under 3000
            // of 10000. A lost coin counts toward achievement 16.
            int count = BuffManager.Current.GetCoinDropped();  
            if (count > 0)
            {
                GameDataManager.Init.ChangeCoin(1, "normal");
            }
            else
            {
                int n = UnityEngine.Random.Range(0, 10000);
                if (n < 10000 * Special.Current.CoinGarbageProbability)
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
        else if(other.name.Contains("Item"))
        {
        }
        else
        {
            string _name = other.name.Replace("(Clone)", String.Empty);
            //从"收藏"道具上回收可能获得额外的道具
            if (BuffManager.Current.IsGetPrizeDropped())
            {
                // With the prize-drop buff on, the favourite is counted and the prize animation is
                // raised. CurrentETips keeps the name without its last character for PrizeProduct.
                PlayRecord.Current.EgyptFav[_name]++;
                PlayRecord.EPrizeUp = true;
                GameDataManager.gameData.CurrentETips = _name.Substring(0, _name.Length - 1);
            }
            else
            {
                // Otherwise it drops again with chance FaveGarbageProbability. Substring(1)
                // removes the leading character, which CreatFav adds back as "E".
                int random_num = UnityEngine.Random.Range(0, 10000);
                int Percent = (int)(10000 * Special.Current.FaveGarbageProbability);
                print("ROLL 1-10000,小于"+Percent+"则重新投放道具：" + random_num.ToString());
                if (random_num < Percent)
                {
                    print("运气不错");
                    CreatFav(_name.Substring(1));
                }
            }
        }
    }

    /// <summary>
    /// EffectManager runs the gift-box effect from tranPos toward the gift button, the grandparent
    /// of its counter text.
    /// </summary>
    public void CollectGiftBox(Vector3 tranPos)
    {
        EffectManager.Instance.StartGiftboxEffect(tranPos,cvs_BaseMain.transform, btn_gift_Text.transform.parent.parent.position);
    }
}
