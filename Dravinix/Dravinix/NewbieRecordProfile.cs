/*
 * Tracks the newbie carnival event for the player. It holds which task rewards and cumulative
 * rewards were received, cached progress amounts, the registration time and whether the record is
 * frozen, all rebuilt by Load from saved JSON. Load also derives the event's end time. Load and
 * GetTaskProgress both call CheckOutOfDate, which freezes the record once the server time passes
 * that end, after which progress comes only from the cache. Reward claims go to the server, and
 * their continuations run on the calling synchronization context to show the reward popup and
 * record analytics.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dravinix
{
    public class NewbieRecordProfile : JsonProfile, INewbieRecordProfile
    {
        /// <summary>
        /// Task combine ID to receive flag; IsReceived treats any value above 0 as received, while
        /// GetCompleteTaskNum counts only values equal to 1.
        /// </summary>
        private Dictionary<int, int> recieveRecordDic = new Dictionary<int, int>();

        /// <summary>
        /// Cumulative reward task ID to receive flag; only a value of 1 counts as received.
        /// </summary>
        private Dictionary<int, int> recieveSumRecordDic = new Dictionary<int, int>();

        /// <summary>
        /// Registration time in seconds, added to TimeManager.UNIX_START to get a date; read from
        /// the reg key.
        /// </summary>
        private double registerTime;

        //7天乐活动失效时间
        private double outDateTime;

        public double RegisterTime
        {
            get { return registerTime; }
        }

        public double OutDateTime
        {
            get { return outDateTime; }
        }

        /// <summary>
        /// Once true, task progress is read only from cacheAmount and no further freeze request is
        /// sent; only Load can set it back from saved data.
        /// </summary>
        private bool frozen;

        //对依赖时间的进度做缓存
        private Dictionary<int, int> cacheAmount = new Dictionary<int, int>();

        /// <summary>
        /// Whether a fragment reward names a plane the player already owns; set by
        /// ReceiveNewbieSumTaskReward before its request and read by the continuation that shows
        /// the reward.
        /// </summary>
        private bool isConvert;

        protected override void Load(string jsonContent)
        {
            // The tables are cleared, but registerTime and frozen are overwritten only when the
            // JSON parses to an object, so a failed parse keeps their old values.
            recieveRecordDic.Clear();
            recieveSumRecordDic.Clear();
            cacheAmount.Clear();

            try
            {
                Dictionary<string, object> data = MiniJSON.Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (data != null)
                {
                    registerTime = DataUtil.TryGetDouble(data, "reg", 0);
                    frozen = DataUtil.TryGetInt(data, "frozen", 0) > 0 ? true : false;

                    Dictionary<string, object> cache = DataUtil.TryGetDictionary(data, "cache");
                    if (cache != null)
                    {
                        foreach (KeyValuePair<string, object> pair in cache)
                        {
                            // If int.Parse or Convert.ToInt32 throws here, control goes to the
                            // catch below, and the rcv and rcvSum tables stay empty.
                            cacheAmount[int.Parse(pair.Key)] = Convert.ToInt32(pair.Value);
                        }
                    }

                    Dictionary<string, object> receiveInfo = DataUtil.TryGetDictionary(data, "rcv");
                    if (receiveInfo != null)
                    {
                        foreach (KeyValuePair<string, object> pair in receiveInfo)
                        {
                            recieveRecordDic[int.Parse(pair.Key)] = Convert.ToInt32(pair.Value);
                        }
                    }

                    Dictionary<string, object> receiveSumInfo = DataUtil.TryGetDictionary(data, "rcvSum");
                    if (receiveSumInfo != null)
                    {
                        foreach (KeyValuePair<string, object> pair in receiveSumInfo)
                        {
                            recieveSumRecordDic[int.Parse(pair.Key)] = Convert.ToInt32(pair.Value);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e.StackTrace);
            }
            //计算时间区从0时到0时, 第N天记录的时间是0时所在天的前N-1天的24点
            //这样在剩余23点整的时候， 会自动生成空白的第N天的数据项
            var utcTime = TimeManager.UNIX_START.AddSeconds(registerTime + Singleton<UserProfile>.Inst.Zone);
            var duration = CfgDataCollection.GetNewbieCarnivalCfgData().Duration;
            outDateTime = registerTime + duration - (24 * 60 * 60 - TimeManager.CalcSecondsToNextDay(utcTime));
            // Checking right after load freezes an expired record at once, which can send
            // FreezeNewbieRecord during Load.
            CheckOutOfDate();
        }

        private bool IsReceived(int pId)
        {
            int result;
            recieveRecordDic.TryGetValue(pId, out result);
            return result > 0;
        }

        public bool IsOutOfDate()
        {
            // Expired only when strictly later than outDateTime; at exactly outDateTime the event
            // still counts as running.
            double serverTimestamp = TimeManager.Inst.ServerTimestamp;
            return serverTimestamp > outDateTime;
        }

        //注册后的第几天,返回值从0开始
        public int GetDaysAfterRegister()
        {
            // Whole days between the start of the registration day and now, in client trusty time:
            // registering on day 1 at 15:00 and asking on day 3 at 09:00 gives 2 days 9 hours, so
            // 2. The registration time is read through ProfileMgr.NewbieRecord rather than this
            // instance.
            var clientTrustyNowTime = MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime;
            var clientTrustyRegisterTime = MonoSingleton<TimeManager>.Inst.TimestampToClientTrustyTime(ProfileMgr.NewbieRecord.RegisterTime);
            var todayMorning = TimeManager.Get00am(clientTrustyRegisterTime);
            var diff = clientTrustyNowTime - todayMorning;
            return diff.Days;
        }

        public void ReceiveNewbieTaskReward(int taskCombineId)
        {
            if (!IsReceived(taskCombineId))
            {
                // Skipped when already received. If the request faults, t.Result throws and the
                // exception is swallowed, and MSG_IsOutSenvenDay is broadcast whether or not the
                // claim worked. Nothing here marks the task received; recieveRecordDic changes
                // only on the next Load.
                Client.Request("ReceiveNewbieTaskReward", taskCombineId).ContinueWith((Task<JsonRPCResult> t) =>
                {
                    try
                    {
                        if (t.Result.Success)
                        {
                            HandleAfter_ReceiveNewbieTaskReward(taskCombineId);
                        }
                    }
                    catch (Exception) { }
                    Messenger.Broadcast("MSG_IsOutSenvenDay");
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void HandleAfter_ReceiveNewbieTaskReward(int taskCombineId)
        {
            // The reward text is a resource ID and an amount separated by a colon, e.g. gold:100.
            // It needs both parts and an integer amount; otherwise this throws inside the
            // continuation, where the exception is swallowed.
            var reward = CfgDataCollection.GetNewbieCarnivalCfgData().GetNewbieTaskItem(taskCombineId).reward.Split(':');
            string cost;
            // Only diamond, gold and powerFragment are reported to analytics under their own
            // names; any other resource is reported as none, while the popup still shows the real
            // ID.
            switch (reward[0])
            {
                case "diamond":         cost = "diamond";           break;
                case "gold":            cost = "gold";              break;
                case "powerFragment":   cost = "powerFragment";     break;
                default:                cost = "none";              break;
            }
            //打开奖励界面
            var rewardList = new ChestRewardResponseItem();
            rewardList.resId = reward[0];
            rewardList.amount = int.Parse(reward[1]);
            PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", new List<ChestRewardResponseItem>() { rewardList }));
            GA.GameAnalysis.RecordNewbieCarnival(new ResCost(cost, int.Parse(reward[1])), taskCombineId);
        }

        public int GetCompleteTaskNum()
        {
            int completeNum = 0;
            foreach (var item in recieveRecordDic)
            {
                // Counts only entries equal to 1; GetSumRwdTaskState compares this count with a
                // cumulative task's targetAmount.
                if (item.Value == 1)
                    completeNum++;
            }
            return completeNum;
        }

        public bool IsSumRwdTaskReceived(int taskId)
        {
            bool result = false;
            int value;
            if (recieveSumRecordDic.TryGetValue(taskId, out value))
            {
                result = value == 1;
            }
            return result;
        }

        public void ReceiveNewbieSumTaskReward(int taskId, string pReward)
        {
            var itemAward = pReward.Split(':');
            // For fragment rewards the plane ID follows the first underscore, e.g. FJ_12 checks
            // plane 12. The check runs before the request, even for a reward that was already
            // received, so the flag reflects ownership at claim time.
            if (itemAward[0].StartsWith("FJ"))//碎片转换
            {
                isConvert = ProfileMgr.PlaneProfile.ContainsPlane(int.Parse(itemAward[0].Split('_')[1]));
            }
            if (!IsSumRwdTaskReceived(taskId))
            {
                // Same pattern as ReceiveNewbieTaskReward: errors are swallowed, the broadcast
                // always follows, and the local receive table is left to the next Load.
                Client.Request("ReceiveNewbieSumTaskReward", taskId).ContinueWith((Task<JsonRPCResult> t) =>
                {
                    try
                    {
                        if (t.Result.Success)
                        {
                            HandleAfter_ReceiveNewbieSumTaskReward(pReward);
                        }
                    }
                    catch (Exception) { }
                    Messenger.Broadcast("MSG_IsOutSenvenDay");
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void HandleAfter_ReceiveNewbieSumTaskReward(string pReward)
        {
            var itemAward = pReward.Split(':');
            //打开奖励界面
            if (itemAward[0] == "darkCrystal")
            {
                // darkCrystal rewards are also reported to analytics as a given resource.
                GA.GameAnalysis.GiveData("darkCrystal", int.Parse(itemAward[1]), "新手7天乐累计奖励");
            }
            var rewardList = new ChestRewardResponseItem();
            rewardList.resId = itemAward[0];
            rewardList.amount = int.Parse(itemAward[1]);
            // The popup gets the isConvert flag captured at claim time under the Convert key.
            PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", new List<ChestRewardResponseItem>() { rewardList }, "detail", "运营活动", "Convert", isConvert));
            //碎片飞出动画
            if (itemAward[0].StartsWith("FJ_"))
            {
                int idOfFj = 0;
                // Only FJ_ IDs with an integer after the underscore trigger the new-plane particle
                // notice; other rewards just show the popup.
                if (int.TryParse(itemAward[0].Split('_')[1], out idOfFj))
                {
                    MonoSingleton<Han>.Inst.NotifyNewPlaneParticleReady(idOfFj,isConvert);
                }
            }
        }


        /// <summary>
        /// 是够有可领取的奖励
        /// </summary>
        /// <returns></returns>
        public bool HasAnyReward()
        {
            // A task counts when its progress reaches targetAmount and its day has opened. The day
            // index is combineId % 1000 - 1, so 2003 opens from day index 2 of
            // GetDaysAfterRegister. Received tasks report progress -1, so they are skipped
            // whenever targetAmount is 0 or more.
            var allNewbieTask = CfgDataCollection.GetNewbieCarnivalCfgData().GetAllNewbieTask();
            foreach (var item in allNewbieTask)
            {
                int progress = GetTaskProgress(item.combineId);
                if (progress >= item.targetAmount && item.combineId % 1000 - 1 <= GetDaysAfterRegister())
                    return true;
            }
            return false;
        }

        public int GetTaskProgress(int taskCombineId)
        {
            // -1 marks an already received task; an unknown task or major config gives 0.
            if (IsReceived(taskCombineId))
            {
                return -1;
            }
            var taskDetail = CfgDataCollection.GetNewbieCarnivalCfgData().GetNewbieTaskItem(taskCombineId);
            if (taskDetail == null)
            {
                return 0;
            }
            else
            {
                // The major task ID is the combine ID divided by 1000 with integer division, e.g.
                // 2003 gives 2.
                var newbieTaskId = UnityEngine.Mathf.FloorToInt(taskCombineId / 1000);
                var newbiTaskMajorCfg = CfgDataCollection.GetNewbieCarnivalCfgData().GetNewbieTaskMajorInfo(newbieTaskId);
                if (newbiTaskMajorCfg == null)
                {
                    return 0;
                }

                // This call can freeze the record, so for an expired event the branch below
                // already reads from the cache.
                CheckOutOfDate();

                //任务进度查询
                int amtCacheKey = newbiTaskMajorCfg.targetType * 1000;
                if (newbiTaskMajorCfg.targetExtra > 0)
                {
                    amtCacheKey += newbiTaskMajorCfg.targetExtra;
                }

                int amt = 0;
                //根据活动开始时间来进行统计和累计
                if (frozen)
                {
                    //被冻结的数据都是在缓存表里
                    if (!cacheAmount.TryGetValue(amtCacheKey, out amt))
                    {
                        amt = 0;
                    }
                }
                else
                {
                    // While the event runs, level, ladder points and flight time are read live
                    // from the profiles; every other target type comes from the cache.
                    switch (newbiTaskMajorCfg.targetType)
                    {
                        case (int)Cloud.NewbieTaskMajorKey.TargetTypeLevelUp:
                            amt = Singleton<UserProfile>.Inst.Level;
                            break;
                        case (int)Cloud.NewbieTaskMajorKey.TargetTypeLadderWin:
                            amt = Singleton<UserProfile>.Inst.VSPoint;
                            break;
                        case (int)Cloud.NewbieTaskMajorKey.TargetTypeFlightTime:
                            amt = ProfileMgr.GameEtcProfile.TotleFlyTime;
                            break;
                        default:
                            if (!cacheAmount.TryGetValue(amtCacheKey, out amt))
                            {
                                amt = 0;
                            }
                            break;
                    }
                }

                return amt;
            }
        }

        public RewardTaskState GetSumRwdTaskState(int taskId)
        {
            // Reads through ProfileMgr.NewbieRecord rather than this instance. A received task
            // returns Received before its config entry is used; otherwise the count of received
            // daily tasks decides between CanReceive and Unfinish.
            var taskList = CfgDataCollection.GetNewbieCarnivalCfgData().GetNewbieSumList();
            bool isReceived = false;
            isReceived = ProfileMgr.NewbieRecord.IsSumRwdTaskReceived(taskId);
            var taskDetail = taskList.Find(s => s.id == taskId);
            if (isReceived)
            {
                return RewardTaskState.Received;
            }
            else
            {
                //上一天如果领取，则今天可领取
                var complete = ProfileMgr.NewbieRecord.GetCompleteTaskNum();
                return complete >= taskDetail.targetAmount ? RewardTaskState.CanReceive : RewardTaskState.Unfinish;
            }
        }

        private void CheckOutOfDate()
        {
            // A frozen record never sends the request again; frozen is set before the request, so
            // later calls don't resend it.
            if (frozen)
            {
                return;
            }

            if (IsOutOfDate())
            {
                frozen = true;
                Client.Request("FreezeNewbieRecord");
            }
        }
    }
}
