using System;
using System.Collections.Generic;

/// <summary>
/// The login bonus of each day (the fixed sign-in rewards of the first days, then random ones), the
/// bonus of festival days and the packs earned by purchases. What has been received is kept in the
/// local profile; a random draw stays the same until it is received.
/// </summary>
public class BonusRecordMgr
{
    private const string KEY_ReceiveCnt = "DailyBonusCnt";
    private const string KEY_ReceiveDay = "DailyBonusDay";
    private const string KEY_SpecialDay = "SpecialDailyBonusDay";
    // Rewards of a random daily bonus or purchase pack.
    private const int RANDOM_BONUS_CNT = 3;

    private static BonusRecordMgr _inst;

    public static BonusRecordMgr Inst
    {
        get { return _inst ?? (_inst = new BonusRecordMgr()); }
    }

    public List<BonusItem> DailyBonusList { get; private set; }
    public bool IsFixedBonus { get; private set; }
    public SpecialDailyBonus SpecialDailyBonus { get; private set; }
    public List<BonusItem> IapBonusList { get; private set; }
    public int IapBonusLevel { get; private set; }
    // Purchase packs not yet received.
    public int IapBonusAmount { get; private set; }

    private BonusRecordMgr()
    {
        DailyBonusList = new List<BonusItem>();
        IapBonusList = new List<BonusItem>();
    }

    /// <summary>
    /// Fixed sign-in days received so far.
    /// </summary>
    public int ReceiveCnt
    {
        get { return LocalUserProfileManager.inst.GetInt(KEY_ReceiveCnt, 0); }
    }

    private static string Today
    {
        get { return TimeManager.inst.Now.ToString("yyyy-MM-dd"); }
    }

    // Crystals are of no use before equipment opens.
    private static bool IgnoreCrystal
    {
        get { return !UserProfile.inst.CanCreateEquipment(); }
    }

    /// <summary>
    /// Fills DailyBonusList when today's bonus is not received yet.
    /// </summary>
    public bool GenerateDailyBonus()
    {
        if (LocalUserProfileManager.inst.GetString(KEY_ReceiveDay, string.Empty) == Today)
        {
            return false;
        }
        DailyBonusDataMgr dataMgr = DataMgrSingleton<DailyBonusDataMgr>.Inst;
        IsFixedBonus = ReceiveCnt < dataMgr.MaxFixedDay;
        DailyBonusList = IsFixedBonus ? dataMgr.GetFixedDailyBonus(ReceiveCnt + 1) : dataMgr.GetRandomDailyBonus(RANDOM_BONUS_CNT, IgnoreCrystal);
        return true;
    }

    public void ReceiveDailyBonus()
    {
        if (!GenerateDailyBonus())
        {
            return;
        }
        Receive(DailyBonusList, "ReceiveDailyBonusAmt", ToRequest(DailyBonusList));
        if (IsFixedBonus)
        {
            LocalUserProfileManager.inst.SetInt(KEY_ReceiveCnt, ReceiveCnt + 1);
        }
        LocalUserProfileManager.inst.SetString(KEY_ReceiveDay, Today);
        DataMgrSingleton<DailyBonusDataMgr>.Inst.RemoveRandomDailyBonusRecord();
    }

    /// <summary>
    /// Sets SpecialDailyBonus while a festival runs and today's is not received yet.
    /// </summary>
    public bool GenerateSpecialDailyBonus()
    {
        SpecialDailyBonus special;
        bool inDate = DataMgrSingleton<DailyBonusDataMgr>.Inst.GetSpecialDailyBonus(TimeManager.inst.ServerTime, out special);
        SpecialDailyBonus = special;
        return inDate && LocalUserProfileManager.inst.GetString(KEY_SpecialDay, string.Empty) != Today;
    }

    public void ReceiveSpecialDailyBonus()
    {
        if (!GenerateSpecialDailyBonus())
        {
            return;
        }
        Receive(SpecialDailyBonus.bonusList, "ReceiveSpecialDailyBonus", SpecialDailyBonus.id);
        LocalUserProfileManager.inst.SetString(KEY_SpecialDay, Today);
    }

    /// <summary>
    /// Draws the next purchase pack (IapBonusList, IapBonusLevel) while one is waiting.
    /// </summary>
    public bool GenerateIapBonus()
    {
        if (IapBonusAmount <= 0)
        {
            return false;
        }
        int level = 0;
        IapBonusList = DataMgrSingleton<IapBonusDataMgr>.Inst.GetRandomBonus(RANDOM_BONUS_CNT, IgnoreCrystal, ref level);
        IapBonusLevel = level;
        return true;
    }

    public void ReceiveIapBonus()
    {
        if (!GenerateIapBonus())
        {
            return;
        }
        Receive(IapBonusList, "ReceiveIapBonusAmt", ToRequest(IapBonusList));
        IapBonusAmount--;
        DataMgrSingleton<IapBonusDataMgr>.Inst.RemoveRandomIapBonusRecord();
    }

    /// <summary>
    /// Adds the rewards to the profile (weapons by the level in etc) and tells the server.
    /// </summary>
    private void Receive(List<BonusItem> bonusList, string method, object arg)
    {
        foreach (BonusItem item in bonusList)
        {
            switch (item.dbType)
            {
                case BonusType.cannon:
                    CannonRecordMgr.Inst.AddWeaponLeftAmount(DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(WeaponType.Cannon, int.Parse(item.etc)).Code, item.amount);
                    break;
                case BonusType.missile:
                    MissileRecordMgr.Inst.AddWeaponLeftAmount(DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(WeaponType.Missile, int.Parse(item.etc)).Code, item.amount);
                    break;
                default:
                    CostHelper.IncreaseMoney(new Cost((CostType)Enum.Parse(typeof(CostType), item.dbType.ToString()), item.amount));
                    break;
            }
        }
        MonoSingleton<Client>.inst.Request(method, arg);
        Messenger.Broadcast("UserProfileUpdated");
    }

    // The rewards as the special bonus config writes them: type, amt, etc.
    private static List<object> ToRequest(List<BonusItem> bonusList)
    {
        var list = new List<object>();
        foreach (BonusItem item in bonusList)
        {
            list.Add(new Dictionary<string, object> { { "type", item.dbType.ToString() }, { "amt", item.amount }, { "etc", item.etc } });
        }
        return list;
    }
}
