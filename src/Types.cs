/// <summary>
/// The small types that the scripts share: achievement kinds, draw tables, modes, button codes and
/// the ad and buff kinds.
/// </summary>
public enum AchieveType
{
    TimeKiller,
    ReallyLike,
    BeRich,
    GoldFinger,
    CoinArchieve,
    BigShot,
    GreatWall,
    HardWorking,
    LongArm,
    SkillsStorm,
    LuckySlot,
    Compulsive,
    NotBad,
    GodofDozer,
    AboveandBeyond,
    CoinMaster,
    Incurable,
    ToLayalty
}

/// <summary>
/// One entry of a draw table: Value is drawn when the roll falls in [Min, Max].
/// </summary>
public class CandidatePair
{
    public string Value { get; set; }
    public int Min { get; set; }
    public int Max { get; set; }
}

/// <summary>
/// The board modes, compared with the int PlayRecord.CurrentMode.
/// </summary>
public static class MODE
{
    public const int CLASSIC = 0;
    public const int EGYPT = 1;
}

/// <summary>
/// The OnClick codes of the Egypt board, the same numbers as the classic board's cases.
/// </summary>
public enum ClickType
{
    WallCD = 0,
    ShockCD = 1,
    Favo = 2,
    CancelPayCD = 3,
    PayShock = 4,
    PayWall = 5,
    ConfirmPayCD = 6,
    Collect = 7,
    Slot = 8,
    Pause = 9,
    Welcome = 10,
    Shop = 11,
    CancelShop = 12,
    CancelBroke = 13,
    PayQuest = 15,
    CancelTips = 18
}

public enum Bonus
{
    B_150,
    B_80,
    B_50,
    B_20,
    B_15,
    B_8,
    B_3
}

public enum VideoSource
{
    Vungle,
    UnityAds
}

public enum NativeType
{
    Facebook
}

public enum NativeRequestType
{
    Achieve,
    Gift,
    Package,
    Vole,
    Quit
}

public enum NativaAdPlace
{
    PackagePage,
    ShopPage
}

public enum BuffType
{
    Crown,
    Key,
    Hourglass,
    Spring
}

public enum SpecialEvent
{
}

public enum AdditionalIncentives
{
}

public enum ModelType
{
}

public partial class AdChoices
{
    public enum ExpandDirection
    {
        TopToLeft,
        TopToRight,
        BottomToLeft,
        BottomToRight
    }
}
