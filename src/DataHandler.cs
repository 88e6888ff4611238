/*
 * Reads the game's legacy XML save, in which every value is stored as Base64-encoded text, and
 * carries it into GameDataManager.gameData and PlayRecord.Current. LoadData picks the main file or
 * its backup and deserializes it into the string-only DataVariableBank shape.
 * DataConvertToVariableBank and its two helpers then decode and parse that into a typed
 * VariableBank. ChangeData stores the result in the static variableBank field, copies settings,
 * cooldowns, walls and collection counts across, rebuilds the board pieces with starting
 * positions, and sets awake. OldFileCheck gates the migration and DeleteOldFile removes both
 * files; all members are static and share fileLocation, the two file names and variableBank.
 */
using UnityEngine;
using System.IO;
using System;
using System.Xml.Serialization;
using System.Text;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class DataHandler : MonoBehaviour
{
    /// <summary>
    /// Holds the decoded save once ChangeData has run, or null when LoadData found nothing usable;
    /// it stays unset until ChangeData is called.
    /// </summary>
    public static VariableBank variableBank;
    
    private static Dictionary<string, int> JigCount;

    private static Dictionary<string, int> MainTips;

    //存取xml文件路径
    static string fileLocation = Application.persistentDataPath;


    //存档文件名
    static string fileName = "CoinPush.xml";
    //备份文件名
    static string fileName_bak = "CoinPush_bak.xml";

    /// <summary>
    /// True when either the main save or its backup exists; LoadData can return a non-null result
    /// only when this holds.
    /// </summary>
    public static bool OldFileCheck()
    {
        // Both paths are joined with a forward slash onto Unity's persistentDataPath, the same
        // form LoadData and DeleteOldFile use.
        return File.Exists(fileLocation + "/" + fileName) || File.Exists(fileLocation + "/" + fileName_bak);
    }


    /// <summary>
    /// Migrates the old save into GameDataManager.gameData and PlayRecord.Current. LoadData
    /// returns null when neither file exists or a broken save has no backup, and then nothing is
    /// migrated. Any missing Base64 field or too-short CollectCounter list in the backup makes
    /// this throw, so call it only after OldFileCheck returns true.
    /// </summary>
    public static void ChangeData()
    {
        // Assigns the static field as well, so the decoded save stays reachable after this call
        // returns.
        variableBank = LoadData();
        // Nothing is written to GameDataManager or PlayRecord in this case, so their existing
        // values stand.
        if (variableBank == null) return;


        GameDataManager.gameData.FirstOpenNormal = variableBank.isFirstGame;
        GameDataManager.gameData.isSound = variableBank.IsPlaySounds;
        GameDataManager.gameData.isShack = variableBank.IsDoudong;
        GameDataManager.gameData.OwnCoins = variableBank.RemainingCoins;
        GameDataManager.gameData.ExitTime = variableBank.ExitTime;
        GameDataManager.gameData.PlayerExp = variableBank.Experience;
        // Inverts Experience/5 = n*(n+9), with n the level minus one. Experience 0 to 49 gives
        // level 1; 50 gives sqrt(30.25)-4.5 = 1 and level 2; 110 gives sqrt(42.25)-4.5 = 2 and
        // level 3. Experience/5 is integer division, so 54 counts the same as 50.
        GameDataManager.gameData.PlayerLevel = (int)(Math.Sqrt(variableBank.Experience / 5 + 20.25) - 4.5) + 1;
        GameDataManager.gameData.InsertCounter = variableBank.InsertCounter;

        GameDataManager.gameData.TaskDateTime = variableBank.TaskDateTime;
        GameDataManager.gameData.TaskType = variableBank.TaskType;
        GameDataManager.gameData.GivenTaskDate = variableBank.GivenTaskDate;
        GameDataManager.gameData.expTaskCounter = variableBank.ExpTaskCounter;
        GameDataManager.gameData.coinTaskCounter = variableBank.CoinTaskCounter;

        //记录 挑战
        GameDataManager.gameData.LuanchCount = variableBank.PlayCounter;

        //加速的按钮设置需要等待时间
        if (variableBank.loadWallIndex == 0 || variableBank.loadWallIndex >= 35)
        {
            GameDataManager.gameData.Wall_CD = 0;
        }
        else
        {
            // Between 1 and 34 the cooldown drops by 17 per index from 600: index 1 gives 583,
            // index 10 gives 430, index 34 gives 22.
            GameDataManager.gameData.Wall_CD = 600 - variableBank.loadWallIndex * 17;
        }

        if (variableBank.loadShockIndex == 0 || variableBank.loadShockIndex >= 35)
        {
            GameDataManager.gameData.Shock_CD = 0;
        }
        else
        {
            // Same scheme with 300 and 9 per step: index 1 gives 291, index 10 gives 210.
            GameDataManager.gameData.Shock_CD = 300 - variableBank.loadShockIndex * 9;
        }

        // Each wall named in the save raises its slot in WallUp (LeftBack 0, LeftFront 1,
        // RightFront 2, RightBack 3). Slots of walls not listed keep what gameData already had.
        // Wall_Time_Normal and WallStayTime are single values, so the last matching entry in the
        // list decides them.
        for (int i = 0; i < variableBank.wallConfigs.Count; i++)
        {
            WallConfig item = variableBank.wallConfigs[i];
            if (item != null)
            {
                switch (item.wallName)
                {
                    case "LeftBack":
                        GameDataManager.gameData.WallUp[0] = true;
                        // The stored value is 20 minus the saved wait, not the wait itself: a
                        // waitTime of 5 gives 15.
                        GameDataManager.gameData.Wall_Time_Normal = 20 - item.waitTime;
                        GameDataManager.gameData.WallStayTime = 20;
                        break;
                    case "LeftFront":
                        GameDataManager.gameData.WallUp[1] = true;
                        GameDataManager.gameData.Wall_Time_Normal = 20 - item.waitTime;
                        GameDataManager.gameData.WallStayTime = 20;
                        break;
                    case "RightFront":
                        GameDataManager.gameData.WallUp[2] = true;
                        GameDataManager.gameData.Wall_Time_Normal = 20 - item.waitTime;
                        GameDataManager.gameData.WallStayTime = 20;
                        break;
                    case "RightBack":
                        GameDataManager.gameData.WallUp[3] = true;
                        GameDataManager.gameData.Wall_Time_Normal = 20 - item.waitTime;
                        GameDataManager.gameData.WallStayTime = 20;
                        break;
                    // Wall names outside the four above are ignored.
                    default:
                        break;
                }
            }
        }


        //加载保存字典
        PlayRecord.Current.MainGameFav = new Dictionary<string, int>();
        // Fresh dictionaries replace whatever PlayRecord.Current held in all five fields, so
        // nothing earlier in them survives the migration and the Add calls below cannot hit
        // duplicate keys.
        PlayRecord.Current.EgyptFav = new Dictionary<string, int>();
        PlayRecord.Current.JigCount = new Dictionary<string, int>();
        PlayRecord.Current.MainTips = new Dictionary<string, int>();
        PlayRecord.Current.EgyptTips = new Dictionary<string, int>();



        // Collectible counts sit in CollectCounter from index 21 onward, four per kind, in the
        // order Gift, Key, HourGlass, Clock, Apple, Diamond, Spring, Crown, Chest. Gift1-4 read
        // 21-24, Key1 reads 25 and Chest4 reads 56, so the list must hold at least 57 entries.
        int CollectCounterIndex = 21;
        // Four tiers per kind, numbered 1 to 4 in the keys.
        int TempCount = 4;
        //礼物
        for (int i = 1; i <= TempCount; i++)
        {

            PlayRecord.Current.MainGameFav.Add("Gift" + i, variableBank.CollectCounter[CollectCounterIndex]);
            // The Egypt set has no legacy counterpart and starts at zero for every key.
            PlayRecord.Current.EgyptFav.Add("EGift" + i, 0);
            CollectCounterIndex++;
        }
        //钥匙
        for (int i = 1; i <= TempCount; i++)
        {
            PlayRecord.Current.MainGameFav.Add("Key" + i, variableBank.CollectCounter[CollectCounterIndex]);
            PlayRecord.Current.EgyptFav.Add("EKey" + i, 0);
            CollectCounterIndex++;
        }
        //沙漏
        for (int i = 1; i <= TempCount; i++)
        {
            PlayRecord.Current.MainGameFav.Add("HourGlass" + i, variableBank.CollectCounter[CollectCounterIndex]);
            PlayRecord.Current.EgyptFav.Add("EHourGlass" + i, 0);
            CollectCounterIndex++;
        }
        //闹钟
        for (int i = 1; i <= TempCount; i++)
        {
            PlayRecord.Current.MainGameFav.Add("Clock" + i, variableBank.CollectCounter[CollectCounterIndex]);
            PlayRecord.Current.EgyptFav.Add("EClock" + i, 0);
            CollectCounterIndex++;
        }
        //苹果
        for (int i = 1; i <= TempCount; i++)
        {
            PlayRecord.Current.MainGameFav.Add("Apple" + i, variableBank.CollectCounter[CollectCounterIndex]);
            PlayRecord.Current.EgyptFav.Add("EApple" + i, 0);
            CollectCounterIndex++;
        }
        //钻石
        for (int i = 1; i <= TempCount; i++)
        {
            PlayRecord.Current.MainGameFav.Add("Diamond" + i, variableBank.CollectCounter[CollectCounterIndex]);
            PlayRecord.Current.EgyptFav.Add("EDiamond" + i, 0);
            CollectCounterIndex++;
        }
        //弹簧
        for (int i = 1; i <= TempCount; i++)
        {
            PlayRecord.Current.MainGameFav.Add("Spring" + i, variableBank.CollectCounter[CollectCounterIndex]);
            PlayRecord.Current.EgyptFav.Add("ESpring" + i, 0);
            CollectCounterIndex++;
        }
        //皇冠
        for (int i = 1; i <= TempCount; i++)
        {
            PlayRecord.Current.MainGameFav.Add("Crown" + i, variableBank.CollectCounter[CollectCounterIndex]);
            PlayRecord.Current.EgyptFav.Add("ECrown" + i, 0);
            CollectCounterIndex++;
        }
        //宝箱
        for (int i = 1; i <= TempCount; i++)
        {
            PlayRecord.Current.MainGameFav.Add("Chest" + i, variableBank.CollectCounter[CollectCounterIndex]);
            PlayRecord.Current.EgyptFav.Add("EChest" + i, 0);
            CollectCounterIndex++;
        }



        // Nine jigsaw entries, Jig0 through Jig8, all starting at zero.
        for (int i = 0; i <= 8; i++)
        {
            PlayRecord.Current.JigCount.Add("Jig" + i, 0);
        }


        // Tip counters use the bare kind name with no tier suffix, and all start at zero, main and
        // Egypt alike.
        PlayRecord.Current.MainTips.Add("Gift", 0);
        PlayRecord.Current.EgyptTips.Add("EGift", 0);

        PlayRecord.Current.MainTips.Add("Key", 0);
        PlayRecord.Current.EgyptTips.Add("EKey", 0);

        PlayRecord.Current.MainTips.Add("HourGlass", 0);
        PlayRecord.Current.EgyptTips.Add("EHourGlass", 0);

        PlayRecord.Current.MainTips.Add("Clock", 0);
        PlayRecord.Current.EgyptTips.Add("EClock", 0);

        PlayRecord.Current.MainTips.Add("Apple", 0);
        PlayRecord.Current.EgyptTips.Add("EApple", 0);

        PlayRecord.Current.MainTips.Add("Diamond", 0);
        PlayRecord.Current.EgyptTips.Add("EDiamond", 0);

        PlayRecord.Current.MainTips.Add("Spring", 0);
        PlayRecord.Current.EgyptTips.Add("ESpring", 0);

        PlayRecord.Current.MainTips.Add("Crown", 0);
        PlayRecord.Current.EgyptTips.Add("ECrown", 0);

        PlayRecord.Current.MainTips.Add("Chest", 0);
        PlayRecord.Current.EgyptTips.Add("EChest", 0);





        // Rebuilt from scratch, so every earlier entry in NormalGame is discarded.
        GameDataManager.gameData.NormalGame = new List<Stuff>();

        // DataConvertToVariableBank keys coinConfig 0 to Count-1 in file order, so indexing it
        // with i walks the saved pieces in order.
        for (int i = 0; i < variableBank.coinConfig.Count; i++)
        {
            Stuff item = new Stuff();
            // Placeholder transform: the layout pass below overwrites position, and rotation stays
            // identity.
            item.position = Vector3.zero;
            item.rotation = Quaternion.identity;

            // Maps each legacy piece name to the current one; tiered items go from an A-D suffix
            // to 1-4, so KeyC becomes Key3.
            switch (variableBank.coinConfig[i].Name)
            {
                case "Coin_Def":
                    item.name = "Coin";
                    break;
                case "Coin_Silver":
                    item.name = "SilverCoin";
                    break;
                case "Coin_Exp_10":
                    item.name = "Exp10";
                    break;
                case "Coin_Exp_15":
                    item.name = "Exp15";
                    break;
                case "Coin_Exp_30":
                    item.name = "Exp30";
                    break;
                case "Coin_Exp_50":
                    item.name = "Exp50";
                    break;
                case "Coin_Exp_70":
                    item.name = "Exp70";
                    break;
                case "Coin_Exp_100":
                    item.name = "Exp100";
                    break;
                case "Coin_Wall_ALL":
                    item.name = "ItemAllWall";
                    break;
                case "Coin_Wall_Back":
                    item.name = "ItemHalfWall";
                    break;
                case "Coin_Wall_Side":
                    item.name = "ItemSideWall";
                    break;
                case "Coin_Red":
                    item.name = "ItemRedJew";
                    break;
                case "Coin_Blue":
                    item.name = "ItemBlueJew";
                    break;
                case "Coin_StrongSlider":
                    item.name = "ItemSlider";
                    break;
                case "Coin_Random":
                    item.name = "ItemRandom";
                    break;
                // The generic super coin and every Coin_Super_ variant all become BigCoin, so the
                // distinction between them is not carried over.
                case "Coin_SuperCoin":
                    item.name = "BigCoin";
                    break;
                case "Coin_Super_5":
                    item.name = "BigCoin";
                    break;
                case "Coin_Super_6":
                    item.name = "BigCoin";
                    break;
                case "Coin_Super_7":
                    item.name = "BigCoin";
                    break;
                case "Coin_Super_8":
                    item.name = "BigCoin";
                    break;
                case "Coin_Super_9":
                    item.name = "BigCoin";
                    break;
                case "Coin_Super_10":
                    item.name = "BigCoin";
                    break;
                case "GiftA":
                    item.name = "Gift1";
                    break;
                case "GiftB":
                    item.name = "Gift2";
                    break;
                case "GiftC":
                    item.name = "Gift3";
                    break;
                case "GiftD":
                    item.name = "Gift4";
                    break;
                case "KeyA":
                    item.name = "Key1";
                    break;
                case "KeyB":
                    item.name = "Key2";
                    break;
                case "KeyC":
                    item.name = "Key3";
                    break;
                case "KeyD":
                    item.name = "Key4";
                    break;
                case "HourglassA":
                    item.name = "HourGlass1";
                    break;
                case "HourglassB":
                    item.name = "HourGlass2";
                    break;
                case "HourglassC":
                    item.name = "HourGlass3";
                    break;
                case "HourglassD":
                    item.name = "HourGlass4";
                    break;
                case "AlarmClockA":
                    item.name = "Clock1";
                    break;
                case "AlarmClockB":
                    item.name = "Clock2";
                    break;
                case "AlarmClockC":
                    item.name = "Clock3";
                    break;
                case "AlarmClockD":
                    item.name = "Clock4";
                    break;
                case "AppleA":
                    item.name = "Apple1";
                    break;
                case "AppleB":
                    item.name = "Apple2";
                    break;
                case "AppleC":
                    item.name = "Apple3";
                    break;
                case "AppleD":
                    item.name = "Apple4";
                    break;
                case "CrownA":
                    item.name = "Crown1";
                    break;
                case "CrownB":
                    item.name = "Crown2";
                    break;
                case "CrownC":
                    item.name = "Crown3";
                    break;
                case "CrownD":
                    item.name = "Crown4";
                    break;
                case "ChestA":
                    item.name = "Chest1";
                    break;
                case "ChestB":
                    item.name = "Chest2";
                    break;
                case "ChestC":
                    item.name = "Chest3";
                    break;
                case "ChestD":
                    item.name = "Chest4";
                    break;
                case "DiamondA":
                    item.name = "Diamond1";
                    break;
                case "DiamondB":
                    item.name = "Diamond2";
                    break;
                case "DiamondC":
                    item.name = "Diamond3";
                    break;
                case "DiamondD":
                    item.name = "Diamond4";
                    break;
                case "SpringA":
                    item.name = "Spring1";
                    break;
                case "SpringB":
                    item.name = "Spring2";
                    break;
                case "SpringC":
                    item.name = "Spring3";
                    break;
                case "SpringD":
                    item.name = "Spring4";
                    break;
                // Unmatched names leave item.name as Stuff created it.
                default:
                    break;
            }
            // Only pieces that received a non-null name enter NormalGame, so unmatched legacy
            // pieces are dropped rather than added without a name.
            if (item.name != null)
            {
                GameDataManager.gameData.NormalGame.Add(item);
            }
        }


        // Layout cursor, where k is the row and j the column within it. Row 0 takes 4 pieces at z
        // 11, row 1 takes 5 at z 0, and rows 2 to 5 take 6 each at z -11, -22, -33 and -44;
        // columns are 11 apart. That places the first 33 pieces, and every later one gets a random
        // spot higher up.
        int j = 0;
        int k = 0;
        Vector3 position;
        position = new Vector3();


        // Pieces are placed in NormalGame order, so the earliest saved pieces get the fixed slots.
        foreach (Stuff item in GameDataManager.gameData.NormalGame)
        {
            if (k == 0)
            {
                // Row 0 columns sit at x -17, -6, 5 and 16.
                if (j < 4)
                {
                    // Plain coins start at height 2; every other piece starts at a random height
                    // between 3 and 7.
                    if (item.name == "Coin")
                    {
                        position = new Vector3(-17 + (j * 11), 2, 11);
                    }
                    else
                    {
                        position = new Vector3(-17 + j * 11, UnityEngine.Random.Range(3f, 7f), 11);
                    }
                    item.position = position;

                    j++;
                }
                else
                {
                    // The fifth piece closes row 0. With j reset, it falls straight into the k ==
                    // 1 block below in the same pass, so it becomes row 1's first piece rather
                    // than being skipped.
                    k++;
                    j = 0;
                }
            }
            if (k == 1)
            {
                // Row 1 has its own column offset: x -22.5, -11.5, -0.5, 10.5 and 21.5.
                if (j < 5)
                {


                    if (item.name == "Coin")
                    {
                        position = new Vector3(-22.5f + j * 11, 2, 0);
                    }
                    else
                    {
                        position = new Vector3(-22.5f + j * 11, UnityEngine.Random.Range(3f, 7f), 0);
                    }
                    item.position = position;


                    j++;
                }
                else
                {
                    // As with row 0, the piece that finds row 1 full is placed in row 2 by the
                    // next block in the same pass.
                    k++;
                    j = 0;
                }
            }

            // A full row from row 2 on moves on before its next piece, which starts the next row.
            if (k >= 2 && j == 6) { k++; j = 0; }
            // Six columns run from x -28 to 27, and z steps back 11 per row, from -11 at row 2.
            if (k >= 2 && k < 6)
            {

                if (j < 6)
                {


                    if (item.name == "Coin")
                    {
                        position = new Vector3(-28 + j * 11, 2, 0 - (k - 1) * 11);
                    }
                    else
                    {
                        position = new Vector3(-28 + j * 11, UnityEngine.Random.Range(3f, 7f), 0 - (k - 1) * 11);
                    }
                    item.position = position;


                    j++;
                }
                else
                {
                    k++;
                    j = 0;
                }
            }
            if (k >= 6)
            {
                // For pieces past the 33rd, x and z come from the int overloads of Random.Range,
                // whose upper bound is excluded (x -22 to 21, z -20 to 9); height comes from the
                // float overload, 8 to 12.
                position = new Vector3(UnityEngine.Random.Range(-22, 22), UnityEngine.Random.Range(8f, 12f), UnityEngine.Random.Range(-20, 10));
                item.position = position;
            }
        }

        // Set last, after every migrated value above is in place.
        GameDataManager.gameData.awake = true;

    }

    /// <summary>
    /// 删除老版本存下来的文件 
    /// </summary>
    public static void DeleteOldFile()
    {

        // Each file is deleted in its own try, so a failure on the main save still lets the backup
        // be removed. Exceptions are only logged through MonoBehaviour.print, and File.Delete does
        // not throw when the file is already absent.
        try
        {
            File.Delete(fileLocation + "/" + fileName);
        }
        catch (Exception e)
        {
            print(e);
        }

        try
        {
            File.Delete(fileLocation + "/" + fileName_bak);
        }
        catch (Exception e)
        {
            print(e);
        }

    }

    /// <summary>
    /// Returns the decoded save. It tries the main file first, and the backup when the main file is
    /// absent or fails to read, deserialize or convert. It returns null if neither file exists, or
    /// if the main file fails and there is no backup. If the backup is the only file and fails, the
    /// catch reads it once more, and that second failure reaches the caller.
    /// </summary>
    public static VariableBank LoadData()
    {
        // This local DataVariableBank shadows the static field of the same name; only ChangeData
        // assigns the static field.
        DataVariableBank variableBank = null;
        try
        {
            if (File.Exists(fileLocation + "/" + fileName))
            {

                using (StreamReader streamReader = new StreamReader(fileLocation + "/" + fileName))
                {

                    // XmlSerializer maps elements onto the public read/write string properties of
                    // DataVariableBank. DataConvertToVariableBank then decodes them, and an
                    // exception from either step lands in the catch below.
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataVariableBank));

                    variableBank = xmlSerializer.Deserialize(streamReader) as DataVariableBank;

                    streamReader.Close();

                    return DataConvertToVariableBank(variableBank);
                }

            }
            else if(File.Exists(fileLocation + "/" + fileName_bak))
            {
                using (StreamReader streamReader = new StreamReader(fileLocation + "/" + fileName_bak))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataVariableBank));

                    variableBank = xmlSerializer.Deserialize(streamReader) as DataVariableBank;

                    streamReader.Close();

                    return DataConvertToVariableBank(variableBank);
                }
            }
        }
        catch
        {
            // Fallback after any failure with the main file, or with the first backup attempt.
            if (File.Exists(fileLocation + "/" + fileName_bak))
            {
                using (StreamReader streamReader = new StreamReader(fileLocation + "/" + fileName_bak))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataVariableBank));

                    variableBank = xmlSerializer.Deserialize(streamReader) as DataVariableBank;

                    streamReader.Close();

                    return DataConvertToVariableBank(variableBank);
                }
            }
        }

        // Reached only when neither file exists, or when a failure occurred and there is no
        // backup.
        return null;
    }


    /// <summary>
    /// Every scalar is stored as Base64 of its text form. Each is decoded to bytes, turned into a
    /// string with Encoding.Default (which depends on the runtime platform) and parsed, so a field
    /// holding the Base64 of 42 yields 42. bool.Parse accepts True or False in any case; int, float
    /// and DateTime parsing use the current culture. TotalCounter, cacheCoins, isWallDisable,
    /// isShockDisable and recommandTime are not read and keep their defaults.
    /// </summary>
    private static VariableBank DataConvertToVariableBank(DataVariableBank dataVariableBank)
    {
        VariableBank variable = new VariableBank();

        variable.isFirstGame = bool.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.isFirstGame)));
        variable.baseValueWin = int.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.baseValueWin)));
        variable.IsPlaySounds = bool.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.IsPlaySounds)));
        variable.IsDoudong = bool.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.IsDoudong)));
        variable.ChipsBuyAmount = int.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.ChipsBuyAmount)));
        variable.ChipsBuyNow = int.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.ChipsBuyNow)));
        variable.RemainingCoins = int.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.RemainingCoins)));
        variable.ExitTime = DateTime.Parse(Encoding.Default.GetString(Convert.FromBase64String(dataVariableBank.ExitTime)));
        variable.Experience = int.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.Experience)));
        variable.Slot = int.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.Slot)));
        variable.InsertCounter = int.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.InsertCounter)));
        variable.loadWallIndex = int.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.loadWallIndex)));
        variable.loadShockIndex = int.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.loadShockIndex)));
        variable.CoinTaskCounter = int.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.CoinTaskCounter)));
        variable.ExpTaskCounter = int.Parse(Encoding.Default.GetString(System.Convert.FromBase64String(dataVariableBank.ExpTaskCounter)));
        variable.PlayCounter = int.Parse(Encoding.Default.GetString(Convert.FromBase64String(dataVariableBank.PlayCounter)));

        List<int> result = new List<int>();
        foreach (var item in dataVariableBank.CollectCounter)
        {
            // Each list entry is decoded separately, keeping the saved order that ChangeData
            // relies on for its reads at indices 21 to 56.
            result.Add(int.Parse(Encoding.Default.GetString(Convert.FromBase64String(item))));
        }
        variable.CollectCounter = result;

        variable.TaskDateTime = DateTime.Parse(Encoding.Default.GetString(Convert.FromBase64String(dataVariableBank.TaskDateTime)));
        // Enum.Parse needs the decoded text to match a TaskType member name, case-sensitively, or
        // to be a number.
        variable.TaskType = (TaskType)Enum.Parse(typeof(TaskType), Encoding.Default.GetString(Convert.FromBase64String(dataVariableBank.TaskType)));
        variable.GivenTaskDate = DateTime.Parse(Encoding.Default.GetString(Convert.FromBase64String(dataVariableBank.GivenTaskDate)));



        List<DataRewardConfig> dataRewardConfigs = dataVariableBank.coinConfig;

        Dictionary<int, RewardConfig> rewardConfig = new Dictionary<int, RewardConfig>();
        // A missing coinConfig element yields an empty dictionary rather than null, so
        // ChangeData's loop over Count runs zero times.
        if (dataRewardConfigs != null)
        {
            int index = 0;
            foreach (var item in dataRewardConfigs)
            {
                RewardConfig pair = DataConvertToRewardConfig(item);
                // Keys are positions in the saved list, counting up from 0, which ChangeData uses
                // as indices.
                rewardConfig.Add(index,pair);
                index++;
            }
        }
        variable.coinConfig = rewardConfig;



        List<DataWallConfig> dataWallConfigs = dataVariableBank.wallConfigs;

        List<WallConfig> wallConfigs = new List<WallConfig>();
        foreach (var item in dataWallConfigs)
        {
            wallConfigs.Add(DataConvertToWallConfig(item));
        }
        variable.wallConfigs = wallConfigs;

        return variable;
    }


    /// <summary>
    /// Only Name is decoded; every other RewardConfig property keeps its default.
    /// </summary>
    private static RewardConfig DataConvertToRewardConfig(DataRewardConfig dataRewardConfig)
    {
        return new RewardConfig{ Name = Encoding.Default.GetString(System.Convert.FromBase64String(dataRewardConfig.Name)) };
    }

    /// <summary>
    /// Only waitTime and wallName are decoded, and the other WallConfig properties keep their
    /// defaults. waitTime is parsed with the current culture.
    /// </summary>
    private static WallConfig DataConvertToWallConfig(DataWallConfig item)
    {
        return new WallConfig
        {
            waitTime = float.Parse(Encoding.Default.GetString(Convert.FromBase64String(item.waitTime))),
            wallName = Encoding.Default.GetString(Convert.FromBase64String(item.wallName))
        };
    }
}


