/*
 * Implements a reward-task profile for the "SumFestivalFightRwd" activity on top of
 * OARewardTaskProfile. Each method first checks its own static DelegateBridge field. If that field
 * is set, the XLua delegate runs in place of the C# body. Otherwise, active periods come from the
 * config collection by date. Claiming a reward sends a server request, and a successful reply
 * leads to HandleAfter_ReceiveSumFFRwd, which may show a reward popup and then reports analytics.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using XLua;
using Dravinix;
using UnityEngine;

namespace Dravinix
{
    public class SumFestivalFightRwdProfile : OARewardTaskProfile
    {
        public SumFestivalFightRwdProfile() : base()
        {
            var luafunc = _c__Hotfix0_ctor;
            if (luafunc != null)
            {
                luafunc.__Gen_Delegate_Imp70(this);
            }
        }

        protected override OARewardTaskPeriod GetCurrentActivePeriod(System.DateTime dateTime)
        {
            var luafunc = __Hotfix0_GetCurrentActivePeriod;
            if (luafunc != null)
            {
                return luafunc.__Gen_Delegate_Imp836(this, dateTime);
            }
            
    		return CfgDataCollection.GetSumFestivalFightRwdCfgData(true).GetActivePeriod(dateTime);
        }

        protected override void DoReceiveRequest(int periodId, int taskIdx)
        {
            var luafunc = __Hotfix0_DoReceiveRequest;
            if (luafunc != null)
            {
                luafunc.__Gen_Delegate_Imp73(this, periodId, taskIdx);
                return;
            }
            
			// The continuation is scheduled on the synchronization context current at call time,
			// so the popup and analytics calls run on the calling thread's context rather than a
			// thread-pool thread.
			Client.Request("ReceiveSumFFRwd", new object[] { periodId, taskIdx }).ContinueWith(task =>
            {
                try
                {
                    // Reading Result on a faulted task throws, and the catch below logs that stack
                    // trace; a reply whose Success is false does nothing.
                    if (task.Result.Success)
                    {
                        //处理奖励
                        HandleAfter_ReceiveSumFFRwd(periodId, taskIdx);
                    }
                }
                catch (System.Exception ex)
                {
                    Debugger.LogError(ex.StackTrace);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        void HandleAfter_ReceiveSumFFRwd(int periodId, int taskIdx)
        {
            var luafunc = __Hotfix0_HandleAfter_ReceiveSumFFRwd;
            if (luafunc != null)
            {
                luafunc.__Gen_Delegate_Imp73(this, periodId, taskIdx);
                return;
            }
            
			// The popup is shown only while the daily-active page is open; the analytics call at
			// the end runs either way.
			if (PageMgr.IsPageActice("Task_DailyActivePage"))
            {
                OARewardTaskPeriod period = CfgDataCollection.GetSumFestivalFightRwdCfgData(true).GetPeriod(periodId);
                if (period != null)
                {
                    string reward = period.taskList[taskIdx].reward;
                    List<ChestRewardResponseItem> rewards = new List<ChestRewardResponseItem>();
                    // The reward string is comma-separated "resId:amount" pairs, so "a:3,b:5"
                    // yields two items, a with amount 3 and b with amount 5.
                    string[] rewardTmp = reward.Split(',');
                    for(int i = 0, n = rewardTmp.Length; i < n; ++i)
                    {
                        string[] rewardInfo = rewardTmp[i].Split(':');
                        ChestRewardResponseItem rwd = new ChestRewardResponseItem();
                        rwd.resId = rewardInfo[0];
                        rwd.amount = int.Parse(rewardInfo[1]);
                        rewards.Add(rwd);
                    }
                    GA.GameAnalysis.ActivityTotalRwd(rewards);
                    PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", rewards));
                }
            }
            
            GA.GameAnalysis.GA_ReceiveSumFFRwd(periodId, taskIdx);
        }

        protected override bool NeedResetEveryDay()
        {
            var luafunc = __Hotfix0_NeedResetEveryDay;
            if (luafunc != null)
            {
                return luafunc.__Gen_Delegate_Imp67(this);
            }
            
            return false;
        }

		/// <summary>
		/// These fields stay null unless XLua assigns them; a non-null value replaces the matching
		/// C# method body.
		/// </summary>
		static DelegateBridge __Hotfix0_GetCurrentActivePeriod = null;

		static DelegateBridge __Hotfix0_DoReceiveRequest = null;

		static DelegateBridge __Hotfix0_HandleAfter_ReceiveSumFFRwd = null;

		static DelegateBridge __Hotfix0_NeedResetEveryDay = null;

        static DelegateBridge _c__Hotfix0_ctor = null;
    }
}
