/*
 * Loaded from a string-keyed dictionary. It reports and claims task state by index within the
 * active period, and gives completed amounts by target string.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IOARewardTaskProfile
    {
        void LoadProfile(Dictionary<string, object> content);
        RewardTaskState GetActivePeriodTaskState(int taskIdx);
        void ReceiveActivePeriodReward(int taskIdx);
        float GetActivePeriodTaskCompletedAmount(string target);
    }
}
