using System;
using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// Loaded from a dictionary.
    /// </summary>
    public interface IFestivalLoginRwdProfile
    {
        /// <summary>
        /// 加载存档
        /// </summary>
        void LoadProfile(Dictionary<String, Object> content);

        /// <summary>
        /// 节日奖励领取情况
        /// </summary>
        /// <returns>
        /// 返回Int32.MinValue表示没有可领取的奖励
        /// </returns>
        Int32 GetActiveRewardDayIdx(out Double timeToWait);

        /// <summary>
        /// 领取节日奖励
        /// </summary>
        void ReceiveFestivalLoginRwd(Int32 dayIdx);
    }
}
