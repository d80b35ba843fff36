/*
 * Keeps the player's resource balances behind one string-keyed interface and prices any shortfall
 * in diamonds. Each operation switches on the resource id: a fixed set of ids maps to fields of
 * the UserProfile singleton, and any other id goes to ProfileMgr.RepositoryProfile.
 * CalcBuyResNeedDiamond is the shared price table used by IsResEnough when checking affordability
 * and by SubResAmount when charging for the missing part. Changes to balances broadcast
 * "MoneyUpdate" so listeners can refresh.
 */
using UnityEngine;

namespace Dravinix
{
    public class ResHelper
    {
        /// <summary>
        /// Returns true when the balance covers amount; otherwise, only if tryUseDiamondIfNeed is
        /// set, checks whether diamonds can buy the gap. Example: 100 gold held, 400 asked, gap
        /// 300, price ceil(300/120)=3 diamonds, so true when at least 3 diamonds are held. A price
        /// of -1 means the id has no repository config and is never affordable.
        /// </summary>
        public static bool IsResEnough(string resId, int amount, bool tryUseDiamondIfNeed = false)
        {
            bool flag = false;
            UserProfile inst = Singleton<UserProfile>.Inst;
            int resAmount = GetResAmount(resId);
            if (resAmount >= amount)
            {
                return true;
            }
            if (tryUseDiamondIfNeed)
            {
                int missingAmount = amount - resAmount;
                int needDiamond = CalcBuyResNeedDiamond(resId, missingAmount);
                if ((needDiamond >= 0) && (inst.Diamond >= needDiamond))
                {
                    flag = true;
                }
            }
            return flag;
        }

        public static bool IsResEnough(ResCost resCost, bool tryUseDiamondIfNeed = false)
        {
            return IsResEnough(resCost.CostType, resCost.CostValue, tryUseDiamondIfNeed);
        }

        /// <summary>
        /// Negative when the balance exceeds amount, e.g. 50 held and 30 asked gives -20; callers
        /// treat only positive values as a shortfall.
        /// </summary>
        public static int GetMissingAmount(string resId, int amount)
        {
            int resAmount = GetResAmount(resId);
            return (amount - resAmount);
        }

