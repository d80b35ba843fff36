/*
 * Tracks the growth fund: the player's recharge totals, registration time, claimed-reward bitmap
 * and frozen level, all loaded by LoadProfile. LoadProfile also works out outDateTime, after which
 * GetLevel stops following the player's live level and uses a frozen one instead. GetTaskState
 * only allows a claim when the recharge target is met, the task's bit is unset and a "LEV" target
 * is reached. ReceiveReward re-checks that state before sending the claim RPC, and on success a
 * reward popup is shown. LoadProfile must run first, because outDateTime is only computed there.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiniJSON;

namespace Dravinix
{
    public class GrowFundProfile : IGrowFundProfile
    {
        double registerTime = 0;             // 注册时长
        float amount_CNY = 0;                // 对应当前币种的之间充值金额
        float amount_USD = 0;                // 对应当前币种的之间充值金额
        /// <summary>
        /// Bit (1 &lt;&lt; taskId) set means that task's reward has been claimed.
        /// </summary>
        int rcv = 0;                         // 领取位图
        double outDateTime = 0;              // 开始解锁的时间
        /// <summary>
        /// LoadProfile does not reset this, so with null content it keeps its previous value;
        /// content without "lev" sets it to -1.
        /// </summary>
        int recordLev = -1;                  // 冻结等级：服务器未达到此等级，不能领取奖励

        public double RegisterTime
        {
            get
            {
                return registerTime;
            }
        }

        /// <summary>
        /// The fields are zeroed first, so null content or a parse exception (which is swallowed)
        /// leaves zero totals. outDateTime is still computed afterwards, from whatever registerTime
        /// ended up as.
        /// </summary>
        public void LoadProfile(Dictionary<string, object> content)
        {
            registerTime = 0;
            rcv = 0;
            amount_CNY = 0;
            amount_USD = 0;

            try
            {
                if (content != null)
                {
                    rcv = DataUtil.TryGetInt(content, "rcv");
                    amount_CNY = DataUtil.TryGetFloat(content, "CNY");
                    amount_USD = DataUtil.TryGetFloat(content, "USD");
                    registerTime = DataUtil.TryGetDouble(content,"reg");
                    recordLev = DataUtil.TryGetInt(content, "lev", -1);
                }
            }
            catch (Exception ex)
            {
            }
            var zeroVal = TimeManager.UNIX_START;
            // The registration moment, taken as seconds from UNIX_START and shifted by the user's
            // Zone offset.
            DateTime regtime = zeroVal.AddSeconds(registerTime + Singleton<UserProfile>.Inst.Zone);
            var cfg = CfgDataCollection.GetGrowFundCfgData();
            var durationSec = cfg.Duration;
            // Adds the configured duration to registerTime and then subtracts 86400 minus the
            // value CalcSecondsToNextDay returns. Example: registerTime 1000000, Duration 604800
            // and a returned 36000 give 1000000 + 604800 - 50400 = 1554400.
            outDateTime = registerTime + durationSec - (86400 - TimeManager.CalcSecondsToNextDay(regtime));
        }

        public bool IsOutOfDate()
        {
            return MonoSingleton<TimeManager>.Inst.ServerTimestamp > outDateTime;
        }

        public float GetCurrentRechargeAmount()
        {
            CurrencySymbol symbol = ProfileUtils.GetCurrencySymbol();
            return symbol == CurrencySymbol.CNY ? amount_CNY : amount_USD;
        }

        /// <summary>
        /// Before expiry this returns the live level. After expiry it returns the frozen level, and
        /// if none was loaded it stores the current level and sends "FreezeFundRecord" without
        /// waiting for its result.
        /// </summary>
        private int GetLevel()
        {
            int lev = 0;
            if (IsOutOfDate())
            {
                if (recordLev < 0)
                {
                    recordLev = (int)Singleton<UserProfile>.Inst.Level;
                    Client.Request("FreezeFundRecord");
                }
                lev = recordLev;
            }
            else
            {
                lev = (int)Singleton<UserProfile>.Inst.Level;
            }
            return lev;
        }

        /// <summary>
        /// currentVal is set before any early return. An unmet recharge target reports Unfinish
        /// even for a task whose bit is already set.
        /// </summary>
        public RewardTaskState GetTaskState(int taskId, out int currentVal)
        {
            currentVal = GetLevel();

            // 未达到充值目标
            if (!AchieveRechargeTarget())
            {
                return RewardTaskState.Unfinish;
            }

            OARewardTaskCfgItem cfgItem = CfgDataCollection.GetGrowFundCfgData().GetTask(taskId);
            if (cfgItem != null)
            {
                // taskId is used directly as the bit index into rcv.
                int bit = rcv & (1 << taskId);
                if (bit > 0)
                {
                    return RewardTaskState.Received;
                }
                else
                {
                    // Only "LEV" targets can become CanReceive; any other target type, or a taskId
                    // with no config entry, stays Unfinish.
                    if (cfgItem.targetType == "LEV")
                    {
                        if (currentVal >= cfgItem.targetAmount)
                        {
                            return RewardTaskState.CanReceive;
                        }
                    }
                }
            }
            return RewardTaskState.Unfinish;
        }

        public void ReceiveReward(int taskId)
        {
            int val;
            var state = GetTaskState(taskId, out val);
            // The state is checked locally so that no claim RPC is sent for a task that is not
            // claimable.
            if (state == RewardTaskState.CanReceive)
            {
                Task<JsonRPCResult> t = Client.Request("ReceiveGrowFundRwd", taskId);
                t.ContinueWith((task) =>
                {
                    try
                    {
                        if (task.Result.Success)
                        {
                            HandleAfter_ReceiveGrowFundRwd(taskId);
                        }
                    }
                    catch (Exception ex)
                    {
                        Debugger.LogError(ex.StackTrace);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        void HandleAfter_ReceiveGrowFundRwd(int taskId)
        {
            // The popup and analytics record happen only while "Task_NewbieActivePage" is active.
            if (PageMgr.IsPageActice("Task_NewbieActivePage"))
            {
                var cfgItem = CfgDataCollection.GetGrowFundCfgData().GetTask(taskId);
                if (cfgItem != null)
                {
                    // The reward string is read as "resId:amount". For example "x:50" gives resId
                    // "x" and amount 50.
                    var resArr = cfgItem.reward.Split(':');
                    var reItem = new ChestRewardResponseItem();
                    reItem.resId = resArr[0];
                    reItem.amount = int.Parse(resArr[1]);

                    var costType = CostType.diamond;

                    // The analytics record always uses the diamond cost type, whatever resId the
                    // reward names.
                    GA.GameAnalysis.RecordGrowFund(new ResCost(costType.ToString(), reItem.amount), taskId);

                    PageMgr.ShowPopPage("PopPage_ShowReward",
                        PageParam.Hash("rewardList", new List<ChestRewardResponseItem>() { reItem }));
                }
            }
        }

        /// <summary>
        /// The amount is compared in the current currency. For example, with a target of 30 and a
        /// CNY total of 25, this returns false.
        /// </summary>
        public bool AchieveRechargeTarget()
        {
            float tarCurrency = CfgDataCollection.GetGrowFundCfgData().GetTargetAmount();
            return GetCurrentRechargeAmount() >= tarCurrency;
        }
    }
}
