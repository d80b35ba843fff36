/*
 * Tracks per-task progress counts for a time-limited event and claims its rewards. LoadProfile
 * fills the counts and the update and registration times from a server dictionary. It also derives
 * the expiry timestamp that IsOutOfDate compares against server time. GetTaskProgress re-checks
 * the data at most once per VerifyInterval and drops all counts once the last update falls on an
 * earlier day. ReceiveTeamCarnivalReward sends a request only when local progress already meets
 * the task target, and shows the reward popup after the server confirms.
 */
namespace Dravinix {
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using UnityEngine;
    using XLua;

    public class TeamCarnivalProfile: ITeamCarnivalProfile {
        /// <summary>
        /// Server timestamp in seconds of the last progress update ("tm"). VerifyData compares its
        /// day with the current day.
        /// </summary>
        private double lastUpdateTime;
        private double registerTime;
        public double RegisterTime {
            get {
                DelegateBridge bridge = __Hotfix0_get_RegisterTime;
                if (bridge != null) {
                    return bridge.__Gen_Delegate_Imp65(this);
                }
                return this.registerTime;
            }
        }
        /// <summary>
        /// Task id to progress count, filled from the "amt" object. A missing task reads as
        /// progress 0.
        /// </summary>
        private Dictionary<int, int> amountDic;
        /// <summary>
        /// Expiry timestamp in server seconds, recomputed by every LoadProfile call.
        /// </summary>
        private double outDateTime;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_RegisterTime;
        private static DelegateBridge __Hotfix0_LoadProfile;
        private static DelegateBridge __Hotfix0_IsOutOfDate;
        private static DelegateBridge __Hotfix0_VerifyData;
        private static DelegateBridge __Hotfix0_HasAnyReward;
        private static DelegateBridge __Hotfix0_GetTaskProgress;
        private static DelegateBridge __Hotfix0_ReceiveTeamCarnivalReward;
        private static DelegateBridge __Hotfix0_HandleAfter_ReceiveTeamCarnivalReward;

        public TeamCarnivalProfile() {
            // Created before the bridge check, so the dictionary exists even when the bridge
            // replaces the rest of construction.
            this.amountDic = new Dictionary<int, int>();
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp70(this);
            }
        }

