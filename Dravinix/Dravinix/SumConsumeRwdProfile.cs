/*
 * Specialises OARewardTaskProfile for the cumulative-consumption reward activity. The active
 * period for a date comes from the SumConsumeRwd config. A claim posts ReceiveSumConsumeRwd with
 * the period id and task index. On success, a continuation on the caller's synchronization context
 * shows the parsed rewards in a popup while the daily active page is open, and always records a
 * claim analytics event.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Dravinix;

namespace Dravinix
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using XLua;

    [Hotfix]
    public class SumConsumeRwdProfile : OARewardTaskProfile
    {
        protected override OARewardTaskPeriod GetCurrentActivePeriod(DateTime dateTime) => 
            CfgDataCollection.GetSumConsumeRwdCfgData(true).GetActivePeriod(dateTime);

        protected override void DoReceiveRequest(int periodId, int taskIdx)
        {
            Client.Request("ReceiveSumConsumeRwd", new object[] { periodId, taskIdx }).ContinueWith(delegate (Task<JsonRPCResult> task) {
                // Exceptions from reading the result or handling the rewards are logged with their
                // stack trace and not rethrown.
                try
                {
                    if (task.Result.Success)
                    {
                        this.HandleAfter_ReceiveSumConsumeRwd(periodId, taskIdx);
                    }
                }
                catch (Exception ex)
                {
                    Debugger.LogError(ex.StackTrace);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void HandleAfter_ReceiveSumConsumeRwd(int periodId, int taskIdx)
        {
            // The reward popup and the reward analytics run only while this page is active; the
            // claim event at the end always runs.
            if (PageMgr.IsPageActice("Task_DailyActivePage"))
            {
                OARewardTaskPeriod period = CfgDataCollection.GetSumConsumeRwdCfgData(true).GetPeriod(periodId);
                if (period != null)
                {
                    // taskIdx indexes taskList directly, so it must be within range for this
                    // period.
                    string reward = period.taskList[taskIdx].reward;
                    List<ChestRewardResponseItem> rewards = new List<ChestRewardResponseItem>();
                    // Rewards are "resId:amount" pairs separated by commas; each amount must parse
                    // as an int.
                    foreach (string str2 in reward.Split(new char[] { ',' }))
                    {
                        string[] item = str2.Split(new char[] { ':' });
                        ChestRewardResponseItem item2 = new ChestRewardResponseItem();
                        item2.resId = item[0];
                        item2.amount = int.Parse(item[1]);
                        rewards.Add(item2);
                    }
                    GA.GameAnalysis.ActivityTotalRwd(rewards);
                    PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", rewards));
                }
            }
            GA.GameAnalysis.GA_ReceiveSumConsumeRwd(periodId, taskIdx);
        }

        /// <summary>
        /// Returns false to the base class's daily-reset check.
        /// </summary>
        protected override bool NeedResetEveryDay() => 
            false;
    }
}
