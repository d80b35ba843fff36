/*
 * Sends gameplay and payment analytics events through Umeng. One instance is created lazily on
 * first access, and its private constructor reads the "iapPrice" JSON file once into a price table
 * used by RecordPay. Most events attach either the player's level band, in steps of five, or an
 * owned-plane bucket, in steps of ten. The bonus methods report reward counts together with a
 * fixed cash value per unit from the constants below. Game modes with no matching case, and
 * unparsable prices, send nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;


public class Statistics
{

    private Statistics()
    {
        string priceString = ConfigDataHelper.ReadFileContent("iapPrice");
        // If the JSON root is not an object, the as cast leaves price null.
        price = MiniJSON.Json.Deserialize(priceString) as Dictionary<string, object>;
    }

    private static Statistics instants = null;

    public static Statistics inst
    {
        get
        {
            if (instants == null)
            {
                instants = new Statistics();
            }
            return instants;
        }
    }

    Dictionary<string, object> price;

    /// <summary>
    /// Cash value per unit of each reward type, sent with the Bonus calls.
    /// </summary>
    const double goldPrice = 0.01;
    const double powerFragmentPrice = 0.1;
    const double powerShardPrice = 1;
    const double powerCrystalPrice = 5;

    private string level
    {
        get
        {
            // Puts the level into a band of five: level 7 gives 6/5 = 1, then 5, giving "6-10".
            // Level 5 gives "1-5". Level 0 also gives "1-5", because integer division truncates
            // toward zero.
            int l = (UserProfile.inst.Level - 1) / 5;
            l = l * 5;
            return (l + 1) + "-" + (l + 5);
        }
    }

    private string GetPlaneNumberKey(int num)
    {
        // Puts the plane count into a bucket of ten: 23 gives 22/10 = 2, then 20, giving
        // "PlaneNumber_21-30". 10 gives "PlaneNumber_1-10".
        int tmp = (num - 1) / 10;
        tmp = tmp * 10;
        return "PlaneNumber_" + (tmp + 1) + "-" + (tmp + 10);
    }

    public void RecordGetPlane(string planeName)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["Plane"] = planeName;
        Umeng.Analytics.Event("CertainPlaneNumber", dic);
        // The count is treated as the number owned before this plane. 10 sends "minus" under 1-10
        // and "plus" for 11 under 11-20.
        int planeCount = UserProfile.inst.OwnerPlanes.Count;
        MyDebug.Debug.Log("PlaneNumber : " + planeCount);
        if (planeCount > 0)
        {
            dic.Clear();
            dic[planeCount.ToString()] = "minus";
            Umeng.Analytics.Event(GetPlaneNumberKey(planeCount), dic);
            planeCount++;
            dic.Clear();
            dic[planeCount.ToString()] = "plus";
            Umeng.Analytics.Event(GetPlaneNumberKey(planeCount), dic);
        }
        else
        {
            dic.Clear();
            // With no planes counted, only a "plus" for the first plane is sent.
            dic["1"] = "plus";
            Umeng.Analytics.Event(GetPlaneNumberKey(1), dic);
        }
        
       
    }

    public void RecordBuyCannon()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["level"] = level;
        Umeng.Analytics.Event("BuyCannon", dic);
    }

    public void RecordBuyMissile()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["level"] = level;
        Umeng.Analytics.Event("BuyMissile", dic);
    }

    public void RecordTechnologyUpgrade()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["level"] = level;
        Umeng.Analytics.Event("TechnologyUpgrade", dic);
    }

    public void RecordGameMode()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // The key is the mode's name and the value is the level band.
        dic[MonoSingleton<BeforeGameInfo>.inst.gameMode.ToString()] = level;
        // Modes not listed here send no event.
        switch (MonoSingleton<BeforeGameInfo>.inst.gameMode)
        {
            case GameModes.SURVIVAL:
                Umeng.Analytics.Event("GameMode_Survival", dic);
                break;
            case GameModes.BOSS:
            case GameModes.DUEL:
            case GameModes.CANNON_ONLY:
            case GameModes.SCUFFLE:
                Umeng.Analytics.Event("GameMode_Career", dic);
                break;
            case GameModes.PHOTON_VER_1V1:
            case GameModes.PHOTON_VER_2V2:
                Umeng.Analytics.Event("GameMode_Battle", dic);
                break;
        }
    }

    public void RecordSurvivalModePass(string wave)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["Wave"] = wave;
        Umeng.Analytics.Event("SurvivalModePass", dic);
    }
    public void RecordCareerModeComplete(string gameMode, string id)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // The mode string itself is the key and the id is its value.
        dic[gameMode] = id;
        Umeng.Analytics.Event("CareerModeComplete", dic);
    }

    public void RecordEnterShopPage()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["level"] = level;
        Umeng.Analytics.Event("EnterShopPage", dic);
    }
    

    public void RecordPay(string ProductId)
    {
        // Both checks must pass: GetProduct below is called only for a product that ContainProduct
        // accepts, and the price key must be in the JSON table.
        if (DataMgrSingleton<IAPProductManager>.Inst.ContainProduct(ProductId) && price.ContainsKey(ProductId))
        {
            double payValue;
            // JSON prices may arrive as numbers or strings, so the value goes through invariant
            // text and TryParse; an unparsable price sends nothing.
            if (double.TryParse(System.Convert.ToString(price[ProductId], CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out payValue))
            {
                MyDebug.Debug.Log(payValue);
                Umeng.GA.Pay(payValue, Umeng.GA.PaySource.Source10, (double)DataMgrSingleton<IAPProductManager>.Inst.GetProduct(ProductId).diamond);
                // The HasPay key in PlayerPrefs makes FirstPayLevel fire once per PlayerPrefs
                // store. It sends the raw level, not the band.
                if (!PlayerPrefs.HasKey("HasPay"))
                {
                    PlayerPrefs.SetInt("HasPay", 1);
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic["level"] = UserProfile.inst.Level.ToString();
                    Umeng.Analytics.Event("FirstPayLevel", dic);
                }
            }
        }
    }

    public void RecordDiamond(int num)
    {
        Umeng.GA.Bonus(num, Umeng.GA.BonusSource.Source5);
    }

    public void RecordDailyDiamond(int num)
    {
        Umeng.GA.Bonus(num, Umeng.GA.BonusSource.Source4);
    }

    public void RecordDailyBonus(BonusType type ,int num)
    {
        // A type with no case here is reported with a cash value of 0.
        double cashAmount = 0;
        switch (type)
        {
            case BonusType.gold:
                cashAmount = goldPrice;
                break;
            case BonusType.powerFragment:
                cashAmount = powerFragmentPrice;
                break;
            case BonusType.powerShard:
                cashAmount = powerShardPrice;
                break;
            case BonusType.powerCrystal:
                cashAmount = powerCrystalPrice;
                break;
        }
        Umeng.GA.Bonus(type.ToString(), num, cashAmount, Umeng.GA.BonusSource.Source4);
    }

    public void RecordBuyBonus(CostType type, int num)
    {
        double cashAmount = 0;
        switch (type)
        {
            case CostType.gold:
                cashAmount = goldPrice;
                break;
            case CostType.powerFragment:
                cashAmount = powerFragmentPrice;
                break;
            case CostType.powerShard:
                cashAmount = powerShardPrice;
                break;
            case CostType.powerCrystal:
                cashAmount = powerCrystalPrice;
                break;
        }
        Umeng.GA.Bonus(type.ToString(), num, cashAmount, Umeng.GA.BonusSource.Source6);
    }

    public void RecordSynthesisBonus(CostType type)
    {
        // Only shards and crystals have a value here; any other type reports 0, and the count is
        // always 1.
        double cashAmount = 0;
        switch (type)
        {
            case CostType.powerShard:
                cashAmount = powerShardPrice;
                break;
            case CostType.powerCrystal:
                cashAmount = powerCrystalPrice;
                break;
        }
        Umeng.GA.Bonus(type.ToString(), 1, cashAmount, Umeng.GA.BonusSource.Source7);
    }

    public void RecordMissionReward(int gold, int powerFragment, int powerShard, int powerCrystal)
    {
        // Each reward is sent only when its amount is positive, so zero and negative amounts are
        // skipped.
        if (gold > 0)
        {
            Umeng.GA.Bonus("gold", gold, goldPrice, Umeng.GA.BonusSource.Source5);
        }
        if (powerFragment > 0)
        {
            Umeng.GA.Bonus("powerFragment", powerFragment, powerFragmentPrice, Umeng.GA.BonusSource.Source5);
        }
        if (powerShard > 0)
        {
            Umeng.GA.Bonus("powerShard", powerShard, powerShardPrice, Umeng.GA.BonusSource.Source5);

        }
        if (powerCrystal > 0)
        {
            Umeng.GA.Bonus("powerCrystal", powerCrystal, powerCrystalPrice, Umeng.GA.BonusSource.Source5);
        }
    }

}
