/*
 * Tracks the player's festival share task from server profile data. LoadProfile fills the last
 * share time, period id, received flag, today's count and total count, and the other methods
 * compare these with the current time and the active period config. ReceiveActivePeriodReward
 * checks the task state before sending its request, and the reward popup is built after the server
 * reports success, from whichever period is active at that moment.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using XLua;

namespace Dravinix
{
    [Hotfix]
	public class FestivalShareProfile : IShareRwdProfile
	{
        /// <summary>
        /// Unix seconds of the last counted share, read from "tm"; 0 maps to the Unix epoch, so it
        /// is never the same day as now.
        /// </summary>
        private double lastShareTime;
        private int id;
        private int received;
        private int count;
        private int totalCount;

		public FestivalShareProfile()
        {
            
        }

		public void LoadProfile(Dictionary<string, object> dict)
        {
            this.lastShareTime = 0;
            this.id = 0;
            this.received = 0;
            this.count = 0;
            this.totalCount = 0;

            // Fields are reset first, so a null dict gives all zeros, and a failing read leaves
            // zeros in the fields not yet read; with these zeros the task state is Unfinish.
            try
            {
                if (dict != null)
                {
                    this.lastShareTime = DataUtil.TryGetDouble(dict, "tm");
                    this.id = DataUtil.TryGetInt(dict, "id");
                    this.received = DataUtil.TryGetInt(dict, "rcv");
                    this.count = DataUtil.TryGetInt(dict, "amt");
                    this.totalCount = DataUtil.TryGetInt(dict, "tc");
                }
            }
            catch (System.Exception e)
            {
            }
        }

        /// <summary>
        /// Only shares counted today, within the active period, and reaching the target can be
        /// received; "rcv" then tells whether they were already received.
        /// </summary>
        public RewardTaskState GetActivePeriodTaskState()
        {
            DateTime nowTime = TimeManager.Inst.ClientTrustyNowTime;
            RewardSharePeriod cfg = CfgDataCollection.GetFestivalShareCfgData().GetActivePeriod(nowTime);
            // Shifting by the user's zone makes the day boundary the player's local midnight.
            DateTime lastShareTimeValue = TimeManager.UNIX_START.AddSeconds(this.lastShareTime + UserProfile.Inst.Zone);
            // With targetCount 5 and 5 shares today in the matching period, the state moves past
            // Unfinish; 4 shares, another period id or a share saved yesterday all give Unfinish.
            if (cfg == null || this.id != cfg.id || !TimeManager.IsSameDay(lastShareTimeValue, nowTime) || this.count < cfg.targetCount)
            {
                return RewardTaskState.Unfinish;
            }

            // "rcv" works as a flag: 0 means not yet received, and any other value counts as
            // received.
            if (this.received == 0)
            {
                return RewardTaskState.CanReceive;
            }

            // already received
            return RewardTaskState.Received;
        }

        public int GetTodaySharedCount()
        {
            DateTime nowTime = TimeManager.Inst.ClientTrustyNowTime;
            DateTime lastShareTimeValue = TimeManager.UNIX_START.AddSeconds(this.lastShareTime + UserProfile.Inst.Zone);
            // A count saved on an earlier day shows as 0 today.
            if (!TimeManager.IsSameDay(lastShareTimeValue, nowTime))
            {
                return 0;
            }

            return this.count;
        }

        public void ReceiveActivePeriodReward()
        {
            // The request is sent only in the CanReceive state; the local "received" flag is not
            // changed here.
            if (this.GetActivePeriodTaskState() == RewardTaskState.CanReceive)
            {
                // The continuation runs on the synchronization context captured here, so the
                // handler's page calls run there; an exception, including one from task.Result, is
                // only logged.
                Client.Request("ReceiveFestivalShareRwd").ContinueWith(task =>
                {
                    try
                    {
                        if (task.Result.Success)
                        {
                            this.HandleAfter_ReceiveActivePeriodReward();
                        }
                    }
                    catch (System.Exception e)
                    {
                        UnityEngine.Debug.LogError(e.StackTrace);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void HandleAfter_ReceiveActivePeriodReward()
        {
            // When the daily-activity page is not shown, a successful receive has no local effect
            // and sends no analytics event.
            if (PageMgr.IsPageActice("Task_DailyActivePage"))
            {
                RewardSharePeriod cfg = CfgDataCollection.GetFestivalShareCfgData().GetActivePeriod(TimeManager.Inst.ClientTrustyNowTime);
                if (cfg != null)
                {
                    string strReward = cfg.reward;
                    // The reward string holds a single "resId:amount" pair.
                    string[] strResult = strReward.Split(':');
                    ChestRewardResponseItem item = new ChestRewardResponseItem();
                    item.resId = strResult[0];
                    item.amount = Int32.Parse(strResult[1]);
                    GA.GameAnalysis.ActivityTotalRwd(new List<ChestRewardResponseItem>{item});
                    PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", new List<ChestRewardResponseItem>{item}));
                }
            }
        }

        /// <summary>
        /// Read from "tc" and returned without the day or period check that GetTodaySharedCount
        /// applies.
        /// </summary>
        public int GetTotalSharedCount()
        {
            return this.totalCount;
        }
	}
}
