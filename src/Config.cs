/*
 * Holds the game's static configuration, measured against a 480×800 design resolution. It covers
 * screen sizes, the factors derived from the current aspect ratio, cost and cooldown constants,
 * the achievement definitions, spawn tuning and weighted drop tables. Each drop table splits an
 * integer range into adjacent bands, with Max and the next Min one apart, one band per item name.
 * A band's width is that item's share of the range. The mutable static fields act as shared global
 * state that other code reads and writes directly. PlayerAchieve holds a player's achievement
 * counters, and AchieveInfo holds one achievement's fixed definition.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 与屏幕相关的设置类型
/// </summary>
public enum ScaleType
{ 
    /// <summary>
    /// None is the starting value of Config.ScaleType.
    /// </summary>
    None,
    /// <summary>
    /// 全屏手机
    /// </summary>
    Full_Screen,
    /// <summary>
    /// 平板
    /// </summary>
    Tablet,
    /// <summary>
    /// 普通手机
    /// </summary>
    Common_Machine
}
/// <summary>
/// 与屏幕相关的尺寸类型
/// </summary>
public enum SizeType
{
    /// <summary>
    /// None is the starting value of Config.SizeType.
    /// </summary>
    None, 
    CalcWidth,
    CalcHeight
}
public class Config
{
    #region 游戏基础信息

    public readonly string AppleID = "YOUR_APPLE_APP_ID";
    public const string IOS_ID = "YOUR_APPLE_APP_ID";
    public const string PakgName ="com.melrarel.games.coindozer";
    public const string App_ID = "YOUR_GOOGLE_PLAY_APP_ID";
    
    #endregion
    /// <summary>
    /// 设计分辨率
    /// </summary>
    public const int ScreenWidth = 480;
    /// <summary>
    /// ScreenCenter (240, 400) and NormalAspect (480 / 800 = 0.6) below follow from this design
    /// size.
    /// </summary>
    public const int ScreenHeight = 800;
    /// <summary>
    /// 当前分辨率
    /// </summary>
    public static int ScreenWidthS = ScreenWidth;
    /// <summary>
    /// The int and float copies both start at the design resolution. The aspect and factor
    /// properties read only the int pair.
    /// </summary>
    public static float ScreenWidthR = ScreenWidth;
    public static int ScreenHeightS = ScreenHeight;
    public static float ScreenHeightR = ScreenHeight;
    /// <summary>
    /// 屏幕中心坐标
    /// </summary>
    public static readonly Vector2 ScreenCenter = new Vector2(240f, 400f);
    /// <summary>
    /// 当前尺寸类型
    /// </summary>
    public static SizeType SizeType = SizeType.None;
    public static ScaleType ScaleType = ScaleType.None;
    public static bool IsCalcSize = false;
    public static bool IsCalcScale = false;
    /// <summary>
    /// 标准长宽比
    /// </summary>
    public const float NormalAspect = 0.6F;
    public static float CurrentAspect
    {
        // Casts before dividing to avoid integer division, e.g. 720×1280 gives 0.5625.
        get { return (float)ScreenWidthS / ScreenHeightS; }
    }
    public static float SizeFactor
    {
        // Linear in the aspect difference and equal to 1 at the design aspect. 720×1280 gives
        // (0.5625 - 0.6) × 1.6 + 1 = 0.94, and 768×1024 (0.75) gives 1.24.
        get { return (CurrentAspect - NormalAspect) * 1.6f + 1; }
    }
    /// <summary>
    /// 当前宽度差异系数
    /// </summary>
    public static float WidthAspect
    {
        // Design width over current width, e.g. 480 / 720 ≈ 0.667. It exceeds 1 when the screen is
        // narrower than 480.
        get { return Config.ScreenWidth * 1.0f / ScreenWidthS; }
    }
    /// <summary>
    /// 当前高度差异系数
    /// </summary>
    public static float HeightAspect
    {
        // Same pattern for height, e.g. 800 / 1280 = 0.625.
        get { return Config.ScreenHeight * 1.0f / ScreenHeightS; }
    }
    /// <summary>
    /// 高宽比因子
    /// </summary>
    public static float ScaleFactor
    {
        // Shares SizeFactor's zero point but has a gentler slope: an aspect of 0.5625 gives about
        // 0.938, and 0.75 gives about 1.247.
        get { return (CurrentAspect - NormalAspect) / 0.607f + 1; }
    }

    public static readonly string[] BoardID = new string[]
    {
        "YOUR_LEADERBOARD_ID_1",
        "YOUR_LEADERBOARD_ID_2"
    };
    public const int RandomMultiple = 100;
    public const int HourGlassTime = 10;
    public const int Shock_CD_Factor = 300;
    public const int Wall_CD_Factor = 600; 
    /// <summary>
    /// GameData starts EShock_CD and EWall_CD at these two values.
    /// </summary>
    public const int ShockNeedCoins = 150;
    public const int WallNeedCoins = 250;
    public const int OfflinePdtCoinTime = 9;
    public const int UpLimitCoin = 60;
    public const int CoinRainCount = 4;
    public const int WallMoveSpeed= 30;

    #region 成就配置
    public const int UnlockAchieve = 0;
    /// <summary>
    /// Matches the 18 entries in AchieveInfos. GameData sizes the IsAchieved and IsGetReward arrays
    /// with it.
    /// </summary>
    public const int AchieveCount = 18;
    /// <summary>
    /// Each entry passes a title, a description format with a {0} slot, a bonus, a target and a
    /// type.
    /// </summary>
    public static readonly List<AchieveInfo> AchieveInfos = new List<AchieveInfo>()
    {
        new AchieveInfo("Time Killer","{0} hours played in total",50,50,AchieveType.TimeKiller),
        new AchieveInfo("Really Like","A board game lasts for {0}",50,30,AchieveType.ReallyLike),
        new AchieveInfo("Rich Man","Get a total of {0} coins by pushing",50,30000,AchieveType.BeRich),
        new AchieveInfo("On a Roll","Get {0} coins by one push",50,15,AchieveType.GoldFinger),
        new AchieveInfo("Coin Archive","Use a total of {0} coins",50,10000,AchieveType.CoinArchieve),
        new AchieveInfo("Big Shot","Holding {0} coins",50,1500,AchieveType.BigShot),
        new AchieveInfo("Great Wall","Rise the wall {0} times",50,50,AchieveType.GreatWall),
        new AchieveInfo("Hard Working","Complete {0} daily mission",50,100,AchieveType.HardWorking),
        new AchieveInfo("Long Arm","Activate long pusher {0} times",50,100,AchieveType.LongArm),
        new AchieveInfo("Skills Storm","Get {0} special coins",50,500,AchieveType.SkillsStorm),
        new AchieveInfo("Lucky Slot","Win {0} coins from SLOT",50,1500,AchieveType.LuckySlot),
        new AchieveInfo("Compulsive","Get {0} prizes",50,150,AchieveType.Compulsive),
        new AchieveInfo("Not Bad","Get {0} set of prizes",50,3,AchieveType.NotBad),
        new AchieveInfo("God of Dozer","Reach to level {0}",50,50,AchieveType.GodofDozer),
        new AchieveInfo("Above And Beyond","Reach to level {0}",50,100,AchieveType.AboveandBeyond),
        new AchieveInfo("Coin Master","Sell {0} collections in total",50,50,AchieveType.CoinMaster),
        new AchieveInfo("Incurable","Lose a total of {0} coins",50,20000,AchieveType.Incurable),
        new AchieveInfo("To Loyalty","Play the game for {0} days in a row",50,5,AchieveType.ToLayalty)
    };
    #endregion

    #region 游戏常规参数

    private static List<int> _jigsawlist = null;
    /// <summary>
    /// Built lazily on first read as 0 through 8, nine entries. Assigning null makes the next read
    /// rebuild that default, and any other list replaces it.
    /// </summary>
    public static List<int> JigsawList
    {
        get
        {
            if (_jigsawlist == null)
            {
                _jigsawlist = new List<int>();
                for (int i = 0; i <= 8; i++)
                {
                    _jigsawlist.Add(i);                
                }
            }
            return _jigsawlist;
        }

        set
        {
            _jigsawlist = value;
        }
    }
    public static int Silver_Frequency = 30; 
    public static int Silver_Offset = 10;     
    public static int Prop_Frequency = 80; 
    public static int Prop_Offset = 40; 
    public static int Favo_Frequency = 150;
    public static int Favo_Offset = 110;
    public static int Jigsaw_Frequency = 250;
    public static int Jigsaw_Offset = 75;

    public static bool HourglassUsable = false;        //使用小金币道具
    public static bool GoldRain = false;               //金币雨
    #endregion

    public static int Shock = 0;          //震荡帧数
    public static bool IsShowRate = false;  //是否显示评价窗口
    public static bool IsPlayDoneAni = true; //重载是否播放动画
    public static bool IsPlayEDoneAni = true;
    #region 宝箱

    /// <summary>
    /// Eleven names: the first nine are the base names used in CandidateFavo, followed by Item and
    /// Jigsaw. CandidateFavo spreads 360 values over 36 entries, four numbered variants per base
    /// name, with uneven widths. For example, Key2 holds only 5 values (51–55), and a roll of 97
    /// falls in 95–100 and gives HourGlass2.
    /// </summary>
    public static readonly string[] Fav_Name = new string[]
	{
		"Apple",
		"Chest",
		"Clock",
		"Crown",
		"Diamond",
		"Gift",
		"HourGlass",
		"Key",
		"Spring",
        "Item",
        "Jigsaw"
	};
    #region 物品列表
    /// <summary>
    /// Each drop table covers 0 to 149 with no gaps, so a roll must be drawn in that range.
    /// </summary>
    public static readonly CandidatePair[] CandidateLevel11 = new CandidatePair[]
    {
        new CandidatePair() { Value = "Coin_Exp_10", Min = 0, Max = 29},
        new CandidatePair { Value = "Coin_Exp_15", Min =30, Max = 49},
        new CandidatePair() { Value = "Coin_Exp_30", Min = 50, Max = 69 },
        new CandidatePair() { Value = "Coin_Wall_ALL", Min = 70, Max = 79 },
        new CandidatePair() { Value = "Coin_Wall_Back", Min = 80, Max = 89 },
        new CandidatePair() { Value = "Coin_Wall_Side", Min = 90, Max = 99 },
        new CandidatePair() { Value = "Coin_SuperCoin", Min = 100, Max = 109 },
        new CandidatePair() { Value = "Coin_Green", Min = 110, Max = 119 },
        new CandidatePair() { Value = "Coin_StrongSlider", Min = 120, Max = 134 },
        new CandidatePair() { Value = "Coin_Random", Min = 135, Max = 149 }
    };
    /// <summary>
    /// Compared with CandidateLevel11, Coin_Exp_10 shrinks from 30 values to 10, and Coin_Exp_50
    /// and Coin_Exp_70 enter with 15 each. The entries from 70 upward are the same in every level
    /// table. For example, a roll of 60 lands in 55–69 and gives Coin_Exp_70.
    /// </summary>
    public static readonly CandidatePair[] CandidateLevel16 = new CandidatePair[]
    {
        new CandidatePair() { Value = "Coin_Exp_10", Min = 0, Max = 9},
        new CandidatePair {Value = "Coin_Exp_15", Min =10, Max = 24},
        new CandidatePair() { Value = "Coin_Exp_30", Min = 25, Max = 39 },
        new CandidatePair() { Value = "Coin_Exp_50", Min = 40, Max = 54 },
        new CandidatePair() { Value = "Coin_Exp_70", Min = 55, Max = 69 },
        new CandidatePair() { Value = "Coin_Wall_ALL", Min = 70, Max = 79 },
        new CandidatePair() { Value = "Coin_Wall_Back", Min = 80, Max = 89 },
        new CandidatePair() { Value = "Coin_Wall_Side", Min = 90, Max = 99 },
        new CandidatePair() { Value = "Coin_SuperCoin", Min = 100, Max = 109 },
        new CandidatePair() { Value = "Coin_Green", Min = 110, Max = 119 },
        new CandidatePair() { Value = "Coin_StrongSlider", Min = 120, Max = 134 },
        new CandidatePair() { Value = "Coin_Random", Min = 135, Max = 149 }
    };
    /// <summary>
    /// Identical, entry for entry, to CandidateLevel16.
    /// </summary>
    public static readonly CandidatePair[] CandidateLevel20 = new CandidatePair[]
    {
        new CandidatePair() { Value = "Coin_Exp_10", Min = 0, Max = 9},
        new CandidatePair {Value = "Coin_Exp_15", Min =10, Max = 24},
        new CandidatePair() { Value = "Coin_Exp_30", Min = 25, Max = 39 },
        new CandidatePair() { Value = "Coin_Exp_50", Min = 40, Max = 54 },
        new CandidatePair() { Value = "Coin_Exp_70", Min = 55, Max = 69 },
        new CandidatePair() { Value = "Coin_Wall_ALL", Min = 70, Max = 79 },
        new CandidatePair() { Value = "Coin_Wall_Back", Min = 80, Max = 89 },
        new CandidatePair() { Value = "Coin_Wall_Side", Min = 90, Max = 99 },
        new CandidatePair() { Value = "Coin_SuperCoin", Min = 100, Max = 109 },
        new CandidatePair() { Value = "Coin_Green", Min = 110, Max = 119 },
        new CandidatePair() { Value = "Coin_StrongSlider", Min = 120, Max = 134 },
        new CandidatePair() { Value = "Coin_Random", Min = 135, Max = 149 }
    };
    /// <summary>
    /// Moves more weight to larger experience coins and adds Coin_Exp_100 at 55–69. Coin_Exp_10
    /// drops to 5 of the 150 values.
    /// </summary>
    public static readonly CandidatePair[] CandidateLevel100 = new CandidatePair[]
    {
        new CandidatePair() { Value = "Coin_Exp_10", Min = 0, Max = 4},
        new CandidatePair {Value = "Coin_Exp_15", Min =5, Max = 13},
        new CandidatePair() { Value = "Coin_Exp_30", Min = 14, Max = 24 },
        new CandidatePair() { Value = "Coin_Exp_50", Min = 25, Max = 39 },
        new CandidatePair() { Value = "Coin_Exp_70", Min = 40, Max = 54 },
        new CandidatePair() { Value = "Coin_Exp_100", Min = 55, Max = 69 },
        new CandidatePair() { Value = "Coin_Wall_ALL", Min = 70, Max = 79 },
        new CandidatePair() { Value = "Coin_Wall_Back", Min = 80, Max = 89 },
        new CandidatePair() { Value = "Coin_Wall_Side", Min = 90, Max = 99 },
        new CandidatePair() { Value = "Coin_SuperCoin", Min = 100, Max = 109 },
        new CandidatePair() { Value = "Coin_Green", Min = 110, Max = 119 },
        new CandidatePair() { Value = "Coin_StrongSlider", Min = 120, Max = 134 },
        new CandidatePair() { Value = "Coin_Random", Min = 135, Max = 149 }
    };
    /// <summary>
    /// Covers 0 to 359 contiguously; bounds must stay adjacent when entries change.
    /// </summary>
    public static readonly CandidatePair[] CandidateFavo = new CandidatePair[]
    {
        new CandidatePair() { Value = "Gift1", Min = 0, Max = 8},
        new CandidatePair() { Value = "Gift2", Min = 9, Max = 19 },
        new CandidatePair() { Value = "Gift3", Min = 20, Max = 29 },
        new CandidatePair() { Value = "Gift4", Min = 30, Max = 40 },
        new CandidatePair() { Value = "Key1", Min = 41, Max = 50 },
        new CandidatePair() { Value = "Key2", Min = 51, Max = 55 },
        new CandidatePair() { Value = "Key3", Min = 56, Max = 67 },
        new CandidatePair() { Value = "Key4", Min = 68, Max = 79 },
        new CandidatePair() { Value = "HourGlass1", Min = 80, Max = 94 },
        new CandidatePair() { Value = "HourGlass2", Min = 95, Max = 100 },
        new CandidatePair() { Value = "HourGlass3", Min = 101, Max = 107},
        new CandidatePair() { Value = "HourGlass4", Min = 108, Max = 122 },
        new CandidatePair() { Value = "Clock1", Min = 123, Max = 127},
        new CandidatePair() { Value = "Clock2", Min = 128, Max = 135 },
        new CandidatePair() { Value = "Clock3", Min = 136, Max = 140 },
        new CandidatePair() { Value = "Clock4", Min = 141, Max = 158 },
        new CandidatePair() { Value = "Apple1", Min = 159, Max = 171 },
        new CandidatePair() { Value = "Apple2", Min = 172, Max = 186 },
        new CandidatePair() { Value = "Apple3", Min = 187, Max = 195 },
        new CandidatePair() { Value = "Apple4", Min = 196, Max = 199 },
        new CandidatePair() { Value = "Crown1", Min = 200, Max = 213 },
        new CandidatePair() { Value = "Crown2", Min = 214, Max = 225},
        new CandidatePair() { Value = "Crown3", Min = 226, Max = 236 },
        new CandidatePair() { Value = "Crown4", Min = 237, Max = 239 },
        new CandidatePair() { Value = "Chest1", Min = 240, Max = 255 },
        new CandidatePair() { Value = "Chest2", Min = 256, Max = 263 },
        new CandidatePair() { Value = "Chest3", Min = 264, Max = 274 },
        new CandidatePair() { Value = "Chest4", Min = 275, Max = 279 },
        new CandidatePair() { Value = "Diamond1", Min = 280, Max = 289 },
        new CandidatePair() { Value = "Diamond2", Min = 290, Max = 299},
        new CandidatePair() { Value = "Diamond3", Min = 300, Max = 309 },
        new CandidatePair() { Value = "Diamond4", Min = 310, Max = 319 },
        new CandidatePair() { Value = "Spring1", Min = 320, Max = 333 },
        new CandidatePair() { Value = "Spring2", Min = 334, Max = 344 },
        new CandidatePair() { Value = "Spring3", Min = 345, Max = 355 },
        new CandidatePair() { Value = "Spring4", Min = 356, Max = 359 }
    }; 
    #endregion
    #endregion
}


/// <summary>
/// Per-player achievement progress, with one counter per tracked quantity. The two flag arrays stay
/// null unless set, and GameData sizes them by Config.AchieveCount. The Temp_ fields are int while
/// the matching totals are float.
/// </summary>
public class PlayerAchieve
{
    public float TotalPlayTime { get; set; }
    public float SimPlayTime { get; set; }
    public int GetCoinCount { get; set; }
    public int OncePushCount { get; set; }
    public int TotalUseCount { get; set; }
    public int TotalWallCount { get; set; }
    public int TotalDailyQuestCount { get; set; }
    public int TotalLongPushCount { get; set; }
    public int GetSpecialCoin { get; set; }
    public int TotalSlotCoinsCount { get; set; }
    public int TotalFavCount { get; set; }
    public int GetFavPkgCount { get; set; }
    public int SoldFavCount { get; set; }
    public int TotalLostCount { get; set; }
    public int TotalRowDays { get; set; }
    public bool[] IsGetReward { get; set; }
    public bool[] IsAchieved { get; set; }

    public int Temp_TotalPlayTime { get; set; }
    public int Temp_SimPlayTime { get; set; }          
}
/// <summary>
/// One achievement's fixed definition, set through the constructor and listed in
/// Config.AchieveInfos. Desc holds a {0} format slot.
/// </summary>
public class AchieveInfo
{
    public AchieveInfo(string title, string desc, int bonus, int target, AchieveType type)
    {
        Title = title;
        Desc = desc;
        Bonus = bonus;
        Target = target;
        Type = type;
    }
    public string Title { get; set; }
    public string Desc { get; set; }
    public int Bonus { get; set; }
    public int Target { get; set; }
    public AchieveType Type { get; set; }
}