        public void LoadProfile(Dictionary<string, object> content) {
            DelegateBridge bridge = __Hotfix0_LoadProfile;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp60(this, content);
            } else {
                // Reset first, so a null content or a failed parse leaves zeros instead of values
                // from an earlier load.
                this.lastUpdateTime = 0.0;
                this.registerTime = 0.0;
                this.amountDic.Clear();
                // Any parse error is swallowed. Entries read before the failure stay in amountDic,
                // and the expiry below is still computed.
                try {
                    if (content != null) {
                        this.lastUpdateTime = DataUtil.TryGetDouble(content, "tm", 0.0);
                        this.registerTime = DataUtil.TryGetDouble(content, "reg", 0.0);
                        Dictionary<string, object> dictionary = DataUtil.TryGetDictionary(content, "amt");
                        if (dictionary != null) {
                            Dictionary<string, object>.Enumerator enumerator = dictionary.GetEnumerator();
                            while (enumerator.MoveNext()) {
                                KeyValuePair<string, object> current = enumerator.Current;
                                // JSON keys are decimal strings, parsed to task ids. A non-numeric
                                // key throws and ends the loop through the catch.
                                this.amountDic[int.Parse(current.Key)] = Convert.ToInt32(current.Value);
                            }
                        }
                    }
                } catch (Exception) {
                }
                // Shifting by the user's zone offset makes the day boundary below fall on the
                // user's local day.
                DateTime registerDate = TimeManager.UNIX_START.AddSeconds((double) (this.registerTime + Singleton<UserProfile>.Inst.Zone));
                double duration = CfgDataCollection.GetTeamCarnivalCfgData(true).Duration;
                // 86400 minus the seconds left in the registration day is the time already elapsed
                // in that day. Subtracting it counts the duration from that day's start. For
                // example, at 36000 s into the day (50400 s left), 36000 is taken off registerTime
                // + duration.
                this.outDateTime = (this.registerTime + duration) - (86400 - TimeManager.CalcSecondsToNextDay(registerDate));
            }
        }

        public bool IsOutOfDate() {
            DelegateBridge bridge = __Hotfix0_IsOutOfDate;
            if (bridge != null) {
                return bridge.__Gen_Delegate_Imp67(this);
            }
            // Strictly greater, so the event is still open at exactly outDateTime.
            return MonoSingleton<TimeManager>.Inst.ServerTimestamp > this.outDateTime;
        }

        private void VerifyData() {
            DelegateBridge bridge = __Hotfix0_VerifyData;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp70(this);
            } else if (!this.IsOutOfDate()) {
                this.lastVerifyTime = Time.time;
                DateTime time = TimeManager.UNIX_START.AddSeconds((double) (this.lastUpdateTime + Singleton<UserProfile>.Inst.Zone));
                DateTime clientTrustyNowTime = MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime;
                // Progress is per day: if the last update was on an earlier local day than the
                // trusted client time, all counts are cleared.
                if (!TimeManager.IsSameDay(time, clientTrustyNowTime) && (this.amountDic.Count > 0)) {
                    this.amountDic.Clear();
                }
            }
        }

        public bool HasAnyReward() {
            DelegateBridge bridge = __Hotfix0_HasAnyReward;
            if (bridge != null) {
                return bridge.__Gen_Delegate_Imp67(this);
            }
            List<TeamCarnivalTaskCfgDetail> taskList = CfgDataCollection.GetTeamCarnivalCfgData(true).GetTaskList();
            foreach (TeamCarnivalTaskCfgDetail item in taskList) {
                // Returns true as soon as any configured task's progress reaches its target. This
                // also runs the throttled VerifyData check.
                int num = this.GetTaskProgress(item.id);
                if (num >= item.targetAmount) {
                    return true;
                }
            }
            return false;
        }

        public int GetTaskProgress(int taskId) {
            DelegateBridge bridge = __Hotfix0_GetTaskProgress;
            if (bridge != null) {
                return bridge.__Gen_Delegate_Imp109(this, taskId);
            }
            // lastVerifyTime starts at 0, so the first call after Time.time passes one second
            // verifies. Later calls verify at most about once per second.
            if ((Time.time - this.lastVerifyTime) > VerifyInterval) {
                this.VerifyData();
            }
            int num = 0;
            if (this.amountDic.TryGetValue(taskId, out num)) {
                return num;
            }
            return 0;
        }

        public void ReceiveTeamCarnivalReward(int taskId) {
            DelegateBridge bridge = __Hotfix0_ReceiveTeamCarnivalReward;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp58(this, taskId);
                return;
            }
            // An id unknown to config is ignored without a request.
            TeamCarnivalTaskCfgDetail taskDetail = CfgDataCollection.GetTeamCarnivalCfgData(true).GetTaskDetail(taskId);
            if (taskDetail == null) {
                return;
            }
            int taskProgress = this.GetTaskProgress(taskId);
            int targetAmount = taskDetail.targetAmount;
            // Below target, nothing is sent. The server still decides success, and only a
            // successful result reaches the handler.
            if (taskProgress >= targetAmount) {
                Client.Request("ReceiveTeamCarnivalReward", new object[] { taskId }).ContinueWith(delegate (Task<JsonRPCResult> task) {
                    if (task.Result.Success) {
                        this.HandleAfter_ReceiveTeamCarnivalReward(taskId);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void HandleAfter_ReceiveTeamCarnivalReward(int taskId) {
            DelegateBridge bridge = __Hotfix0_HandleAfter_ReceiveTeamCarnivalReward;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp58(this, taskId);
            } else {
                TeamCarnivalTaskCfgDetail taskDetail = CfgDataCollection.GetTeamCarnivalCfgData(true).GetTaskDetail(taskId);
                // The popup and analytics run only while this page is open. The reward here is a
                // single "resId:amount" pair.
                if (PageMgr.IsPageActice("Task_NewbieActivePage")) {
                    char[] separator = new char[] { ':' };
                    string[] strArray = taskDetail.reward.Split(separator);
                    ChestRewardResponseItem item = new ChestRewardResponseItem();
                    item.resId = strArray[0];
                    item.amount = int.Parse(strArray[1]);
                    // resourceType stays "none" and the label stays empty unless the reward id is
                    // "gold" or "powerShard". The label is a format template that is concatenated,
                    // not formatted.
                    string resourceType = "none";
                    string str4 = string.Empty;
                    string str2 = strArray[0];
                    if (str2 != null) {
                        if (!(str2 == "gold")) {
                            if (str2 == "powerShard") {
                                resourceType = strArray[0];
                                str4 = "组队胜利{0}场-4能量碎片";
                            }
                        } else {
                            resourceType = strArray[0];
                            str4 = "组队胜利{0}场-200金币";
                        }
                    }
                    GA.GameAnalysis.RecordTeamCarnival(new ResCost(resourceType, item.amount), taskId, "组队狂欢奖励" + str4);
                    PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash(new object[] { "rewardList", new List<ChestRewardResponseItem>() { item } }));
                }
            }
        }
        /// <summary>
        /// Measured in Unity Time.time seconds and compared against lastVerifyTime in
        /// GetTaskProgress.
        /// </summary>
        private static float VerifyInterval = 1f;
        private float lastVerifyTime;
    }
}
