/*
 * Loads the store push plane table from JSON config, orders it by pushOrd, and answers lookups
 * over that ordered list. LoadConfig fills dataList and the parallel list of plane names, and
 * every other method reads them, so LoadConfig must run first. GetNextStorePushPlane and
 * GetNextPushSequence treat the ordered list as a ring, which StorePushPlaneRecordMgr uses to
 * rotate the pushed plane each week.
 */
using System;
using System.Collections.Generic;

public class StorePushPlaneDataMgr : DataMgrSingleton<StorePushPlaneDataMgr>
{
	private List<StorePushPlaneData> dataList = new List<StorePushPlaneData>();
	private List<string> allStorePushPlane = new List<string>();

	/// <summary>
	/// Returns the internal list itself, not a copy, so callers see later reloads.
	/// </summary>
	public List<string> GetAllStorePushPlane
	{
		get
		{
			return this.allStorePushPlane;
		}
	}

	protected override void LoadConfig()
	{
		this.dataList.Clear();
		this.allStorePushPlane.Clear();

		string text = ConfigDataHelper.ReadFileContent("storePushPlane");
		Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize(text) as Dictionary<string, object>;
		if (dictionary != null)
		{
			foreach (KeyValuePair<string, object> current in dictionary)
			{
				Dictionary<string, object> dictionary2 = current.Value as Dictionary<string, object>;
				StorePushPlaneData storePushPlaneData = new StorePushPlaneData();
				storePushPlaneData.id = current.Key;
				// Missing string fields become empty strings, and a missing pushOrd becomes 0.
				storePushPlaneData.scale = DataUtil.TryGetString(dictionary2, "scale", string.Empty);
				storePushPlaneData.price = DataUtil.TryGetString(dictionary2, "price", string.Empty);
				storePushPlaneData.priceInfo = DataUtil.TryGetString(dictionary2, "priceInfo", string.Empty);
				storePushPlaneData.plane = DataUtil.TryGetString(dictionary2, "plane", string.Empty);
				storePushPlaneData.gift = DataUtil.TryGetString(dictionary2, "gift", string.Empty);
				storePushPlaneData.pushOrd = DataUtil.TryGetInt(dictionary2, "pushOrd", 0);
				this.dataList.Add(storePushPlaneData);
			}
		}

		// Sorts by ascending pushOrd; List.Sort is not stable, so entries with equal pushOrd have
		// no fixed order.
		this.dataList.Sort((StorePushPlaneData x, StorePushPlaneData y) => x.pushOrd - y.pushOrd);

		foreach(StorePushPlaneData item in this.dataList)
		{
			this.allStorePushPlane.Add(item.plane);
		}
	}

	public StorePushPlaneData GetStorePushPlaneDataByPlane(string planeName)
	{
		foreach(StorePushPlaneData item in this.dataList)
		{
			if(item.plane == planeName)
			{
				return item;
			}
		}

		return null;
	}

	public bool IsStorePushPlane(string planeName)
	{
		if(string.IsNullOrEmpty(planeName))
		{
			return false;
		}

		return this.allStorePushPlane.Contains(planeName);
	}

	/// <summary>
	/// Returns the plane after planeName, wrapping from last to first; an unknown name leaves index
	/// at -1 and so yields the first plane. The list must not be empty.
	/// </summary>
	public string GetNextStorePushPlane(string planeName)
	{
		int index = -1;

		for(int i = 0; i < this.dataList.Count; ++i)
		{
			if(this.dataList[i].plane == planeName)
			{
				index = i;
				break;
			}
		}

		int nextIndex = index + 1;
		if(nextIndex >= this.dataList.Count)
		{
			nextIndex = 0;
		}

		return this.dataList[nextIndex].plane;
	}

	/// <summary>
	/// Rotates the list so the planes after curPlane come first and curPlane comes last. With order
	/// A,B,C,D and curPlane B, the inserts give [A], then [A,B], then curIndex resets to 0, then
	/// [C,A,B] and [C,D,A,B]. If curPlane is absent, the plain order is returned.
	/// </summary>
	public List<string> GetNextPushSequence(string curPlane)
	{
		var sequence = new List<string>();
		var hasPushed = false;
		var curIndex = 0;

		for (int i = 0; i < this.dataList.Count; i++)
		{
			sequence.Insert(curIndex, this.dataList[i].plane);
			curIndex += 1;

			if (!hasPushed && this.dataList[i].plane == curPlane)
			{
				hasPushed = true;
				curIndex = 0;
			}
		}

		return sequence;
	}
}

public class StorePushPlaneData
{
	public string id;
	public string plane;
	public string scale;
	public string price;
	public string priceInfo;
	public string gift;
	public int pushOrd;

	public override string ToString()
	{
		return string.Format(
			"[StorePushPlaneData: id={0}, plane={1}, scale={2}, price={3}, priceInfo={4}, gift={5}, pushOrd={6}]",
			id, plane, scale, price, priceInfo, gift, pushOrd);
	}
}
