/*
 * Tracks a player's progress in a time-limited reward task activity: the period id, a last-update
 * timestamp, a bitmask of claimed tasks and the completed amounts per target type. LoadProfile
 * fills this state from a parsed dictionary. GetActivePeriodTaskState compares the state with the
 * period that the subclass returns. It first clears the state when the period id has changed or a
 * daily reset is due, and then grades one task. ReceiveActivePeriodReward runs the same check
 * before it passes a claim to the subclass through DoReceiveRequest.
 */
using System;
using System.Collections.Generic;
using Dravinix;

namespace Dravinix
{
    public abstract class OARewardTaskProfile : IOARewardTaskProfile
    {
        //上次修改时间的时间戳（秒）
        private double lastUpdateTime;

        //活动编号
        private int id;

        //领取的任务，按任务顺序的掩码
        private int receiveMask;

        //每个 targetType 的完成量
        private Dictionary<string, float> amountDic;

        /// <summary>
        /// The dictionary is created only here; LoadProfile and resets clear it and reuse it.
        /// </summary>
        protected OARewardTaskProfile()
        {
            this.amountDic = new Dictionary<string, float>();
        }

        /// <summary>
        /// Every field is reset before reading, so null content or missing keys leave a zeroed
        /// profile; the keys read are tm, id, rcv and amt. If any step throws, the exception is
        /// swallowed and the fields read up to that point stay; for example, a non-numeric amt
        /// value stops the remaining amounts from loading.
        /// </summary>
        public void LoadProfile(Dictionary<string, object> content)
        {
            this.lastUpdateTime = 0.0;
            this.id = 0;
            this.receiveMask = 0;
            this.amountDic.Clear();
            try
            {
                if (content != null)
                {
                    this.lastUpdateTime = DataUtil.TryGetDouble(content, "tm", 0.0);
                    this.id = DataUtil.TryGetInt(content, "id", 0);
                    this.receiveMask = DataUtil.TryGetInt(content, "rcv", 0);
                    Dictionary<string, object> dictionary = DataUtil.TryGetDictionary(content, "amt");
                    if (dictionary != null)
                    {
                        foreach (KeyValuePair<string, object> keyValuePair in dictionary)
                        {
                            this.amountDic[keyValuePair.Key] = Convert.ToSingle(keyValuePair.Value);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        //如果活动期间没有进度，不应该显示该任务条，反正不管怎样领取是100%失败
        public RewardTaskState GetActivePeriodTaskState(int taskIdx)
        {
            // A negative index is clamped to 0, so it grades the first task.
            if (taskIdx < 0)
            {
                taskIdx = 0;
            }
            // The trusted client clock, not DateTime.Now, drives both the period lookup and the
            // day comparison.
            DateTime serverNow = MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime;
            OARewardTaskPeriod activePeriod = this.GetCurrentActivePeriod(serverNow);
            // When no period is running, nothing can be claimed.
            if (activePeriod == null)
            {
                return RewardTaskState.Unfinish;
            }
            bool flag = false;
            //判定id和活动id是否相同
            if (this.id != activePeriod.id)
            {
                flag = true;
            }
            // The stored timestamp is shifted by the user's zone, added as seconds, before its
            // calendar day is compared with serverNow, so the reset fires on the first check after
            // the day changes.
            if (this.NeedResetEveryDay())
            {
                DateTime unix_START = TimeManager.UNIX_START;
                DateTime dateTime = unix_START.AddSeconds(this.lastUpdateTime + (double)Singleton<UserProfile>.Inst.Zone);
                if (!TimeManager.IsSameDay(dateTime, serverNow))
                {
                    flag = true;
                }
            }
            //清空任务的数据
            if (flag)
            {
                this.id = activePeriod.id;
                this.lastUpdateTime = (double)MonoSingleton<TimeManager>.Inst.ServerTimestamp;
                this.receiveMask = 0;
                this.amountDic.Clear();
            }
            //判定任务序号小于活动任务清单
            if (taskIdx >= activePeriod.taskList.Count)
            {
                return RewardTaskState.Unfinish;
            }
            float num;
            // A nonzero CNY target means the task is priced per currency: CNY players use the CNY
            // target and all others the USD one; otherwise the plain targetAmount applies.
            if (activePeriod.taskList[taskIdx].targetAmount_CNY != 0f)
            {
                if (ProfileUtils.GetCurrencySymbol() == CurrencySymbol.CNY)
                {
                    num = activePeriod.taskList[taskIdx].targetAmount_CNY;
                }
                else
                {
                    num = activePeriod.taskList[taskIdx].targetAmount_USD;
                }
            }
            else
            {
                num = activePeriod.taskList[taskIdx].targetAmount;
            }
            float activePeriodTaskCompletedAmount = this.GetActivePeriodTaskCompletedAmount(activePeriod.taskList[taskIdx].targetType);
            if (activePeriodTaskCompletedAmount >= num)
            {
                // Each task index has one bit; for example, taskIdx 2 gives bit 4, and with
                // receiveMask 5 (binary 101) the task reports Received.
                int num2 = 1 << taskIdx;
                if ((this.receiveMask & num2) > 0)
                {
                    return RewardTaskState.Received;
                }
                return RewardTaskState.CanReceive;
            }
            return RewardTaskState.Unfinish;
        }

        /// <summary>
        /// The state check treats a null result as Unfinish.
        /// </summary>
        protected abstract OARewardTaskPeriod GetCurrentActivePeriod(DateTime dateTime);

        protected abstract void DoReceiveRequest(int periodId, int taskIdx);

        /// <summary>
        /// When this returns true, progress is also cleared each calendar day, not only when the
        /// period changes.
        /// </summary>
        protected abstract bool NeedResetEveryDay();

        //只有可领取的任务才会发出领取请求
        public void ReceiveActivePeriodReward(int taskIdx)
        {
            RewardTaskState activePeriodTaskState = this.GetActivePeriodTaskState(taskIdx);
            if (activePeriodTaskState == RewardTaskState.CanReceive)
            {
                // By this point the state check has synced this.id to the active period's id if a
                // reset happened.
                this.DoReceiveRequest(this.id, taskIdx);
            }
        }

        /// <summary>
        /// The CASH target reads the CNY or USD amount key, depending on the player's currency; an
        /// absent key yields 0.
        /// </summary>
        public float GetActivePeriodTaskCompletedAmount(string target)
        {
            float result = 0f;
            string text = target;
            if (target == "CASH")
            {
                text = ((ProfileUtils.GetCurrencySymbol() == CurrencySymbol.CNY) ? "CNY" : "USD");
            }
            if (!this.amountDic.TryGetValue(text, out result))
            {
                result = 0f;
            }
            return result;
        }
    }
}
