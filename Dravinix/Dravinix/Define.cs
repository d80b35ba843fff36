/// <summary>
/// Shared enums, constant tables and two small vector structs, with no executable code; their
/// meaning lies in the numeric or string values that other code compares, switches on, stores or
/// sends. Most enums take implicit values counting up from 0 in declaration order, so inserting a
/// member in the middle shifts every later value and changes anything already saved or sent by
/// number. A few fix their values explicitly or add aliases, and the Dravinix, IAP, GA, UIMark and
/// Dest.Math namespaces keep their types apart from the global ones.
/// </summary>
public enum SupplyBox_Market_Class
{
    None,
    Pay,
    CAD,
    T,
    Cannon,
    Missile,
    P,
    E,
    R,
    X,
}

/// <summary>
/// Implicit values: MasterServer is 0, GameServer 1 and NameServer 2.
/// </summary>
public enum ServerConnection
{
    MasterServer,
    GameServer,
    NameServer
}

/// <summary>
/// A single parameterless callback with no result, so any state it works on has to live in the
/// implementing object.
/// </summary>
public interface IMessageHandler
{
    void OnUpdate();
}

public enum ContinuousGesturePhase
{
    None,
    Started,
    Updated,
    Ended,
}

/// <summary>
/// Default and VersusBtn are fixed at 0 and 1 while None sits at 100, leaving room for more sounds
/// in between without renumbering None.
/// </summary>
public enum CustomButtonClickSound
{
    Default = 0,
    VersusBtn = 1,
    None = 100,
}

public enum DistanceUnit
{
    Pixels,
    Inches,
    Centimeters,
}

public enum DramaAnimEvtType
{
    StartFadein,
    FinishFadein,
    StartFadeout,
    FinishFadeout,
    StartDisplayMsg,
}

public enum FingerHoverPhase
{
    None,
    Enter,
    Exit,
}

public enum FingerMotionPhase
{
    None,
    Started,
    Updated,
    Ended,
}

public enum GestureResetMode
{
    Default,
    NextFrame,
    EndOfTouchSequence,
}

public enum TwistMethod
{
    Standard,
    Pivot,
}

/// <summary>
/// PurchaseStarted is 0 and PurchaseEnd is 4, with the three results Failed, Canceled and
/// Successful at 1, 2 and 3 between them.
/// </summary>
public enum IAPPurchaseState
{
    PurchaseStarted,
    PurchaseFailed,
    PurchaseCanceled,
    PurchaseSuccessful,
    PurchaseEnd,
}

public enum IAPState
{
    Disabled,
    UnInit,
    NotSupported,
    Normal,
}

/// <summary>
/// Length equals the number of members before it (4), so it works as a count: a loop from 0 to
/// Length - 1 visits B, A, S and X, and an array sized by Length has one slot for each of them.
/// </summary>
public enum LevelRaceType
{
    B,
    A,
    S,
    X,
    Length,
}

/// <summary>
/// UnLock is an alias equal to Unlocked (0), not a fourth state; because both names are the same
/// constant, one switch cannot carry case labels for both.
/// </summary>
public enum LockState
{
    Unlocked,
    Locking,
    Locked,
    // The name the target locker uses.
    UnLock = Unlocked,
}

/// <summary>
/// One bit per side, so sides combine with |: Left | Top is 5, and (value &amp; Mode.Right) != 0
/// tests a single side. No member names 0 or all four sides together.
/// </summary>
[System.Flags]
public enum Mode
{
    Left = 1,
    Right = 2,
    Top = 4,
    Bottom = 8,
}

/// <summary>
/// none is last at 5, so a field of this type left at its default holds exp (0), not none.
/// </summary>
public enum NavalBattleTaskRewardType
{
    exp,
    gold,
    powerFragment,
    powerShard,
    powerCrystal,
    none,
}

public enum PageType
{
    BasePage,
    PopPage,
    TabPage,
    BlockPage,
}

/// <summary>
/// Count is 11, the number of distinct categories from None to X4. All and ALL are aliases of None
/// (0), so all three compare equal and only one of them can be a case label in a given switch.
/// </summary>
public enum PlaneCategory
{
    None,
    B,
    A,
    S,
    Air,
    Army,
    Navy,
    X,
    X2,
    X3,
    X4,
    Count,
    // The filters' "all categories" entry is 0.
    All = None,
    ALL = None,
}

/// <summary>
/// Values start at 1, so a default-initialised field holds 0, which matches neither Anchor nor
/// Position.
/// </summary>
public enum PosMoveMode
{
    Anchor = 1,
    Position = 2,
}

public enum PowerState
{
    Normal,
    SpeedUp,
    SpeedDown,
    AdjustFromSpeedUp,
    AdjustFromSpeedDown,
}

/// <summary>
/// None comes last at 5, so the default value 0 is Spoiler rather than None.
/// </summary>
public enum RudderType
{
    Spoiler,
    VerticalTrail,
    HorizontalTrail,
    Wing,
    FrontHorizontalTrail,
    None,
}

