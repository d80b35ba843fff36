/*
 * Loads the level race table from the levelRaceX2Data JSON config, with one entry per race type
 * holding an open flag and an ordered list of per-level settings and rewards. Both record managers
 * read max levels and reward amounts from it. CalcBonus turns one level's rewards plus an optional
 * extra bonus into parallel arrays of cost types and amounts.
 */
using System.Collections.Generic;
using MiniJSON;
public class LevelRaceX2DataMgr : DataMgrSingleton<LevelRaceX2DataMgr>
{
	private List<LevelRaceX2Data> dataList = new List<LevelRaceX2Data>();

	protected override void LoadConfig()
	{
		dataList.Clear();
		string result = ConfigDataHelper.ReadFileContent("levelRaceX2Data");
		Dictionary<string, object> dic = Json.Deserialize(result) as Dictionary<string, object>;
		// Each top-level key must be a LevelRaceType name, since Enum.Parse throws otherwise; the
		// levels keep the order of the config array.
		foreach (KeyValuePair<string, object> kvPair in dic)
		{
			Dictionary<string, object> dataDic = kvPair.Value as Dictionary<string, object>;
			LevelRaceX2Data data = new LevelRaceX2Data();
			// Only the string "1" counts as open.
			data.isOpen = dataDic["open"].ToString() == "1"?true:false;
			data.raceType = (LevelRaceType)System.Enum.Parse(typeof(LevelRaceType), kvPair.Key);
			List<object> levels = dataDic["level"] as List<object>;
			foreach (object level in levels)
			{
				Dictionary<string, object> levelDic = level as Dictionary<string, object>;
				LevelRaceX2LevelData x2Data = new LevelRaceX2LevelData();
				// time is read as a float and truncated, so 12.9 becomes 12.
				x2Data.time = (int)ReadFloat("time", levelDic);
				x2Data.targetScore = ReadInt("targetScore", levelDic);
				x2Data.aiAmt = ReadInt("aiAmt", levelDic);
				x2Data.scoreProb = ReadFloat("scoreProb", levelDic);
				x2Data.minSI = ReadFloat("minSI", levelDic);
				x2Data.maxSI = ReadFloat("maxSI", levelDic);
				x2Data.aiLev = ReadInt("aiLev", levelDic);
				x2Data.aiMaxScore = ReadInt("aiMaxScore", levelDic);
				x2Data.aiExp = ReadInt("aiExp", levelDic);
				x2Data.diamond = ReadInt("diamond", levelDic);
				x2Data.gold = ReadInt("gold", levelDic);
				x2Data.powerFragment = ReadInt("powerFragment", levelDic);
				x2Data.powerShard = ReadInt("powerShard", levelDic);
				x2Data.powerCrystal = ReadInt("powerCrystal", levelDic);
				data.levelDataList.Add(x2Data);
			}
			dataList.Add(data);
		}
	}

	/// <summary>
	/// A missing key or a non-numeric value throws, which ends the load.
	/// </summary>
	private int ReadInt(string key, Dictionary<string, object> dic)
	{
		return int.Parse(dic[key].ToString());
	}
	private float ReadFloat(string key, Dictionary<string, object> dic)
	{
		return float.Parse(dic[key].ToString());
	}

	public LevelRaceX2Data GetLevelRaceX2Data(LevelRaceType raceType)
	{
		// Linear search that returns the first entry for the type, or null.
		for (int i = 0; i < dataList.Count; i++)
		{
			if (dataList[i].raceType == raceType)
			{
				return dataList[i];
			}
		}
		return null;
	}

	public int GetMaxLevel(LevelRaceType raceType)
	{
		LevelRaceX2Data data = GetLevelRaceX2Data(raceType);
		if (data != null)
		{
			return data.TotalLevelCnt;
		}
		return 0;
	}

	public void CalcBonus(ref CostType[] cTypes, ref int[] costVals, LevelRaceExtraBonus extraBonus, LevelRaceType raceType, int level)
	{
		LevelRaceX2LevelData x2BonusData = DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetLevelRaceX2Data(raceType).GetLevelData(level);
		// The incoming arrays are replaced; the five types and their amounts stay index-aligned
		// for the caller's loop.
		cTypes = new CostType[] { CostType.diamond, CostType.gold, CostType.powerFragment, CostType.powerShard, CostType.powerCrystal };
		costVals = new int[] { x2BonusData.diamond, x2BonusData.gold, x2BonusData.powerFragment, x2BonusData.powerShard, x2BonusData.powerCrystal };
		if (extraBonus != null)
		{
			for (int i = 0; i < cTypes.Length; i++)
			{
				if (cTypes[i] == extraBonus.CostType)
				{
					// The extra amount is truncated: gold 1000 at ratio 0.5 becomes 1500, while
					// diamond 15 at ratio 0.1 adds 1.5, truncated to 1, giving 16.
					costVals[i] += (int)(costVals[i] * extraBonus.Ratio);
				}
			}
		}
	}


}
