/// <summary>
/// Photon networking contracts: interfaces a component implements to serialise its state or pool
/// its prefabs, enums choosing how transforms, rigidbodies and views are synced, join, lobby and
/// receiver options, and byte event codes and parameter keys for battle events and the master
/// server's group matchmaking. Several enums are backed by byte, so each of their values fits in
/// one byte when sent. Two classes named EventCode sit in different namespaces, so code using both
/// has to qualify them.
/// </summary>
public interface IPunObservable
{
    void OnPhotonSerializeView (PhotonStream stream, PhotonMessageInfo info);
}

/// <summary>
/// Handles both creation and removal of networked objects by prefab id, so one implementation
/// controls where these GameObjects come from and where they go.
/// </summary>
public interface IPunPrefabPool
{
    UnityEngine.GameObject Instantiate (string prefabId, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation);

    void Destroy (UnityEngine.GameObject gameObject);
}

/// <summary>
/// Values 0 to 2; All covers velocity and angular velocity together.
/// </summary>
public enum OnSerializeRigidBody
{
    OnlyVelocity = 0,
    OnlyAngularVelocity = 1,
    All = 2,
}

/// <summary>
/// PositionAndRotation and All take the implicit values 3 and 4, continuing after OnlyScale = 2.
/// </summary>
public enum OnSerializeTransform
{
    OnlyPosition = 0,
    OnlyRotation = 1,
    OnlyScale = 2,
    PositionAndRotation,
    All,
}

/// <summary>
/// ReliableDeltaCompressed is implicitly 1, filling the gap between Off and Unreliable.
/// </summary>
public enum ViewSynchronization
{
    Off = 0,
    ReliableDeltaCompressed,
    Unreliable = 2,
    UnreliableOnChange = 3,
}

public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication,
}

public enum JoinMode : byte
{
    Default = 0,
    CreateIfNotExists = 1,
    JoinOrRejoin = 2,
    RejoinOnly = 3,
}

/// <summary>
/// Internal, so it is visible only inside its own assembly, unlike the public JoinMode.
/// </summary>
internal enum JoinType
{
    CreateRoom,
    JoinRoom,
    JoinRandomRoom,
    JoinOrCreateRoom,
}

/// <summary>
/// Values 0, 2 and 3; no member has the value 1.
/// </summary>
public enum LobbyType : byte
{
    Default = 0,
    SqlLobby = 2,
    AsyncRandomLobby = 3,
}

public enum OwnershipOption
{
    Fixed,
    Takeover,
    Request,
}

public enum PhotonLogLevel
{
    ErrorsOnly,
    Informational,
    Full,
}

/// <summary>
/// GameAndActor is 3, both bits together, so (flag &amp; PropertyTypeFlag.Game) != 0 is true for
/// both Game and GameAndActor.
/// </summary>
[System.Flags]
public enum PropertyTypeFlag : byte
{
    None = 0,
    Game = 1,
    Actor = 2,
    GameAndActor = Game | Actor,
}

public enum ReceiverGroup : byte
{
    Others = 0,
    All = 1,
    MasterClient = 2,
}

namespace Photon
{
    /// <summary>
    /// Byte codes for battle events, declared out of numeric order (LoadingSceneUnloaded is 2 but
    /// follows ChangeSceneState at 6). Each value has to stay unique, since two events sharing a
    /// byte cannot be told apart when received; the highest here is Debug at 150.
    /// </summary>
    public static class EventCode
    {
        public const byte PlayerJoinBattlefiled = 0;
        public const byte PlayerLeaveBattlefiled = 1;
        public const byte ChangeSceneState = 6;
        public const byte LoadingSceneUnloaded = 2;

        public const byte StartLoadBattlefield = 15;

        public const byte UnitJoinBattlefield = 20;

        public const byte UpdateLoadingState = 21;

        public const byte UpdateBattleState = 11;

        public const byte UpdateDamageContent = 12;

        public const byte ApplyDamage = 47;

        public const byte CannonFire = 48;

        public const byte MissileFire = 49;

        public const byte DecoyFire = 60;

        public const byte ReleaseColorSmoke = 62;

        public const byte UpdateBattleFlag = 61;

        public const byte UpdateBattleFlagBase = 64;

        public const byte RoundReset = 65;

        public const byte EarlyExit = 67;

        public const byte SetMissileTargetNull = 68;

        public const byte SyncTime = 50;

        public const byte CaptureFlag = 51;

        public const byte CompletedCaptureFlag = 56;
        public const byte ReturnFlag = 57;
        public const byte LossFlag = 58;

        public const byte RoundOver = 52;
        public const byte NextRound = 53;

        public const byte EventResponse = 54;

        public const byte SendCommand = 59;

        public const byte EnteringOvertime = 30;

        public const byte UpdateBattlefieldInfo = 63;

        public const byte BroadcastInfo = 70;
        public const byte ChangeMasterClient = 71;

        public const byte Lua = 72;

        public const byte CheckPlane = 73;

        public const byte Ping = 98;
        public const byte FetchTimestamp = 99;

        public const byte GameOver = 100;

        public const byte Debug = 150;
    }

