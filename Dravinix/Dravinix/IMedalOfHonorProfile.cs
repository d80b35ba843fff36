/*
 * A profile filled by LoadProfile from a string-keyed dictionary, then queried for expiry, pending
 * rewards and per-task progress by task id.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IMedalOfHonorProfile
    {
        void LoadProfile(Dictionary<string , object> content);
        double RegisterTime { get; }
        bool IsOutOfDate();
        bool HasAnyReward();
        int GetTaskProgress(int taskId);
        void ReceiveMedalOfHonorReward(int taskId);
    }
}
