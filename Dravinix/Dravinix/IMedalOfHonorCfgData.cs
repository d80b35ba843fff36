/*
 * ICfgData source of MedalOfHonorTaskCfgDetail entries, listed in full or looked up by task id,
 * with a float Duration.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IMedalOfHonorCfgData : ICfgData
    {
        List<MedalOfHonorTaskCfgDetail> GetTaskList();
        MedalOfHonorTaskCfgDetail GetTaskDetail(int taskId);
        float Duration {get;}
    }
}
