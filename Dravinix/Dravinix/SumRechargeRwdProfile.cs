/*
 * Claims task rewards for the activity described by the SumRechargeRwd config. The active period
 * is looked up from that config by date. A claim sends a "ReceiveSumRechargeRwd" request with the
 * period id and task index. On success, the task's reward string is parsed into items for a popup
 * and an analytics record. Each method first checks its static DelegateBridge, and when one is set
 * the call is handed to it and the C# body below is skipped.
 */
namespace Dravinix {
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using XLua;

    public class SumRechargeRwdProfile: OARewardTaskProfile {
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_GetCurrentActivePeriod;
        private static DelegateBridge __Hotfix0_DoReceiveRequest;
        private static DelegateBridge __Hotfix0_HandleAfter_ReceiveSumRechargeRwd;
        private static DelegateBridge __Hotfix0_NeedResetEveryDay;

        public SumRechargeRwdProfile() {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp70(this);
            }
        }

        protected override OARewardTaskPeriod GetCurrentActivePeriod(DateTime dateTime) {
            DelegateBridge bridge = __Hotfix0_GetCurrentActivePeriod;
            if (bridge != null) {
                return bridge.__Gen_Delegate_Imp836(this, dateTime);
            }
            // The period comes straight from config for the given date. This class keeps no period
            // state of its own.
            return CfgDataCollection.GetSumRechargeRwdCfgData(true).GetActivePeriod(dateTime);
        }

        protected override void DoReceiveRequest(int periodId, int taskIdx) {
            DelegateBridge bridge = __Hotfix0_DoReceiveRequest;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp73(this, periodId, taskIdx);
            } else {
                // The continuation is scheduled on the caller's synchronization context, so this
                // must be called from a thread that has one, or FromCurrentSynchronizationContext
                // throws. Reading task.Result inside the try means a faulted request is only
                // logged by its stack trace. A parse error in the handler below is logged the same
                // way.
                Client.Request("ReceiveSumRechargeRwd", new object[] { periodId, taskIdx }).ContinueWith(task => {
                    try {
                        if (task.Result.Success) {
                            this.HandleAfter_ReceiveSumRechargeRwd(periodId, taskIdx);
                        }
                    } catch (Exception exception) {
                        Debugger.LogError(exception.StackTrace);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void HandleAfter_ReceiveSumRechargeRwd(int periodId, int taskIdx) {
            DelegateBridge bridge = __Hotfix0_HandleAfter_ReceiveSumRechargeRwd;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp73(this, periodId, taskIdx);
                return;
            }
            // The reward popup is shown only while the daily-active page is open and the period id
            // still resolves. The analytics call after this block runs either way.
            if (PageMgr.IsPageActice("Task_DailyActivePage")) {
                OARewardTaskPeriod period = CfgDataCollection.GetSumRechargeRwdCfgData(true).GetPeriod(periodId);
                if (period != null) {
                    string reward = period.taskList[taskIdx].reward;
                    List<ChestRewardResponseItem> list = new List<ChestRewardResponseItem>();
                    // The reward string is comma-separated "resId:amount" pairs. For example,
                    // "gold:200,powerShard:4" yields two items, gold 200 and powerShard 4. An
                    // entry without a ':' part throws on parts[1].
                    string[] entries = reward.Split(new char[] { ',' });
                    for (int i = 0; i < entries.Length; i++) {
                        string[] parts = entries[i].Split(new char[] { ':' });
                        ChestRewardResponseItem item = new ChestRewardResponseItem();
                        item.resId = parts[0];
                        item.amount = int.Parse(parts[1]);
                        list.Add(item);
                    }
                    GA.GameAnalysis.ActivityTotalRwd(list);
                    PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash(new object[] { "rewardList", list }));
                }
            }
            GA.GameAnalysis.GA_ReceiveSumRechargeRwd(periodId, taskIdx);
        }

        protected override bool NeedResetEveryDay() {
            DelegateBridge bridge = __Hotfix0_NeedResetEveryDay;
            if (bridge != null) {
                return bridge.__Gen_Delegate_Imp67(this);
            }
            // Returning false keeps this activity's task state from being reset at each day change
            // by the base profile.
            return false;
        }

    }
}