    /// <summary>
    /// One bit per state, so several fit into one byte: SpeedUp | AutoPilot is 5, and all four
    /// together give 15.
    /// </summary>
    [System.Flags]
    public enum SerializeFlyState : byte
    {
        None = 0,
        SpeedUp = 1 << 0,
        Aerobatic = 1 << 1,
        AutoPilot = 1 << 2,
        EnterAnim = 1 << 3,
    }

    public interface ICampScore
    {
        int RedScore { get; }
        int BlueScore { get; }
    }

    /// <summary>
    /// Get-only properties, so the interface lets callers read a timestamp and a ping but gives
    /// them no way to set either.
    /// </summary>
    public interface ISyncState
    {
        double timestamp { get; }
        int ping { get; }
    }
}

namespace Photon.LoadBalancing.MasterServer.Group
{

    /// <summary>
    /// Group matchmaking codes count down from 199 to 179, with 195 to 197 unused. All of them lie
    /// above the highest Photon.EventCode value (150), so the two sets never share a byte.
    /// </summary>
    public static class EventCode
    {
        public const byte GroupList = 199;
        public const byte GroupListUpdate = 198;
        public const byte GroupLobbyStats = 194;
        public const byte CreateGroup = 193;
        public const byte JoinGroup = 192;
        public const byte LeaveGroup = 191;
        public const byte UpdateGroup = 190;
        public const byte RemoveGroup = 189;
        public const byte StartMatch = 188;
        public const byte CancelMatch = 187;
        public const byte RemovePlayer = 186;
        public const byte ChatInGroup = 185;
        public const byte MatchSuccess = 184;
        public const byte SubscribeGroupList = 183;
        public const byte SubscribeGroupLobbyStats = 182;
        public const byte StartDirectly = 181;

        public const byte ChangeOpinion = 180;
        public const byte StartGame = 179;
    }

    /// <summary>
    /// Values 0 to 3, sent as a byte under ParameterKey.GroupState.
    /// </summary>
    public enum GroupState : byte
    {
        Wating = 0,
        WaitingForTeammate = 1,
        WaitingForOpponent = 2,
        MatchDone = 3,
    }

    /// <summary>
    /// Keys for request and event parameter tables. ActorProperties, GroupProperties, MatchFactor1,
    /// UserId, NickName, Camp, DisplayPosition, GameMode, GameVersion, MatchFactor2, PlayerId and
    /// SendToChannelTime use the same numbers as the same-named keys in CloudMsgKey, so a change on
    /// one side needs the same change on the other to keep them matching.
    /// </summary>
    public static class ParameterKey
    {
        public const byte ActorProperties = 0;
        public const byte GroupProperties = 1;

        public const byte GroupId = 2;
        public const byte MaxPlayerCount = 3;
        public const byte GroupLobbyName = 4;
        public const byte MatchFactor1 = 5;     // 战力
        public const byte UserId = 6;
        public const byte NickName = 7;             // [string]
        public const byte GroupCount = 8;
        public const byte PeerCount = 9;
        public const byte Removed = 10;             // [boolean]
        public const byte ChatContent = 11;         // [string]
        public const byte Subscribe = 12;
        public const byte MaxMatchCount = 13;
        public const byte GroupPlayerCount = 14;
        public const byte GroupIsOpen = 15;                 // [boolean]
        public const byte GroupIsVisible = 16;              // [boolean]
        public const byte GroupExpectedUsers = 17;          // [string[]]
        public const byte GroupExcludedUsers = 18;          // [string[]]
        public const byte GroupQueryLimit = 19;
        public const byte GroupQueryData = 20;
        /// <summary>
        /// C0 to C9 take the consecutive values 21 to 30.
        /// </summary>
        public const byte C0 = 21;
        public const byte C1 = 22;
        public const byte C2 = 23;
        public const byte C3 = 24;
        public const byte C4 = 25;
        public const byte C5 = 26;
        public const byte C6 = 27;
        public const byte C7 = 28;
        public const byte C8 = 29;
        public const byte C9 = 30;
        public const byte MatchAreaRangeForTeammate = 31;
        public const byte MatchAreaRangeForOpponent = 32;
        public const byte LobbyGroupTables = 33;    // [Hashtable[]]
        public const byte GroupName = 34;           // [string]
        public const byte GroupDesc = 35;           // [string]
        public const byte StartDirectlyRequiredPlayerNum = 36;
        public const byte Camp = 37;
        public const byte GroupPreferredPosition = 38;
        public const byte GroupAlternativePositions = 39;
        public const byte RoomName = 40;            // [string]
        public const byte DisplayPosition = 41;     // [double]
        public const byte Opinion = 42;           // [Hashtable]
        public const byte MasterUserId = 43;        // [string]
        public const byte MaxMatchOpponentCount = 44;
        public const byte ResultCode = 45;           // [int]
        public const byte GroupState = 46;           // [GroupState(byte)]
        public const byte GameMode = 47;              // [string]
        public const byte GameVersion = 48;           // [long]
        public const byte QuickMatch = 49;            // [bool]
        public const byte MatchAreaRangeTable = 50;    // [int[]]
        public const byte MatchFactor2 = 51;    // 真实实力
        public const byte PlayerId = 52;     // 角色Id
        public const byte QuikMatchMaxTime = 53;    // 快速匹配最大时间
        public const byte SendToChannelTime = 54;   // 发送到world channel 时间
    }
}