/// <summary>
/// As with RudderType, None is last (5) and the default 0 is Common.
/// </summary>
public enum TipsType
{
    Common,
    Warning,
    IAP,
    Recycle,
    CommonBuy,
    None,
}

/// <summary>
/// Each constant holds the string key of one message. Code that matches on these keys compares the
/// string values, not the constant names, and several values differ from their names
/// (MSG_TechUpdate is "TechnologyUpdate", MSG_UserProfileUpdate is "UserProfileUpdated"), so both
/// sides must use the constant rather than retype the key.
/// </summary>
public static class MessengerName
{
    public const string MSG_UnitRevive = "UnitRevive";
    public const string MSG_UnitDie = "UnitDie";
    public const string MSG_UnitBorn = "UnitBorn";
    public const string MSG_PlayerGameStateChanged = "PlayerGameStateChanged";
    public const string MSG_PlayerLeaveGameBeforStart = "PlayerLeaveGameBeforStart";
    public const string MSG_UnitDecreaseHP = "UnitDecreaseHP";
    public const string MSG_FriendOthersApplyListUpdate = "FriendOthersApplyListUpdate";
    public const string MSG_FriendMyApplyListUpdate = "FriendMyApplyListUpdate";
    public const string MSG_FriendMyListUpdate = "FriendMyListUpdate";
    public const string MSG_FriendRecommendUpdate = "FriendRecommendUpdate";
    public const string MSG_FriendSearchResultUpdate = "FriendSearchResultUpdate";
    public const string MSG_FriendMatchUpdate = "FriendMatchUpdate";
    public const string MSG_FriendBlackUpdate = "FriendBlackUpdate";
    public const string MSG_UpdateSettingPage = "UpdateSettingPage";
    public const string MSG_UnitInit = "UnitInit";
    public const string MSG_UnitDestroy = "UnitDestroy";
    public const string MSG_ApplyDamage = "ApplyDamage";
    public const string MSG_InUpSpeed = "InUpSpeed";
    public const string MSG_InDownSpeed = "InDownSpeed";
    public const string MSG_InAdjustSpeed = "InAdjustSpeed";
    public const string MSG_ScrollNotice = "ScrollNotice";
    public const string MSG_MainChatMessage = "MainChatMessage";
    public const string MSG_TechUpdate = "TechnologyUpdate";
    public const string MSG_TechUpgradeSuccess = "TechUpgradeSuccess";
    public const string MSG_MoneyUpdate = "MoneyUpdate";
    public const string MSG_UserProfileUpdate = "UserProfileUpdated";
    public const string MSG_TeamProfileUpdate = "TeamProfileUpdate";
    public const string MSG_UpdateTeamMsg = "UpdateTeamMsg";
    public const string MSG_UpdateWorldMsg = "UpdateWorldMsg";
    public const string MSG_UpdateFriendMsg = "UpdateFriendMsg";
    public const string MSG_UpdateBattleInviteMsg = "UpdateBattleInviteMsg";
    public const string MSG_UpdateGroupBattleMsg = "UpdateGroupBattleMsg";
    public const string MSG_UpdateActiveCoat = "UpdateActiveCoat";
    public const string MSG_UpdateArmorIngame = "UpdateArmorIngame";
    public const string MSG_CloseExpanded = "CloseExpanded";
    public const string MSG_SwitchActiveWeapon = "SwitchActiveWeapon";
    public const string MSG_SwitchMissileInMenu = "SwitchMissileInMenu";
    public const string MSG_TutorialMgrStopWork = "TutorialMgrStopWork";
}

