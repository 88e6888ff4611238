using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the saved game. It is loaded before anything reads it, an old save is migrated once, and
/// the coin, achievement and offline-coin rules live here.
/// </summary>
public class GameDataManager
{
    private const string FileName = "GameData.xml";

    public static GameData gameData;
    public static GameDataManager Init;

    /// <summary>
    /// The achievement reached last, for the boards to show; -1 when nothing is pending.
    /// </summary>
    public int AchieveIndex = -1;
    public int AchieveCount;

    // The exit time of the last session, kept for the offline coins even after a save.
    private DateTime lastExit;

    static GameDataManager()
    {
        Load();
    }

    /// <summary>
    /// Loads the saved game at the start of the program.
    /// </summary>
    private static void Load()
    {
        // A missing save is first written from the default in Resources/AD.
        gameData = new XmlHelper<GameData>().ReadData(FileName);
        Init = new GameDataManager();
        bool hasOldFile = DataHandler.OldFileCheck();
        if (hasOldFile)
        {
            DataHandler.ChangeData();
            DataHandler.DeleteOldFile();
        }
        Init.lastExit = gameData.ExitTime;
        DateTime today = DateTime.Now.Date;
        if (gameData.ExitTime.Date < today)
        {
            // The prices of clearing a cooldown rise per purchase in a day.
            gameData.BuyWallInDay = 0;
            gameData.BuyShockInDay = 0;
            gameData.PlayerAchieve.TotalRowDays = gameData.ExitTime.Date == today.AddDays(-1) ? gameData.PlayerAchieve.TotalRowDays + 1 : 1;
        }
        else if (gameData.PlayerAchieve.TotalRowDays == 0)
        {
            gameData.PlayerAchieve.TotalRowDays = 1;
        }
        gameData.PlayerAchieve.SimPlayTime = 0;
        gameData.awake = true;
        if (hasOldFile)
        {
            Init.Save(false);
        }
    }

    public void Save(bool flag)
    {
        PlayRecord record = PlayRecord.Current;
        gameData.MainGameFav = DictToString(record.MainGameFav);
        gameData.EgyptFav = DictToString(record.EgyptFav);
        gameData.JigCount = DictToString(record.JigCount);
        gameData.ShowTips = DictToString(record.MainTips);
        gameData.ShowETips = DictToString(record.EgyptTips);
        // Only a board that is loaded has live pieces; elsewhere the saved board is kept.
        if (UnityEngine.Object.FindObjectOfType<RefreshCoin>() != null)
        {
            gameData.NormalGame = ToStuff(RefreshCoin.CoinList);
        }
        if (UnityEngine.Object.FindObjectOfType<EgyptMain>() != null)
        {
            gameData.EgyptGame = ToStuff(EgyptMain.EgyptCoinList);
        }
        gameData.ExitTime = DateTime.Now;
        new XmlHelper<GameData>().SerializeObject(gameData, XmlHelper<GameData>.basePath + "/" + FileName);
    }

    /// <summary>
    /// Adds count coins, never going below 0. type names the source.
    /// </summary>
    public void ChangeCoin(int count, string type = "normal")
    {
        gameData.OwnCoins = Math.Max(0, gameData.OwnCoins + count);
    }

