/*
 * Loads festival plane purchase packs from the festivalPlaneIapPack JSON array and picks the one
 * running now. Each pack opens at its parsed "date" and lasts "sustain" hours. GetCurrentPushPack
 * asks TimeManager for the client's current time and returns the first pack whose window strictly
 * contains it, or null.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Dravinix
{
	public class FestivalPlaneIapPackData : IFestivalPlaneIapPackData, ICfgData
	{
		private List<FestivalPlaneIapPackItem> dataList;

		public FestivalPlaneIapPackData()
		{
			dataList = new List<FestivalPlaneIapPackItem>();
		}

		public void LoadConfig()
		{
			dataList.Clear();
			var content = ConfigDataHelper.ReadFileContent("festivalPlaneIapPack");
			var items = Json.Deserialize(content) as List<object>;
			foreach (var itemDic in items)
			{
				var temp = itemDic as Dictionary<string, object>;
				var item = new FestivalPlaneIapPackItem();
				item.productId = DataUtil.TryGetInt(temp, "productId");
				item.plane = DataUtil.TryGetInt(temp, "plane");
				item.bp = DataUtil.TryGetInt(temp, "bp");
				item.extra = DataUtil.TryGetString(temp, "extra");
				item.scale = DataUtil.TryGetFloat(temp, "scale");
				// DateTime.Parse throws if the text it gets is null or unreadable.
				item.startTime = DateTime.Parse(DataUtil.TryGetString(temp, "date"));
				float h = DataUtil.TryGetFloat(temp, "sustain");
				item.endTime = item.startTime.AddHours(h);

				this.dataList.Add(item);
			}
		}

		public FestivalPlaneIapPackItem GetActiveFestivalPlaneIapPackItem(DateTime dateTime)
		{
			FestivalPlaneIapPackItem result = null;
			foreach (var item in dataList)
			{
				// The first match in file order wins, and a time exactly at either end of a window
				// matches nothing.
				if (dateTime > item.startTime && dateTime < item.endTime)
				{
					result = item;
					break;
				}
			}

			return result;
		}

		public FestivalPlaneIapPackItem GetCurrentPushPack()
		{
			var now = MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime;
			// The call goes through the interface and reaches this class's own
			// GetActiveFestivalPlaneIapPackItem.
			var festivalPack = ((IFestivalPlaneIapPackData)this).GetActiveFestivalPlaneIapPackItem(now);
			if (festivalPack != null)
			{
				return festivalPack;
			}

			return null;
		}
	}
}
