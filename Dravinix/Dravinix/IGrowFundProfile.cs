/*
 * Player grow fund record, loaded from a dictionary, that tracks register time, recharge amount,
 * and each task's state, with the task's current value returned through an out parameter.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IGrowFundProfile
    {
        void LoadProfile(Dictionary<String, Object> content);

        Double RegisterTime { get; }

        RewardTaskState GetTaskState(Int32 taskId, out Int32 currentVal);
        void ReceiveReward(Int32 taskId);

        /// <summary>
        /// 是否达到获得奖励的充值目标
        /// </summary>
        Boolean AchieveRechargeTarget();
        Single GetCurrentRechargeAmount();

        Boolean IsOutOfDate();
    }
}
