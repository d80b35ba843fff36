/*
 * Shared enums and one delegate type for the Dravinix namespace, covering plane unlocking and
 * ownership, stat parameters, weapons, units, watch-fight modes, teams, tutorials, tweening,
 * terrain and reward tasks. Nothing here holds state or runs logic. Any code that stores or
 * compares these as numbers relies on each member keeping its position and its explicit value.
 */
namespace Dravinix
{
    /// <summary>
    /// Because euler, vec and dis are out parameters, every method bound to this delegate must
    /// assign all three before it returns; the float result is a separate fourth output.
    /// </summary>
    public delegate float WatchCallBack(WatchFightMode mode , out UnityEngine.Vector3 euler ,out UnityEngine.Vector3 vec ,out float dis  );
    /// <summary>
    /// No values are given, so level is 0 and gift is 6. Reordering the members changes every
    /// stored or compared number.
    /// </summary>
    public enum PlaneUnlockType
    {
        level,
        starNum,
        achi,
        medal,
        free,
        cashPackOnly,
        gift,
    }

    public enum PlaneAvailableLimit
    {
        unlock = 0,
        push = 1,
        gift = 2,
        lottery = 3
    }

    /// <summary>
    /// Values fall in bands: 1–10 for armor through reactionAngle, 51–60 for the missile names,
    /// 101–108 for the cannon names, 151–153 for the decoy names and 201–204 for the o_ names. none
    /// at 0 is also what an unset field of this type reads as.
    /// </summary>
    public enum ParameterType
    {
        armor = 1,
        agility = 2,
        totalEnergy = 3,
        planeSpeed = 4,
        criticalStrike = 5,
        energyRegeneration = 6,
        reducedDamage = 7,
        motionConsumption = 8,
        dfmMaxTraceTime = 9,
        reactionAngle = 10,
        missileDamage = 51,
        missileSpeed = 52,
        missileLockSpeed = 53,
        missileLockRange = 54,
        missileTraceAngle = 55,
        reloadMissileTime = 56,
        missileBurnDamage = 57,
        maxTraceAngle = 58,
        dfmMissileTraceAngle = 59,
        missileSpeedUp = 60,
        cannonDamage = 101,
        cannonSpeed = 102,
        cannonCoolingTime = 103,
        cannonRange = 104,
        cannonPrecision = 105,
        cannonOverheatThreshold = 106,
        cannonPierceDamage = 107,
        cannonFrequency = 108,
        decoyEffect = 151,
        decoySustain = 152,
        decoyCoolingdown = 153,
        o_missileLockSpeed = 201,
        o_missileLockRange = 202,
        o_missileTraceAngle = 203,
        o_DZGR = 204, //大杀四方爆炸半径
        none = 0 //无此属性可设为0
    }

    public enum PlaneNature : byte
    {
        Agility = 0,
        Defense = 1,
        Attack = 2,
        Blance = 3
    }

    public enum WeaponType : byte
    {
        Cannon = 0,
        Missile = 1,
        MissileGr = 2,
        Decoy = 3,
        Null = 4
    }

    public enum UnitManType : byte
    {
        Player = 0,
        Npc = 1
    }

    public enum UnitType : byte
    {
        Plane = 0,
        CannonBattery = 1,
        MissileBattery = 2,
        Building = 3
    }

    public enum WatchFightMode
    {
        None = 0,
        Turn_To_Enemy = 1,
        Watch_Back = 2,
        /// <summary>
        /// Unnumbered members continue from Watch_Back = 2, so Watch_Sub_Back is 3,
        /// Watch_Main_Target is 4 and Watch_Main_Sub_Target is 5.
        /// </summary>
        Watch_Sub_Back,
        Watch_Main_Target,
        Watch_Main_Sub_Target,
    }

    public enum TargetType : byte
    {
        Both = 0,
        Ground = 1,
        Air = 2
    }
    public enum ShakeType
    {
        ShootByMissile,
        ShootByCannon,
        ShakeBySonicBoom
    }
    public enum SoundType
    {
        fire,
        die,
        expl,
        bomb,
        come,
        build
    }
    //队伍类型
    public enum TeamTypeEnum
    {
        TeamType_Allow = 0,

        TeamType_Verify = 1,

        TeamType_Closed = 2


    }
    //队伍状态标志
    public enum TeamStatusEnum
    {
        TEAM_UNAVAILABLE = 0,
        TEAM_AVAILABLE = 1
    }
    //队伍玩家职位
    public enum TeamTitleEnum
    {
        /// <summary>
        /// Titles count up from 0 in declaration order, ending with TITLE_COMMANDER at 4. Inserting
        /// a title mid-list renumbers every title after it.
        /// </summary>
        TITLE_NULL = 0,
        TITLE_TEAMMATE,
        TITLE_OFFICER,
        TITLE_DEPUTYCOMMANDER,
        TITLE_COMMANDER

    }
    public enum TutorialStage
    {
        LearnFight,
        BuyPlane,
        BuyMissile,
        BuyEngine,
        PlaySuvive,
        /// <summary>
        /// Rename is pinned at 99, apart from the 0–4 run before it, so a stage added after
        /// PlaySuvive takes 5 and leaves Rename unchanged.
        /// </summary>
        Rename = 99

    }
    /// <summary>
    /// Hints count from 0 in declaration order, and the index comments track that count; getCrystal
    /// is 28. Any insertion shifts every later index and leaves those comments stale.
    /// </summary>
    public enum TutorialHint
    {
        welcomeFight, //0
        calibrateStart,
        calibrateCompleted,
        leftTilt,
        rightTilt,
        tiltCompleted,
        fireMissile, //6
        fireCannon,
        rollIntro,
        leftRoll,
        rightRoll,
        rollCompleted, //11
        findEnemy, //12
        followRadar,
        enemyKilled,
        fightCompleted, //15
        welcomeHangar, //16
        thankPurchase,
        useNewPlaneToFight,
        changeName, //19
        rentSeniorWeapon,
        rentCompleted,
        rentNoAmountLimit, //22
        crystalIntro, //23
        unlockEquipCreate, //24
        crystalPresent,
        engineCreated, //26
        downRoll, //27
        getCrystal
    }

    public enum TweenerEnum
    {
        From = 0,
        To,
        Duration,
        Delay,
        Loop,
        LoopT,
        EaseType,
        Immediately,
    }

    public enum TechnologPriceSys
    {
        T1 = 0, //Silver
        T2, //Gold
    }

    public enum TerrainName : byte
    {
        HD,
        HM,
        HL,
        XS,
        HG,
        HY
    }

    public enum RewardTaskState
    {
        Unfinish = 0,
        CanReceive = 1,
        Received = 2,
        // Other names the pages use for Unfinish.
        Processing = Unfinish,
        /// <summary>
        /// These aliases share 0 with Unfinish, so a switch cannot list two of them as separate
        /// cases, and ToString on 0 may return any of the five names.
        /// </summary>
        InProgress = Unfinish,
        NotCompleted = Unfinish,
        UnFinish = Unfinish
    }

    public enum PremiumType
    {
        None = 0,
        Exp = 1,
        Gold = 2,
        Attack = 3,
        Armor = 4
    }

    public enum PlaneState
    {
        /// <summary>
        /// No member is 0, so default(PlaneState) is an unnamed value outside this set.
        /// </summary>
        Owner = 1,
        Unlocked = 2,
        BuyEarly = 3,
        Locked = 4,
        Own = Owner
    }
}
