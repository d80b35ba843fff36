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
    public string UserAvatar { get; set; }
    public string PlayerTag { get; set; }
    public string SocialUserId { get; set; }
    public int Linked { get; set; }
    public int Zone { get; set; }
    public int CreateAtTimestamp { get; set; }

    public int Level { get; set; }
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
    /// Below zero while the player has no medal points in the current season.
    /// </summary>
    public int SeasonVSPoint { get; set; }
    public int SeasonReward { get; set; }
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
    /// The finished tutorial stages, as JSON of stage name to 1.
    /// </summary>
    public string Tutorial { set { MonoSingletonAC<Dravinix.TutorialMgr>.Inst.LoadRecordData(value); } }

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
    /// Records what a fight starts with: the active premiums, which the planes' properties are
    /// built from (the planes owned are recorded when the fight finishes).
    /// </summary>
    public void TakeSnapshot()
    {
        Dravinix.ProfileMgr.PremiumProfile.TakeSnapshoot();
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
