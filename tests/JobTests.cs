/*
 * Plays the game end to end through the host console, one scenario per feature, and checks the
 * printed output, the live GameData and the save file on disk. Each test begins with Game.Start,
 * which empties the save folder and resets the statics, or with Game.ClassicBoard, which then also
 * enters the classic board with the welcome closed and a task that nothing completes. Commands
 * such as call, wait, frames, tap, enter and show then drive the scene. Game.Run fails the test on
 * any printed ERROR, and Game.Panels reads the open panels from the last show. Coin sums below
 * start from the 60 coins of a fresh save.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job the game offers, each played from the start through the host console.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Returns the data loaded by the latest start, so after a Game.Restart it is the copy read
    /// back from disk.
    /// </summary>
    static GameData Data => Game.Data;

    [Fact]
    public void MenuShowsTheEgyptLockAndAsksForTheBanner()
    {
        Game game = Game.Start();
        string output = game.Run("frames 15", "show");
        // A first start stops on the menu with the options panel open and the Egypt button still
        // locked.
        Assert.Equal(new[] { "Option", "Btn_EgyptLock" }, Game.Panels(output));
        // The ad layer logs each banner it is asked to load, with its size and placement id.
        Assert.Contains("[ad] banner BANNER_HEIGHT_50 load YOUR_FB_BANNER_PLACEMENT_ID", output);
    }

    [Fact]
    public void OptionsTurnSoundAndVibrationAndSaveEachClick()
    {
        Game game = Game.Start();
        // Buttons 0 and 1 turn sound and vibration off. Reading the file straight away shows that
        // each click saved on its own.
        game.Run("call MainOption OnClick 0", "call MainOption OnClick 1");
        GameData saved = new XmlHelper<GameData>().DeserializeObject(Game.SaveFile);
        Assert.False(saved.isSound || saved.isShack);
        // After buttons 3, 4 and 2, the file has both flags on again, a vibration was logged and
        // the options panel is gone.
        string output = game.Run("call MainOption OnClick 3", "call MainOption OnClick 4", "call MainOption OnClick 2", "show");
        saved = new XmlHelper<GameData>().DeserializeObject(Game.SaveFile);
        Assert.True(saved.isSound && saved.isShack);
        Assert.Contains("[vibrate]", output);
        Assert.DoesNotContain("Option", Game.Panels(output));
    }

    [Fact]
    public void MenuButtonsEnterTheBoardsWithTheirMode()
    {
        Game game = Game.Start();
        // Scene button 0 enters the classic board and sets CLASSIC. RefreshCoin button 16 goes
        // back to the menu, so scene button 1 can enter Egypt.
        Assert.Contains("-- screen (MainGame)", game.Run("call ChooseScene OnClick 0", "show"));
        Assert.Equal(MODE.CLASSIC, PlayRecord.CurrentMode);
        game.Run("call RefreshCoin OnClick 16");
        Assert.Contains("-- screen (EgyptGame)", game.Run("call ChooseScene OnClick 1", "show"));
        Assert.Equal(MODE.EGYPT, PlayRecord.CurrentMode);
    }

    [Fact]
    public void BoardStartLaysCoinsThenWelcomesBackWithTheOfflineCoins()
    {
        Game game = Game.Start();
        // A new board is laid with 33 plain coins, and the first entry opens the daily quest and
        // the first-time welcome.
        string output = game.Run("call ChooseScene OnClick 0", "show");
        Assert.Contains("board: Coin x33", output);
        Assert.Equal(new[] { "DailyQuest", "bg_wellcome_first" }, Game.Panels(output));
        game.Run("call RefreshCoin OnClick 16");
        // The save is rewritten as if the game exited two hours ago holding 40 coins, below the
        // limit of 60, so the next start pays offline coins.
        Game.EditSave(data => { data.ExitTime = DateTime.Now.AddHours(-2); data.OwnCoins = 40; });
        game = Game.Restart();
        output = game.Run("call ChooseScene OnClick 0", "show");
        // One coin every 9 minutes for 2 hours, within the holding limit of 60.
        Assert.Contains("DailyQuest/txt_Reward2:  <color=yellow>13</color> Coins,<color=yellow>60</color> Limited", output);
        Assert.Contains("bg_wellcome", Game.Panels(output));
        // 120 minutes / 9, rounded down, is 13, and 40 + 13 = 53.
        Assert.Equal(53, Data.OwnCoins);
    }

    [Fact]
    public void DropCostsACoinAndAChargeAtTheClampedPointAndTheChargeReloads()
    {
        Game game = Game.ClassicBoard();
        // The drop aimed at 400,300 lands at the clamped point 26,40,28. It costs one of the 60
        // coins and takes the hand from four charges to three.
        game.Run("mouse 400 300", "call RefreshCoin OnClick 7");
        Assert.Equal(59, Data.OwnCoins);
        Assert.Equal(3, Data.CoinInHand);
        GameObject coin = RefreshCoin.CoinList.Last();
        Assert.Equal("Coin(Clone)", coin.name);
        Assert.True(coin.transform.position == new Vector3(26, 40, 28));
        // A charge reloads in 2.5 seconds, so after 2.6 seconds the hand is back at 4.
        game.Run("wait 2.6");
        Assert.Equal(4, Data.CoinInHand);
    }

    [Fact]
    public void CollectingPaysAndALevelUpRaisesTheWallsAndPushesLong()
    {
        Game game = Game.ClassicBoard();
        // 49 experience is one short of the 50 that level 1 needs. Collecting one coin pays a coin
        // and a point and reaches level 2.
        Data.PlayerExp = 49;
        game.Run("enter CollectCoin Coin");
        Assert.Equal(61, Data.OwnCoins);
        Assert.Equal(50, Data.PlayerExp);
        Assert.Equal(2, Data.PlayerLevel);
        // The level-up raises every wall and sets the pusher to its long push. The board drops
        // from 33 pieces to 32.
        Assert.All(Data.WallUp, Assert.True);
        Assert.True(UnityEngine.Object.FindObjectOfType<SliderMove>().LongPush);
        Assert.Equal(32, RefreshCoin.CoinList.Count);
    }

    [Fact]
    public void LostPiecesGoAndALostCoinCountsTowardIncurable()
    {
        Game game = Game.ClassicBoard();
        // Two coins leave the board, one by falling and one through the miss zone. The board goes
        // from 33 to 31, the lost count rises by one, and none of the 60 coins is taken.
        game.Run("fall Coin", "enter MissCoins Coin", "frames 1");
        Assert.Equal(31, RefreshCoin.CoinList.Count);
        Assert.Equal(1, Data.PlayerAchieve.TotalLostCount);
        Assert.Equal(60, Data.OwnCoins);
    }

    [Fact]
    public void WallsRiseForTheirTimeWithACooldownThatCoinsClear()
    {
        Game game = Game.ClassicBoard();
        // Button 0 raises every wall and starts a cooldown above 599 seconds. After 20 seconds the
        // walls are down again.
        string output = game.Run("call RefreshCoin OnClick 0", "show");
        Assert.All(Data.WallUp, Assert.True);
        Assert.True(Data.Wall_CD > 599);
        game.Run("wait 20");
        Assert.All(Data.WallUp, Assert.False);
        // Button 5 shows the price to clear the cooldown, 20 for the first purchase of the day.
        // Button 6 pays it (60 − 20 = 40), clears the cooldown and counts the purchase.
        output = game.Run("call RefreshCoin OnClick 5", "show");
        Assert.Contains("CDLayer/Money: 20", output);
        game.Run("call RefreshCoin OnClick 6", "frames 1");
        Assert.Equal(0, Data.Wall_CD);
        Assert.Equal(40, Data.OwnCoins);
        Assert.Equal(1, Data.BuyWallInDay);
    }

    [Fact]
    public void ShakePushesTheLowCoinsBackAndCoolsDown()
    {
        Game game = Game.ClassicBoard();
        GameObject coin = RefreshCoin.CoinList[0];
        Vector3 before = coin.transform.position;
        // A shake moves the first laid coin 5 up and 6 back, then starts a cooldown above 299
        // seconds.
        game.Run("call RefreshCoin OnClick 1");
        Assert.True(coin.transform.position == before + new Vector3(0, 5, -6));
        Assert.True(Data.Shock_CD > 299);
    }

    [Fact]
    public void BrokePanelCountsDownToTheFreeCoin()
    {
        Game game = Game.Start();
        // The balance is set to 0 before the board is entered, so the drop can't be paid and opens
        // the broke panel with its countdown. After 30 seconds one free coin is given and the
        // panel closes.
        Data.OwnCoins = 0;
        game.Run("call ChooseScene OnClick 0", "call InitCoins OnClick 0");
        string output = game.Run("call RefreshCoin OnClick 7", "show");
        Assert.Contains("Broke", Game.Panels(output));
        Assert.Contains("Broke/lb_offlineCoin: 9", output);
        Assert.Contains("Broke/BrokeTime: 29", output);
        output = game.Run("wait 30", "show");
        Assert.Equal(1, Data.OwnCoins);
        Assert.DoesNotContain("Broke", Game.Panels(output));
    }

    [Fact]
    public void SlotSpinPaysTheBonusAndReturnsToTheBoard()
    {
        Game game = Game.ClassicBoard();
        for (int i = 0; i < 10; i++)
        {
            // Ten plain coins into the slot cube fill the slot meter to 10/10. Button 8 then opens
            // the slot with one credit.
            game.Run("enter SlotCube Coin");
        }
        string output = game.Run("show");
        Assert.Contains("btn_slot/btn_txt: 10/10", output);
        output = game.Run("call RefreshCoin OnClick 8", "show");
        Assert.Contains("Text_credits: 1", output);
        output = game.Run("call Slot OnClick 3", "wait 8", "show");
        // The first spin in the slot always wins 50.
        Assert.Contains("Text_final: 50", output);
        Assert.Contains("Broke", Game.Panels(output));
        // 60 + 50 = 110, so feeding the cube neither paid nor cost coins.
        Assert.Equal(110, Data.OwnCoins);
        Assert.Contains("-- screen (MainGame)", game.Run("call Slot OnClick 2", "show"));
    }

    [Fact]
    public void SlotTaskPaysOnceOpensTheQuestWindowThenTheSlot()
    {
        Game game = Game.Start();
        // With the slot task set, the first use of the slot completes it and pays 10 coins and 10
        // experience at once (60 + 10 = 70).
        Data.TaskType = TaskType.slot;
        game.Run("call ChooseScene OnClick 0", "call InitCoins OnClick 0");
        string output = game.Run("call RefreshCoin OnClick 8", "show");
        Assert.Contains("QuestOption/QuestText: Use the slot once", output);
        Assert.Contains("ico_done", Game.Panels(output));
        Assert.Equal(70, Data.OwnCoins);
        Assert.Equal(10, Data.PlayerExp);
        // Button 14 moves on from the quest window to the slot screen. A second use after leaving
        // pays nothing more, and the daily quest count stays at 1.
        Assert.Contains("-- screen (Slot)", game.Run("call RefreshCoin OnClick 14", "show"));
        game.Run("call Slot OnClick 2", "call RefreshCoin OnClick 8");
        Assert.Equal(70, Data.OwnCoins);
        Assert.Equal(1, Data.PlayerAchieve.TotalDailyQuestCount);
    }

    [Fact]
    public void PauseStopsTheBoardAndLeavesToTheMenuSaving()
    {
        Game game = Game.ClassicBoard();
        // Button 9 opens pause, which stops time, and pause button 3 turns sound off. Pause button
        // 0 resumes at a time scale of 1.
        string output = game.Run("call RefreshCoin OnClick 9", "call Pause OnClick 3", "show");
        Assert.Contains("Pause", Game.Panels(output));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Data.isSound);
        game.Run("call Pause OnClick 0");
        Assert.Equal(1, Time.timeScale);
        // Leaving through pause button 1 writes the board to disk: the save's NormalGame list
        // holds the 33 pieces.
        Assert.Contains("-- screen (MainMenu)", game.Run("call RefreshCoin OnClick 9", "call Pause OnClick 1", "show"));
        Assert.Equal(33, new XmlHelper<GameData>().DeserializeObject(Game.SaveFile).NormalGame.Count);
    }

    [Fact]
    public void ShopAsksTheStoreWhichAnswersUnpaid()
    {
        Game game = Game.ClassicBoard();
        // Shop button 0 asks the store for co_70_coin under the current order number in GoodsLD.
        // Nothing is paid until the answer comes.
        string output = game.Run("call RefreshCoin OnClick 11", "call Shop OnClick 0", "frames 30");
        Assert.Contains("[android] Buy(co_70_coin, " + Data.GoodsLD + ")", output);
        Assert.Equal(60, Data.OwnCoins);
        Shop shop = UnityEngine.Object.FindObjectOfType<Shop>();
        // An answer reads product@@@@order. An order number other than GoodsLD is ignored, while
        // the matching one pays 70 (60 + 70 = 130). Shop button 100 closes the shop.
        shop.processPurchaseFinished("co_70_coin@@@@another-order");
        Assert.Equal(60, Data.OwnCoins);
        shop.processPurchaseFinished("co_70_coin@@@@" + Data.GoodsLD);
        Assert.Equal(130, Data.OwnCoins);
        output = game.Run("call Shop OnClick 100", "show");
        Assert.DoesNotContain("Shop", Game.Panels(output));
    }

    [Fact]
    public void AchievementIsReachedShownAndClaimed()
    {
        Game game = Game.ClassicBoard();
        // 49 wall raises are one short of the goal, so the raise from button 0 reaches it, shows
        // the popup and puts 1 on the badge.
        Data.PlayerAchieve.TotalWallCount = 49;
        string output = game.Run("call RefreshCoin OnClick 0", "frames 1", "show");
        Assert.Contains("Canvas/go_Achieved(Clone)/title: Great Wall", output);
        Assert.Contains("Canvas/btn_Achieve/dot/lb: 1", output);
        // Button 19 opens the list, where 18 items offer 50 coins each. After 2 seconds the
        // reached popup is gone.
        output = game.Run("call RefreshCoin OnClick 19", "wait 2", "show");
        Assert.Equal(18, output.Split('\n').Count(l => l.EndsWith("AchieveItem(Clone)/coin/count: 50")));
        Assert.Contains("Canvas/Achieve(Clone)/AchieveItem(Clone)/pgs_bg/lb: 1 / 50", output);
        Assert.DoesNotContain("go_Achieved(Clone)", Game.Panels(output));
        // Claiming item 6 pays its 50 coins (60 + 50 = 110) and marks it claimed. Closing the list
        // restores time and clears the badge.
        game.Run("call AchieveItem#6 OnClick 0");
        Assert.Equal(110, Data.OwnCoins);
        Assert.True(Data.PlayerAchieve.IsGetReward[6]);
        output = game.Run("call AchieveScript OnClick 0", "show");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Canvas/btn_Achieve/dot/lb: 1", output);
    }

    [Fact]
    public void GiftWindowTurnsGiftsIntoCoinsAfterTheAd()
    {
        Game game = Game.ClassicBoard();
        // A silver coin placed at the origin and collected pays 3 coins and one gift (60 + 3 =
        // 63).
        Game.Camera.SendMessage("AddSilverCoin", Vector3.zero);
        game.Run("enter CollectCoin SilverCoin");
        Assert.Equal(1, Data.PlayerGift);
        Assert.Equal(63, Data.OwnCoins);
        // Button 20 opens the gift window, and two frames let its ad show a title. The click then
        // turns the one gift into one coin (63 + 1 = 64).
        string output = game.Run("call RefreshCoin OnClick 20", "frames 2", "show");
        Assert.Contains("Canvas/Fb_NativeFull(Clone)/title: Sponsored title", output);
        game.Run("call ADFbNativeFull OnClick 0", "frames 1");
        Assert.Equal(0, Data.PlayerGift);
        Assert.Equal(64, Data.OwnCoins);
    }

    [Fact]
    public void RewardedVideoPaysTenCoins()
    {
        Game game = Game.ClassicBoard();
        // After 21 seconds on the board the video offer shines. Its popup offers 10 coins, and
        // accepting pays them after 1.5 seconds (60 + 10 = 70) and counts one play.
        string output = game.Run("wait 21", "show");
        Assert.Contains("shine", Game.Panels(output));
        output = game.Run("call ADScript Pupup", "show");
        Assert.Contains("ADC_msg(Clone)", Game.Panels(output));
        Assert.Contains("Canvas/ADC_msg(Clone)/msgBox/lb_count: x10", output);
        game.Run("call ADCMsgBoxScript OnClick 1", "wait 1.5");
        Assert.Equal(70, Data.OwnCoins);
        Assert.Equal(1, Data.ADCPlayCount);
    }

    [Fact]
    public void AdsShowAnInterstitialOnThePrizeScreenAndFoldTheirChoices()
    {
        Game game = Game.ClassicBoard();
        // Button 2 opens the prize screen, which shows an interstitial, so the Escape that follows
        // leaves that screen in place.
        string output = game.Run("call RefreshCoin OnClick 2", "frames 1", "key Escape", "show");
        Assert.Contains("[ad] interstitial shown YOUR_FB_INTERSTITIAL_PLACEMENT_ID", output);
        // Escape is ignored while the interstitial shows.
        Assert.Contains("-- screen (FavScene)", output);
        game.Run("call Fav OnClick 2", "call RefreshCoin OnClick 19", "wait 0.5");
        Image mask = UnityEngine.Object.FindObjectOfType<AdChoices>().transform.Find("mask").GetComponent<Image>();
        RectTransform rect = mask.transform.parent.GetComponent<RectTransform>();
        // Folded, it sits its offset in from the right edge; it slides left by the mask's width and back.
        Assert.Equal(-10, rect.anchoredPosition.x);
        // Unfolded, the badge sits at −10 − 100 = −110, so the mask is 100 wide. 2.5 seconds later
        // it has folded back with fillAmount 0.
        game.Run("call AdChoices OnClick 0", "wait 1");
        Assert.Equal(1, mask.fillAmount);
        Assert.Equal(-110, rect.anchoredPosition.x);
        game.Run("wait 2.5");
        Assert.Equal(0, mask.fillAmount);
        Assert.Equal(-10, rect.anchoredPosition.x);
    }

    [Fact]
    public void OfferWallCoinsArePaidOnEnteringABoard()
    {
        Game game = Game.Start();
        // The offer of 25 is paid once a board is entered, and button 21 opens the offer wall (60
        // + 25 = 85).
        string output = game.Run("offer 25", "call ChooseScene OnClick 0", "call RefreshCoin OnClick 21");
        Assert.Contains("[fyber] offer wall opened", output);
        Assert.Equal(85, Data.OwnCoins);
    }

    [Fact]
    public void PrizeScreenShowsCountsSellsAndRefusesAnHourglassWithoutWalls()
    {
        Game game = Game.Start();
        // The counts are set before the screen opens. The negative gift count is clamped to 0 when
        // the screen loads.
        PlayRecord.Current.MainGameFav["Gift1"] = 12;
        PlayRecord.Current.MainGameFav["Gift2"] = -3;
        string output = game.Run("scene FavScene", "frames 30");
        Assert.Equal(0, PlayRecord.Current.MainGameFav["Gift2"]);
        // The two digit materials on the Gift1 label show its count of 12, and the jigsaw picture
        // uses the puzzle material.
        Assert.StartsWith("tNums1", GameObject.Find("go_Gift1").transform.Find("biaoqian/W10:Plane052").GetComponent<Renderer>().material.name);
        Assert.StartsWith("tNums2", GameObject.Find("go_Gift1").transform.Find("biaoqian/W10:Plane051").GetComponent<Renderer>().material.name);
        Assert.StartsWith("puzzle", GameObject.Find("pintu_1").GetComponent<Renderer>().material.name);
        // Tapping the gift shelf opens its popup. Fav button 1 sells one gift for 8 coins (60 + 8
        // = 68) and leaves 11.
        output = game.Run("tap 180 460", "frames 30", "show");
        Assert.Contains("Popup/Text_title: Gift Box  x12", output);
        game.Run("call Fav OnClick 1", "frames 30");
        Assert.Equal(68, Data.OwnCoins);
        Assert.Equal(11, PlayRecord.Current.MainGameFav["Gift1"]);
        // An hourglass is refused off the board because no wall is up, and its count stays at 1.
        PlayRecord.Current.MainGameFav["HourGlass1"] = 1;
        output = game.Run("tap 180 340", "frames 30", "call Fav OnClick 4", "show");
        Assert.Contains("Alterpopup/AlterMessage: Use it when the wall is up", output);
        Assert.Equal(1, PlayRecord.Current.MainGameFav["HourGlass1"]);
        // Fav button 5 and a tap at 240,286 reach the mini game.
        Assert.Contains("-- screen (MiniGame)", game.Run("call Fav OnClick 5", "frames 30", "tap 240 286", "show"));
        // The Egypt screen clamps a negative count in its own collection.
        PlayRecord.CurrentMode = MODE.EGYPT;
        PlayRecord.Current.EgyptFav["EGift2"] = -2;
        game.Run("scene EgyptFavScene", "frames 30");
        Assert.Equal(0, PlayRecord.Current.EgyptFav["EGift2"]);
        Assert.False(PlayRecord.Current.MainGameFav.ContainsKey("EGift2"));
    }

    [Fact]
    public void KeyBuffRefundsLostCoinsOnlyWhileTheBoardRuns()
    {
        Game game = Game.Start();
        PlayRecord.Current.MainGameFav["Key1"] = 1;
        // The one key is used from the prize screen and leaves the collection. The board is then
        // entered, paused for 30 seconds and resumed.
        game.Run("scene FavScene", "frames 30", "tap 180 400", "frames 30", "call Fav OnClick 4");
        Assert.Equal(0, PlayRecord.Current.MainGameFav["Key1"]);
        game.Run("call Fav OnClick 2", "call InitCoins OnClick 0", "call RefreshCoin OnClick 9", "wait 30", "call Pause OnClick 0");
        // A fallen coin is refunded while the key runs (60 + 1 = 61). The 30 paused seconds did
        // not use it up, but 20 running seconds do, so the next fall pays nothing and the buff
        // list is empty.
        game.Run("fall Coin");
        Assert.Equal(61, Data.OwnCoins);
        game.Run("wait 20", "fall Coin");
        Assert.Equal(61, Data.OwnCoins);
        Assert.Empty(Data.BuffListClassic);
    }

    [Fact]
    public void MiniGamePlaysACardForCoins()
    {
        Game game = Game.Start();
        // One card play spends a chance, leaving 2, and counts one play.
        game.Run("scene MiniGame", "call MiniGame OnClick 3", "wait 4", "call MiniGame OnClick 4", "wait 3");
        Assert.Equal(2, Data.MinigameChance);
        Assert.Equal(1, Data.MiniPlaytime);
        // Before four wins in a row the picked card always matches.
        Assert.Contains("Win", Game.Panels(game.Run("show")));
        // The win pays 2 coins (60 + 2 = 62) and leaves the win count at 2.
        Assert.Equal(62, Data.OwnCoins);
        Assert.Equal(2, Data.MinigameWin);
        // Two tries spend the last chances; then only the gem button is left.
        Assert.Equal(new[] { "btn_diamond" }, Game.Panels(game.Run("call MiniGame OnClick 6", "wait 4", "call MiniGame OnClick 4", "wait 3", "call MiniGame OnClick 6", "show")));
        Assert.Contains("-- screen (FavScene)", game.Run("call MiniGame OnClick 2", "show"));
        // Starting on the last chance leaves only the gem button.
        Data.MinigameChance = 1;
        Assert.Equal(new[] { "btn_diamond" }, Game.Panels(game.Run("scene MiniGame", "call MiniGame OnClick 3", "show")));
    }

    [Fact]
    public void EgyptBoardWelcomesAndChargesItsWallByDrops()
    {
        Game game = Game.Start();
        // Egypt is entered with the same never-finished task as ClassicBoard. Its board is laid
        // with 33 Egypt coins and opens a welcome panel.
        Data.TaskType = TaskType.exp20;
        Data.expTaskCounter = 1000;
        string output = game.Run("call ChooseScene OnClick 1", "show");
        Assert.Contains("Welcome", Game.Panels(output));
        Assert.Contains("board: EgyptCoin x33", output);
        // Button 0 raises the Egypt walls. One drop at 250,400 lays an Egypt coin and adds 1 to
        // the Egypt wall counter.
        game.Run("call EgyptMain OnClick 10", "call InitCoins OnClick 0", "call EgyptMain OnClick 0", "mouse 250 400", "call EgyptMain OnClick 7");
        Assert.All(Data.EWallUp, Assert.True);
        Assert.Equal(1, Data.EWall_CD);
        Assert.Equal("EgyptCoin(Clone)", EgyptMain.EgyptCoinList.Last().name);
    }

    [Fact]
    public void SavedBoardComesBackOnANewStart()
    {
        Game game = Game.ClassicBoard();
        // Before leaving, the board gets one dropped coin (33 + 1 = 34 pieces, 60 − 1 = 59 coins),
        // raised walls and 30 experience. Pause button 1 leaves and saves.
        Data.PlayerExp = 30;
        game.Run("mouse 250 400", "call RefreshCoin OnClick 7", "call RefreshCoin OnClick 0", "call RefreshCoin OnClick 9", "call Pause OnClick 1");
        game = Game.Restart();
        string output = game.Run("call ChooseScene OnClick 0", "show");
        // The restart reads all of it back, and the wall cooldown is still above 590.
        Assert.Contains("board: Coin x34", output);
        Assert.Equal(59, Data.OwnCoins);
        Assert.Equal(30, Data.PlayerExp);
        Assert.All(Data.WallUp, Assert.True);
        Assert.True(Data.Wall_CD > 590);
    }

    [Fact]
    public void LastJigsawPieceUnlocksEgypt()
    {
        Game game = Game.ClassicBoard();
        // Eight jigsaw pieces are owned, and the last piece is put on the board and collected.
        // This opens the unlock panel with time stopped.
        for (int i = 0; i < 8; i++)
        {
            PlayRecord.Current.JigCount["Jig" + i] = 1;
        }
        Game.Camera.SendMessage("ResetCoin", new Stuff { name = "Jigsaw9", position = Vector3.zero, rotation = Quaternion.identity });
        string output = game.Run("enter CollectCoin Jigsaw", "show");
        Assert.Contains("UnlockEgypt", Game.Panels(output));
        Assert.Equal(0, Time.timeScale);
        // Button 17 closes the panel and button 16 goes to the menu, where the Egypt button now
        // shows in place of the lock.
        output = game.Run("call RefreshCoin OnClick 17", "call RefreshCoin OnClick 16", "show");
        Assert.Contains("Btn_Egypt", Game.Panels(output));
    }

    [Fact]
    public void ThreeQuickCollectionsShowTheRatingAndMakeASilverCoin()
    {
        Game game = Game.ClassicBoard();
        // Three coins collected with no wait between them count as a quick run: the rating panel
        // opens and a silver coin joins the board.
        string output = game.Run("enter CollectCoin Coin", "enter CollectCoin Coin", "enter CollectCoin Coin", "show");
        Assert.Contains("Rate", Game.Panels(output));
        Assert.Contains("board: Coin x29, SilverCoin x1", output);
    }

    [Fact]
    public void WideScreenWidensTheAdaptiveUi()
    {
        Game game = Game.Start();
        game.Run("screen 600 800", "call ChooseScene OnClick 0");
        // At 600 by 800 the adaptive panel comes out 124 wide, compared to three decimals.
        Assert.Equal(124, UnityEngine.Object.FindObjectOfType<AdaptiveHelper>().GetComponent<RectTransform>().sizeDelta.x, 3);
    }

    [Fact]
    public void FeedbackAndReviewReachTheActivity()
    {
        Game game = Game.Start();
        // Both calls reach the Android activity, which logs them.
        string output = game.Run("call PlatformHelper Feedback", "call PlatformHelper Review");
        Assert.Contains("[android] Feedback()", output);
        Assert.Contains("[android] Review()", output);
    }

    [Fact]
    public void FirstStartWritesTheSaveFromTheDefaultResource()
    {
        // A start with no save writes GameData.xml from the default data, and both the file and
        // the loaded data hold 60 coins.
        Game.Start();
        Assert.True(File.Exists(Game.SaveFile));
        Assert.Equal(60, new XmlHelper<GameData>().DeserializeObject(Game.SaveFile).OwnCoins);
        Assert.Equal(60, Data.OwnCoins);
    }

    [Fact]
    public void EscapeClosesTheTopPanelElsePausesOrLeaves()
    {
        Game game = Game.ClassicBoard();
        // Escape closes the top panel first (the shop), and a second Escape opens pause.
        string output = game.Run("call RefreshCoin OnClick 11", "key Escape", "show");
        Assert.DoesNotContain("Shop", Game.Panels(output));
        Assert.Contains("Pause", Game.Panels(game.Run("key Escape", "show")));
        // Escape then resumes and button 2 opens the prize screen. After 30 frames, Escape there
        // goes back to the board.
        game.Run("key Escape", "call RefreshCoin OnClick 2");
        Assert.Contains("-- screen (MainGame)", game.Run("frames 30", "key Escape", "show"));
        // After a second visit and the tap at 240,286, Escape opens the exit panel.
        game.Run("call RefreshCoin OnClick 2", "frames 30", "tap 240 286");
        Assert.Contains("Exit", Game.Panels(game.Run("key Escape", "show")));
    }
}