        /// <summary>
        /// The shortfall is measured before subtracting, because the subtraction clamps the balance
        /// at zero and would hide it. Example: 100 gold held, 400 spent, shortfall 300, gold
        /// becomes 0 and 3 diamonds are then taken.
        /// </summary>
        public static void SubResAmount(string resId, int amount)
        {
            UserProfile inst = Singleton<UserProfile>.Inst;
            int missingAmount = GetMissingAmount(resId, amount);
            switch (resId)
            {
                case "diamond":
                    inst.Diamond -= amount;
                    if (inst.Diamond < 0)
                    {
                        inst.Diamond = 0;
                    }
                    // Diamonds cannot be bought with diamonds, so a diamond shortfall is not
                    // charged a second time.
                    missingAmount = 0;
                    break;

                case "gold":
                    inst.Gold -= amount;
                    if (inst.Gold < 0)
                    {
                        inst.Gold = 0;
                    }
                    break;

                case "coinF":
                    inst.CoinF -= amount;
                    if (inst.CoinF < 0)
                    {
                        inst.CoinF = 0;
                    }
                    break;

                case "coinL":
                    inst.CoinL -= amount;
                    if (inst.CoinL < 0)
                    {
                        inst.CoinL = 0;
                    }
                    break;

                case "keyC":
                    inst.KeyC -= amount;
                    if (inst.KeyC < 0)
                    {
                        inst.KeyC = 0;
                    }
                    break;

                case "powerCrystal":
                    inst.PowerCrystal -= amount;
                    if (inst.PowerCrystal < 0)
                    {
                        inst.PowerCrystal = 0;
                    }
                    break;

                case "powerFragment":
                    inst.PowerFragment -= amount;
                    if (inst.PowerFragment < 0)
                    {
                        inst.PowerFragment = 0;
                    }
                    break;

                case "powerShard":
                    inst.PowerShard -= amount;
                    if (inst.PowerShard < 0)
                    {
                        inst.PowerShard = 0;
                    }
                    break;

                case "darkCrystal":
                    inst.DarkCrystal -= amount;
                    if (inst.DarkCrystal < 0)
                    {
                        inst.DarkCrystal = 0;
                    }
                    break;

                default:
                    // Repository items have no clamp here; whatever SubAmount does on underflow
                    // applies.
                    ProfileMgr.RepositoryProfile.SubAmount(resId, amount);
                    break;
            }
            if (missingAmount > 0)
            {
                int diamondCost = CalcBuyResNeedDiamond(resId, missingAmount);
                // Skips both a zero price and the -1 returned for ids with no repository config,
                // so no diamonds move in those cases.
                if (diamondCost > 0)
                {
                    // The diamond balance is not clamped here, unlike the resource itself.
                    inst.Diamond -= diamondCost;
                }
            }
            Messenger.Broadcast("MoneyUpdate", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// Adds amount with no bounds check; a negative amount lowers the balance without the zero
        /// clamp that SubResAmount applies.
        /// </summary>
        public static void AddResAmount(string resId, int amount)
        {
            UserProfile inst = Singleton<UserProfile>.Inst;
            switch (resId)
            {
                case "diamond":
                    inst.Diamond += amount;
                    break;

                case "gold":
                    inst.Gold += amount;
                    break;

                case "coinF":
                    inst.CoinF += amount;
                    break;

                case "coinL":
                    inst.CoinL += amount;
                    break;

                case "keyC":
                    inst.KeyC += amount;
                    break;

                case "powerCrystal":
                    inst.PowerCrystal += amount;
                    break;

                case "powerFragment":
                    inst.PowerFragment += amount;
                    break;

                case "powerShard":
                    inst.PowerShard += amount;
                    break;

                case "darkCrystal":
                    inst.DarkCrystal += amount;
                    break;

                default:
                    ProfileMgr.RepositoryProfile.AddAmount(resId, amount);
                    break;
            }
            Messenger.Broadcast("MoneyUpdate", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// Reads the current balance for resId, using the same id-to-field mapping as AddResAmount
        /// and SubResAmount.
        /// </summary>
        public static int GetResAmount(string resId)
        {
            int num = 0;
            switch (resId)
            {
                case "diamond":
                    num = Singleton<UserProfile>.Inst.Diamond;
                    break;

                case "gold":
                    num = Singleton<UserProfile>.Inst.Gold;
                    break;

                case "coinF":
                    num = Singleton<UserProfile>.Inst.CoinF;
                    break;

                case "coinL":
                    num = Singleton<UserProfile>.Inst.CoinL;
                    break;

                case "keyC":
                    num = Singleton<UserProfile>.Inst.KeyC;
                    break;

                case "powerFragment":
                    num = Singleton<UserProfile>.Inst.PowerFragment;
                    break;

                case "powerShard":
                    num = Singleton<UserProfile>.Inst.PowerShard;
                    break;

                case "powerCrystal":
                    num = Singleton<UserProfile>.Inst.PowerCrystal;
                    break;

                case "darkCrystal":
                    num = Singleton<UserProfile>.Inst.DarkCrystal;
                    break;

                default:
                    num = ProfileMgr.RepositoryProfile.GetAmount(resId);
                    break;
            }
            return num;
        }

        /// <summary>
        /// Returns 0 when amount is zero or negative. Rates: diamond and powerShard cost 1 each,
        /// gold ceil(amount/120), powerFragment ceil(amount/10), powerCrystal 5 each, keyC 10 each.
        /// Example: 25 powerFragment costs ceil(2.5)=3. Ids without their own case here, including
        /// darkCrystal, coinF and coinL, fall to the repository config price.
        /// </summary>
        public static int CalcBuyResNeedDiamond(string resId, int amount)
        {
            int num = 0;
            if (amount > 0)
            {
                switch (resId)
                {
                    case "diamond":
                        num = amount;
                        break;

                    case "gold":
                        num = Mathf.CeilToInt(((float) amount) / 120f);
                        break;

                    case "powerFragment":
                        num = Mathf.CeilToInt(((float) amount) / 10f);
                        break;

                    case "powerShard":
                        num = amount;
                        break;

                    case "powerCrystal":
                        num = amount * 5;
                        break;

                    case "keyC":
                        num = amount * 10;
                        break;

                    default:
                        {
                            // A missing config entry yields -1, which callers read as "cannot be
                            // bought".
                            RepositoryCfgRes repoCfgRes = CfgDataCollection.GetRepositoryCfgData(true).GetRepoCfgRes(resId);
                            if (repoCfgRes == null)
                            {
                                num = -1;
                            }
                            else
                            {
                                num = repoCfgRes.sellPrice * amount;
                            }
                            break;
                        }
                }
            }
            return num;
        }

        /// <summary>
        /// Maps a CostType to the resource id string used by the methods above; any cost type not
        /// listed yields string.Empty.
        /// </summary>
        public static string GetResId(CostType costType)
        {
            switch (costType)
            {
                case CostType.diamond:
                    return "diamond";

                case CostType.gold:
                    return "gold";

                case CostType.powerFragment:
                    return "powerFragment";

                case CostType.powerShard:
                    return "powerShard";

                case CostType.powerCrystal:
                    return "powerCrystal";

                case CostType.darkCrystal:
                    return "darkCrystal";
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts the cost type to a resource id, then prices that amount through
        /// CalcBuyResNeedDiamond, so the same rules apply: 0 for a non-positive amount, -1 when
        /// nothing can be bought.
        /// </summary>
        public static int CalDiamondForMissingSpec(CostType _cType, int _missionVal)
        {
            return CalcBuyResNeedDiamond(GetResId(_cType), _missionVal);
        }
    }
}
