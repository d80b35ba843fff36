/*
 * Loads festival login reward entries from the festivalLoginRwd JSON array and looks them up by
 * time or id. Each entry is active for "h" hours from its parsed "s" start and holds its reward
 * strings in file order.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Dravinix
{
	/// <summary>
	/// 节日登录奖励配置数据
	/// </summary>
	public class FestivalLoginRwdCfgData : IFestivalLoginRwdCfgData, ICfgData
	{
		/// <summary>
		/// File order decides which of two overlapping entries GetActiveFestival picks.
		/// </summary>
		private List<FestivalLoginCfgItem> allFestivalItems;

		public FestivalLoginRwdCfgData()
		{
			this.allFestivalItems = new List<FestivalLoginCfgItem>();
		}

		public void LoadConfig()
		{
			this.allFestivalItems.Clear();
			var content = ConfigDataHelper.ReadFileContent("festivalLoginRwd");
			var items = Json.Deserialize(content) as List<object>;
			foreach (var itemDic in items)
			{
				var temp = itemDic as Dictionary<string, object>;
				var item = new FestivalLoginCfgItem();
				item.id = DataUtil.TryGetInt(temp, "id");
				item.tag = DataUtil.TryGetString(temp, "tag");
				item.startTime = DateTime.Parse((string)temp["s"]);
				float h = Convert.ToSingle(temp["h"]);
				item.endTime = item.startTime.AddHours(h);

				var rewards = temp["rwd"] as List<object>;
				foreach (var reward in rewards)
				{
					// Each element is cast to string, so a reward that is not a string throws
					// InvalidCastException.
					item.rewardList.Add((string)reward);
				}

				this.allFestivalItems.Add(item);
			}
		}

		public FestivalLoginCfgItem GetActiveFestival(DateTime dateTime)
		{
			for (int i = 0; i < this.allFestivalItems.Count; i++)
			{
				var po = this.allFestivalItems[i];
				// Strict comparisons leave out both ends of the window.
				if (dateTime > po.startTime && dateTime < po.endTime)
				{
					return po;
				}
			}

			return null;
		}
		public FestivalLoginCfgItem GetFestival(int id)
		{
			foreach (var item in this.allFestivalItems)
			{
				if (item.id == id)
				{
					return item;
				}
			}

			return null;
		}
		public List<FestivalLoginCfgItem> GetAllFestival()
		{
			// Returns the same list that LoadConfig clears and refills.
			return this.allFestivalItems;
		}
	}
}
