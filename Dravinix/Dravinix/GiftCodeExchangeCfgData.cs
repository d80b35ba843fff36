/*
 * Loads gift code exchange periods from the giftCodeExchange JSON array and finds them by time or
 * id. Each period is active for "h" hours from its "s" start and pays one reward string.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
	public class GiftCodeExchangeCfgData : IGiftCodeExchangeCfgData, ICfgData
	{
		protected List<GiftCodeExchangePeriod> allItems;

		public GiftCodeExchangeCfgData()
		{
			this.allItems = new List<GiftCodeExchangePeriod>();
		}

		public void LoadConfig()
		{
			this.allItems.Clear();

			var content = ConfigDataHelper.ReadFileContent("giftCodeExchange");

			var items = Json.Deserialize(content) as List<object>;
			// Content that is not a JSON array leaves items null, and this loop then throws
			// NullReferenceException.
			foreach (var itemDic in items)
			{
				var temp = itemDic as Dictionary<string, object>;
				var item = new GiftCodeExchangePeriod();
				item.id = DataUtil.TryGetInt(temp, "id");
				item.tag = DataUtil.TryGetString(temp, "tag");
				item.startTime = DateTime.Parse((string)temp["s"]);
				var h = Convert.ToSingle(temp["h"]);
				item.endTime = item.startTime.AddHours(h);
				item.reward = DataUtil.TryGetString(temp, "rwd");

				this.allItems.Add(item);
			}
		}

		public GiftCodeExchangePeriod GetActivePeriod(DateTime dateTime)
		{
			for (int i = 0; i < this.allItems.Count; i++)
			{
				var po = this.allItems[i];
				// The interval is open, so a period that touches dateTime only at an edge does not
				// match, and the first match in file order wins.
				if (dateTime > po.startTime && dateTime < po.endTime)
				{
					return po;
				}
			}

			return null;
		}
		public GiftCodeExchangePeriod GetPeriod(int id)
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
		public List<GiftCodeExchangePeriod> GetAllPeriod()
		{
			return this.allItems;
		}
	}
}
