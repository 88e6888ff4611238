/*
 * Describes the player's game state and a new player's defaults. It covers coins, experience and
 * level, collection strings, task counters and dates, power-up timers, wall and slot state, tips,
 * gifts and achievement progress. Many fields come in classic and Egypt pairs. Other code reads
 * and writes the fields directly through a shared instance, as CollectCoin does with
 * GameDataManager.gameData, and nothing here checks the values. Stuff records one named object's
 * position and rotation for the per-mode lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameData
{
    public string key;
    public bool isSound = true;
    public bool isShack = true;
    public string PlayerName;
    public float MusicVolume;  
    public bool FirstOpenNormal;           //是否首次游玩经典模式
    public bool FirstOpenEgypt;            //是否首次游玩埃及模式

    #region 金币

    public int OwnCoins;                      //硬币持有量  

    #endregion

    #region 玩家

    public float PlayerExp;	           //玩家经验值
	public int PlayerLevel;		       //玩家等级
    public string MainGameFav;		       //经典模式中游戏中收集到的收藏品
    public string EgyptFav;                //埃及模式中游戏中收集到的收藏品
    public string JigCount;		       //经典模式中游戏中收集到的拼图的片数
    public int RedDiamond;                //红钻
    public int MinigameChance;          //小游戏次数
    public int MinigameWin;            //小游戏获奖倍率
    public float PlayerClock;           //记录手雷倒计时

    public int InsertCounter;          //结算插页器触发次数计数器
    public int CoinInHand;             //玩家推撞中持有的金币个数

    public float[] ReloadStar;          //重载按钮图标散落的时间

    public DateTime ExitTime;         //记录玩家上次退出时间
    #endregion

    #region 任务信息
    /// <summary>
    /// CollectCoin lowers this by each pickup's experience, and coinTaskCounter below by one per
    /// ordinary coin. Both start at 20.
    /// </summary>
    public int expTaskCounter;          //经验任务计数器
    public int coinTaskCounter;       //金币任务计数器
    public DateTime LastJigsaw;    //获取拼图时间
    public DateTime TaskDateTime;      //上次完成任务的日期
    public DateTime GivenTaskDate;     //上次发布任务的日期

    public TaskType TaskType;            //任务的类型
    #endregion

    #region Buff数据
    public int MiniPlaytime;              //锦鲤buff的记录
    #endregion
    public List<Stuff> NormalGame;
    public List<Stuff> EgyptGame;

    public bool hasShowBroke;
    public List<Buff> BuffListClassic;
    public List<Buff> BuffListEgypt; 

    public bool awake;                  //检测物体出生音效是否播放

    #region 购买商品剩余时间

    public int BuyWallInDay;             //保证墙购买剩余的时间
    public int BuyShockInDay;            //高级震动购买剩余的时间

    public float Wall_Time_Normal;        //保证墙无敌时间
    public float Wall_Time_Egypt;

	public float Shock_CD;               //高级震动CD时间
	public float Wall_CD;                //保证墙CD时间

	public bool[] WallUp;             //墙面是否抬起
    public bool[] EWallUp;

    public float WallStayTime;          //墙停留在上方的时间
    public float EWallStayTime;
	public int EWall_CD;
	public int EShock_CD;
    #endregion
    public bool IsEgyptUnlock;          //是否解锁埃及模式


    #region tips Data
    public string ShowTips;
    public string ShowETips;
    public string CurrentTips;
    public string CurrentETips;
    #endregion

    public bool IsRate;                 //是否评价过该游戏
    public int LuanchCount;             //游戏成就启动次数
    public bool HasOldData;
    public bool IsSlotMoveLeft;         //老虎机的滚动方向
    public Vector3 SlotPosition;            //老虎机最后的位置
    public bool IsESlotMoveLeft;
    public Vector3 ESlotPosition;
    public int GetSlotCount;              //成就[Lucky Slot]计数器
    public bool SlotCountChange;          //老虎机计数器是否发生变化
    public int EnterSlotCount;            //成就[Lucky Slot]Boss战次数标记

    public string GoodsLD;               //成功调用过的产品持久化
    /// <summary>
    /// CollectCoin adds one per gift pickup and clamps the count to 5.
    /// </summary>
    public int PlayerGift;               //玩家持有的礼物数量
    public int PlayerRunGift;            //玩家掉落的惊喜箱数量
    public int PlayerFyberCoin;          //玩家得到的fyber的金币数量
    public PlayerAchieve PlayerAchieve;  //玩家成就相关数据


    public int ADCPlayCount;             //ADC自动到达次数
    public DateTime ADCLastTime;         //ADC上一次到达的时间

    /// <summary>
    /// 默认游戏数据
    /// </summary>
    public GameData()
    {
        isShack = true;
        isSound = true;
        FirstOpenEgypt = true;
        FirstOpenNormal = true;
        OwnCoins = 60;
        PlayerExp = 0;
        PlayerLevel = 1;
        MainGameFav = string.Empty;
        EgyptFav = string.Empty; 
        JigCount = string.Empty;
        ShowTips = string.Empty;
        ShowETips = string.Empty;
        #region 道具
        BuyWallInDay = 0;
        BuyShockInDay = 0;
        Wall_CD = 0;
        Shock_CD = 0;
        #endregion
        RedDiamond = 3;
        MinigameChance = 3;
        MinigameWin = 1;
        PlayerClock = 30;

        InsertCounter = 0;
        CoinInHand = 4;
        ExitTime = DateTime.Now;
        #region 任务数据默认化
        // new DateTime(1,1,1) equals DateTime.MinValue, so TaskDateTime and LastJigsaw start
        // earlier than any real time.
        TaskDateTime = new DateTime(1,1,1);
        // GivenTaskDate and ExitTime start at creation time, unlike the two minimum dates.
        GivenTaskDate = DateTime.Now;
        LastJigsaw = new DateTime(1,1,1);
        TaskType = TaskType.NULL;
        #endregion

        MiniPlaytime = 0;
        NormalGame = new List<Stuff>();
        EgyptGame = new List<Stuff>();

        expTaskCounter = 20;
        coinTaskCounter= 20;
        PlayerName = "Player";
        MusicVolume = 0.6F;
        awake = false;
        // Four entries, each 99. WallUp and EWallUp below also hold four flags each, all false.
        ReloadStar = new float[] { 99, 99, 99,99 };
        WallUp = new bool[4];
        EWallUp = new bool[4];
        // The chained assignment sets both stay times to 0.
        WallStayTime = EWallStayTime = 0;
        // The Egypt wall and shake start charged.
        EWall_CD = Config.WallNeedCoins;
        EShock_CD = Config.ShockNeedCoins;
        IsEgyptUnlock = false;
        HasOldData = true;
        IsSlotMoveLeft = true;
        IsESlotMoveLeft = true;
        // One flag per achievement; the counter fields start at zero.
        PlayerAchieve = new PlayerAchieve
        {
            IsAchieved = new bool[Config.AchieveCount],
            IsGetReward = new bool[Config.AchieveCount] 
        };
    }
    
}
/// <summary>
/// A named object with a position and rotation. NormalGame and EgyptGame keep one list of these per
/// mode, and both lists are empty in a new GameData.
/// </summary>
public class Stuff
{
    public string name;
    public Vector3 position;
    public Quaternion rotation;

}
