/*
 * Builds a map from task id to task settings. It reads the dailyTask content it is given together
 * with the dailyTaskUI file, which supplies the redirect and icon for the same string key.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public class DailyTaskCfgData : IDailyTaskCfgData, ITextCfgData
    {
        Dictionary<int, DailyTaskCfgDetail> taskDic;

        public DailyTaskCfgData()
        {
			taskDic = new Dictionary<int, DailyTaskCfgDetail> ();
        }

        public string ConfigFileName
        {
            get { return "dailyTask"; }
        }

        public void LoadConfig(string content)
        {
			taskDic.Clear ();

			var dict = Json.Deserialize(content) as Dictionary<string, object>;
			var uiDict = Json.Deserialize(ConfigDataHelper.ReadFileContent("dailyTaskUI")) as Dictionary<string, object>;

			if(dict != null)
			{
				foreach (KeyValuePair<string, object> kv in dict)
				{
					var taskId = int.Parse (kv.Key);
					var task = kv.Value as Dictionary<string, object>;

					var cfg = new DailyTaskCfgDetail ();
					cfg.taskType = DataUtil.TryGetInt (task, "tt", 0);
					cfg.targetAmount = DataUtil.TryGetInt (task, "ta", 0);
					cfg.score = DataUtil.TryGetInt (task, "sc", 0);
					cfg.reward = DataUtil.TryGetString (task, "rwd", string.Empty);

					// The UI entry is looked up with the same string key as the task; when its
					// value is not an object, redirect and icon keep their defaults.
					var uiinfo = uiDict[kv.Key] as Dictionary<string, object>;
					if (uiinfo != null)
					{
						cfg.redirect = DataUtil.TryGetInt (uiinfo, "redir", 0);
						cfg.iconId = DataUtil.TryGetInt (uiinfo, "icon", 0);
					}
					// Keys "1" and "01" both parse to 1, and assigning by index lets the later one
					// replace the earlier one instead of throwing.
					taskDic [taskId] = cfg;
				}
			}
        }

        public DailyTaskCfgDetail GetDailyTaskCfgDetail(int id)
        {
			DailyTaskCfgDetail cfg = null;
			// Unknown ids give null.
			if (!taskDic.TryGetValue (id, out cfg))
				return null;
			return cfg;
        }

    }
}
