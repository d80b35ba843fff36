/*
 * An IJsonProfile for a player's newbie carnival record: registration and end times as doubles,
 * per-task progress and claims by combined id, and sum-reward task claims.
 */
namespace Dravinix
{
    public interface INewbieRecordProfile : IJsonProfile
    {
        bool IsOutOfDate();  //是否已经结束
        double OutDateTime { get; }
        double RegisterTime { get; }

        int GetDaysAfterRegister(); //开服后第几天选中任务
        //子任务相关
        void ReceiveNewbieTaskReward(int taskCombineId);
        bool HasAnyReward();
        
        int GetTaskProgress(int taskCombineId);
        int GetCompleteTaskNum();
        //领取总额任务相关
        bool IsSumRwdTaskReceived(int pId);
        void ReceiveNewbieSumTaskReward(int taskId,string pRewards);
        /// <summary>
        /// Returns a RewardTaskState, whose named values are 0, 1 and 2.
        /// </summary>
        RewardTaskState GetSumRwdTaskState(
            int taskId
        );
    }
}
