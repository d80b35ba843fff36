/*
 * ICfgData for TeamCarnivalTaskCfgDetail entries, listed, counted or fetched by id, with a float
 * Duration.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface ITeamCarnivalCfgData : ICfgData
    {
        List<TeamCarnivalTaskCfgDetail> GetTaskList();
        TeamCarnivalTaskCfgDetail GetTaskDetail(int taskId);
        int GetTaskCount();
        float Duration { get;}
    }
}