/// <summary>
/// XML shape of one saved piece. Every property is Base64 text, and of these
/// DataConvertToRewardConfig decodes only Name.
/// </summary>
public class DataRewardConfig
{
    public string Num { get; set; }                                 //数量
    public string Name { get; set; }                                //名称
    public string SpecialEvent { get; set; }                        //特殊事件
    public string Exp { get; set; }
    public string Gold { get; set; }                                //金币
    public string currencyType { get; set; }                        //金币关联类型
    public string modelType { get; set; }                           //模型类型
    public string textureName { get; set; }                         //贴图名称
    public string vectorX { get; set; }                             //Vector3
    public string vectorY { get; set; }
    public string vectorZ { get; set; }
    public string rotationX { get; set; }                           //Quaternion
    public string rotationY { get; set; }
    public string rotationZ { get; set; }
    public string Scale { get; set; }                               //大小
}

/// <summary>
/// Root of the legacy save as XmlSerializer reads it. All values are Base64 strings that
/// DataConvertToVariableBank decodes into VariableBank. XmlSerializer needs these public get/set
/// properties and the implicit parameterless constructor.
/// </summary>
public class DataVariableBank
{
    public string isFirstGame { get; set; }
    public string baseValueWin { get; set; }
    public string IsPlaySounds { get; set; }
    public string IsDoudong { get; set; }
    public string ChipsBuyAmount { get; set; }
    public string ChipsBuyNow { get; set; }
    public string RemainingCoins { get; set; }
    public string ExitTime { get; set; }
    public string Experience { get; set; }
    public string Slot { get; set; }

