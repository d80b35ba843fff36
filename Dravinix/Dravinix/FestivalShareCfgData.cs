/*
 * Loads share-reward periods from the festivalShareRwd JSON array and finds them by time or id.
 * Each period is active for "h" hours from its "s" start and holds a target count and a reward
 * string.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
	public class FestivalShareCfgData : IFestivalShareCfgData, ICfgData
	{
		private List<RewardSharePeriod> allItems;

		public FestivalShareCfgData()
		{
			this.allItems = new List<RewardSharePeriod>();
		}

		public void LoadConfig()
		{
			this.allItems.Clear();
			var content = ConfigDataHelper.ReadFileContent("festivalShareRwd");
			var items = Json.Deserialize(content) as List<object>;
			// If the content is not a JSON array, the list stays empty instead of throwing here.
			if (items != null)
			{
				foreach (var itemDic in items)
				{
					var temp = itemDic as Dictionary<string, object>;
					var item = new RewardSharePeriod();
					item.id = DataUtil.TryGetInt(temp, "id");
					item.tag = DataUtil.TryGetString(temp, "tag");
					item.startTime = DateTime.Parse((string)temp["s"]);
					var h = Convert.ToSingle(temp["h"]);
					item.endTime = item.startTime.AddHours(h);
					item.targetCount = DataUtil.TryGetInt(temp, "amt");
					item.reward = DataUtil.TryGetString(temp, "rwd");
					allItems.Add(item);
				}
			}
		}

		public RewardSharePeriod GetActivePeriod(DateTime dateTime)
		{
			for (int i = 0; i < this.allItems.Count; i++)
			{
				var po = this.allItems[i];
				// Returns the first period in file order whose window strictly contains dateTime.
				if (dateTime > po.startTime && dateTime < po.endTime)
				{
					return po;
				}
			}

			return null;
		}
		public RewardSharePeriod GetPeriod(int id)
		{
			foreach (var item in this.allItems)
			{
				if (item.id == id)
				{
					return item;
				}
			}

			return null;
		}
		public List<RewardSharePeriod> GetAllPeriod()
		{
			// Callers share the live list that LoadConfig clears.
			return this.allItems;
		}
	}
}
