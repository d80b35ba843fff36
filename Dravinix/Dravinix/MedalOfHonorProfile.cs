/*
 * Tracks medal-of-honor task progress over a time window that starts at the registration time.
 * LoadProfile reads that time, a frozen medal value and per-task stored amounts, then computes
 * when the window ends. A task's progress is its stored amount if present; otherwise it is the
 * medal value, which is the live VSPoint during the window and a frozen copy after it. Claiming a
 * reward checks progress locally, sends a request and, on success, shows a popup if the newbie
 * activity page is active.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dravinix
{
    public class MedalOfHonorProfile : IMedalOfHonorProfile
    {
        private double registerTime = 0;
        private Dictionary<int, int> amountDic = new Dictionary<int, int>();
        /// <summary>
        /// The server timestamp after which IsOutOfDate is true; computed at the end of
        /// LoadProfile.
        /// </summary>
        private double outDateTime = 0;
        /// <summary>
        /// Set to -1 by LoadProfile when "med" is absent, meaning the medal has not been frozen
        /// yet. It is 0 before any load.
        /// </summary>
        private int recordMedal = 0;

        public MedalOfHonorProfile()
        {
        }

        public double RegisterTime
        {
            get
            {
                return registerTime;
            }
        }

        /// <summary>
        /// Fields are reset before parsing, and any exception (such as a non-integer key in "amt")
        /// is swallowed, keeping what was read before it. outDateTime is computed afterwards even
        /// when content is null.
        /// </summary>
        public void LoadProfile(Dictionary<string, object> content)
        {
            registerTime = 0;
            recordMedal = 0;
            amountDic.Clear();
            try
            {
                var outDic = content;
                if (outDic != null)
                {
                    registerTime = DataUtil.TryGetDouble(outDic, "reg", 0);
                    recordMedal = DataUtil.TryGetInt(outDic, "med", -1);
                    var tmpDic = DataUtil.TryGetDictionary(outDic, "amt");
                    if (tmpDic != null)
                    {
                        foreach (var pair in tmpDic)
                        {
                            amountDic[int.Parse(pair.Key)] = Convert.ToInt32(pair.Value);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            
            var utcTime = TimeManager.UNIX_START;
            // Shifts registration time by the user's zone offset, so the day boundary used below
            // follows that zone.
            var outDate = utcTime.AddSeconds(registerTime + Singleton<UserProfile>.Inst.Zone);
            var duration = CfgDataCollection.GetMedalOfHonorCfgData(true).Duration;
            // Window end is registration plus the configured duration, minus the part of the
            // registration day already past. Example: duration 604800 and 3600 seconds left to the
            // next day gives reg + 604800 - 82800, which is reg + 3600 + 6 × 86400.
            outDateTime = registerTime + duration - (24 * 3600 - TimeManager.CalcSecondsToNextDay(outDate));
        }

        public bool IsOutOfDate()
        {
            return MonoSingleton<TimeManager>.Inst.ServerTimestamp > outDateTime ? true : false;
        }

        /// <summary>
        /// After the window, the first call with recordMedal negative copies VSPoint into it and
        /// sends FreezeMedalOfHonor. Later calls reuse that frozen value.
        /// </summary>
        private int GetMedal()
        {
            var medal = 0;
            if(IsOutOfDate())
            {
                if (recordMedal < 0)
                {
                    recordMedal = Singleton<UserProfile>.Inst.VSPoint;
                    Client.Request("FreezeMedalOfHonor");
                }
                medal = recordMedal;
            }
            else
            {
                medal = Singleton<UserProfile>.Inst.VSPoint;
            }
            return medal;
        }

        /// <summary>
        /// True as soon as any configured task's progress reaches its target.
        /// </summary>
        public bool HasAnyReward()
        {
            var taskList = CfgDataCollection.GetMedalOfHonorCfgData(true).GetTaskList();
            foreach(var task in taskList)
            {
                var progress = GetTaskProgress(task.id);
                if (progress >= task.targetAmount)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A stored amount takes precedence, so every task missing from "amt" reports the same
        /// medal value as its progress.
        /// </summary>
        public int GetTaskProgress(int taskId)
        {
            var amount = 0;
            
            if(amountDic.TryGetValue(taskId, out amount))
            {
                return amount;
            }
            return GetMedal();
        }

        public void ReceiveMedalOfHonorReward(int taskId)
        {
            var taskDetail = CfgDataCollection.GetMedalOfHonorCfgData(true).GetTaskDetail(taskId);
            if (taskDetail == null)
            {
                return;
            }
            var progress = GetTaskProgress(taskId);
            var target = taskDetail.targetAmount;
            if(progress < target)
            {
                return;
            }
            bool isConvert = false;
            // The reward string is "resId:amount". For plane rewards, isConvert is read before the
            // request, so it reflects ownership before this claim.
            if (taskDetail.reward.Split(':')[0].StartsWith("FJ_"))
            {
                isConvert = ProfileMgr.PlaneProfile.ContainsPlane(int.Parse(taskDetail.reward.Split(':')[0].Split('_')[1]));
            }
            // Only a successful result is acted on, and the continuation runs on the context
            // captured at call time.
            Client.Request("ReceiveMedalOfHonorReward", taskId).ContinueWith((task) =>
            {
                var result = task.Result;
                if (result.Success)
                {
                    HandleAfter_ReceiveMedalOfHonorReward(taskDetail, isConvert);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
            
        }

        private void HandleAfter_ReceiveMedalOfHonorReward(MedalOfHonorTaskCfgDetail taskDetail, bool isConvert)
        {
            // Analytics and the popup happen only when this page is active; otherwise a successful
            // claim shows nothing. int.Parse throws if the amount part is not an integer.
            if(PageMgr.IsPageActice("Task_NewbieActivePage"))
            {
                var resValues = taskDetail.reward.Split(':');
                var rewardItem = new ChestRewardResponseItem();
                rewardItem.resId = resValues[0];
                rewardItem.amount = int.Parse(resValues[1]);
                GA.GameAnalysis.RecordMedalOfHonor(string.Format("获得勋章{0}",taskDetail.targetAmount));
                if (rewardItem.resId.StartsWith("FJ_"))
                {
                    var planeId = 0;
                    if (int.TryParse(rewardItem.resId.Split('_')[1], out planeId))
                    {
                        MonoSingleton<Han>.Inst.NotifyNewPlaneParticleReady(planeId, isConvert);
                    }
                }
                PageMgr.ShowPopPage("PopPage_ShowReward",PageParam.Hash(
                    "rewardList", new List<ChestRewardResponseItem>() { rewardItem },
                    "detail", "运营活动",
                    "Convert", isConvert));
            }
        }
    }
}
