/*
 * Reads the medalOfHonor JSON into the event length and a list of task entries. Each task has an
 * id taken from its key, a target amount and a reward string. LoadConfig rebuilds the list, and
 * the getters read it.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// The medal-of-honor event: its length and its tasks, from the "medalOfHonor" file.
    /// </summary>
    public class MedalOfHonorCfgData : IMedalOfHonorCfgData
    {
        /// <summary>
        /// Seconds: the config field "h" holds hours.
        /// </summary>
        public float Duration { get; private set; }

        private readonly List<MedalOfHonorTaskCfgDetail> taskList = new List<MedalOfHonorTaskCfgDetail>();

        public void LoadConfig()
        {
            taskList.Clear();
            var json = Json.Deserialize(ConfigDataHelper.ReadFileContent("medalOfHonor")) as Dictionary<string, object>;
            // A missing "h" gives 0 seconds. For example, 48 hours become 172800.
            Duration = DataUtil.TryGetFloat(json, "h", 0) * 3600;
            foreach (var item in DataUtil.TryGetDictionary(json, "task"))
            {
                var body = item.Value as Dictionary<string, object>;
                taskList.Add(new MedalOfHonorTaskCfgDetail
                {
                    id = int.Parse(item.Key),
                    targetAmount = DataUtil.TryGetInt(body, "ta", 0),
                    reward = DataUtil.TryGetString(body, "rwd", string.Empty),
                });
            }
        }

        public List<MedalOfHonorTaskCfgDetail> GetTaskList()
        {
            return taskList;
        }

        public MedalOfHonorTaskCfgDetail GetTaskDetail(int taskId)
        {
            // A task id that is not in the list gives the default value of the detail type.
            return taskList.Find(task => task.id == taskId);
        }
    }
}
