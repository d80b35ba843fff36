/*
 * Config records for newbie tasks: links from a major version to a target type and extra, ordinary
 * tasks with a reward, a target page and a stage, and cumulative tasks with a reward count.
 */
using Dravinix;

namespace Dravinix
{
    //用户新手任务配置
    //新手任务大版本对应关系
    public class NewbieTaskMajorInfo
    {
        public int majorId;
        public int targetType;
        public int targetExtra;

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }

    //普通任务
    public class NewbieTaskCfgDetail
    {
        public int combineId;
        public int targetAmount;
        public string reward;

        public int toPage;
        /// <summary>
        /// Uses the same RewardTaskState enum that the reward task profiles return when they grade
        /// a task.
        /// </summary>
        public RewardTaskState stage;

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }

    //累积任务
    public class NewbieSumRwdTaskCfgDetail
    {
        public int id;
        public int targetAmount;
        public string reward;
        public int rewardnum;

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}
