/*
 * Parses a JSON config keyed by race type name into one flat list of per-level race data, plus an
 * open flag for each type, and then answers lookups by type and level. Load clears both
 * collections first, so a reload replaces everything loaded before. Level numbers are not stored
 * in the JSON; they come from each entry's position in its "level" array. The lookups scan the
 * list linearly, so the results follow the JSON order.
 */
using MiniJSON;
using System;
using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// 等级赛配置
    /// </summary>
    [CustomLuaClass]
    public class LevelRaceCfgData : TextCfgData, ILevelRaceCfgData
    {
        /// <summary>
        /// Every level of every race type in load order; GetLevelRaceData and GetMaxLevel both scan
        /// this list.
        /// </summary>
        private List<LevelRaceData> dataList;
        /// <summary>
        /// Open flag per race type; IsOpen reports false for a type that has no entry here.
        /// </summary>
        private Dictionary<LevelRaceType, bool> statusDic;

        public LevelRaceCfgData()
        {
            dataList = new List<LevelRaceData>();
            // Key equality goes through LevelRaceTypeComparer rather than the default enum
            // comparer.
            statusDic = new Dictionary<LevelRaceType, bool>(new LevelRaceTypeComparer());
        }

        #region TextCfgData override

        public override string ConfigFileName
        {
            get { return "levelRaceData"; }
        }

        public List<LevelRaceData> DataList
        {
            get { return dataList; }
        }

        protected override void Load(string cfgDataContent)
        {
            // Clearing both collections makes a repeated Load replace earlier data instead of
            // appending to it.
            dataList.Clear();
            statusDic.Clear();

            var root = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;

            foreach (var type in root)
            {
                var raceTypeKey = type.Key;
                // Each top-level key must be a LevelRaceType member name, or Enum.Parse throws;
                // for example "A" parses to LevelRaceType.A.
                LevelRaceType raceType = (LevelRaceType)Enum.Parse(typeof(LevelRaceType), raceTypeKey);

                var obj = type.Value as Dictionary<string, object>;
                // Only an "open" value of exactly 1 counts as open; a missing key defaults to 0
                // and so means closed.
                statusDic[raceType] = DataUtil.TryGetInt(obj, "open", 0) == 1;

                var levelList = obj["level"] as List<object>;
                for (int i = 0; i < levelList.Count; i++)
                {
                    // The level is the 1-based array position, so the third entry of "level"
                    // becomes level 3.
                    int level = i + 1;
                    var d = levelList[i] as Dictionary<string, object>;
                    int diamond = DataUtil.TryGetInt(d, "diamond", 0);
                    int gold = DataUtil.TryGetInt(d, "gold", 0);
                    int dropFragment = DataUtil.TryGetInt(d, "powerFragment", 0);
                    int dropShard = DataUtil.TryGetInt(d, "powerShard", 0);
                    int dropCrystal = DataUtil.TryGetInt(d, "powerCrystal", 0);
                    int limit = DataUtil.TryGetInt(d, "npcLimit", 0);
                    int time = DataUtil.TryGetInt(d, "time", 0);
                    // "planes" is required on every level entry and is split on commas by
                    // ParseIntList.
                    List<int> planes = DataUtil.ParseIntList(d["planes"].ToString(), ',');
                    LevelRaceData raceData = new LevelRaceData(raceType, level, diamond, gold, dropFragment, dropShard, dropCrystal, limit, time, planes);
                    dataList.Add(raceData);
                }
            }
        }

        #endregion

        #region ILevelRaceCfgData implement

        /// <summary>
        /// 获取赛季数据
        /// </summary>
        public LevelRaceData GetLevelRaceData(LevelRaceType raceType, int level)
        {
            // Returns the first entry that matches, or null when that type and level pair was not
            // loaded.
            LevelRaceData result = null;
            foreach (var aLevelData in dataList)
            {
                if (aLevelData.RaceType == raceType && aLevelData.Level == level)
                {
                    result = aLevelData;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取一种赛季的最大等级
        /// </summary>
        public int GetMaxLevel(LevelRaceType raceType)
        {
            // Levels count up from 1, so this equals the length of that type's "level" array; 0
            // means the type has no levels.
            int result = 0;
            foreach (var aLevelData in dataList)
            {
                if (aLevelData.RaceType == raceType && aLevelData.Level > result)
                {
                    result = aLevelData.Level;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取该赛季的推荐飞机品阶
        /// </summary>
        public PlaneCategory GetMatchCategory(LevelRaceType raceType)
        {
            // Each race type maps to the plane category with the same letter; any other type gives
            // PlaneCategory.None.
            PlaneCategory result = PlaneCategory.None;
            switch (raceType)
            {
                case LevelRaceType.A:
                    result = PlaneCategory.A;
                    break;
                case LevelRaceType.B:
                    result = PlaneCategory.B;
                    break;
                case LevelRaceType.S:
                    result = PlaneCategory.S;
                    break;
                case LevelRaceType.X:
                    result = PlaneCategory.X;
                    break;
            }
            return result;
        }

        public bool IsOpen(LevelRaceType raceType)
        {
            bool result = false;
            // The ContainsKey check lets an unconfigured type report false instead of throwing
            // KeyNotFoundException.
            if (statusDic.ContainsKey(raceType))
                result = statusDic[raceType];

            return result;
        }

        #endregion
    }
}
