/*
 * Keeps a single lazily created record of the player's saved progress and daily-task state, built
 * from GameDataManager.gameData. The first access to Current runs the constructor. It either seeds
 * default counters or parses the saved "key,value|" strings, then resets the daily-task fields
 * when IsNewMission reports a new task day. Static members compute level-experience thresholds and
 * escalating prices from the same saved data. Other scenes share the static flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayRecord
{
    /// <summary>
    /// Built on the first read of Current, so GameDataManager.gameData must already be loaded by
    /// then, because the constructor reads it.
    /// </summary>
    private static PlayRecord _current;

    public static PlayRecord Current
    {
        get
        {
            if (_current == null)
            {
                _current = new PlayRecord();
            }
            return _current;
        }
    }

    public static int CurrentMode;

    /// <summary>
    /// Process-wide flags and counters kept only in memory; nothing in this class saves or resets
    /// them.
    /// </summary>
    public static bool LevelUp = false;
    public static bool PrizeUp = false;
    public static bool EPrizeUp = false;
    public static int CollectCoin = 0;
    public static float CollectTimer = 0;
    public static bool CollectCheck = false;
    public static int MinigameStep = 0;

    /// <summary>
    /// Total experience needed to reach the next level, 50·L + 5·L·(L−1); for level 3 that is 150 +
    /// 30 = 180.
    /// </summary>
    public static float NextLevelUpExperience
    {
        get
        {
            int level = GameDataManager.gameData.PlayerLevel;
            return 50 * level + 5 * (level - 1) * level;
        }
    }
    /// <summary>
    /// Width of the current level's band: this level's threshold minus the previous one; for level
    /// 3 that is 180 − 110 = 70.
    /// </summary>
    public static float CurrentLevelExperience
    {
        get
        {
            int level = GameDataManager.gameData.PlayerLevel;
            return (50 * level + 5 * level * (level - 1) - (50 * (level - 1) + 5 * (level - 1) * (level - 2)));
        }
    }
    /// <summary>
    /// Experience earned inside the current level, measured from the previous level's threshold; at
    /// level 3 with 150 exp this gives 150 − 110 = 40.
    /// </summary>
    public static float CurrentExperience
    {
        get
        {
            int level = GameDataManager.gameData.PlayerLevel;
            float exp = GameDataManager.gameData.PlayerExp;
            return (exp - (50 * (level - 1) + 5 * (level - 1) * (level - 2)));
        }
    }
    /// <summary>
    /// Price grows by 10 per wall bought today, starting at 20 and capped at 30: 0 bought gives 20,
    /// and 1 or more gives 30.
    /// </summary>
    public static int CurrentWallPrice
    {
        get
        {
            if (GameDataManager.gameData.BuyWallInDay * 10 + 20 > 30)
            {
                return 30;
            }
            return GameDataManager.gameData.BuyWallInDay * 10 + 20;
        }
    }
    /// <summary>
    /// Price grows by 5 per shake bought today, starting at 10 and capped at 20: 0, 1 and 2 or more
    /// bought give 10, 15 and 20.
    /// </summary>
    public static int CurrentShockPrice
    {
        get
        {
            if (GameDataManager.gameData.BuyShockInDay * 5 + 10 > 20)
            {
                return 20;
            }
            return GameDataManager.gameData.BuyShockInDay * 5 + 10;
        }
    }

    public static string LastScene = string.Empty;

    public static bool isDrag = false;

    /// <summary>
    /// The saved form of each dictionary is a "key,value|" string that StringtoDict reads back.
    /// </summary>
    public Dictionary<string, int> MainGameFav;
    public Dictionary<string, int> EgyptFav;
    public Dictionary<string, int> JigCount;
    public Dictionary<string, int> MainTips;
    public Dictionary<string, int> EgyptTips;

    public PlayRecord()
    {
        // Only MainGameFav is tested; if it is non-empty, all five saved strings are parsed.
        if (GameDataManager.gameData.MainGameFav == string.Empty)
        {
            int value = 0;

            MainGameFav = new Dictionary<string, int>();
            EgyptFav = new Dictionary<string, int>();
            JigCount = new Dictionary<string, int>();
            MainTips = new Dictionary<string, int>();
            EgyptTips = new Dictionary<string, int>();

            // Nine item kinds, each with tiers 1–4, give 36 zeroed entries per dictionary; the
            // Egypt keys carry an "E" prefix.
            for (int i = 1; i <= 4; i++)
            {
                MainGameFav.Add("Gift" + i, value);
                EgyptFav.Add("EGift" + i, value);
            }
            for (int i = 1; i <= 4; i++)
            {
                MainGameFav.Add("Key" + i, value);
                EgyptFav.Add("EKey" + i, value);
            }
            for (int i = 1; i <= 4; i++)
            {
                MainGameFav.Add("HourGlass" + i, value);
                EgyptFav.Add("EHourGlass" + i, value);
            }
            for (int i = 1; i <= 4; i++)
            {
                MainGameFav.Add("Clock" + i, value);
                EgyptFav.Add("EClock" + i, value);
            }
            for (int i = 1; i <= 4; i++)
            {
                MainGameFav.Add("Apple" + i, value);
                EgyptFav.Add("EApple" + i, value);
            }
            for (int i = 1; i <= 4; i++)
            {
                MainGameFav.Add("Diamond" + i, value);
                EgyptFav.Add("EDiamond" + i, value);
            }
            for (int i = 1; i <= 4; i++)
            {
                MainGameFav.Add("Spring" + i, value);
                EgyptFav.Add("ESpring" + i, value);
            }
            for (int i = 1; i <= 4; i++)
            {
                MainGameFav.Add("Crown" + i, value);
                EgyptFav.Add("ECrown" + i, value);
            }
            for (int i = 1; i <= 4; i++)
            {
                MainGameFav.Add("Chest" + i, value);
                EgyptFav.Add("EChest" + i, value);
            }
            // Keys run from Jig0 to Jig8, which makes nine entries.
            for (int i = 0; i <= 8; i++)
            {
                JigCount.Add("Jig" + i, 0);
            }

            MainTips.Add("Gift", 0); EgyptTips.Add("EGift", 0);
            MainTips.Add("Key", 0); EgyptTips.Add("EKey", 0);
            MainTips.Add("HourGlass", 0); EgyptTips.Add("EHourGlass", 0);
            MainTips.Add("Clock", 0); EgyptTips.Add("EClock", 0);
            MainTips.Add("Apple", 0); EgyptTips.Add("EApple", 0);
            MainTips.Add("Diamond", 0); EgyptTips.Add("EDiamond", 0);
            MainTips.Add("Spring", 0); EgyptTips.Add("ESpring", 0);
            MainTips.Add("Crown", 0); EgyptTips.Add("ECrown", 0);
            MainTips.Add("Chest", 0); EgyptTips.Add("EChest", 0);
        }
        else
        {
            MainGameFav = StringtoDict(GameDataManager.gameData.MainGameFav);
            EgyptFav = StringtoDict(GameDataManager.gameData.EgyptFav);
            JigCount = StringtoDict(GameDataManager.gameData.JigCount);
            MainTips = StringtoDict(GameDataManager.gameData.ShowTips);
            EgyptTips = StringtoDict(GameDataManager.gameData.ShowETips);
        }

        // Runs on every construction, so the first access on a new task day clears the minigame
        // and task counters.
        if (IsNewMission())
        {
            GameDataManager.gameData.MinigameWin = 1;
            GameDataManager.gameData.MiniPlaytime = 0;
            GameDataManager.gameData.MinigameChance = 3;
            GameDataManager.gameData.coinTaskCounter = 20;
            GameDataManager.gameData.expTaskCounter = 20;
            // Range with int arguments excludes 10000, so the result is 1–9999, and modulo 6 gives
            // 0–5.
            GameDataManager.gameData.TaskType = (TaskType)(UnityEngine.Random.Range(1, 10000) % 6);
            GameDataManager.gameData.GivenTaskDate = System.DateTime.Now;
        }
    }

    /// <summary>
    /// Splits on '|' and then on ','; for "Key1,3|Key2,0|" the trailing empty token is skipped. A
    /// repeated key makes Add throw, a token without a comma throws on index [1], and a non-numeric
    /// value makes int.Parse throw.
    /// </summary>
    private Dictionary<string, int> StringtoDict(string str)
    {
        Dictionary<string, int> dict = new Dictionary<string, int>();

        string[] tokens = str.Split(new char[] { '|' });

        for (int i = 0; i < tokens.Length; i++)
        {
            if (tokens[i] == string.Empty)
                continue;
            dict.Add(tokens[i].Split(new char[] { ',' })[0], int.Parse(tokens[i].Split(new char[] { ',' })[1]));
        }
        return dict;
    }

    /// <summary>
    /// Day boundaries sit at 06:00. Since &amp;&amp; binds tighter than ||, each test passes when
    /// the date is before midnight today, or before 06:00 today while it is now past 06:00, or when
    /// TaskType is NULL. TaskDateTime and GivenTaskDate must both pass.
    /// </summary>
    public bool IsNewMission()
    {
        if (GameDataManager.gameData.TaskDateTime < System.DateTime.Now.Date
            || (GameDataManager.gameData.TaskDateTime < System.DateTime.Now.Date + new System.TimeSpan(6, 0, 0) &&
            System.DateTime.Now > System.DateTime.Now.Date + new System.TimeSpan(6, 0, 0) ||
            GameDataManager.gameData.TaskType == TaskType.NULL))
        {
            // Example: with GivenTaskDate at 05:00 today and the time now 07:00, the middle clause
            // is true; at 05:30 the same date passes only if TaskType is NULL.
            if (GameDataManager.gameData.GivenTaskDate < System.DateTime.Now.Date
            || (GameDataManager.gameData.GivenTaskDate < System.DateTime.Now.Date + new System.TimeSpan(6, 0, 0) &&
            System.DateTime.Now > System.DateTime.Now.Date + new System.TimeSpan(6, 0, 0) ||
            GameDataManager.gameData.TaskType == TaskType.NULL))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when TaskDateTime falls in the current 06:00-to-06:00 task day: either it is today at
    /// or after 06:00, or it is today and the time is still at or before 06:00.
    /// </summary>
    public bool getTodayMossion()
    {
        if (GameDataManager.gameData.TaskDateTime >= System.DateTime.Now.Date 
            && (GameDataManager.gameData.TaskDateTime >= System.DateTime.Now.Date + new System.TimeSpan(6, 0, 0) ||
            System.DateTime.Now <= System.DateTime.Now.Date + new System.TimeSpan(6, 0, 0))){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Optional listener; CompleteTask calls it only when one has been assigned.
    /// </summary>
    public System.Action _completeTask;

    public void CompleteTask()
    {
        if (_completeTask != null)
            _completeTask();
    }

}
