/*
 * Supplies the daily festival fight reward activity to OARewardTaskProfile: a config lookup for
 * the period active at a given time, the ReceiveDailyFFRwd server request for one task of a
 * period, and true for the daily-reset flag. After a successful request, the handler shows the
 * task's reward popup if the daily active page is open and logs the claim to analytics.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Dravinix
{
    public class DailyFestivalFightRwdProfile : OARewardTaskProfile
    {
        protected override OARewardTaskPeriod GetCurrentActivePeriod(DateTime dateTime)
        {
            return CfgDataCollection.GetDailyFestivalFightRwdCfgData().GetActivePeriod(dateTime);
        }

        protected override void DoReceiveRequest(int periodId, int taskIdx)
        {
            // The continuation runs on the caller's synchronization context; failures, including a
            // faulted task surfaced through task.Result, are logged.
            Client.Request("ReceiveDailyFFRwd", periodId, taskIdx).ContinueWith(task =>
            {
                try
                {
                    if (task.Result.Success)
                    {
                        HandleAfter_ReceiveDailyFFRwd(periodId, taskIdx);
                    }
                }catch(Exception e)
                {
                    Debugger.LogError(e.StackTrace);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void HandleAfter_ReceiveDailyFFRwd(int periodId, int taskIdx)
        {
            // The popup is shown only while Task_DailyActivePage is active; the analytics call at
            // the end runs either way.
            if (PageMgr.IsPageActice("Task_DailyActivePage"))
            {
                var periodItem = CfgDataCollection.GetDailyFestivalFightRwdCfgData().GetPeriod(periodId);
                if (periodItem != null)
                {
                    // taskIdx indexes the period's taskList directly. The reward text is
                    // comma-separated resId:amount pairs, so "a:5,b:1" gives two items with
                    // amounts 5 and 1.
                    var strRwd = periodItem.taskList[taskIdx].reward;
                    var listRwd = new List<ChestRewardResponseItem>();
                    var strList = strRwd.Split(',');
                    for (int i = 0, srclen = strList.Length; i < srclen; ++i)
                    {
                        var src = strList[i];
                        var single = src.Split(':');
                        var item = new ChestRewardResponseItem();
                        item.resId = single[0];
                        item.amount = int.Parse(single[1]);
                        listRwd.Add(item);
                    }
                    GA.GameAnalysis.ActivityTotalRwd(listRwd);
                    PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", listRwd));
                }
            }

            //GA
            GA.GameAnalysis.GA_ReceiveDailyFFRwd(periodId, taskIdx);
        }

        /// <summary>
        /// Answers true to the base class's daily-reset query.
        /// </summary>
        protected override bool NeedResetEveryDay()
        {
            return true;
        }
    }

}
