/*
 * Loads the newbie carnival task configuration from two JSON files and serves lookups on it.
 * LoadNewbieData reads the event length and, for each major task, one summary record plus one
 * detail per comma-separated target amount. LoadNewbieSumData reads the cumulative-reward tasks.
 * Each detail carries a combined ID, the major ID times 1000 plus a 1-based item position, and the
 * lookups filter on it.
 */
using System.Collections.Generic;
using MiniJSON;
using System.Security.Cryptography.X509Certificates;
using System;
using System.Diagnostics;

namespace Dravinix
{
	public class NewbieCarnivalCfgData : INewbieCarnivalCfgData
	{
		public NewbieCarnivalCfgData()
		{
			taskList = new List<NewbieTaskCfgDetail>();

			sumTaskList = new List<NewbieSumRwdTaskCfgDetail>();

			taskMajorInfoList = new List<NewbieTaskMajorInfo>();
		}

		/// <summary>
		/// Hidden from the debugger so that only Duration is shown.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float duration;

		/// <summary>
		/// 持续时间（秒）
		/// </summary>
		public float Duration{ get { return duration; } private set { duration = value; } }

		List<NewbieTaskCfgDetail> taskList;
		List<NewbieSumRwdTaskCfgDetail> sumTaskList;
		List<NewbieTaskMajorInfo> taskMajorInfoList;

		/// <summary>
		/// 新人狂欢配置数据。由于周期设置偏移，配置表有7天（分别对应周一到周日的周期）
		/// </summary>
		public void LoadConfig()
		{
			LoadNewbieData();
			LoadNewbieSumData();
		}

		/// <summary>
		/// configFileName:"newBieData".
		/// </summary>
		private void LoadNewbieData()
		{
			// Both lists are cleared so that a reload replaces their contents instead of
			// appending.
			taskList.Clear();
			taskMajorInfoList.Clear();
			var content = ConfigDataHelper.ReadFileContent ("newBieData");
			var jsonDict = Json.Deserialize (content) as Dictionary<string, object>;

			// The config gives hours under "h", defaulting to 0, so a value of 2 becomes 7200
			// seconds.
			Duration = DataUtil.TryGetFloat(jsonDict, "h",0) * 3600;

			var jsonTask = DataUtil.TryGetDictionary(jsonDict, "task");

			foreach (var item in jsonTask)
			{
				var cfgBean = item.Value as Dictionary<string, object>;

				// 大任务信息
				NewbieTaskMajorInfo majorInfo = new NewbieTaskMajorInfo();
				majorInfo.majorId = int.Parse(item.Key);
				majorInfo.targetType = DataUtil.TryGetInt(cfgBean, "tt");
				majorInfo.targetExtra = DataUtil.TryGetInt(cfgBean, "te");
				taskMajorInfoList.Add(majorInfo);

				// 大任务小项的奖励和目标完成数
				string[] amountArray = DataUtil.TryGetString(cfgBean, "targetAmount", String.Empty).Split(',');

				for (int i = 0; i < amountArray.Length; i++)
				{
					NewbieTaskCfgDetail detail = new NewbieTaskCfgDetail();

					int index = i + 1;

					// Major 5, second item gives 5 * 1000 + 2 = 5002. Positions stay distinct only
					// while a major task has fewer than 1000 items.
					detail.combineId = majorInfo.majorId * 1000 + index;

					detail.targetAmount = int.Parse(DataUtil.TryGetString(cfgBean, "targetAmount", String.Empty).Split(',')[i]);

					// The shared reward is paired with this item's count: reward "X" with
					// rewardNum "10,20" gives "X:20" for the second item.
					detail.reward = DataUtil.TryGetString(cfgBean, "reward", String.Empty) + ":" + DataUtil.TryGetString(cfgBean, "rewardNum", String.Empty).Split(',')[i];

					detail.toPage = DataUtil.TryGetInt(cfgBean, "toPage");

					taskList.Add(detail);
				}
			}
		}

		/// <summary>
		/// configFileName:"newBieSumData".
		/// </summary>
		private void LoadNewbieSumData()
		{
			sumTaskList.Clear();
			var content = ConfigDataHelper.ReadFileContent ("newBieSumData");
			var jsonDict = Json.Deserialize (content) as Dictionary<string, object>;

			foreach (var item in jsonDict)
			{
				NewbieSumRwdTaskCfgDetail detail = new NewbieSumRwdTaskCfgDetail();

				var cfgBean = item.Value as Dictionary<string, object>;

				// Each top-level key must be an integer ID.
				detail.id = int.Parse(item.Key);

				detail.targetAmount = DataUtil.TryGetInt(cfgBean, "targetAmount");

				detail.reward = DataUtil.TryGetString(cfgBean, "reward", String.Empty);

				detail.rewardnum = DataUtil.TryGetInt(cfgBean, "rewardNum");

				sumTaskList.Add(detail);
			}
		}

		public List<NewbieTaskCfgDetail> GetNewbieTaskList(int dayIdx)
		{
			List<NewbieTaskCfgDetail> list = new List<NewbieTaskCfgDetail>();

			for (int i = 0; i < taskList.Count; i++)
			{
				// Matches the item position, not the major ID: 5002 % 1000 = 2, so a dayIdx of 2
				// returns the second item of every major task.
				if (taskList[i].combineId % 1000 == dayIdx)
				{
					list.Add(taskList[i]);
				}
			}

			return list;
		}

		public NewbieTaskCfgDetail GetNewbieTaskItem(int taskCombineId)
		{
			for (int i = 0; i < taskList.Count; i++)
			{
				if (taskList[i].combineId == taskCombineId)
				{
					return taskList[i];
				}
			}

			return null;
		}

		public List<NewbieTaskCfgDetail> GetAllNewbieTask()
		{
			// Returns the internal list itself, so callers see later reloads and any change they
			// make alters the loaded data.
			return taskList;
		}

		public List<NewbieSumRwdTaskCfgDetail> GetNewbieSumList()
		{
			return sumTaskList;
		}

		public NewbieTaskMajorInfo GetNewbieTaskMajorInfo(int majorId)
		{
			// Linear search; returns null when no major task has the ID.
			for (int i = 0; i < taskMajorInfoList.Count; i++)
			{
				if (taskMajorInfoList[i].majorId == majorId)
				{
					return taskMajorInfoList[i];
				}
			}

			return null;
		}
	}
}
