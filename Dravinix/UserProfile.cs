using System.Collections.Generic;

/// <summary>
/// The signed-in player's account data. The RPC models set every public property from the
/// server reply entry of the same name, so the property names follow the server keys.
/// </summary>
public class UserProfile : Singleton<UserProfile>
{
    public static UserProfile Inst { get { return inst; } }

    public static bool IsExist { get; private set; }

    public UserProfile()
    {
        IsExist = true;
        _ownerPlanes = new List<string>();
    }

    public int id { get; set; }
    public string UserAlias { get; set; }
    /// <summary>
    /// The avatar and its frame (ProfileMgr.OwnAvatar reads them from it).
    /// </summary>
    public string UserAvatar { get { return Dravinix.ProfileMgr.OwnAvatar.UserAvatar; } set { Dravinix.ProfileMgr.OwnAvatar.LoadAvatar(value); } }
    public string PlayerTag { get; set; }
    public string SocialUserId { get; set; }
    public int Linked { get; set; }
    public int Zone { get; set; }
    public int CreateAtTimestamp { get; set; }

    int _level;
    /// <summary>
    /// A level that an answer raises is put for the level-up page (the login's first level is none).
    /// </summary>
    public int Level
    {
        get { return _level; }
        set
        {
            if (_level != 0 && value > _level)
                Dravinix.GameWatchdog.PutEvent_PlayerUpgrade(value);
            _level = value;
        }
    }
    public int Exp { get; set; }

    public int Gold { get; set; }
    public int Diamond { get; set; }
    public int PowerCrystal { get; set; }
    public int PowerFragment { get; set; }
    public int PowerShard { get; set; }
    public int DarkCrystal { get; set; }
    public int CoinF { get; set; }
    public int CoinL { get; set; }
    public int KeyC { get; set; }

    public string CurrentPlane { get; set; }
    List<string> _ownerPlanes;
    /// <summary>
    /// The owned planes are also the hangar's (PlaneProfile, which reads them as ids or codes).
    /// </summary>
    public List<string> OwnerPlanes
    {
        get { return _ownerPlanes; }
        set
        {
            _ownerPlanes = value;
            Dravinix.ProfileMgr.PlaneProfile.LoadProfile(MiniJSON.Json.Serialize(value));
        }
    }

    public int VSPoint { get; set; }
    /// <summary>
    /// Below zero while the player has no medal points in the current season. The season's points and
    /// its rewards to receive, the player's and the team's, are the season profile's.
    /// </summary>
    public int SeasonVSPoint { get { return Dravinix.ProfileMgr.SeasonProfile.SeasonVSPoint; } set { Dravinix.ProfileMgr.SeasonProfile.LoadSeasonPoint(value); } }
    public int SeasonReward { get { return Dravinix.ProfileMgr.SeasonProfile.SeasonReward; } set { Dravinix.ProfileMgr.SeasonProfile.LoadSeasonReward(value); } }
    public int TeamSeasonReward { set { Dravinix.ProfileMgr.SeasonProfile.LoadTeamSeasonReward(value); } }
    public int PVP1Count { get; set; }
    public int PVP1WinCount { get; set; }
    public int PVP2Count { get; set; }
    public int PVP2WinCount { get; set; }
    public float PVPFlyTime { get; set; }
    public float CareerFlyTime { get; set; }
    public int SurvivalMaxWave { get; set; }

    /// <summary>
    /// The career records of each mode, which the career stars are read from.
    /// </summary>
    public string TaskBoss { set { CareerRecordMgr.Inst.LoadRecord(GameModes.BOSS, value); } }
    public string TaskCannonOnly { set { CareerRecordMgr.Inst.LoadRecord(GameModes.CANNON_ONLY, value); } }
    public string TaskDuel { set { CareerRecordMgr.Inst.LoadRecord(GameModes.DUEL, value); } }
    public string TaskScuffle { set { CareerRecordMgr.Inst.LoadRecord(GameModes.SCUFFLE, value); } }

