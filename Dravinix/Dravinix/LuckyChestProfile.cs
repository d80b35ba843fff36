/*
 * Tracks purchase state for each lucky chest and decides whether a chest is free, charged
 * priceValueSec, or charged priceValue right now. Load rebuilds the id-to-record map from JSON.
 * IsFreeNow and IsHalfPriceNow compare the server timestamp with a record's reset start and the
 * configured reset interval. PurchaseLuckyChest applies the same timing rules to update the record
 * and deduct the price locally, then sends the purchase request. The reply is handled on the
 * captured synchronization context, where rewards are parsed, sent to analytics and shown in
 * either a reward popup or a plane animation popup built from ChestRewardResponseItem entries.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using VelviVo;

namespace Dravinix
{
    public class LuckyChestProfile : JsonProfile, ILuckyChestProfile
    {
        /// <summary>
        /// Maps chest id to its purchase record. Load fills it and PurchaseLuckyChest updates it in
        /// place, so local state changes before the server replies.
        /// </summary>
        private Dictionary<int, LuckyChestRecordItem> dataDic = new Dictionary<int, LuckyChestRecordItem>();

        public LuckyChestProfile()
        {
        }

        protected override void Load(string jsonContent)
        {
            // Clearing first means an empty or unparseable payload leaves no stale records.
            // Entries added before an exception stay in the map.
            dataDic.Clear();
            try
            {
                // The expected shape is an object keyed by chest id as a string. Each value is an
                // object whose "tm", "cnt" and "tCnt" fields fill resetStartTime, purchaseCnt and
                // totalPurchaseCnt, each defaulting to 0.
                var data = MiniJSON.Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (data == null)
                {
                    return;
                }
                foreach(var pair in data)
                {
                    var id = 0;
                    // Keys that are not integers, and values that are not objects, are skipped
                    // without aborting the rest of the load.
                    if (!int.TryParse(pair.Key, out id))
                    {
                        continue;
                    }
                    var recordDic = pair.Value as Dictionary<string,object>;
                    if (recordDic == null)
                    {
                        continue;
                    }
                    var record = new LuckyChestRecordItem();
                    record.resetStartTime = DataUtil.TryGetDouble(recordDic, "tm", 0);
                    record.purchaseCnt = DataUtil.TryGetInt(recordDic, "cnt", 0);
                    record.totalPurchaseCnt = DataUtil.TryGetInt(recordDic, "tCnt", 0);
                    dataDic[id] = record;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("数据载入错误," + e.StackTrace);
                Debug.LogError(GetType() + " => " + jsonContent);
            }
        }

        /// <summary>
        /// Returns null when the chest has no record yet; callers treat that as never purchased.
        /// </summary>
        private LuckyChestRecordItem GetRecordItem(int id)
        {
            LuckyChestRecordItem item = null;
            dataDic.TryGetValue(id, out item);
            return item;
        }

        /// <summary>
        /// Returns true when config exists, resetInterval is not negative, and either there is no
        /// record or the interval has elapsed. timeToNextFree stays -1 unless a record is compared.
        /// Example: resetInterval 86400, resetStartTime 1000, now 50000 gives passTime 49000 and
        /// timeToNextFree 37400, so the chest is not free. A negative interval means the chest is
        /// never free.
        /// </summary>
        public bool IsFreeNow(int id, out double timeToNextFree)
        {
            timeToNextFree = -1;
            var cfgItem = CfgDataCollection.GetLuckyChestCfgData(true).GetCfgItem(id);
            if (cfgItem == null)
            {
                return false;
            }
            if (cfgItem.resetInterval < 0)
            {
                return false;
            }
            var item = GetRecordItem(id);
            if (item == null)
            {
                return true;
            }
            var currTime = MonoSingleton<TimeManager>.Inst.ServerTimestamp;
            var passTime = currTime - item.resetStartTime;
            timeToNextFree = cfgItem.resetInterval - passTime;
            if (timeToNextFree > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only while the chest is in cooldown (IsFreeNow is false with a positive wait) and
        /// the record's purchaseCnt is exactly 1. That is the same case PurchaseLuckyChest charges
        /// priceValueSec for.
        /// </summary>
        public bool IsHalfPriceNow(int id)
        {
            var temp = false;
            var time = 0d; 
            var isFreeNow = IsFreeNow(id, out time);
            if (!isFreeNow && time > 0)
            {
                var record = GetRecordItem(id);
                if (record == null)
                {
                    temp = true;
                }
                else if (record.purchaseCnt == 1)
                {
                    temp = true;
                }
            }
            return temp;
        }

        /// <summary>
        /// The record and the resource deduction are applied before the request is sent. The
        /// failure path only calls OnPurchaseFailed and leaves both as set here.
        /// </summary>
        public void PurchaseLuckyChest(int id)
        {
            var cfgItem = CfgDataCollection.GetLuckyChestCfgData(true).GetCfgItem(id);
            if (cfgItem == null)
            {
                return;
            }
            var currTime = MonoSingleton<TimeManager>.Inst.ServerTimestamp;
            var record = GetRecordItem(id);
            if(record == null)
            {
                // A new record starts at time 0, so for a timed chest passTime equals the whole
                // timestamp. The first purchase therefore takes the free branch.
                record = new LuckyChestRecordItem();
                record.resetStartTime = 0;
                record.purchaseCnt = 0;
                record.totalPurchaseCnt = 0;
            }
            var purchaseValue = 0;
            // For chests with a negative interval, each purchase costs priceValue and restamps
            // resetStartTime.
            if (cfgItem.resetInterval < 0)
            {
                purchaseValue = cfgItem.priceValue;
                record.purchaseCnt ++;
                record.resetStartTime = currTime;
            }
            else
            {
                var passTime = currTime - record.resetStartTime;
                var timeToNextFree = cfgItem.resetInterval - passTime;
                //check如果当前不为免费状态

                if(timeToNextFree > 0)
                {
                    if (record.purchaseCnt == 1)
                    {
                        purchaseValue = cfgItem.priceValueSec;
                    }
                    else
                    {
                        purchaseValue = cfgItem.priceValue;
                    }
                    record.purchaseCnt ++;
                }
                //如果当前为免费状态
                else
                {
                    // A free open restarts the cooldown from now and resets the cycle count to 1.
                    record.resetStartTime = currTime;
                    record.purchaseCnt = 1;
                    purchaseValue = 0;
                }
            }
            record.totalPurchaseCnt ++;
            dataDic[id] = record;
            // Nothing is deducted for free opens or when the configured price is zero or negative.
            if (purchaseValue > 0)
            {
                ResHelper.SubResAmount(cfgItem.priceType, purchaseValue);
            }

            var request = Client.Request("PurchaseLuckyChest", id);
            // The continuation runs on the synchronization context captured when this is called,
            // so the page and popup calls below run in the caller's context.
            request.ContinueWith((task) =>
            {
                try
                {
                    var result = task.Result;
                    if (result.Success)
                    {
                        // A successful reply without the reward key shows nothing. An exception,
                        // including one thrown by task.Result on a faulted task, is logged and
                        // handled as a failure.
                        if (result.ContainsKey("#luckyChestRwd"))
                        {
                            var tmpList = result["#luckyChestRwd"] as List<object>;
                            HandleAfter_PurchaseLuckyChest(tmpList, cfgItem);
                        }
                    }
                    else
                    {
                        OnPurchaseFailed();
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.StackTrace);
                    OnPurchaseFailed();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Notifies the lucky chest page only when GetPage returns an instance.
        /// </summary>
        private void OnPurchaseFailed()
        {
            var page = PageMgr.GetPage("LuckyChestPage", null, false, null) as LuckyChestPage;
            if (page != null)
            {
                page.OnPurchaseFailed();
            }
        }

        /// <summary>
        /// A null list shows nothing. Non-object entries are skipped, and every other entry is sent
        /// to analytics and added to rewardList. The plane animation popup is chosen if any reward
        /// id starts with "FJ_"; otherwise the plain reward popup is used.
        /// </summary>
        private void HandleAfter_PurchaseLuckyChest(List<object> tmpList, LuckyChestCfgItem cfgItem)
        {
            if (tmpList != null)
            {
                var rewardList = new List<ChestRewardResponseItem>();
                var gotPlane = false;
                foreach (var item in tmpList)
                {
                    var resItem = item as Dictionary<string, object>;
                    if (resItem == null)
                    {
                        continue;
                    }
                    var rewardItem = new ChestRewardResponseItem();
                    var resId = DataUtil.TryGetString(resItem, "resId", string.Empty);
                    rewardItem.resId = resId;
                    rewardItem.amount = DataUtil.TryGetInt(resItem, "amt", 0);
                    rewardItem.extra = DataUtil.TryGetInt(resItem, "ext", 0);
                    bool isConvert = false;
                    // extra equal to 1 marks a converted reward. Its message is kept and the flag
                    // is passed to the page together with the plane id.
                    if(rewardItem.extra == 1)
                    {
                        rewardItem.extraMsg = DataUtil.TryGetString(resItem, "msg", string.Empty);
                        isConvert = true;
                    }
                    GA.GameAnalysis.GiveData(rewardItem.resId, rewardItem.amount, "幸运宝箱物品奖励" + GA.GAHelper.GetBoxName(cfgItem.id));
                    
                    rewardList.Add(rewardItem);
                    if (resId.StartsWith("FJ_"))
                    {
                        gotPlane = true;
                        var planeId = 0;
                        // The plane id is the text after the first underscore, so "FJ_105" gives
                        // 105. If that text is not an integer, the page and message steps are
                        // skipped, but analytics still run with planeId 0.
                        if (int.TryParse(resId.Split('_')[1], out planeId))
                        {
                            var page = PageMgr.GetPage("LuckyChestPage", null, false, null) as LuckyChestPage;
                            if (page != null && page.Shown)
                            {
                                page.RecordLastGotPlane(planeId, isConvert);
                            }
                            var pCat = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(planeId);
                            // Only planes in category S or X trigger the broadcast message
                            // carrying the user's alias.
                            if (pCat == PlaneCategory.S || pCat == PlaneCategory.X)
                            {
                                MonoSingleton<MessageHandler>.Inst.SendLuckyChestMsg(Singleton<UserProfile>.Inst.UserAlias, planeId, false);
                            }
                        }
                        var boxName = GA.GAHelper.GetBoxName(cfgItem.id);
                        GA.GameAnalysis.RecordLuckyChestRwd(boxName + "飞机获取", boxName + GA.GAHelper.GetPlaneName(planeId));
                    }
                }

                if (!gotPlane)
                {
                    PageMgr.ShowPopPage("PopPage_ShowReward",PageParam.Hash("rewardList", rewardList,
                    "hasPlane", false,
                    "detail", "幸运宝箱抽奖"));
                }
                else
                {
                    PageMgr.ShowPopPage("PopPage_LuckyPlaneAnim", PageParam.Hash(
                    "rewardList", rewardList,
                    "detail", "幸运宝箱抽奖"));
                }
                
            }
        }
    }

    /// <summary>
    /// Data holder for one reward. MedalOfHonorProfile also builds one for its single-item reward
    /// popup.
    /// </summary>
    public class ChestRewardResponseItem
    {
        public string resId;
        public int amount;
        public int extra;
        public string extraMsg;

        public ChestRewardResponseItem()
        {
        }

        public override string ToString()
        {
            return string.Format("[ChestRewardResponseItem: resId={0}, amount={1}, extra={2}, extraMsg={3}]", resId, amount, extra, extraMsg);
        }
    }
}
