/*
 * Holds the player's repository items as a list built from a JSON object that maps a resource id
 * to an amount. Each entry is filled with order, price, effect, usage and expiry data from
 * repository config, and the list is kept sorted by order. Amount queries and local add and
 * subtract changes work on that list. Selling, using and the auto-sale of long-expired "DB_" items
 * are only sent as client requests and do not change the list here.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public class RepositoryProfile : JsonProfile, IRepositoryProfile
    {
        /// <summary>
        /// Sorted by ascending order after a load or an addition. An entry can stay in the list
        /// with amount 0 after SubAmount.
        /// </summary>
        private List<RepositoryRes> allRes = new List<RepositoryRes>();

        protected override void Load(string jsonContent)
        {
            allRes.Clear();

            try
            {
                Dictionary<string, object> dic = MiniJSON.Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (dic != null)
                {
                    foreach (var kvp in dic)
                    {
                        string resId = kvp.Key;
                        int amount = 0;
                        // An entry is skipped when its value is not an integer, its amount is 0 or
                        // less, or config has no entry for its id.
                        if (!int.TryParse(kvp.Value.ToString(), out amount))
                        {
                            continue;
                        }

                        if (amount <= 0)
                        {
                            continue;
                        }

                        RepositoryCfgRes cfg = CfgDataCollection.GetRepositoryCfgData(true).GetRepoCfgRes(resId);
                        if (cfg == null)
                        {
                            continue;
                        }

                        RepositoryRes r = new RepositoryRes();
                        r.id = resId;
                        r.amount = amount;
                        r.order = cfg.order;
                        r.sellPrice = cfg.sellPrice;
                        r.effectId = cfg.effectId;
                        r.effectValue = cfg.effectValue;
                        r.effectDuration = cfg.effectDuration;
                        r.expiryDate = cfg.expiryDate;
                        r.usage = cfg.usage;
                        r.hasExpiry = cfg.hasExpiry;

                        allRes.Add(r);
                    }

                    // Sorting happens only when the JSON parsed as an object.
                    SortRes();
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError("数据载入错误," + ex.StackTrace);
                UnityEngine.Debug.LogError(GetType() + " => " + jsonContent);
            }
        }

        // 每次登陆自动出售过期DB
        public void TryAutoSellOutdateExpiredDB()
        {
            try
            {
                // 过期30天后自动出售
                Dictionary<string, int> dics = new Dictionary<string, int>();
                // Selects items whose id starts with "DB_", that have an expiry, and whose trusted
                // client time is more than 30 days past that expiry. For example, an item that
                // expired 31 days ago qualifies, but one that expired 29 days ago does not.
                for (int i = 0; i < allRes.Count; i++)
                {
                    var item = allRes[i];
                    // 过期30天
                    if(item.id.StartsWith("DB_") && item.hasExpiry && MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime > item.expiryDate.AddDays(30))
                    {
                        // Amounts for an id that appears more than once are summed into one total.
                        int subNum = 0;
                        if(dics.TryGetValue(item.id, out subNum))
                            dics[item.id] = subNum + item.amount;
                        else
                            dics[item.id] = item.amount;
                    }
                }
                if (dics.Count > 0)
                {
                    var sx = MiniJSON.Json.Serialize(dics);
                    // Sends every selected id in a single batch request; allRes is not changed
                    // here.
                    Client.Request("SellRepositoryResBatch", sx); 
                }
            }
            catch (Exception e) { UnityEngine.Debug.LogError(e.StackTrace);  }
        }

        private void SortRes()
        {
            allRes.Sort(
                (RepositoryRes x, RepositoryRes y) =>
                {
                    // Sorts by ascending order, with subtraction as the comparer. Items with equal
                    // order have no fixed relative position.
                    return x.order - y.order;
                }
            );
        }

        public List<RepositoryRes> GetAllRes()
        {
            // Returns the live list, so a caller's changes alter this profile's state.
            return allRes;
        }

        public int GetAmount(string resId)
        {
            for (int i = 0; i < allRes.Count; i++)
            {
                // Returns the amount of the first entry with that id, or 0 when there is none.
                if (allRes[i].id == resId)
                {
                    return allRes[i].amount;
                }
            }

            return 0;
        }

        public bool IsEnough(string resId, int amount)
        {
            // An unknown id counts as 0, so it passes only for a requested amount of 0 or less.
            return GetAmount(resId) >= amount;
        }

        public void AddAmount(string resId, int amount)
        {
            ChangeAmount(resId, amount);
        }

        public void SubAmount(string resId, int amount)
        {
            ChangeAmount(resId, -amount);
        }

        private void ChangeAmount(string resId, int amount)
        {
            bool found = false;
            // Updates every entry with the id and clamps each at 0; for example, 5 minus 8 leaves
            // 0. Entries that reach 0 stay in the list.
            for (int i = 0; i < allRes.Count; i++)
            {
                if (allRes[i].id == resId)
                {
                    int tmp = allRes[i].amount + amount;
                    if (tmp < 0)
                    {
                        tmp = 0;
                    }
                    allRes[i].amount = tmp;

                    found = true;
                }
            }

            // A missing id is added only when the amount is positive and the id is in config. The
            // new entry copies its order, price, effect, usage and expiry from config.
            if (amount > 0 && !found)
            {
                RepositoryCfgRes cfg = CfgDataCollection.GetRepositoryCfgData(true).GetRepoCfgRes(resId);
                if (cfg != null)
                {
                    RepositoryRes res = new RepositoryRes();
                    res.id = resId;
                    res.amount = amount;
                    res.order = cfg.order;
                    res.sellPrice = cfg.sellPrice;
                    res.effectId = cfg.effectId;
                    res.effectValue = cfg.effectValue;
                    res.effectDuration = cfg.effectDuration;
                    res.expiryDate = cfg.expiryDate;
                    res.usage = cfg.usage;
                    res.hasExpiry = cfg.hasExpiry;
                    allRes.Add(res);
                    // Resorts the list so the new entry takes its place by order.
                    SortRes();
                }
            }
        }

        public void SellRepositoryRes(string resId, int amount)
        {
            // Only sends the request; local amounts are not changed by this call.
            Client.Request("SellRepositoryRes",  resId, amount);
        }

        public void UseRepositoryRes(string resId, int amount)
        {
            Client.Request("UseRepositoryRes", resId, amount);
        }

        public bool IsRepositoryEmpty()
        {
            // Counts entries rather than amounts, so entries left at 0 make this false.
            return allRes.Count == 0;
        }
    }
}
