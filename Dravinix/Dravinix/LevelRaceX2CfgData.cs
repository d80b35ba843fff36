/*
 * Loads per-race-type level tables from a JSON object whose keys are LevelRaceType names, and
 * serves lookups by race type. Each entry carries an open flag and a list of level rows with time,
 * score, AI and reward fields. GetMaxLevel and CalcBonus both go through GetLevelRaceX2Data, so
 * Load must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace Dravinix
{
	public class LevelRaceX2CfgData : TextCfgData, ILevelRaceX2CfgData
	{
		private List<LevelRaceX2Data> dataList;
		public LevelRaceX2CfgData ()
		{
			dataList = new List<LevelRaceX2Data>();
		}

		public override string ConfigFileName {
			get {
				return "levelRaceX2Data";
			}
		}

		protected override void Load (string cfgDataContent)
		{
			dataList.Clear ();
			var rawDataDic = Json.Deserialize (cfgDataContent) as Dictionary<string, object>;
			foreach(var item in rawDataDic)
			{
				var levelRaceData = item.Value as Dictionary<string, object>;
				LevelRaceX2Data x2Data = new LevelRaceX2Data ();
				// Only an "open" value of exactly 1 marks the race open. A missing key defaults to
				// 0, which means closed.
				x2Data.isOpen = DataUtil.TryGetInt (levelRaceData, "open", 0) == 1;
				// Enum.Parse throws on a key that names no LevelRaceType, which aborts the load.
				x2Data.raceType = (LevelRaceType)Enum.Parse (typeof(LevelRaceType), item.Key);

				// Unlike the fields read through DataUtil, "level" is indexed directly, so every
				// race entry must contain it.
				var levelDataList = levelRaceData["level"] as List<System.Object>;
				foreach (object levelDataRaw in levelDataList) {
					var levelData = levelDataRaw as Dictionary<string, object>;
					LevelRaceX2LevelData x2LevelData = new LevelRaceX2LevelData ();
					x2LevelData.time = DataUtil.TryGetInt (levelData, "time", 0);
					x2LevelData.targetScore = DataUtil.TryGetInt (levelData, "targetScore", 0);
					x2LevelData.aiAmt = DataUtil.TryGetInt (levelData, "aiAmt", 0);
					x2LevelData.scoreProb = DataUtil.TryGetFloat (levelData, "scoreProb", 0);
					x2LevelData.minSI = DataUtil.TryGetFloat (levelData, "minSI", 0);
					x2LevelData.maxSI = DataUtil.TryGetFloat (levelData, "maxSI", 0);
					x2LevelData.aiID =  DataUtil.TryGetInt (levelData, "aiID", 0);
					x2LevelData.aiMaxScore = DataUtil.TryGetInt (levelData, "aiMaxScore", 0);
					x2LevelData.diamond = DataUtil.TryGetInt (levelData, "diamond", 0);
					x2LevelData.gold = DataUtil.TryGetInt (levelData, "gold", 0);
					x2LevelData.powerFragment = DataUtil.TryGetInt (levelData, "powerFragment", 0);
					x2LevelData.powerShard = DataUtil.TryGetInt (levelData, "powerShard", 0);
					x2LevelData.powerCrystal = DataUtil.TryGetInt (levelData, "powerCrystal", 0);
					x2Data.levelDataList.Add (x2LevelData);
				}
				dataList.Add (x2Data);
			}
		}

		public LevelRaceX2Data GetLevelRaceX2Data (LevelRaceType raceType)
		{
			for (int i = 0; i < dataList.Count; i++) {
				if (dataList [i].raceType == raceType) {
					return dataList [i];
				}
			}
			// A race type absent from the config returns null.
			return null;
		}

		public int GetMaxLevel (LevelRaceType raceType)
		{
			var levelRaceX2Data = GetLevelRaceX2Data (raceType);
			if (levelRaceX2Data != null) {
				return levelRaceX2Data.TotalLevelCnt;
			}
			return 0;
		}

		/// <summary>
		/// Both ref arrays are replaced with new five-slot arrays that pair each CostType with the
		/// same level's amount by index. The raceType must exist in the config, because the lookup
		/// result is dereferenced.
		/// </summary>
		public void CalcBonus(ref CostType[] cTypes, ref int[] costVals, LevelRaceExtraBonus extraBonus, LevelRaceType raceType, int level)
		{
			var levelData = GetLevelRaceX2Data (raceType).GetLevelData(level);
			cTypes = new CostType[] { CostType.diamond, CostType.gold, CostType.powerFragment, CostType.powerShard, CostType.powerCrystal };
			costVals = new int[] { levelData.diamond, levelData.gold, levelData.powerFragment, levelData.powerShard, levelData.powerCrystal };
		}
	}
}