    /// <summary>
    /// Counts play for the achievement at index in Config.AchieveInfos and marks it reached once
    /// its target is met. Index 0 runs every frame and also checks the hours, minutes, coins held
    /// and days in a row; index 3 takes (false, coins) for coins of a push or (true) at its end.
    /// </summary>
    public void CheckAchieve(int index, params object[] args)
    {
        PlayerAchieve achieve = gameData.PlayerAchieve;
        int count = args.Length > 0 && args[args.Length - 1] is int ? (int)args[args.Length - 1] : 0;
        switch (index)
        {
            case 0:
                achieve.TotalPlayTime += Time.deltaTime;
                achieve.SimPlayTime += Time.deltaTime;
                Reach(1);
                Reach(5);
                Reach(17);
                break;
            case 2:
                achieve.GetCoinCount += count;
                break;
            case 3:
                if ((bool)args[0])
                {
                    achieve.OncePushCount = 0;
                    return;
                }
                achieve.OncePushCount += count;
                achieve.GetCoinCount += count;
                Reach(2);
                break;
            case 4:
                achieve.TotalUseCount += count;
                break;
            case 6:
                achieve.TotalWallCount += count;
                break;
            case 7:
                achieve.TotalDailyQuestCount += count;
                break;
            case 8:
                achieve.TotalLongPushCount += count;
                break;
            case 9:
                achieve.GetSpecialCoin += count;
                break;
            case 10:
                achieve.TotalSlotCoinsCount += count;
                break;
            case 11:
                achieve.TotalFavCount += count;
                break;
            case 12:
                achieve.GetFavPkgCount = Special.Current.GetFavoTotal(0) + Special.Current.GetFavoTotal(1);
                break;
            case 15:
                achieve.SoldFavCount += count;
                break;
            case 16:
                achieve.TotalLostCount += count;
                break;
        }
        Reach(index);
    }

    /// <summary>
    /// Credits the coins earned offline since the last exit: one every PayrollIntervals minutes,
    /// up to the holding limit. flag is the coins credited, limit the holding limit.
    /// </summary>
    public void CheckCoin(out int flag, out int coins, out int limit)
    {
        limit = Special.Current.RemainingUpperLimit;
        int earned = (int)((DateTime.Now - lastExit).TotalMinutes / Special.Current.PayrollIntervals);
        coins = Math.Max(0, Math.Min(earned, limit - gameData.OwnCoins));
        ChangeCoin(coins);
        flag = coins;
    }

    private void Reach(int index)
    {
        PlayerAchieve achieve = gameData.PlayerAchieve;
        if (!achieve.IsAchieved[index] && Progress(index) >= Config.AchieveInfos[index].Target)
        {
            achieve.IsAchieved[index] = true;
            AchieveIndex = index;
        }
    }

    /// <summary>
    /// The figure that each achievement counts, as AchieveItem shows it.
    /// </summary>
    private float Progress(int index)
    {
        PlayerAchieve achieve = gameData.PlayerAchieve;
        switch ((AchieveType)index)
        {
            case AchieveType.TimeKiller: return achieve.TotalPlayTime / 3600f;
            case AchieveType.ReallyLike: return achieve.SimPlayTime / 60f;
            case AchieveType.BeRich: return achieve.GetCoinCount;
            case AchieveType.GoldFinger: return achieve.OncePushCount;
            case AchieveType.CoinArchieve: return achieve.TotalUseCount;
            case AchieveType.BigShot: return gameData.OwnCoins;
            case AchieveType.GreatWall: return achieve.TotalWallCount;
            case AchieveType.HardWorking: return achieve.TotalDailyQuestCount;
            case AchieveType.LongArm: return achieve.TotalLongPushCount;
            case AchieveType.SkillsStorm: return achieve.GetSpecialCoin;
            case AchieveType.LuckySlot: return achieve.TotalSlotCoinsCount;
            case AchieveType.Compulsive: return achieve.TotalFavCount;
            case AchieveType.NotBad: return achieve.GetFavPkgCount;
            case AchieveType.GodofDozer:
            case AchieveType.AboveandBeyond: return gameData.PlayerLevel;
            case AchieveType.CoinMaster: return achieve.SoldFavCount;
            case AchieveType.Incurable: return achieve.TotalLostCount;
            default: return achieve.TotalRowDays;
        }
    }

    /// <summary>
    /// The "key,value|" form that PlayRecord reads back.
    /// </summary>
    private static string DictToString(Dictionary<string, int> dict)
    {
        string str = string.Empty;
        foreach (KeyValuePair<string, int> pair in dict)
        {
            str += pair.Key + "," + pair.Value + "|";
        }
        return str;
    }

    private static List<Stuff> ToStuff(List<GameObject> pieces)
    {
        List<Stuff> list = new List<Stuff>();
        foreach (GameObject piece in pieces)
        {
            if (piece != null)
            {
                list.Add(new Stuff { name = piece.name.Replace("(Clone)", string.Empty), position = piece.transform.position, rotation = piece.transform.rotation });
            }
        }
        return list;
    }
}
