/*
 * A dictionary-loaded profile that reports daily and total share counts and the reward state of
 * the active period.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IShareRwdProfile
    {
        void LoadProfile(Dictionary<string, object> dict);
        RewardTaskState GetActivePeriodTaskState();
        void ReceiveActivePeriodReward();
        int GetTodaySharedCount();
        int GetTotalSharedCount();
    }
}
