/*
 * Same shape as IMedalOfHonorProfile: dictionary load, register time, expiry, pending reward, and
 * progress and claim by task id.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface ITeamCarnivalProfile 
    {
        void LoadProfile(Dictionary<string , object> content);
        double RegisterTime { get; }
        bool IsOutOfDate();
        bool HasAnyReward();
        int GetTaskProgress(int taskId);
        void ReceiveTeamCarnivalReward(int taskId);
    }
}