    /// <summary>
    /// The hangar's records, as JSON, each handed to its profile: weapon stock (id to amount),
    /// equipment (plane, equipment id to [star, level]), coats owned (plane to coat ids), technology
    /// levels (plane, tech id to level) and the repository (item id to amount).
    /// </summary>
    public string Weapon { set { Dravinix.ProfileMgr.WeaponProfile.LoadProfile(value); } }
    public string Equipment { set { Dravinix.ProfileMgr.EquipmentProfile.LoadProfile(value); } }
    public string Coat { set { Dravinix.ProfileMgr.CoatProfile.LoadProfile(value); } }
    public string Technology { set { Dravinix.ProfileMgr.TechnologyProfile.LoadProfile(value); } }
    public string Repository { set { Dravinix.ProfileMgr.RepositoryProfile.LoadProfile(value); } }

    /// <summary>
    /// The modes' and the player's other records, each handed to its profile: the naval missions passed, the level
    /// races' levels, the lucky chests' draws, the purchase records, the premiums, the team's (join times, fleet plane),
    /// the world chat's free messages used and the game's counters (which the achievements read).
    /// </summary>
    public string NavalBattle { set { Dravinix.ProfileMgr.NavalBattleProfile.LoadProfile(value); } }
    public string LevelRace { set { Dravinix.ProfileMgr.LevelRaceProfile.LoadProfile(value); } }
    public string LevelRaceX2 { set { Dravinix.ProfileMgr.LevelRaceX2Profile.LoadProfile(value); } }
    public string LuckyChest { set { Dravinix.ProfileMgr.LuckyChestProfile.LoadProfile(value); } }
    public string IAPRecord { set { Dravinix.ProfileMgr.IAPRecordProfile.LoadProfile(value); } }
    public string Premium { set { Dravinix.ProfileMgr.PremiumProfile.LoadProfile(value); } }
    public string TeamEtc { set { Dravinix.ProfileMgr.TeamEtcProfile.LoadProfile(value); } }
    public string ChatEtc { set { Dravinix.ProfileMgr.ChatEtcProfile.LoadProfile(value); } }
    public string GameEtc { set { Dravinix.ProfileMgr.GameEtcProfile.LoadProfile(value); } }

    /// <summary>
    /// The finished tutorial stages, as JSON of stage name to 1.
    /// </summary>
    public string Tutorial { set { MonoSingletonAC<Dravinix.TutorialMgr>.Inst.LoadRecordData(value); } }

    /// <summary>
    /// The player's reputation (its value and when it was last given back), which online battles need.
    /// </summary>
    public string Reputation { set { Dravinix.ProfileMgr.ReputationProfile.LoadProfile(value); } }

    /// <summary>
    /// This week's level race info (its first "day" and the "seed" of the enemies' bonuses).
    /// </summary>
    public string WeekInfo { set { Dravinix.ProfileMgr.WeekInfoProfile.LoadProfile(value); } }

