/*
 * Handles period-based reward tasks whose active period comes from the BigFightRwd config; claims
 * are sent as a server request. On a successful receive it shows the reward popup, but only while
 * the daily active page is open, and it always records an analytics event. The task list is not
 * reset daily.
 */
using System;
using System.Threading.Tasks;

namespace Dravinix
{
	public class BigFightRwdProfile : OARewardTaskProfile
	{
        private static XLua.DelegateBridge __Hotfix0_GetCurrentActivePeriod;
        private static XLua.DelegateBridge __Hotfix0_DoReceiveRequest;
        private static XLua.DelegateBridge __Hotfix0_HandleAfterReceiveSuccess;
        private static XLua.DelegateBridge __Hotfix0_NeedResetEveryDay;

        public BigFightRwdProfile() : base()
        {

        }
        protected override OARewardTaskPeriod GetCurrentActivePeriod(DateTime dateTime)
        {
            XLua.DelegateBridge a = __Hotfix0_GetCurrentActivePeriod;
            if (a != null)
            {
                return (OARewardTaskPeriod)a.__Gen_Delegate_Imp836(this, dateTime);
            }

            // The period lookup is driven entirely by config for the given time.
            return CfgDataCollection.GetBigFightRwdCfgData(true).GetActivePeriod(dateTime);
		}

		protected override void DoReceiveRequest(int periodId, int taskIdx)
		{
            XLua.DelegateBridge a = __Hotfix0_DoReceiveRequest;
            if (a != null)
            {
                a.__Gen_Delegate_Imp73(this, periodId, taskIdx); return;
            }

            // The continuation is scheduled on the caller's synchronization context, so the page
            // and popup work in HandleAfterReceiveSuccess runs there. A faulted request surfaces
            // as an exception from task.Result and is only logged.
            Client.Request("ReceiveBigFightRwd", new object[] { periodId, taskIdx }).ContinueWith(task =>
			{
				try
				{
					if (task.Result.Success)
					{
						HandleAfterReceiveSuccess(periodId, taskIdx);
					}
				}
				catch (Exception ex) { Debugger.LogError(ex.StackTrace); }
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		private void HandleAfterReceiveSuccess(int periodId, int taskIdx)
		{
            XLua.DelegateBridge a = __Hotfix0_HandleAfterReceiveSuccess;
            if (a != null)
            {
                a.__Gen_Delegate_Imp73(this, periodId, taskIdx); return;
            }

            if (PageMgr.IsPageActice("Task_DailyActivePage"))
			{
				var cfgData = CfgDataCollection.GetBigFightRwdCfgData(true);
				var thePeriod = cfgData.GetPeriod(periodId);
				if (thePeriod != null)
				{
					var rwdData = thePeriod.taskList[taskIdx].reward;
					// Reward text has the form "resId:amount"; for example "gold:100" gives resId
					// gold and amount 100. A missing amount or an out-of-range taskIdx throws, and
					// the continuation logs it.
					var rwdDataArrs = rwdData.Split(':');
					var resp = new ChestRewardResponseItem();
					resp.resId = rwdDataArrs[0];
					resp.amount = int.Parse(rwdDataArrs[1]);

					GA.GameAnalysis.ActivityTotalRwd(new System.Collections.Generic.List<ChestRewardResponseItem> { resp });

					PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", new System.Collections.Generic.List<ChestRewardResponseItem> { resp }));
				}
			}

			// Recorded whether or not the page was open.
			GA.GameAnalysis.GA_ReceiveBigFightRwd(periodId, taskIdx);
		}

        protected override bool NeedResetEveryDay()
        {
            XLua.DelegateBridge a = __Hotfix0_NeedResetEveryDay;
            if (a != null)
            {
                return (bool)a.__Gen_Delegate_Imp67(this);
            }
            // Returning false keeps task progress across days.
            return false;
        }
    }
}
