/*
 * Loads the "teamCarnival" config into a task duration in seconds and a list of task details, then
 * answers lookups from that list. LoadConfig must run before the getters, and because it clears
 * the list first, calling it again replaces the tasks rather than appending.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Dravinix
{
    public class TeamCarnivalCfgData : ITeamCarnivalCfgData
    {
        public float Duration { get; private set; }

        private List<TeamCarnivalTaskCfgDetail> taskList = new List<TeamCarnivalTaskCfgDetail>();

	    public void LoadConfig()
        {
            taskList.Clear();

            string configDataContent = ConfigDataHelper.ReadFileContent("teamCarnival");
            Dictionary<string, object> json = Json.Deserialize(configDataContent) as Dictionary<string, object>;

            // The "h" value is in hours and is stored as seconds: 2 becomes 7200, and a missing
            // key gives 0.
            Duration = DataUtil.TryGetFloat(json, "h", 0) * 3600;

            Dictionary<string, object> dict = DataUtil.TryGetDictionary(json, "task");
            foreach (var item in dict)
            {
                Dictionary<string, object> body = item.Value as Dictionary<string, object>;
                TeamCarnivalTaskCfgDetail detail = new TeamCarnivalTaskCfgDetail();
                // Task ids come from the JSON object keys, so a non-numeric key makes int.Parse
                // throw and stops the load partway.
                detail.id = int.Parse(item.Key);
                detail.targetType = DataUtil.TryGetInt(body, "tt", 0);
                detail.targetExtra = DataUtil.TryGetInt(body, "te", 0);
                detail.targetAmount = DataUtil.TryGetInt(body, "ta", 0);
                detail.reward = DataUtil.TryGetString(body, "rwd", string.Empty);
                taskList.Add(detail);
            }
        }

        public List<TeamCarnivalTaskCfgDetail> GetTaskList()
        {
            // Returns the stored list itself, so a caller that changes it changes the loaded
            // config.
            return taskList;
        }

        public int GetTaskCount()
        {
            return taskList.Count;
        }

        public TeamCarnivalTaskCfgDetail GetTaskDetail(int taskId)
        {
            // Linear scan that returns the first task with a matching id, or null when none
            // matches.
            foreach (TeamCarnivalTaskCfgDetail task in taskList)
            {
                if (task.id == taskId)
                {
                    return task;
                }
            }

            return null;
        }
    }
}
