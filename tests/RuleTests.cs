/*
 * Checks the rules behind the gameplay one part at a time: PlayRecord's task dates, level curve
 * and prices; Special's prize totals and draws; GameDataManager's coins, achievements and
 * start-up; the prize screen; the old-save migration; BuffManager; the boards; and the slot, mini
 * game, shop, ads and video. Most tests call those classes directly after Game.Start, setting
 * GameData fields first so that each case lands just on or next to a threshold. The rest drive the
 * console as the job tests do. Save tests edit GameData.xml or write an old CoinPush.xml, then
 * call Game.Restart, whose load runs the start-up logic on that file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on, grouped by the part that keeps them.
/// </summary>
public class RuleTests
{
    static GameData Data => Game.Data;

    /// <summary>
    /// Sets every count whose key starts with name, so one call completes a whole prize set. The
    /// matching keys are copied to a list first, so the loop walks that list while the dictionary's
    /// values change. A prefix also matches longer names, so "Gift" takes every key that begins
    /// with Gift.
    /// </summary>
    static void SetAll(Dictionary<string, int> counts, string name, int count)
    {
        foreach (string key in counts.Keys.Where(k => k.StartsWith(name)).ToList())
        {
            counts[key] = count;
        }
    }

    // ---- PlayRecord: the daily task and the level curve

    [Fact]
    public void TaskIsDoneTodayOnlyAfterItsCompletionAndANewOneIsDrawnWhenNoneIsSet()
    {
        Game.Start();
        PlayRecord record = PlayRecord.Current;
        // A task counts as done today only when TaskDateTime falls on today's date. Midnight
        // yesterday is already another day.
        Data.TaskDateTime = DateTime.Now;
        Assert.True(record.getTodayMossion());
        Data.TaskDateTime = DateTime.Now.Date.AddDays(-1);
        Assert.False(record.getTodayMossion());
        // A new task is drawn when the given date is before today, or whenever no task type is
        // set, even if one was given today.
        Data.GivenTaskDate = DateTime.Now;
        Data.TaskType = TaskType.wall;
        Assert.False(record.IsNewMission());
        Data.GivenTaskDate = DateTime.Now.Date.AddDays(-1);
        Assert.True(record.IsNewMission());
        Data.TaskType = TaskType.NULL;
        Data.GivenTaskDate = DateTime.Now;
        Assert.True(record.IsNewMission());
    }

    [Fact]
    public void LevelCurveNeedsFiftyThenTenMoreEachLevel()
    {
        Game.Start();
        // Level n needs 40 + 10n: 50 at level 1, 60 at level 2, 70 at level 3.
        Data.PlayerLevel = 1;
        Assert.Equal(50, PlayRecord.NextLevelUpExperience);
        Data.PlayerLevel = 3;
        Data.PlayerExp = 120;
        // At level 3 the next level needs 50 + 60 + 70 = 180 in all. 120 − (50 + 60) = 10 is the
        // experience gained inside level 3, out of its 70.
        Assert.Equal(180, PlayRecord.NextLevelUpExperience);
        Assert.Equal(70, PlayRecord.CurrentLevelExperience);
        Assert.Equal(10, PlayRecord.CurrentExperience);
    }

    [Fact]
    public void CooldownPricesRisePerPurchaseUpToTheirCaps()
    {
        Game.Start();
        // The wall price goes 20, then 30, and stays at 30. The shake price goes 10, 15, 20 and
        // stays at 20, however many purchases follow.
        Assert.Equal(new[] { 20, 30, 30 }, new[] { 0, 1, 5 }.Select(n => { Data.BuyWallInDay = n; return PlayRecord.CurrentWallPrice; }));
        Assert.Equal(new[] { 10, 15, 20, 20 }, new[] { 0, 1, 2, 9 }.Select(n => { Data.BuyShockInDay = n; return PlayRecord.CurrentShockPrice; }));
    }

    // ---- Special: prize sums, their effects and the draws

    [Fact]
    public void PrizeTotalsCountCompleteSetsAndDriveTheLimits()
    {
        Game.Start();
        Dictionary<string, int> classic = PlayRecord.Current.MainGameFav;
        // A set counts only when every piece of it is owned. One Chest piece at 9 gives 0; with
        // all at 9 but one at 7, the total is the smallest count, 7.
        classic["Chest1"] = 9;
        Assert.Equal(0, Special.Current.GetFavoTotal("Chest", 0));
        SetAll(classic, "Chest", 9);
        classic["Chest2"] = 7;
        Assert.Equal(7, Special.Current.GetFavoTotal("Chest", 0));
        SetAll(PlayRecord.Current.EgyptFav, "EChest", 5);
        // Chest counts at most 6 and EChest at most 2 levels, 5 coins each over 60.
        Assert.Equal(100, Special.Current.RemainingUpperLimit);
        // One complete Gift set lowers the offline interval from 9 minutes to 8. GetFavoTotal(0)
        // gives 8 here, the 7 chest sets plus the one gift set.
        SetAll(classic, "Gift", 1);
        Assert.Equal(8, Special.Current.PayrollIntervals);
        Assert.Equal(8, Special.Current.GetFavoTotal(0));
        // Nine hourglass sets give a wall overtime of 5.
        SetAll(classic, "HourGlass", 9);
        Assert.Equal(5, Special.Current.WallOvertime);
        // On the Egypt board the ESprings count once, beside the classic Springs (none here).
        SetAll(PlayRecord.Current.EgyptFav, "ESpring", 1);
        PlayRecord.CurrentMode = MODE.EGYPT;
        Assert.Equal(0.1f, Special.Current.FaveGarbageProbability, 3);
    }

    [Fact]
    public void PropDrawsFollowTheLevelTiers()
    {
        Game.Start();
        // 300 draws are taken at each level. A level 1 draw never yields either experience prop,
        // while Coin_Exp_100 shows up among the level 20 draws.
        string[] low = Enumerable.Range(0, 300).Select(i => Special.Current.LuckyDrawProp(1)).ToArray();
        string[] high = Enumerable.Range(0, 300).Select(i => Special.Current.LuckyDrawProp(20)).ToArray();
        Assert.DoesNotContain("Coin_Exp_50", low);
        Assert.DoesNotContain("Coin_Exp_100", low);
        Assert.Contains("Coin_Exp_100", high);
        // Every favourite draw is a key of the classic collection.
        Assert.All(Enumerable.Range(0, 300).Select(i => Special.Current.LuckyDrawFavo()), name => Assert.Contains(name, PlayRecord.Current.MainGameFav.Keys));
    }

    [Fact]
    public void ChargesReloadOneAtATimeUpToFour()
    {
        Game.ClassicBoard();
        // With the hand at 2, two ResetLoad calls start a 2.5 second timer for each missing
        // charge. Idle slots read 99.
        Data.CoinInHand = 2;
        Special.Current.ResetLoad();
        Special.Current.ResetLoad();
        Assert.Equal(new[] { 2.5f, 2.5f, 99f, 99f }, Data.ReloadStar);
        // Both timers have run out but the hand is at 3. One Update brings it to the cap of 4 and
        // resets every timer to 99, so the second ready charge is not added.
        Data.ReloadStar[0] = 0;
        Data.ReloadStar[1] = 0;
        Data.CoinInHand = 3;
        Special.Current.Update(0);
        Assert.Equal(4, Data.CoinInHand);
        Assert.Equal(new[] { 99f, 99f, 99f, 99f }, Data.ReloadStar);
    }

    [Fact]
    public void JigsawDrawsOnlyMissingPiecesAndUnlocksEgyptWhenNoneIsLeft()
    {
        Game.Start();
        for (int i = 0; i < 9; i++)
        {
            // Only Jig4 is missing, so the draw has to return 4. Once all nine are owned, the draw
            // returns −1 and Egypt counts as unlocked.
            PlayRecord.Current.JigCount["Jig" + i] = i == 4 ? 0 : 1;
        }
        Assert.Equal(4, Special.Current.GetJigsaw());
        Assert.False(Special.Current.IsEgyptUnlock());
        PlayRecord.Current.JigCount["Jig4"] = 1;
        Assert.Equal(-1, Special.Current.GetJigsaw());
        Assert.True(Special.Current.IsEgyptUnlock());
    }

    // ---- GameDataManager: coins, achievements, the start and the offline coins

    [Fact]
    public void CoinsNeverGoBelowZero()
    {
        Game.Start();
        // 60 − 100 would be −40, so the balance stops at 0, and the tagged gain then adds 5.
        GameDataManager.Init.ChangeCoin(-100);
        Assert.Equal(0, Data.OwnCoins);
        GameDataManager.Init.ChangeCoin(5, "GiftBox");
        Assert.Equal(5, Data.OwnCoins);
    }

    [Fact]
    public void OnePushCountsItsCoinsUntilItEnds()
    {
        Game.Start();
        // Achievement 3 counts coins within one push. Passing true ends the push and drops its
        // first 10, so only 10 + 5 = 15 in the second push reach it. The lifetime coin count keeps
        // all 25, and AchieveIndex names the achievement just reached.
        GameDataManager.Init.CheckAchieve(3, false, 10);
        GameDataManager.Init.CheckAchieve(3, true);
        GameDataManager.Init.CheckAchieve(3, false, 10);
        Assert.False(Data.PlayerAchieve.IsAchieved[3]);
        GameDataManager.Init.CheckAchieve(3, false, 5);
        Assert.True(Data.PlayerAchieve.IsAchieved[3]);
        Assert.Equal(3, GameDataManager.Init.AchieveIndex);
        Assert.Equal(25, Data.PlayerAchieve.GetCoinCount);
    }

    [Fact]
    public void AchievementIsReachedOnceAndAClaimStays()
    {
        Game.Start();
        // A reward already marked claimed doesn't stop the achievement being reached. A second
        // check neither sets the index again nor clears the claim.
        Data.PlayerAchieve.IsGetReward[16] = true;
        GameDataManager.Init.CheckAchieve(16, 20000);
        Assert.True(Data.PlayerAchieve.IsAchieved[16]);
        GameDataManager.Init.AchieveIndex = -1;
        GameDataManager.Init.CheckAchieve(16, new object[] { 1 });
        Assert.Equal(-1, GameDataManager.Init.AchieveIndex);
        Assert.True(Data.PlayerAchieve.IsGetReward[16]);
        // At level 50, achievement 13 is reached and 14 is not.
        Data.PlayerLevel = 50;
        GameDataManager.Init.CheckAchieve(13);
        GameDataManager.Init.CheckAchieve(14);
        Assert.Equal(new[] { true, false }, new[] { Data.PlayerAchieve.IsAchieved[13], Data.PlayerAchieve.IsAchieved[14] });
    }

    [Fact]
    public void EveryFrameChecksPlayTimeCoinsHeldAndDaysInARow()
    {
        Game game = Game.ClassicBoard();
        // Each value sits at or just under its goal, so a single frame marks achievements 0, 5 and
        // 17.
        Data.OwnCoins = 1500;
        Data.PlayerAchieve.TotalRowDays = 5;
        Data.PlayerAchieve.TotalPlayTime = 50 * 3600 - 0.01f;
        game.Run("frames 1");
        Assert.Equal(new[] { true, true, true }, new[] { Data.PlayerAchieve.IsAchieved[0], Data.PlayerAchieve.IsAchieved[5], Data.PlayerAchieve.IsAchieved[17] });
        // A session of 30 minutes, in which paused time doesn't count.
        Data.PlayerAchieve.SimPlayTime = 30 * 60 - 15;
        game.Run("call RefreshCoin OnClick 9", "wait 30");
        Assert.False(Data.PlayerAchieve.IsAchieved[1]);
        game.Run("call Pause OnClick 0", "wait 16");
        Assert.True(Data.PlayerAchieve.IsAchieved[1]);
    }

    [Fact]
    public void NewDayResetsTheDaysPricesAndCountsTheLoginStreak()
    {
        Game.Start();
        // An exit yesterday starts a new day: the day's wall purchases go back to 0 and the streak
        // rises from 3 to 4.
        Game.EditSave(data => { data.ExitTime = DateTime.Now.AddDays(-1); data.BuyWallInDay = 2; data.PlayerAchieve.TotalRowDays = 3; });
        Game.Restart();
        Assert.Equal(0, Data.BuyWallInDay);
        Assert.Equal(4, Data.PlayerAchieve.TotalRowDays);
        // A three-day gap resets the streak to 1, while an exit today keeps the day's purchases.
        Game.EditSave(data => { data.ExitTime = DateTime.Now.AddDays(-3); data.PlayerAchieve.TotalRowDays = 3; });
        Game.Restart();
        Assert.Equal(1, Data.PlayerAchieve.TotalRowDays);
        Game.EditSave(data => { data.ExitTime = DateTime.Now; data.BuyWallInDay = 2; });
        Game.Restart();
        Assert.Equal(2, Data.BuyWallInDay);
        Assert.True(Data.awake);
    }

    [Fact]
    public void OfflineCoinsStopAtTheHoldingLimit()
    {
        Game.Start();
        // A day offline at 50 coins earns more than the room left, so the gain is cut to 10 and
        // the balance stops at the limit (50 + 10 = 60).
        Game.EditSave(data => { data.ExitTime = DateTime.Now.AddDays(-1); data.OwnCoins = 50; });
        Game.Restart();
        GameDataManager.Init.CheckCoin(out int flag, out int coins, out int limit);
        Assert.Equal(new[] { 10, 10, 60 }, new[] { flag, coins, limit });
        Assert.Equal(60, Data.OwnCoins);
        // Holding 80, above the limit of 60, earns nothing and keeps the 80.
        Game.EditSave(data => { data.ExitTime = DateTime.Now.AddDays(-1); data.OwnCoins = 80; });
        Game.Restart();
        GameDataManager.Init.CheckCoin(out flag, out coins, out limit);
        Assert.Equal(0, flag);
        Assert.Equal(80, Data.OwnCoins);
    }

    [Fact]
    public void SaveKeepsPrizesJigsawAndTipsForTheNextStart()
    {
        Game game = Game.Start();
        // Values set in memory are written out by options button 2 before the restart reads them
        // back. The classic collection keeps its 36 keys.
        PlayRecord.Current.MainGameFav["Crown3"] = 4;
        PlayRecord.Current.EgyptFav["EKey2"] = 2;
        PlayRecord.Current.JigCount["Jig5"] = 1;
        PlayRecord.Current.MainTips["Apple"] = 1;
        game.Run("call MainOption OnClick 2");
        Game.Restart();
        Assert.Equal(4, PlayRecord.Current.MainGameFav["Crown3"]);
        Assert.Equal(2, PlayRecord.Current.EgyptFav["EKey2"]);
        Assert.Equal(1, PlayRecord.Current.JigCount["Jig5"]);
        Assert.Equal(1, PlayRecord.Current.MainTips["Apple"]);
        Assert.Equal(36, PlayRecord.Current.MainGameFav.Count);
    }

    // ---- The prize screen

    [Fact]
    public void DiamondAndAppleFromTheLeftShelfRainAndShakeOnTheBoard()
    {
        Game game = Game.Start();
        Data.TaskType = TaskType.exp20;
        PlayRecord.Current.MainGameFav["Diamond1"] = 2;
        PlayRecord.Current.MainGameFav["Apple1"] = 1;
        // Dragging 300 moves the camera to the left shelf, at x 22 after 1.5 seconds. The taps
        // then use one diamond and one apple.
        game.Run("scene FavScene", "frames 30", "drag 300", "wait 1.5");
        Assert.Equal(22, Game.Camera.transform.position.x, 1);
        game.Run("tap 180 340", "wait 1", "call Fav OnClick 4", "wait 1", "tap 180 400", "wait 1", "call Fav OnClick 4", "wait 1");
        // The diamond turns on gold rain and the apple sets the shake to 100. A second diamond is
        // refused, leaving 2 − 1 = 1.
        Assert.True(Config.GoldRain);
        Assert.Equal(100, Config.Shock);
        string output = game.Run("tap 180 340", "wait 1", "call Fav OnClick 4", "show");
        Assert.Contains("Alterpopup/AlterMessage: It has been used", output);
        Assert.Equal(1, PlayRecord.Current.MainGameFav["Diamond1"]);
        game.Run("call Fav OnClick 2", "call InitCoins OnClick 0");
        // Gold rain lays 4 more pieces beside the 33, 37 in all. 1.1 seconds in, the first coin
        // has been shaken 5 up and 6 plus Magnitude back with no button pressed.
        Assert.Equal(37, RefreshCoin.CoinList.Count);
        Vector3 before = RefreshCoin.CoinList[0].transform.position;
        game.Run("wait 1.1");
        Assert.True(RefreshCoin.CoinList[0].transform.position == before + new Vector3(0, 5, -6 - Special.Current.Magnitude));
    }

    // ---- DataHandler: the old save's migration

    static string Base64(object value)
    {
        // Each old-save field holds its value's text in the current culture, as UTF-8 bytes in
        // Base64.
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.CurrentCulture)));
    }

    static void WriteOldSave(string file, int coins, int plainCoins = 1)
    {
        // Builds an old save with 500 experience and a collect counter of 57 slots, with 2 in slot
        // 21. Its board holds plainCoins plain coins, then a silver coin, a name that matches
        // nothing, and SpringB; one wall, LeftBack, waits 5.
        DataVariableBank bank = new DataVariableBank
        {
            isFirstGame = Base64(false), baseValueWin = Base64(0), IsPlaySounds = Base64(false), IsDoudong = Base64(true),
            ChipsBuyAmount = Base64(0), ChipsBuyNow = Base64(0), RemainingCoins = Base64(coins), ExitTime = Base64(DateTime.Now),
            Experience = Base64(500), Slot = Base64(0), InsertCounter = Base64(7), loadWallIndex = Base64(10), loadShockIndex = Base64(0),
            CoinTaskCounter = Base64(12), ExpTaskCounter = Base64(20), PlayCounter = Base64(3),
            CollectCounter = Enumerable.Range(0, 57).Select(i => Base64(i == 21 ? 2 : 0)).ToList(),
            TaskDateTime = Base64(DateTime.Now.AddDays(-2)), TaskType = Base64("wall"), GivenTaskDate = Base64(DateTime.Now),
            coinConfig = Enumerable.Repeat("Coin_Def", plainCoins).Concat(new[] { "Coin_Silver", "Coin_Unknown", "SpringB" }).Select(n => new DataRewardConfig { Name = Base64(n) }).ToList(),
            wallConfigs = new List<DataWallConfig> { new DataWallConfig { wallName = Base64("LeftBack"), waitTime = Base64(5) } }
        };
        using (StreamWriter writer = new StreamWriter(Path.Combine(Game.SaveFolder, file)))
        {
            new XmlSerializer(typeof(DataVariableBank)).Serialize(writer, bank);
        }
    }

    [Fact]
    public void OldSaveIsMigratedOnceAndDeleted()
    {
        Game.Start();
        WriteOldSave("CoinPush.xml", 123);
        Game game = Game.Restart();
        // The old file is deleted once migrated. 500 experience is level 7: levels 1 to 6 need 50
        // + 60 + … + 100 = 450, and level 7 needs 110 more.
        Assert.False(File.Exists(Path.Combine(Game.SaveFolder, "CoinPush.xml")));
        Assert.Equal(123, Data.OwnCoins);
        Assert.Equal(7, Data.PlayerLevel);
        Assert.Equal(TaskType.wall, Data.TaskType);
        Assert.Equal(430, Data.Wall_CD);
        // Only LeftBack was listed, so one wall of the four is up.
        Assert.Equal(new[] { true, false, false, false }, Data.WallUp);
        // Slot 21 becomes Gift1 = 2. Coin_Def, Coin_Silver and SpringB become Coin, SilverCoin and
        // Spring2, and Coin_Unknown is dropped.
        Assert.Equal(2, PlayRecord.Current.MainGameFav["Gift1"]);
        Assert.Equal(new[] { "Coin", "SilverCoin", "Spring2" }, Data.NormalGame.Select(s => s.name));
        // The migrated data is saved at once, and a second restart keeps 123 because no old file
        // is left to migrate.
        Assert.Equal(123, new XmlHelper<GameData>().DeserializeObject(Game.SaveFile).OwnCoins);
        string output = game.Run("call ChooseScene OnClick 0", "show");
        Assert.Contains("board: Coin x1, SilverCoin x1, Spring2 x1", output);
        Game.Restart();
        Assert.Equal(123, Data.OwnCoins);
        // Pieces past the second full row of six each get their place.
        Game.Start();
        WriteOldSave("CoinPush.xml", 5, 16);
        Game.Restart();
        // With 16 plain coins the board holds 16 + 2 = 18 pieces.
        Assert.Equal(18, Data.NormalGame.Count);
        Assert.DoesNotContain(Data.NormalGame, s => s.position == Vector3.zero);
    }

    [Fact]
    public void BrokenOldSaveFallsBackToItsBackup()
    {
        Game.Start();
        // The main old save holds text that isn't Base64, so the load takes the backup's 77 coins
        // and deletes the backup as well.
        File.WriteAllText(Path.Combine(Game.SaveFolder, "CoinPush.xml"), "<DataVariableBank><RemainingCoins>not base64</RemainingCoins></DataVariableBank>");
        WriteOldSave("CoinPush_bak.xml", 77);
        Game.Restart();
        Assert.Equal(77, Data.OwnCoins);
        Assert.False(File.Exists(Path.Combine(Game.SaveFolder, "CoinPush_bak.xml")));
    }

    // ---- BuffManager

    [Fact]
    public void BuffsRefuseASecondUseAndAnHourglassWithoutWalls()
    {
        Game game = Game.ClassicBoard();
        BuffManager buffs = BuffManager.Current;
        // The empty string means the buff was accepted. A second crown while the first runs is
        // refused.
        Assert.Equal("", buffs.AddBuff(BuffType.Crown));
        Assert.Equal("It has been used", buffs.AddBuff(BuffType.Crown));
        // The hourglass is refused with the walls down until HourglassUsable is set. Then it
        // freezes, and the crown doubles experience.
        Assert.Equal("Use it when the wall is up", buffs.AddBuff(BuffType.Hourglass));
        Assert.False(buffs.IsFreeze());
        Config.HourglassUsable = true;
        Assert.Equal("", buffs.AddBuff(BuffType.Hourglass));
        Assert.True(buffs.IsFreeze());
        Assert.Equal(2, buffs.GetExpMultiplier());
        // Closing the shop lets the buffs run on.
        game.Run("call RefreshCoin OnClick 11", "call RefreshCoin OnClick 12", "wait 11");
        // After 11 seconds the freeze is over while the crown still doubles. 20 seconds more end
        // the crown too.
        Assert.False(buffs.IsFreeze());
        Assert.Equal(2, buffs.GetExpMultiplier());
        game.Run("wait 20");
        Assert.Equal(1, buffs.GetExpMultiplier());
    }

    [Fact]
    public void BuffsBelongToTheirModeAndOutlastTheScene()
    {
        Game game = Game.ClassicBoard();
        // A spring buff taken on the classic board doesn't apply on the Egypt board, but it is
        // still there when the classic board is entered again.
        BuffManager.Current.AddBuff(BuffType.Spring);
        game.Run("call RefreshCoin OnClick 16", "call ChooseScene OnClick 1");
        Assert.False(BuffManager.Current.IsGetPrizeDropped());
        game.Run("call EgyptMain OnClick 9", "call Pause OnClick 1", "call ChooseScene OnClick 0");
        Assert.True(BuffManager.Current.IsGetPrizeDropped());
    }

    [Fact]
    public void HourglassKeepsTheWallsUpLonger()
    {
        Game game = Game.ClassicBoard();
        // Walls fall 20 seconds after rising. With the hourglass added 5 seconds in, they are
        // still up at 25 seconds and down by 31.
        game.Run("call RefreshCoin OnClick 0", "wait 5");
        Config.HourglassUsable = true;
        BuffManager.Current.AddBuff(BuffType.Hourglass);
        game.Run("wait 20");
        Assert.All(Data.WallUp, Assert.True);
        game.Run("wait 6");
        Assert.All(Data.WallUp, Assert.False);
    }

    [Fact]
    public void CrownDoublesTheExpOfSpecialsAndPrizes()
    {
        Game game = Game.ClassicBoard();
        BuffManager.Current.AddBuff(BuffType.Crown);
        // The silver coin gives 4 experience under the crown and Apple2 gives 6 more, 10 in all.
        // The 3.1 second wait keeps the collections apart so they don't count as a quick run.
        Game.Camera.SendMessage("AddSilverCoin", Vector3.zero);
        game.Run("enter CollectCoin SilverCoin");
        Assert.Equal(4, Data.PlayerExp);
        Game.Camera.SendMessage("ResetCoin", new Stuff { name = "Apple2", position = Vector3.zero, rotation = Quaternion.identity });
        game.Run("wait 3.1", "enter CollectCoin Apple2");
        Assert.Equal(10, Data.PlayerExp);
    }

    // ---- The boards: drops, collections, losses and combos

    [Fact]
    public void InsertCounterTurnsDropsIntoSilverPropsPrizesAndJigsaws()
    {
        Game game = Game.ClassicBoard();
        // Each counter is one short of a drop that yields a special piece: the 10th gives a silver
        // coin and the 110th a prize. At level 10 the 75th gives a jigsaw, and the 325th adds one
        // more jigsaw or prop, two in all.
        Data.InsertCounter = 9;
        game.Run("call RefreshCoin OnClick 7");
        Assert.Single(RefreshCoin.CoinList, c => c.name == "SilverCoin(Clone)");
        Data.InsertCounter = 109;
        game.Run("call RefreshCoin OnClick 7");
        Assert.Single(RefreshCoin.CoinList, c => PlayRecord.Current.MainGameFav.ContainsKey(c.name.Replace("(Clone)", "")));
        Data.PlayerLevel = 10;
        Data.InsertCounter = 74;
        game.Run("wait 3", "call RefreshCoin OnClick 7");
        Assert.Single(RefreshCoin.CoinList, c => c.name.StartsWith("Jigsaw"));
        Data.InsertCounter = 324;
        game.Run("call RefreshCoin OnClick 7");
        Assert.Equal(2, RefreshCoin.CoinList.Count(c => c.name.StartsWith("Jigsaw")) + RefreshCoin.CoinList.Count(c => c.name.StartsWith("Item") || c.name.StartsWith("Exp") || c.name.StartsWith("BigCoin")));
    }

    [Fact]
    public void CollectorPaysEachKindOfPiece()
    {
        Game game = Game.ClassicBoard();
        // Exp100 pays 100 experience and a gift, BigCoin pays 5 to 9 coins and ItemAllWall raises
        // every wall. Each counts as a special coin, 3 in all.
        Game.Camera.SendMessage("Coin_Exp_100", Vector3.zero);
        Game.Camera.SendMessage("BigCoin", Vector3.zero);
        Game.Camera.SendMessage("Coin_Wall_ALL", Vector3.zero);
        game.Run("enter CollectCoin Exp100");
        Assert.Equal(100, Data.PlayerExp);
        Assert.Equal(1, Data.PlayerGift);
        game.Run("wait 3.1", "enter CollectCoin BigCoin");
        Assert.InRange(Data.OwnCoins, 65, 69);
        game.Run("wait 3.1", "enter CollectCoin ItemAllWall");
        Assert.All(Data.WallUp, Assert.True);
        Assert.Equal(3, Data.PlayerAchieve.GetSpecialCoin);
        // At 5 gifts a silver coin adds no more.
        Data.PlayerGift = 5;
        Game.Camera.SendMessage("AddSilverCoin", Vector3.zero);
        game.Run("wait 3.1", "enter CollectCoin SilverCoin");
        Assert.Equal(5, Data.PlayerGift);
    }

    [Fact]
    public void CoinTaskCountsCollectedCoinsDownToItsCompletion()
    {
        Game game = Game.ClassicBoard();
        // Two plain coins take the task counter from 2 to 0 and complete today's task: 60 + 2
        // coins + a 10 coin reward = 72.
        Data.TaskType = TaskType.coin20;
        Data.coinTaskCounter = 2;
        game.Run("enter CollectCoin Coin", "wait 3.1", "enter CollectCoin Coin");
        Assert.Equal(0, Data.coinTaskCounter);
        Assert.True(PlayRecord.Current.getTodayMossion());
        Assert.Equal(72, Data.OwnCoins);
    }

    [Fact]
    public void FirstPrizeOfAKindShowsItsTipOnce()
    {
        Game game = Game.ClassicBoard();
        Data.TaskType = TaskType.prize;
        // One Clock3 enters the collection and the prize total, but the Clock tip stays 0. Once
        // every Clock piece is owned, the next one opens the tips panel, marks the tip, stops time
        // and counts a full set.
        Game.Camera.SendMessage("ResetCoin", new Stuff { name = "Clock3", position = Vector3.zero, rotation = Quaternion.identity });
        game.Run("enter CollectCoin Clock3", "call RefreshCoin OnClick 14", "wait 4");
        Assert.Equal(1, PlayRecord.Current.MainGameFav["Clock3"]);
        Assert.Equal(1, Data.PlayerAchieve.TotalFavCount);
        Assert.Equal(0, PlayRecord.Current.MainTips["Clock"]);
        SetAll(PlayRecord.Current.MainGameFav, "Clock", 1);
        Game.Camera.SendMessage("ResetCoin", new Stuff { name = "Clock4", position = Vector3.zero, rotation = Quaternion.identity });
        string output = game.Run("enter CollectCoin Clock4", "wait 4", "show");
        Assert.Contains("Tips", Game.Panels(output));
        Assert.Equal(1, PlayRecord.Current.MainTips["Clock"]);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Data.PlayerAchieve.GetFavPkgCount);
    }

    [Fact]
    public void LostPrizeComesBackWithASpringBuff()
    {
        Game game = Game.ClassicBoard();
        // Under the spring buff, a prize that falls off goes into the collection and does not
        // return to the board.
        BuffManager.Current.AddBuff(BuffType.Spring);
        Game.Camera.SendMessage("ResetCoin", new Stuff { name = "Diamond1", position = Vector3.zero, rotation = Quaternion.identity });
        game.Run("fall Diamond1");
        Assert.Equal(1, PlayRecord.Current.MainGameFav["Diamond1"]);
        Assert.DoesNotContain(RefreshCoin.CoinList, c => c.name.StartsWith("Diamond"));
    }

    [Fact]
    public void LostEgyptPrizeComesBackAsItsOwnPiece()
    {
        Game game = Game.Start();
        Data.TaskType = TaskType.exp20;
        // With nine ESpring sets, a lost Egypt prize can come back. The loop drops EGift1 up to 30
        // times until one returns, then checks that it keeps its own name and pays into the Egypt
        // collection.
        SetAll(PlayRecord.Current.EgyptFav, "ESpring", 9);
        game.Run("call ChooseScene OnClick 1", "call EgyptMain OnClick 10", "call InitCoins OnClick 0");
        for (int i = 0; i < 30 && !EgyptMain.EgyptCoinList.Any(c => c.name.StartsWith("EGift1")); i++)
        {
            Game.Camera.SendMessage("ResetCoin", new Stuff { name = "EGift1", position = Vector3.zero, rotation = Quaternion.identity });
            game.Run("fall EGift1");
        }
        GameObject back = EgyptMain.EgyptCoinList.Single(c => c.name.StartsWith("EGift1"));
        Assert.Equal("EGift1(Clone)", back.name);
        game.Run("enter CollectCoin EGift1");
        Assert.Equal(1, PlayRecord.Current.EgyptFav["EGift1"]);
    }

    [Fact]
    public void CombosOfFourAndFiveMakeAPropAndOnePrize()
    {
        Game game = Game.ClassicBoard();
        // Four quick coins make a silver coin and one other piece. Three more, seven in the run,
        // make one prize.
        game.Run(Enumerable.Repeat("enter CollectCoin Coin", 4).ToArray());
        Assert.Single(RefreshCoin.CoinList, c => c.name == "SilverCoin(Clone)");
        Assert.Single(RefreshCoin.CoinList, c => !c.name.StartsWith("Coin") && !c.name.StartsWith("Silver"));
        game.Run(Enumerable.Repeat("enter CollectCoin Coin", 3).ToArray());
        Assert.Single(RefreshCoin.CoinList, c => PlayRecord.Current.MainGameFav.ContainsKey(c.name.Replace("(Clone)", "")));
    }

    [Fact]
    public void EgyptDropsChargeTheWallAndShakeButtons()
    {
        Game game = Game.Start();
        Data.TaskType = TaskType.exp20;
        game.Run("call ChooseScene OnClick 1", "call EgyptMain OnClick 10", "call InitCoins OnClick 0");
        // All four Egypt Apples push a shake 3 further.
        for (int i = 1; i <= 4; i++) PlayRecord.Current.EgyptFav["EApple" + i] = 1;
        Vector3 before = EgyptMain.EgyptCoinList[0].transform.position;
        // The two shakes leave the first coin 5 up and 6 + 3 = 9 back, and the Egypt shake
        // cooldown stays at 0.
        game.Run("call EgyptMain OnClick 1", "call EgyptMain OnClick 1");
        Assert.True(EgyptMain.EgyptCoinList[0].transform.position == before + new Vector3(0, 5, -9));
        Assert.Equal(0, Data.EShock_CD);
        // From 149, two drops take the shake counter only to 150.
        Data.EShock_CD = 149;
        game.Run("call EgyptMain OnClick 7", "call EgyptMain OnClick 7");
        Assert.Equal(150, Data.EShock_CD);
        // With 100 coins, the three buttons leave 100 − 20 = 80 and the wall counter at 250.
        Data.OwnCoins = 100;
        game.Run("call EgyptMain OnClick 1", "call EgyptMain OnClick 5", "call EgyptMain OnClick 6");
        Assert.Equal(80, Data.OwnCoins);
        Assert.Equal(250, Data.EWall_CD);
    }

    // ---- Slot, mini game, shop, gifts and video

    [Fact]
    public void SlotPaysWhatItsBonusTableSays()
    {
        Game game = Game.Start();
        // EnterSlotCount 1 skips the first-spin win. The 50 charges last five spins of 10 each and
        // end at 0.
        Data.EnterSlotCount = 1;
        Data.GetSlotCount = 50;
        game.Run("scene Slot");
        Slot slot = UnityEngine.Object.FindObjectOfType<Slot>();
        // What each bonus pays; B_8 pays 10 and B_3 pays 6.
        Dictionary<Bonus, int> pays = new Dictionary<Bonus, int> { [Bonus.B_150] = 150, [Bonus.B_80] = 80, [Bonus.B_50] = 50, [Bonus.B_20] = 20, [Bonus.B_15] = 15, [Bonus.B_8] = 10, [Bonus.B_3] = 6 };
        int coins = Data.OwnCoins;
        for (int i = 0; i < 5; i++)
        {
            game.Run("call Slot OnClick 3", "wait 8");
            // The private SpinBonus is read through reflection to learn which bonus the spin
            // landed on.
            Bonus bonus = (Bonus)typeof(Slot).GetField("SpinBonus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(slot);
            Assert.Equal(coins + pays[bonus], Data.OwnCoins);
            coins = Data.OwnCoins;
        }
        Assert.Equal(0, Data.GetSlotCount);
        Assert.NotEqual(0, Data.PlayerAchieve.TotalSlotCoinsCount);
    }

    [Fact]
    public void SlotChargesToTenOnPlainCoinsOnly()
    {
        Game game = Game.ClassicBoard();
        Game.Camera.SendMessage("AddSilverCoin", Vector3.zero);
        // A silver coin in the cube adds no charge, and 12 plain coins stop at 10.
        game.Run("enter SlotCube SilverCoin");
        Assert.Equal(0, Data.GetSlotCount);
        game.Run(Enumerable.Repeat("enter SlotCube Coin", 12).ToArray());
        Assert.Equal(10, Data.GetSlotCount);
    }

    [Fact]
    public void MiniGameWinsDoubleUntilTheSixthPlayEndsIt()
    {
        Game game = Game.Start();
        // With 3 wins in a row a win pays 2³ = 8 (60 + 8 = 68), and the count rises to 4. The
        // sixth play then ends the run with a popup.
        Data.MinigameWin = 3;
        Data.MiniPlaytime = 5;
        game.Run("scene MiniGame", "call MiniGame OnClick 3", "wait 4", "call MiniGame OnClick 5", "wait 3");
        Assert.Equal(68, Data.OwnCoins);
        Assert.Equal(4, Data.MinigameWin);
        Assert.Contains("Popup", Game.Panels(game.Run("show")));
        // With no chances and no gems, button 7 opens the shop.
        Data.MinigameChance = 0;
        Data.RedDiamond = 0;
        string output = game.Run("scene MiniGame", "call MiniGame OnClick 7", "show");
        Assert.Contains("Shop", Game.Panels(output));
    }

    [Fact]
    public void PurchaseAnswerCreditsGemsOnlyForTheOrderAsked()
    {
        Game game = Game.ClassicBoard();
        // Buttons 6 and 7 each start an order, and the second gets a new number in GoodsLD.
        game.Run("call RefreshCoin OnClick 11", "call Shop OnClick 6");
        string firstOrder = Data.GoodsLD;
        game.Run("call Shop OnClick 7");
        Assert.NotEqual(firstOrder, Data.GoodsLD);
        Shop shop = UnityEngine.Object.FindObjectOfType<Shop>();
        shop.processPurchaseFinished("co_3_gem@@@@" + firstOrder);
        shop.processPurchaseFinished("co_99_gem@@@@" + Data.GoodsLD);
        Assert.Equal(3, Data.RedDiamond);
        shop.processPurchaseFinished("co_30_gem@@@@" + Data.GoodsLD);
        Assert.Equal(33, Data.RedDiamond);
    }

    [Fact]
    public void PurchaseCheckServerAlwaysRefuses()
    {
        Game game = Game.ClassicBoard();
        game.Run("call RefreshCoin OnClick 11");
        Shop shop = UnityEngine.Object.FindObjectOfType<Shop>();
        // The purchase check is run directly; the refusal is logged and no coins are paid.
        shop.StartCoroutine(shop.OnGoogleIAP("info", "sign"));
        string output = game.Run("frames 2");
        Assert.Contains("[android] GoogleIAPAuth(error is :refused", output);
        Assert.Equal(60, Data.OwnCoins);
    }

    [Fact]
    public void GiftWindowWithoutAnAdKeepsTheGifts()
    {
        Game game = Game.ClassicBoard();
        Data.PlayerGift = 2;
        // Clicking at once, with no frames for the ad to load, keeps both gifts and the 60 coins.
        game.Run("call RefreshCoin OnClick 20", "call ADFbNativeFull OnClick 0", "frames 2");
        Assert.Equal(2, Data.PlayerGift);
        Assert.Equal(60, Data.OwnCoins);
    }

    [Fact]
    public void NativeAdWithoutAPlacementShowsItsFallback()
    {
        Game game = Game.Start();
        // The component is added to an inactive object so that its fields are set before it is
        // enabled. Activation starts the request; with no placement it fails within half a second,
        // shows the fallback and hides the ad.
        GameObject go = new GameObject("native");
        go.SetActive(false);
        ADFbNative native = go.AddComponent<ADFbNative>();
        native.Type = NativeRequestType.Gift;
        native.HideObjectIfError = new[] { new GameObject("ad").transform };
        native.ShowObjectIfError = new[] { new GameObject("fallback").transform };
        string error = null;
        native.NativeFailed += (type, message) => error = message;
        go.SetActive(true);
        game.Run("wait 0.5");
        Assert.NotNull(error);
        Assert.True(native.ShowObjectIfError[0].gameObject.activeSelf);
        Assert.False(native.HideObjectIfError[0].gameObject.activeSelf);
    }

    [Fact]
    public void VideoLimitIsFiveADayAndResetsOnANewDay()
    {
        Game game = Game.Start();
        // Five videos already played today reach the limit, so the offer doesn't shine and
        // accepting pays nothing.
        Data.ADCPlayCount = 5;
        Data.ADCLastTime = DateTime.Now;
        Data.TaskType = TaskType.exp20;
        game.Run("call ChooseScene OnClick 0", "call InitCoins OnClick 0", "wait 21");
        string output = game.Run("call ADScript Pupup", "call ADCMsgBoxScript OnClick 1", "wait 2", "show");
        Assert.Equal(60, Data.OwnCoins);
        Assert.DoesNotContain("shine", Game.Panels(output));
        // Dating the last play to yesterday and entering the board again resets the count to 0.
        Data.ADCLastTime = DateTime.Now.AddDays(-1);
        game.Run("call RefreshCoin OnClick 16", "call ChooseScene OnClick 0");
        Assert.Equal(0, Data.ADCPlayCount);
    }
}