    /// <summary>
    /// The daily sign-in (JSON, as the other records): the day received last ("day"), the reward scheme ("sch") and when ("tm").
    /// </summary>
    public string DailySignRwd { set { Dravinix.ProfileMgr.DailySignRwdProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }

    /// <summary>
    /// Today's tasks by slot ("slots": task "id", progress "cur") and the score boxes ("box", score "sc").
    /// </summary>
    public string DailyTask { set { Dravinix.ProfileMgr.DailyTaskProfile.LoadProfile(value); } }
    public string ScoreBox { set { Dravinix.ProfileMgr.ScoreBoxProfile.LoadProfile(value); } }

    /// <summary>
    /// The achievements' states by id (1 to receive, 2 received) and the grow-up levels received.
    /// </summary>
    public string Achievements { set { Dravinix.ProfileMgr.AchievementProfile.LoadProfile(value); } }
    public string GrowUp { set { Dravinix.ProfileMgr.GrowUpProfile.LoadProfile(value); } }

    /// <summary>
    /// The newbie activities, each from the player's registration ("reg"): the grow fund, the
    /// medal of honour, the newbie carnival's tasks and the team carnival.
    /// </summary>
    public string GrowFund { set { Dravinix.ProfileMgr.GrowFundProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string MedalOfHonor { set { Dravinix.ProfileMgr.MedalOfHonorProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string NewbieRecord { set { Dravinix.ProfileMgr.NewbieRecord.LoadProfile(value); } }
    public string TeamCarnival { set { Dravinix.ProfileMgr.TeamCarnivalProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    /// <summary>
    /// The festival login rewards and the gift code exchange: the period ("id") and what was received in it.
    /// </summary>
    public string FestivalLoginRwd { set { Dravinix.ProfileMgr.FestivalLoginRwdProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string GiftCodeExchange { set { Dravinix.ProfileMgr.GiftCodeExchangeProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    /// <summary>
    /// The other activities, each under the key that OAProfile reads it by (loading OAProfile would
    /// reset the sections above): the time rewards (when, "tm", and the periods received, "rcv"),
    /// the shares, the festival exchange, and the fight, consume and recharge tasks (period "id",
    /// "tm", tasks received "rcv", amounts done "amt").
    /// </summary>
    public string DailyPeriod { set { Dravinix.ProfileMgr.DailyPeriodRwdProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string DailyShare { set { Dravinix.ProfileMgr.DailyShareProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string FestivalShare { set { Dravinix.ProfileMgr.FestivalShareProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string FesExc { set { Dravinix.ProfileMgr.FestivalExchangeProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string DailyFFRwd { set { Dravinix.ProfileMgr.DailyFestivalFightRwdProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string SumFFRwd { set { Dravinix.ProfileMgr.SumFestivalFightRwdProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string BigFightRwd { set { Dravinix.ProfileMgr.BigFightRwdProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string DailyConsume { set { Dravinix.ProfileMgr.DailyConsumeRwdProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string SumConsume { set { Dravinix.ProfileMgr.SumConsumeRwdProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string DailyRecharge { set { Dravinix.ProfileMgr.DailyRechargeRwdProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }
    public string SumRecharge { set { Dravinix.ProfileMgr.SumRechargeRwdProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as Dictionary<string, object>); } }

    /// <summary>
    /// The bulletins the player has read (their reward got).
    /// </summary>
    public string Bulletin { set { Dravinix.ProfileMgr.BulletinProfile.LoadProfile(MiniJSON.Json.Deserialize(value) as List<object>); } }

    public int TeamId { get; set; }
    public double ForbiddenChatTime { get; set; }
    public string LastChangeYearMonth { get; set; }

    public int BuyIAP { get; set; }
    public int ADShow { get; set; }
    public int SharedPlane { get; set; }
    public int PurchasedStarterPack { get; set; }
    public int StartPackPushTime { get; set; }
    public int UseNewLeaderboard { get; set; }
    public int ReceiveGiftATime { get; set; }
    public int ReceiveGiftBTime { get; set; }
    public int ReceiveAnniversaryBoundsTime { get; set; }

    public bool InTeam
    {
        get { return TeamId != 0; }
    }

    /// <summary>
    /// The season points once the season has any, else the all-time points.
    /// </summary>
    public int ValidSeasonVsPoint
    {
        get { return SeasonVSPoint < 0 ? VSPoint : SeasonVSPoint; }
    }

    /// <summary>
    /// Share of the current level's experience already earned, 0 to 1.
    /// </summary>
    public float ExpProgress
    {
        get { return DataMgrSingleton<ExpDataMgr>.Inst.CalcLevelProgress(Exp); }
    }

    public bool ContainsPlane(string plane)
    {
        return OwnerPlanes.Contains(plane);
    }

    /// <summary>
    /// Equipment opens at level 4, the level that the locked hint names.
    /// </summary>
    public bool CanCreateEquipment()
    {
        return Level >= 4;
    }

    /// <summary>
    /// Records what a fight starts with: the active premiums and the owned planes (the profiles'
    /// snapshots, which the battle and its result pages read).
    /// </summary>
    public void TakeSnapshot()
    {
        Dravinix.ProfileMgr.PremiumProfile.TakeSnapshoot();
        VelviVo.PopPage_PlaneUnlock.TakeSnapshot();
    }

    public bool IsMoneyEnough(Cost cost, bool tryUseDiamondIfNeed)
    {
        return CostHelper.IsMoneyEnough(cost, tryUseDiamondIfNeed);
    }

    public void ConsumeCost(Cost cost)
    {
        CostHelper.ConsumeCost(cost);
    }

    public Cost MissingCost(Cost cost)
    {
        return CostHelper.MissingCost(cost);
    }

    public void Refund(Cost cost)
    {
        CostHelper.Refund(cost);
    }

    public static int CalDiamondForMissing(Cost missingCost)
    {
        return CostHelper.CalDiamondForMissing(missingCost);
    }
}