    /// <summary>
    /// Each entry becomes one NormalGame piece in ChangeData, in this list's order, provided its
    /// name is one ChangeData maps.
    /// </summary>
    public List<DataRewardConfig> coinConfig { get; set; }


    public string InsertCounter { get; set; }
    public List<string> TotalCounter { get; set; }
    /// <summary>
    /// Decoded in order; ChangeData reads indices 21 to 56.
    /// </summary>
    public List<string> CollectCounter { get; set; }

    public string TaskDateTime { get; set; }
    public string TaskType { get; set; }
    public string GivenTaskDate { get; set; }

    public string CoinTaskCounter { get; set; }
    public string ExpTaskCounter { get; set; }



    //墙壁
    public List<DataWallConfig> wallConfigs { get; set; }

    public string loadWallIndex { get; set; }
    public string loadShockIndex { get; set; }

    public string isWallDisable { get; set; }
    public string isShockDisable { get; set; }

    public string recommandTime { get; set; }

    public string PlayCounter { get; set; }
}

/// <summary>
/// XML shape of one wall. ChangeData uses only wallName, to pick the WallUp slot, and waitTime, to
/// derive Wall_Time_Normal.
/// </summary>
public class DataWallConfig
{
    public string wallName { get; set; }
    public string wallPositionX { get; set; }
    public string wallPositionY { get; set; }
    public string wallPositionZ { get; set; }

    public string isUp { get; set; }
    public string isDown { get; set; }
    public string isStatic { get; set; }
    public string frequency { get; set; }

    public string waitTime { get; set; }
    public string rendererEnabled { get; set; }
    public string isStartToWait { get; set; }
}
