/*
 * Grow fund config: the recharge target amount, duration, reward task list, and whether any task
 * can be received.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IGrowFundCfgData : ICfgData
    {
        Single GetTargetAmount();
        Single Duration { get; }

        List<OARewardTaskCfgItem> GetTaskList();
        OARewardTaskCfgItem GetTask(Int32 taskIdx);

        Boolean IsHaveCanReceive();
    }
}
