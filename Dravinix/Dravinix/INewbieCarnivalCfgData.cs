/*
 * ICfgData for the newbie carnival: task lists per day index or in full, single tasks by combined
 * id, sum-reward tasks, and a float Duration.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface INewbieCarnivalCfgData : ICfgData
    {
        float Duration { get; }
        //根据传入的参数，得到对应的子任务列表
        List<NewbieTaskCfgDetail> GetNewbieTaskList(int dayIdx);
        List<NewbieTaskCfgDetail> GetAllNewbieTask();
        NewbieTaskCfgDetail GetNewbieTaskItem(int taskCombineId);
        List<NewbieSumRwdTaskCfgDetail> GetNewbieSumList();

        //根据大类id返回活动大类
        NewbieTaskMajorInfo GetNewbieTaskMajorInfo(int majorId);
    }
}
