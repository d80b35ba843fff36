/*
 * Counts how many times each festival voucher has been exchanged in the current exchange period.
 * LoadProfile reads the saved period id and the "et" count map, then Refresh clears the counts if
 * the active period's id differs. FestivalExchange checks the active period, the voucher, the
 * count limit and resource stock, then raises the local count before sending the request. After
 * the server reports success, a callback on the caller's synchronization context shows rewards and
 * records analytics.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using XLua;

namespace Dravinix
{
    [Hotfix]
	public class FestivalExchangeProfile : IFestivalExchangeProfile
	{
        /// <summary>
        /// Voucher id to number of exchanges made in the period stored in id.
        /// </summary>
        private Dictionary<int, int> exchangeTimesDic;
        private int id;

        public FestivalExchangeProfile()
        {
            this.exchangeTimesDic = new Dictionary<int, int>();
        }

		public void LoadProfile(Dictionary<string, object> content)
        {
            this.id = 0;
            this.exchangeTimesDic.Clear();

            try
            {
                Dictionary<string, object> dict = content;
                if (dict != null)
                {
                    this.id = DataUtil.TryGetInt(dict, "id");

                    Dictionary<string, object> etDict = DataUtil.TryGetDictionary(dict, "et");
                    if (etDict != null)
                    {
                        foreach (KeyValuePair<string, object> pair in etDict)
                        {
                            // A non-numeric key makes Int32.Parse throw. The catch below ends
                            // parsing but keeps entries already added, and Refresh still runs.
                            this.exchangeTimesDic[Int32.Parse(pair.Key)] = Convert.ToInt32(pair.Value);
                        }
                    }
                }
            }
            catch (Exception e)
            {
            }

            this.Refresh();
        }

        public int GetExchangeTimes(int voucherId)
        {
            int times = 0;
            this.exchangeTimesDic.TryGetValue(voucherId, out times);
            return times;
        }

        /// <summary>
        /// With no active period, the stored id and counts are left unchanged; they are cleared
        /// only when a different period is active.
        /// </summary>
        private void Refresh()
        {
            DateTime nowTime = TimeManager.Inst.ClientTrustyNowTime;
            FestivalExchangePeriod activePeriod = CfgDataCollection.GetFestivalExchangeCfgData().GetActivePeriod(nowTime);
            if (activePeriod == null)
            {
                return;
            }

            if (this.id != activePeriod.id)
            {
                this.id = activePeriod.id;
                this.exchangeTimesDic.Clear();
            }
        }

        public void FestivalExchange(int voucherId)
        {
            // Negative voucher ids are treated as voucher 0.
            if (voucherId < 0)
            {
                voucherId = 0;
            }

            //------------ 前置条件检查
            DateTime nowTime = TimeManager.Inst.ClientTrustyNowTime;
            FestivalExchangePeriod activePeriod = CfgDataCollection.GetFestivalExchangeCfgData().GetActivePeriod(nowTime);
            if (activePeriod == null)
            {
                return;
            }

            FestivalExchangeVoucher voucher = activePeriod.GetFestivalExchangeVoucher(voucherId);
            if (voucher == null)
            {
                return;
            }

            // Refreshing before the count is read makes counts from an earlier period start again
            // at 0.
            this.Refresh();
            int times = this.GetExchangeTimes(voucherId);
            if (times >= voucher.maxExchangeTimes)
            {
                return;
            }

            bool canExchange = true;
            // Every input resource must be in stock. One shortfall cancels the exchange without
            // any request.
            foreach (ActivityRes res in voucher.fromRes)
            {
                if (!ProfileMgr.RepositoryProfile.IsEnough(res.ID, res.Amount))
                {
                    canExchange = false;
                    break;
                }
            }

            if (!canExchange)
            {
                return;
            }

            //------------- 本地修改
            // 必须先本地修改，这样如果用户手动退出游戏，数据不至于数据不一致
            this.exchangeTimesDic[voucherId] = times + 1;

            // The count is not lowered again if the request fails or throws. The continuation runs
            // on the captured context, so the page and popup calls happen on the calling thread.
            Client.Request("FestivalExchange", activePeriod.id, voucherId).ContinueWith(task =>
            {
                try
                {
                    if (task.Result.Success)
                    {
                        this.HandleAfter_FestivalExchange(voucherId);
                    }
                }
                catch (System.Exception e)
                {
                    UnityEngine.Debug.LogError(e.StackTrace);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void HandleAfter_FestivalExchange(int voucherId)
        {
            DateTime nowTime = TimeManager.Inst.ClientTrustyNowTime;
            // The period is looked up again at reply time, not taken from the request.
            FestivalExchangePeriod activePeriod = CfgDataCollection.GetFestivalExchangeCfgData().GetActivePeriod(nowTime);
            FestivalExchangeVoucher voucher = activePeriod.GetFestivalExchangeVoucher(voucherId);
            if (voucher == null)
            {
                return;
            }

            List<ActivityRes> toRes = voucher.toRes;
            int count = toRes.Count;

            // The reward popup appears only while the daily activity page is open. Analytics are
            // sent whenever the voucher is found.
            if (PageMgr.IsPageActice("Task_DailyActivePage"))
            {
                List<ChestRewardResponseItem> rewardList = new List<ChestRewardResponseItem>();
                for (int i = 0; i < count; ++i)
                {
                    ActivityRes activityRes = toRes[i];
                    ChestRewardResponseItem item = new ChestRewardResponseItem();
                    item.resId = activityRes.ID;
                    item.amount = activityRes.Amount;
                    rewardList.Add(item);
                }

                GA.GameAnalysis.ActivityTotalRwd(rewardList);
                PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", rewardList));
            }
            GA.GameAnalysis.GA_FestivalExchange(activePeriod.id, voucherId);
        }

        public void AddExchangeTime(int voucherId)
        {
            // Only vouchers already in the dictionary are raised; one with no entry stays at 0.
            if (this.exchangeTimesDic.ContainsKey(voucherId))
            {
                this.exchangeTimesDic[voucherId]++;
            }
        }
	}
}