/// <summary>
/// 0 means success and every other code is negative, grouped by numeric block: -326xx and -32700
/// for request and JSON handling, -400xx for forbidden accounts and devices, -9999x for missing
/// users and SQL errors, -500xx for money, resources and profile checks, -501xx for team actions,
/// -502xx for subscriptions, -503xx for security codes and -504xx for receipts. -44444 and -32009
/// stand outside these blocks.
/// </summary>
public static class RPCCode
{
    public const int SuccessCode = 0;
    public const int JsonParseError = -1;
    public const int InvalidRequestCode = -32600;
    public const int NoRPCVersionCode = -32601;
    public const int IncompatibleRPCVersionCode = -32602;
    public const int NoIdCode = -32603;
    public const int NoMethodCode = -32604;
    public const int InvalidModelStringCode = -32606;
    public const int NoSuchModelCode = -32607;
    public const int MethodNotFoundCode = -32608;
    public const int ArgumentDismatchCode = -32609;
    public const int CannotParseJsonCode = -32700;
    public const int PlatformInCorrectCode = -44444;
    public const int LoginHighVersionCode = -32009;
    public const int ForbiddenCode = -40005;
    public const int ForbiddenDeviceCode = -40006;
    public const int UserIdZeroCode = -40099;
    public const int UserNotExist = -99998;
    public const int SQLExceptionCode = -99999;
    public const int GoldNotEnough = -50001;
    public const int DiamondNotEnough = -50002;
    public const int MoneyNotEnough = -50003;
    public const int UserProfileNotExist = -50004;
    public const int AlreadyReportUser = -50005;
    public const int ResourceNotEnough = -50006;
    public const int NameAlreadyExist = -50007;
    public const int PlaneIdNotExist = -50008;
    public const int WeaponIdNotExist = -50009;
    public const int BattleResultCalcError = -50099;
    public const int NotInTeam = -50101;
    public const int AlreadyInTeam = -50102;
    public const int TeamAlreadyUpgrade = -50103;
    public const int TeamScaleReachMax = -50104;
    public const int NoEditTeamPermission = -50105;
    public const int NoUpgradeTeamPermission = -50106;
    public const int TeamNameAlreadyExist = -50107;
    public const int CanNotChangeSelfTitle = -50108;
    public const int CanNotChangeTitle = -50109;
    public const int TeamClosed = -50110;
    public const int TeamFull = -50111;
    public const int DoesNotMeetJoinCondition = -50112;
    public const int InTeamBlackList = -50113;
    public const int AlreadyInPendingList = -50114;
    public const int NoHandleJoinRequestPermission = -50115;
    public const int AlreadyProcessed = -50116;
    public const int AlreadyJoinOtherTeam = -50117;
    public const int CanNotKickMySelf = -50118;
    public const int NoKickPermission = -50119;
    public const int TeamGiftNotExist = -50120;
    public const int TeamGiftOver = -50121;
    public const int TeamGiftExpire = -50122;
    public const int TeamGiftReceived = -50123;
    public const int TeamUnlock = -50124;
    public const int TeamInternalError = -50199;
    public const int SubscribeSysConvFailed = -50201;
    public const int SecurityCodeNotExist = -50301;
    public const int SecurityCodeCanNotUseInSamePlatform = -50302;
    public const int SecurityCodeNotAvailable = -50303;
    public const int SecurityCodeExpired = -50304;
    public const int ReceiptVerifyFailed = -50401;
}

namespace Dravinix
{
    /// <summary>
    /// Ordered so that the values 0, 1 and 2 rank speed from down through regular to up.
    /// </summary>
    public enum AIPlaneSpeedStatus
    {
        down,
        regular,
        up,
    }
}

namespace IAP
{
    /// <summary>
    /// Explicit values 0 to 8 with None last at 8, so default(IAPType) is Diamond rather than None.
    /// </summary>
    public enum IAPType
    {
        Diamond = 0,
        NoviceOffer = 1,
        DailyOffer = 2,
        MonthlyCard = 3,
        WeekendOffer = 4,
        HolidayOffer = 5,
        TeamOffer = 6,
        Token = 7,
        None = 8,
    }
}

namespace GA
{
    /// <summary>
    /// Members use Chinese identifiers with explicit values 0 to 22; a cast to int yields the
    /// number and ToString() returns the Chinese identifier.
    /// </summary>
    public enum ConsumePoint
    {
        付费改名 = 0,
        购买头像 = 1,
        兑换金币 = 2,
        兑换芯片 = 3,
        兑换零件 = 4,
        扩充战队 = 5,
        购买金币包 = 6,
        购买武器 = 7,
        购买商店补给箱 = 8,
        购买原型模块 = 9,
        购买装备 = 10,
        普通购买飞机 = 11,
        提前购买飞机 = 12,
        升级科技 = 13,
        级别挑战赛报名 = 14,
        积分挑战赛报名 = 15,
        购买Vip = 16,
        购买幸运钥匙 = 17,
        购买头像框 = 18,
        购买商品 = 19,
        购买涂装 = 20,
        购买金头盔 = 21,
        世界聊天 = 22,
    }
}

namespace UIMark
{
    public enum MarkAnchorPos
    {
        Middle,
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft,
    }
}

namespace Dest.Math
{
    /// <summary>
    /// Four vectors describing one point on a curve: its position and the tangent, normal and
    /// binormal directions there. The struct computes nothing, so whether the vectors are
    /// normalised or perpendicular depends on the code that fills it.
    /// </summary>
    public struct CurveFrame
    {
        public UnityEngine.Vector3 Position;
        public UnityEngine.Vector3 Tangent;
        public UnityEngine.Vector3 Normal;
        public UnityEngine.Vector3 Binormal;
    }

    /// <summary>
    /// Carries only the position and tangent, the first two fields of CurveFrame without its normal
    /// and binormal.
    /// </summary>
    public struct PositionTangent
    {
        public UnityEngine.Vector3 Position;
        public UnityEngine.Vector3 Tangent;
    }

    /// <summary>
    /// Each member names the two axes of the coordinate plane a spline lies in.
    /// </summary>
    public enum SplinePlaneTypes
    {
        XZ,
        XY,
        YZ,
    }

    /// <summary>
    /// Open is 0 and Closed is 1, so a default value is Open.
    /// </summary>
    public enum SplineTypes
    {
        Open,
        Closed,
    }
}
