/*
 * Supplies the daily recharge reward config, claim request and daily-reset flag to the
 * OARewardTaskProfile hooks it overrides. A claim sends the period id and task index to the
 * server. On success, the continuation runs on the captured synchronization context. It builds
 * popup items from that task's reward string only while the daily active page is open. Every
 * method first checks its static bridge field; when one is set, the call is handed to it and the
 * local body is skipped.
 */
using GameFramework;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Dravinix;
using XLua;

namespace Dravinix
{
    /// <summary>
    /// Daily top-up reward tasks; the base class drives period and task logic, and this subclass
    /// supplies config, the claim request and a daily reset.
    /// </summary>
    public class DailyRechargeRwdProfile : OARewardTaskProfile
    {
        public DailyRechargeRwdProfile()
        {
			if (_c__Hotfix0_ctor != null)
			{
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
                return;
			}
        }

        protected override OARewardTaskPeriod GetCurrentActivePeriod(DateTime dateTime)
        {
			if (__Hotfix0_GetCurrentActivePeriod != null)
			{
                return __Hotfix0_GetCurrentActivePeriod.__Gen_Delegate_Imp836(this, dateTime);
			}

			// Which period is active for the given time is decided wholly by the recharge config.
			return CfgDataCollection.GetDailyRechargeRwdCfgData().GetActivePeriod(dateTime);
        }
        protected override void DoReceiveRequest(int periodId, int taskIdx)
        {
			if (__Hotfix0_DoReceiveRequest != null)
			{
                __Hotfix0_DoReceiveRequest.__Gen_Delegate_Imp73(this, periodId, taskIdx);
                return;
			}

			// FromCurrentSynchronizationContext throws when the calling thread has no
			// synchronization context, so this must be called from the thread that owns one.
			Client.Request("ReceiveDailyRechargeRwd", periodId, taskIdx).ContinueWith(task =>
			{
				try
				{
					// Reading Result on a faulted request throws, and the catch below only logs
					// the stack trace.
					if (task.Result.Success)
					{
						HandleAfter_ReceiveDailyRechargeRwd(periodId, taskIdx);
					}
				}
				catch (Exception e)
				{
					Debugger.LogError(e.StackTrace);
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());

			// This analytics event fires as soon as the request is sent, before and regardless of
			// the server's result.
			GA.GameAnalysis.GA_ReceiveDailyRechargeRwd(periodId, taskIdx);
        }
        protected override bool NeedResetEveryDay()
        {
			if (__Hotfix0_NeedResetEveryDay != null)
			{
                return __Hotfix0_NeedResetEveryDay.__Gen_Delegate_Imp67(this);
			}

			// A constant true, so a script bridge is the only way to turn the daily reset off.
			return true;
        }
        /// <summary>
        /// Reward strings hold comma-separated "resId:amount" pairs, e.g. "gold:100,diamond:5"
        /// gives two popup items; taskIdx must be a valid index into taskList.
        /// </summary>
        private void HandleAfter_ReceiveDailyRechargeRwd(int periodId, int taskIdx)
        {
			if (__Hotfix0_HandleAfter_ReceiveDailyRechargeRwd != null)
			{
                __Hotfix0_HandleAfter_ReceiveDailyRechargeRwd.__Gen_Delegate_Imp73(this, periodId, taskIdx);
                return;
			}

			if (PageMgr.IsPageActice("Task_DailyActivePage"))
			{
				// The period is looked up again by id, not by the current time, so a claim
				// answered after the day changes still resolves its own period.
				OARewardTaskPeriod period = CfgDataCollection.GetDailyRechargeRwdCfgData().GetPeriod(periodId);
				if (period != null)
				{
					string rwd = period.taskList[taskIdx].reward;
					List<ChestRewardResponseItem> rwdList = new List<ChestRewardResponseItem>();

					string[] allRwds = rwd.Split(',');

					for (int i = 0, len = allRwds.Length; i < len; i++)
					{
						string perItemString = allRwds[i];
						// A pair without a colon, or a non-numeric amount, throws before any popup
						// is shown; e.g. "diamond:5" gives resId diamond and amount 5.
						string[] perItemFaceAmount = perItemString.Split(':');

						ChestRewardResponseItem rewardItem = new ChestRewardResponseItem();
						rewardItem.resId = perItemFaceAmount[0];
						rewardItem.amount = int.Parse(perItemFaceAmount[1]);

						rwdList.Add(rewardItem);
					}

					// Reward analytics sit inside the page-open branch, so claims made with the
					// page closed send no ActivityTotalRwd event.
					GA.GameAnalysis.ActivityTotalRwd(rwdList);
					PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", rwdList));
				}
			}
        }

		/// <summary>
		/// A null bridge means the local method body runs.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_GetCurrentActivePeriod;
		private static DelegateBridge __Hotfix0_DoReceiveRequest;
		private static DelegateBridge __Hotfix0_NeedResetEveryDay;
		private static DelegateBridge __Hotfix0_HandleAfter_ReceiveDailyRechargeRwd;
	}
}
