/*
 * Loads festival exchange periods from the festivalExchange file, a JSON array, and finds them by
 * time or id. Each period opens at its "s" text as parsed by DateTime.Parse and lasts "h" hours.
 * It carries vouchers, and each voucher turns one resource list into another up to a maximum
 * count.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
	public class FestivalExchangeCfgData : IFestivalExchangeCfgData, ICfgData
	{
		/// <summary>
		/// Kept in file order, which decides which of two overlapping periods GetActivePeriod
		/// returns.
		/// </summary>
		protected List<FestivalExchangePeriod> allItems;

		public FestivalExchangeCfgData()
		{
			this.allItems = new List<FestivalExchangePeriod>();
		}

		public void LoadConfig()
		{
			this.allItems.Clear();
			var content = ConfigDataHelper.ReadFileContent("festivalExchange");
			var items = Json.Deserialize(content) as List<object>;
			foreach (var itemDic in items)
			{
				var temp = itemDic as Dictionary<string, object>;
				var item = new FestivalExchangePeriod();
				item.id = DataUtil.TryGetInt(temp, "id");
				item.tag = DataUtil.TryGetString(temp, "tag");
				// Read by direct indexing, so a period without "s" or "h" throws
				// KeyNotFoundException; h may be fractional, and 1.5 adds 90 minutes.
				item.startTime = DateTime.Parse((string)temp["s"]);
				var h = Convert.ToSingle(temp["h"]);
				item.endTime = item.startTime.AddHours(h);

				item.voucherList.Clear();
				var vouchers = temp["vc"] as List<object>;
				foreach (var voucherData in vouchers)
				{
					var voucherTemp = voucherData as Dictionary<string, object>;
					var voucherItem = new FestivalExchangeVoucher();
					voucherItem.voucherId = DataUtil.TryGetInt(voucherTemp, "vid");
					voucherItem.maxExchangeTimes = DataUtil.TryGetInt(voucherTemp, "m");
					voucherItem.fromRes = DataUtil.ParseActivityResList(DataUtil.TryGetString(voucherTemp, "f"));
					voucherItem.toRes = DataUtil.ParseActivityResList(DataUtil.TryGetString(voucherTemp, "t"));
					item.voucherList.Add(voucherItem);
				}

				this.allItems.Add(item);
			}
		}

		public FestivalExchangePeriod GetActivePeriod(DateTime dateTime)
		{
			for (int i = 0; i < this.allItems.Count; i++)
			{
				var po = this.allItems[i];
				// Both ends are exclusive, so a time equal to startTime or endTime matches
				// nothing.
				if (dateTime > po.startTime && dateTime < po.endTime)
				{
					return po;
				}
			}

			return null;
		}
		public FestivalExchangePeriod GetPeriod(int id)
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
		public List<FestivalExchangePeriod> GetAllPeriod()
		{
			// Returns the live list, so the next LoadConfig empties what callers hold.
			return this.allItems;
		}
	}
}
