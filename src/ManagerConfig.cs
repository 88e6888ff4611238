/*
 * Typed models for the decoded legacy save. VariableBank mirrors DataVariableBank with bools,
 * ints, floats, DateTimes and an enum in place of Base64 strings, and its coinConfig is a
 * dictionary keyed by list position. WallConfig mirrors DataWallConfig, and RewardConfig holds one
 * piece's settings. DataHandler fills only some of their members during migration.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A struct, so a RewardConfig read from a dictionary is a copy; changing a property on it leaves
/// the stored entry untouched until it is written back.
/// </summary>
public struct RewardConfig
{
    public int Num { get; set; }                                        //数量
    public string Name { get; set; }                                    //名称
    public SpecialEvent SpecialEvent { get; set; }                      //特殊事件
    public int Exp { get; set; }                                        //经验
    public int Gold { get; set; }                                       //金币
    public AdditionalIncentives currencyType { get; set; }              //金币关联类型
    public ModelType modelType { get; set; }                            //模型类型
    public Texture2D texture { get; set; }                              //贴图
    public Vector3 Position { get; set; }                               //位置
    public Quaternion Rotation { get; set; }                            //方向
    public float Scale { get; set; }                                    //大小
    public GameObject gameObject { get; set; }                          //预制体
}

public class VariableBank
{
    public bool isFirstGame { get; set; }
    public int baseValueWin { get; set; }
    public bool IsPlaySounds { get; set; }
    public bool IsDoudong { get; set; }
    public int ChipsBuyAmount { get; set; }
    public int ChipsBuyNow { get; set; }
    public int RemainingCoins { get; set; }
    public DateTime ExitTime { get; set; }
    public int Experience { get; set; }
    public int Slot { get; set; }
    /// <summary>
    /// Keyed 0 to Count-1 in the saved list's order, which ChangeData indexes by position.
    /// </summary>
    public Dictionary<int, RewardConfig> coinConfig { get; set; }
    public Dictionary<int, RewardConfig> cacheCoins { get; set; }

    public int InsertCounter { get; set; }
    public List<int> TotalCounter { get; set; }
    /// <summary>
    /// ChangeData reads indices 21 to 56 from this list, so it needs at least 57 entries.
    /// </summary>
    public List<int> CollectCounter { get; set; }

    public DateTime TaskDateTime { get; set; }
    public TaskType TaskType { get; set; }
    public DateTime GivenTaskDate { get; set; }

    public int CoinTaskCounter { get; set; }
    public int ExpTaskCounter { get; set; }



    //墙壁
    public List<WallConfig> wallConfigs { get; set; }

    public int loadWallIndex { get; set; }
    public int loadShockIndex { get; set; }

    public bool isWallDisable { get; set; }
    public bool isShockDisable { get; set; }

    public DateTime recommandTime { get; set; }

    public int PlayCounter { get; set; }
}

/// <summary>
/// ChangeData sets Wall_Time_Normal to 20 minus waitTime, and wallName selects the WallUp slot.
/// </summary>
public class WallConfig
{
    public string wallName { get; set; }
    public float wallPositionX { get; set; }
    public float wallPositionY { get; set; }
    public float wallPositionZ { get; set; }

    public bool isUp { get; set; }
    public bool isDown { get; set; }
    public bool isStatic { get; set; }
    public int frequency { get; set; }

    public float waitTime { get; set; }
    public bool rendererEnabled { get; set; }
    public bool isStartToWait { get; set; }
}
