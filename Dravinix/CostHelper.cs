/*
 * Checks, spends and adds the player's currencies on the shared UserProfile instance, with one
 * switch branch per CostType. IsMoneyEnough and ConsumeCost both measure the shortfall with
 * MissingCost and price it in diamonds with CalDiamondForMissing, so a cost in another currency
 * can be partly covered by diamonds. ConsumeCost does no check of its own, so whether the player
 * can afford a cost comes only from calling IsMoneyEnough first.
 */
using UnityEngine;

public class CostHelper
{
    #region expend

    /// <summary>
    /// Compares the balance of the cost's currency with CostValue, and a CostType not listed here
    /// leaves the result false. With the flag set, a shortfall in any other currency still counts
    /// as affordable when enough diamonds are held. Example: 250 gold wanted with 10 held leaves
    /// 240 missing, which costs 2 diamonds.
    /// </summary>
    public static bool IsMoneyEnough(Cost cost, bool _tryUseDiamondIfNeed = false)
    {
        var profile = UserProfile.inst;
        bool r = false;
        switch (cost.CostType)
        {
            case CostType.diamond:
                if (profile.Diamond >= cost.CostValue)
                    r = true;
                break;
            case CostType.gold:
                if (profile.Gold >= cost.CostValue)
                    r = true;
                break;
            case CostType.powerCrystal:
                if (profile.PowerCrystal >= cost.CostValue)
                    r = true;
                break;
            case CostType.powerFragment:
                if (profile.PowerFragment >= cost.CostValue)
                    r = true;
                break;
            case CostType.powerShard:
                if (profile.PowerShard >= cost.CostValue)
                    r = true;
                break;
            case CostType.darkCrystal:
                if (profile.DarkCrystal >= cost.CostValue)
                    r = true;
                break;
        }

        // A diamond shortfall is never covered by diamonds, so it stays false here.
        if (!r && _tryUseDiamondIfNeed && cost.CostType != CostType.diamond)
        {
            Cost missingCost = MissingCost(cost);
            int diamondRequired = CalDiamondForMissing(missingCost);
            if (profile.Diamond >= diamondRequired)
            {
                r = true;
            }
        }
        return r;
    }

    /// <summary>
    /// Deducts the cost's currency and clamps it at zero, then charges diamonds for the part the
    /// balance could not cover. Example: 250 gold with 10 held leaves gold at 0 and takes 2
    /// diamonds.
    /// </summary>
    public static void ConsumeCost(Cost cost)
    {
        var profile = UserProfile.inst;
        // The shortfall is measured before the deduction, because afterwards the clamped balance
        // of 0 would make the whole cost look missing.
        Cost missingCost = MissingCost(cost);
        switch (cost.CostType)
        {
            case CostType.diamond:
                profile.Diamond -= cost.CostValue;
                if (profile.Diamond < 0) profile.Diamond = 0;
                break;
            case CostType.gold:
                profile.Gold -= cost.CostValue;
                if (profile.Gold < 0) profile.Gold = 0;
                break;
            case CostType.powerCrystal:
                profile.PowerCrystal -= cost.CostValue;
                if (profile.PowerCrystal < 0) profile.PowerCrystal = 0;
                break;
            case CostType.powerFragment:
                profile.PowerFragment -= cost.CostValue;
                if (profile.PowerFragment < 0) profile.PowerFragment = 0;
                break;
            case CostType.powerShard:
                profile.PowerShard -= cost.CostValue;
                if (profile.PowerShard < 0) profile.PowerShard = 0;
                break;
            case CostType.darkCrystal:
                profile.DarkCrystal -= cost.CostValue;
                if (profile.DarkCrystal < 0) profile.DarkCrystal = 0;
                break;
        }

        // A zero or negative shortfall means the balance covered everything. Unlike the branches
        // above, this subtraction is not clamped at zero.
        if (missingCost.CostValue > 0 && cost.CostType != CostType.diamond)
        {
            int diamondConsume = CalDiamondForMissing(missingCost);
            profile.Diamond -= diamondConsume;
        }
    }

    public static void Refund(Cost cost)
    {
        IncreaseMoney(cost);
    }
    /// <summary>
    /// Adds with no upper bound, and a CostType not listed here changes nothing.
    /// </summary>
    public static void IncreaseMoney(Cost cost)
    {
        var profile = UserProfile.inst;
        switch (cost.CostType)
        {
            case CostType.diamond:
                profile.Diamond += cost.CostValue;
                break;
            case CostType.gold:
                profile.Gold += cost.CostValue;
                break;
            case CostType.powerCrystal:
                profile.PowerCrystal += cost.CostValue;
                break;
            case CostType.powerFragment:
                profile.PowerFragment += cost.CostValue;
                break;
            case CostType.powerShard:
                profile.PowerShard += cost.CostValue;
                break;
            case CostType.darkCrystal:
                profile.DarkCrystal += cost.CostValue;
                break;
        }
    }
    /// <summary>
    /// Returns a Cost of the same type holding CostValue minus the current balance. The value is
    /// negative when the balance is larger, so a cost of 50 with 80 held gives -30. A type not
    /// listed here yields 0.
    /// </summary>
    public static Cost MissingCost(Cost cost)
    {
        var profile = UserProfile.inst;
        int missingVal = 0;
        switch (cost.CostType)
        {
            case CostType.diamond:
                missingVal = cost.CostValue - profile.Diamond;
                break;
            case CostType.gold:
                missingVal = cost.CostValue - profile.Gold;
                break;
            case CostType.powerCrystal:
                missingVal = cost.CostValue - profile.PowerCrystal;
                break;
            case CostType.powerFragment:
                missingVal = cost.CostValue - profile.PowerFragment;
                break;
            case CostType.powerShard:
                missingVal = cost.CostValue - profile.PowerShard;
                break;
			case CostType.darkCrystal:
				missingVal = cost.CostValue - profile.DarkCrystal;
				break;
		}

        Cost r = new Cost(cost.CostType, missingVal);
        return r;
    }

    #endregion


    public static int CalDiamondForMissing(Cost missingCost)
    {
        return CalDiamondForMissing(missingCost.CostType, missingCost.CostValue);
    }

    /// <summary>
    /// Prices a shortfall in diamonds, and a zero or negative shortfall always costs 0.
    /// </summary>
    public static int CalDiamondForMissing(CostType _cType, int _missionVal)
    {
		int diamondNeed = 0;

		if (_missionVal > 0)
        {
			int tempUnit = 120;
			switch (_cType)
            {
                case CostType.diamond:
                    diamondNeed = _missionVal;
                    break;
                case CostType.gold:
                    // One diamond per 120 gold, rounded up, so 121 gold missing costs 2.
                    diamondNeed = Mathf.CeilToInt(((float)_missionVal) / tempUnit);
                    break;
                case CostType.powerCrystal:
                    // Each missing power crystal costs 5 diamonds, while shards and diamonds cost
                    // one each.
                    diamondNeed = _missionVal * 5;
                    break;
                case CostType.powerFragment:
                    // Rounded up, so 11 missing fragments cost 2 diamonds.
                    diamondNeed = Mathf.CeilToInt(((float)_missionVal) / 10);
                    break;
                case CostType.powerShard:
                    diamondNeed = _missionVal;
                    break;
                case CostType.darkCrystal:
                    // Any dark crystal shortfall is priced at a fixed 999999, whatever its size.
                    diamondNeed = 999999;
                    break;
            }
        }

        return diamondNeed;
    }
}
