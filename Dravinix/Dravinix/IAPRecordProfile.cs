/*
 * Keeps a player's purchase and claim state for several offer kinds (diamond first-purchase bonus,
 * monthly card, novice pack, daily, weekend and holiday offers) and answers whether each can still
 * be bought or claimed. Load clears every saved field except preRecord, then fills them from the
 * top-level JSON keys "Diamond", "Monthly", "Novice", "Daily", "Weekend" and "Holiday", ignoring
 * any other key. The query methods compare the stored Unix-second values with TimeManager's server
 * timestamp, or turn them into local dates by adding the user's Zone before a same-day check.
 * preRecord is written and read only through PreOperaDiamondIsFirstPurchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    public class IAPRecordProfile : JsonProfile, IIAPRecordProfile
    {
        //local data
        private double monthly_ExpireTime = 0d;
        /// <summary>
        /// Unix seconds of the last monthly-card claim; it is 0 after Load when the profile has no
        /// "Monthly" entry, which CanReceiveMonthlyCard reads as a day other than today.
        /// </summary>
        private double monthly_lastReceiveTime = 0d;

        /// <summary>
        /// Keyed by the product's primary key; firstRwdReceived is 0 until the first-purchase bonus
        /// is taken and 1 afterwards.
        /// </summary>
        private Dictionary<string, DiamondRecord> diamondRecordDic = new Dictionary<string, DiamondRecord>();

        private double novice_ExpireTime = 0d;
        /// <summary>
        /// Primary keys of novice packs already claimed, kept as strings so they compare directly
        /// with a product's primaryKey.
        /// </summary>
        private List<string> novice_Received = new List<string>();

        private double lastReceivedDailyTimestamp = 0d;

        /// <summary>
        /// Keyed by weekend pack key; received 0 means the pack is still open to the player.
        /// </summary>
        private Dictionary<string, WeekendRecord> weekendRecordDic = new Dictionary<string, WeekendRecord>();

        /// <summary>
        /// Festival id to received count; a missing id or a count of 0 or less means the holiday
        /// offer is still available.
        /// </summary>
        private Dictionary<int, int> holidayRecordDic = new Dictionary<int, int>();

        //preOpera data
        private Dictionary<string, bool> preRecord = new Dictionary<string, bool>();



        protected override void Load(string jsonContent)
        {
            diamondRecordDic.Clear();
            monthly_ExpireTime = 0;
            monthly_lastReceiveTime = 0;
            novice_ExpireTime = 0;
            novice_Received.Clear();
            lastReceivedDailyTimestamp = 0;
            weekendRecordDic.Clear();
            holidayRecordDic.Clear();

            try
            {
                // A payload that is not a JSON object casts to null, leaving every field at the
                // reset values above.
                Dictionary<string, object> plane_dic = MiniJSON.Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (plane_dic != null)
                {
                    foreach (var item in plane_dic)
                    {
                        switch (item.Key)
                        {
                            // 钻石
                            case "Diamond":
                                Dictionary<string, object> diamond_dic = item.Value as Dictionary<string, object>;
                                // A "Diamond" value that is not an object gives a null
                                // diamond_dic, so this loop throws into the catch below and later
                                // top-level keys are not read.
                                foreach (var item2 in diamond_dic)
                                {
                                    Dictionary<string, object> item_dic = item2.Value as Dictionary<string, object>;
                                    DiamondRecord diamond_data = new DiamondRecord();
                                    diamond_data.primaryKey = item2.Key;
                                    diamond_data.firstRechargeTime = DataUtil.TryGetDouble(item_dic, "ft", 0); // 首充时间
                                    diamond_data.firstRwdReceived = DataUtil.TryGetInt(item_dic, "rcv", 0); // 是否领取 0/1
                                    diamondRecordDic.Add(item2.Key, diamond_data);
                                }
                                break;

                            // 月卡
                            case "Monthly":
                                Dictionary<string, object> monthly_dic = item.Value as Dictionary<string, object>;
                                monthly_ExpireTime = DataUtil.TryGetDouble(monthly_dic, "et", 0);
                                monthly_lastReceiveTime = DataUtil.TryGetDouble(monthly_dic, "t", 0);
                                break;

                            // 新手大礼包
                            case "Novice":
                                Dictionary<string, object> novice_dic = item.Value as Dictionary<string, object>;
                                novice_ExpireTime = DataUtil.TryGetDouble(novice_dic, "et", 0);
                                List<object> receivdList = DataUtil.TryGetList(novice_dic, "rcv");
                                for (int newIndex = 0, newMax = receivdList.Count; newIndex < newMax; newIndex++)
                                {
                                    // ToString turns numeric ids from the JSON into the same
                                    // string form that HasNovicePack and HasNovicePackReceived
                                    // match against.
                                    novice_Received.Add(receivdList[newIndex].ToString());
                                }
                                break;

                            // 每日特惠
                            case "Daily":
                                Dictionary<string, object> daily_dic = item.Value as Dictionary<string, object>;
                                lastReceivedDailyTimestamp = DataUtil.TryGetDouble(daily_dic, "lt", 0); // 最后一次领取时间
                                break;

                            // 周末特惠
                            case "Weekend":
                                // Weekend records sit one level down, under the "p" key of the
                                // "Weekend" object.
                                Dictionary<string, object> weekend_dic = DataUtil.TryGetDictionary(item.Value as Dictionary<string, object>, "p");
                                foreach (var item2 in weekend_dic)
                                {
                                    WeekendRecord weekendData = new WeekendRecord();
                                    weekendData.primaryKey = item2.Key;
                                    // int.Parse throws on a non-numeric value and ends the load
                                    // through the catch; the Holiday case below uses TryParse and
                                    // skips such entries instead.
                                    weekendData.received = int.Parse(item2.Value.ToString());
                                    weekendRecordDic.Add(item2.Key, weekendData);
                                }
                                break;

                            // 节日特惠
                            case "Holiday":
                                Dictionary<string, object> dict = item.Value as Dictionary<string, object>;
                                if (dict != null)
                                {
                                    foreach (var item2 in dict)
                                    {
                                        int festivalID = 0;
                                        int recived = 0;
                                        if (int.TryParse(item2.Key, out festivalID))
                                        {
                                            if (int.TryParse(item2.Value.ToString(), out recived))
                                            {
                                                // Indexer assignment, so two keys that parse to the
                                                // same id, such as "7" and "07", keep whichever
                                                // comes last.
                                                holidayRecordDic[festivalID] = recived;
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Fields keep whatever was parsed before the failure; only the stack trace is
                // logged.
                Debug.LogError(e.StackTrace);
            }
        }

        /// <summary>
        /// True when there is no record for the key, or the bonus is unclaimed, or the product's
        /// diamond config has a resetDate that has passed while the first recharge came before it.
        /// Example: resetDate 1000, server time 1500 and firstRechargeTime 800 give true; with
        /// firstRechargeTime 1200 the result is false.
        /// </summary>
        public bool HasDiamondFirstPurchaseReward(string primaryKey)
        {
            if (!diamondRecordDic.ContainsKey(primaryKey))
            {
                return true;
            }
            DiamondRecord diamondRecord = diamondRecordDic[primaryKey];
            int rewardReceived_0Buy1 = diamondRecord.firstRwdReceived;
            if (rewardReceived_0Buy1 == 0)
            {
                return true;
            }

            double serverTimestamp = TimeManager.Inst.ServerTimestamp;
            // Resolves the primary key to a product id and then to its product config; products
            // that are not IAPProduct_Diamond have no reset date and fall through to false.
            IAP.IAPProduct iAPProduct = CfgDataCollection.GetIAPProductCfgData(true).Take(CfgDataCollection.GetProductIdCfgData(true).FindProductID(primaryKey));
            if (iAPProduct is IAP.IAPProduct_Diamond)
            {
                double resetDate = (iAPProduct as IAP.IAPProduct_Diamond).resetDate;
                if (serverTimestamp >= resetDate && diamondRecord.firstRechargeTime < resetDate)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// isPurchase 0 reads the stored flag, false if absent; any other value stores a new flag,
        /// true only for 1, and returns false. A null productId returns false before either path.
        /// </summary>
        public bool PreOperaDiamondIsFirstPurchase(string productId, int isPurchase = 0)
        {
            if (productId == null)
            {
                return false;
            }
            if (isPurchase == 0)
            {
                if (preRecord.ContainsKey(productId))
                {
                    return preRecord[productId];
                }
                else
                {
                    return false;
                }
            }
            else
            {
                bool falg = isPurchase == 1 ? true : false;
                if (preRecord.Count > 0)
                {
                    // Clearing before Add keeps at most one product in preRecord, so each write
                    // replaces the previous product's flag.
                    preRecord.Clear();
                }
                preRecord.Add(productId, falg);
                return false;
            }
        }

        public bool MonthlyCardPurchased()
        {
            //***此处的服务器时间是取决于网络网络是否同步的
            double serverTime = TimeManager.Inst.ServerTimestamp;
            // Strictly before expiry; at the exact expiry second the card counts as lapsed.
            if (serverTime < monthly_ExpireTime)
            {
                return true;
            }
            return false;
        }

        //返回月卡剩余的天数
        public int MonthlyCardRemain()
        {
            //***此处的取余是向下取整，尤其在剩余一点点时间的时候，会显示为“月卡剩余0天”，造成体验不好
            int remainTimestamp = (int)((monthly_ExpireTime - TimeManager.Inst.ServerTimestamp) / 86400);

            // The int cast truncates toward zero: 2.5 days left gives 2, and adding one while
            // today's reward is unclaimed shows 3. After expiry a fraction of a day below zero
            // also truncates to 0, and the card is not claimable then.
            if (CanReceiveMonthlyCard())
            {
                remainTimestamp += 1;
            }

            return remainTimestamp;
        }

        public bool CanReceiveMonthlyCard()
        {
            if (!MonthlyCardPurchased())
            {
                return false;
            }
            // Zone is added to the stored seconds before conversion, so the same-day test uses the
            // player's local calendar day rather than UTC.
            DateTime monthly_lastReceiveTimeAsLocalTime = TimeManager.UNIX_START.AddSeconds(monthly_lastReceiveTime + Singleton<UserProfile>.Inst.Zone);
            DateTime currentLocalTime = TimeManager.Inst.ClientTrustyNowTime;
            bool sameDay = TimeManager.IsSameDay(monthly_lastReceiveTimeAsLocalTime, currentLocalTime);
            if (sameDay)
            {
                return false;
            }
            return true;
        }

        public void ReceiveMonthlyCardReward()
        {
            if (CanReceiveMonthlyCard())
            {
                // Only sends the request; within this class only Load sets
                // monthly_lastReceiveTime.
                Client.Request("ReceiveMonthlyReward");
            }
        }

        public bool HasNovicePack()
        {
            // The opposite comparison to the monthly card, so the novice pack is still offered at
            // the exact expiry second.
            if (novice_ExpireTime < TimeManager.Inst.ServerTimestamp)
            {
                return false;
            }

            // True as soon as any configured NoviceOffer product is unclaimed; an empty config
            // list yields false.
            var novicePacks = CfgDataCollection.GetIAPProductCfgData(true).Take(IAP.IAPType.NoviceOffer);
            for (int i = 0, max = novicePacks.Count; i < max; i++)
            {
                var purchase = novicePacks[i];

                if (!novice_Received.Contains(purchase.primaryKey))
                {
                    return true;
                }
            }

            return false;
        }

        public bool HasNovicePackReceived(string primaryKey)
        {
            // Once the window has passed, packs that were claimed also report false.
            if (novice_ExpireTime < TimeManager.Inst.ServerTimestamp)
            {
                return false;
            }

            return novice_Received.Contains(primaryKey);
        }

        public double GetNoviceExpireTime()
        {
            return novice_ExpireTime;
        }

        public bool CanReceiveDailyOffer()
        {
            // Unlike the monthly card there is no purchase check; a timestamp of 0 maps to the
            // epoch day, so a never-claimed offer is available.
            DateTime daily_lastReceiveTimeAsLocalTime = TimeManager.UNIX_START.AddSeconds(lastReceivedDailyTimestamp + Singleton<UserProfile>.Inst.Zone);
            DateTime currentLocalTime = TimeManager.Inst.ClientTrustyNowTime;
            if (TimeManager.IsSameDay(daily_lastReceiveTimeAsLocalTime, currentLocalTime))
            {
                return false;
            }

            return true;
        }

        public bool HasWeekendOffer()
        {
            // The weekday comes from the device clock via DateTime.Today, not from server time
            // plus Zone as in the other checks.
            DayOfWeek weekDay = DateTime.Today.DayOfWeek;
            if (weekDay == DayOfWeek.Saturday || weekDay == DayOfWeek.Sunday)
            {
                foreach (var kv in weekendRecordDic)
                {
                    if (kv.Value.received == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool CanReceiveWeekendOffer(string primartyKey)
        {
            // No weekday check here; a key with no record returns false.
            if (weekendRecordDic.ContainsKey(primartyKey) && weekendRecordDic[primartyKey].received == 0)
            {
                return true;
            }
            return false;
        }

        public List<string> GetActiveWeekendOfferPack()
        {
            List<string> activePackIDList = new List<string>();
            // The list order follows the dictionary's enumeration order.
            foreach (var kv in weekendRecordDic)
            {
                if (kv.Value.received == 0)
                {
                    activePackIDList.Add(kv.Key);
                }
            }
            return activePackIDList;
        }

        public bool CanReceiveHolidayOffer(int festivalId)
        {
            int received = 0;
            // TryGetValue leaves received at 0 for an unknown festival, so such ids count as
            // available.
            holidayRecordDic.TryGetValue(festivalId, out received);
            return received <= 0;
        }
    }
}
