/*
 * Loads three JSON configs into memory and answers queries on them: per-level score thresholds
 * with reward strings, tickets and dated seasons, and tasks with an open time. LoadConfig runs the
 * three loaders, and each one clears its own collections first, so calling it again replaces the
 * data rather than appending to it. Score lookups build on each other: GetLevel scans GetMinScore
 * across the levels, and CalcLevelProgress combines GetLevel, GetMinScore and GetLevelUpNeedScore.
 * Time lookups build on each other in the same way: a timestamp picks a season, the season gives a
 * week index, and the week index selects tasks by their open time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    public class GoldenHelmetCfgData : IGoldenHelmetCfgData, ICfgData
    {
        /// <summary>
        /// Reward rows keyed by the level numbers in the file keys; some levels between 1 and
        /// maxLevel may have no row.
        /// </summary>
        private Dictionary<int, GoldenHelmetRwdCfgItem> rwdDataDic = new Dictionary<int, GoldenHelmetRwdCfgItem>();
        /// <summary>
        /// Highest level key read from the reward file; it stays 0 until the file is loaded.
        /// </summary>
        private int maxLevel;

        /// <summary>
        /// 604800 seconds, one week, used to divide season time and task open times into weeks.
        /// </summary>
        private static float wholeWeekSeconds = 7 * 24 * 60 * 60;
        public int MaxLevel { get { return maxLevel; } }
        /// <summary>
        /// Week indexes run from 1 to 10, and timestamps outside any season also map to 10.
        /// </summary>
        public int MaxWeekIndex { get { return 10; } }


        private int diamondPerLev;
        public int DiamondPerLev { get { return diamondPerLev; }  private set { diamondPerLev = value; } }


        private List<GoldenHelmetCfgTicket> ticketList = new List<GoldenHelmetCfgTicket>();

        private List<GoldenHelmetSeason> seasonList = new List<GoldenHelmetSeason>();

        private List<GoldenHelmetTaskCfgDetail> taskList = new List<GoldenHelmetTaskCfgDetail>();

        public void LoadConfig()
        {
            LoadGoldenHelmetRwd();
            LoadGoldenHelmetMisc();
            LoadGoldenHelmetTask();
        }

        private void LoadGoldenHelmetRwd()
        {
            rwdDataDic.Clear();
            maxLevel = 0;
            string jsonStr = ConfigDataHelper.ReadFileContent("goldenHelmetRwd");
            var jsonData = MiniJSON.Json.Deserialize(jsonStr) as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> item in jsonData)
            {
                // Keys must be integer strings; otherwise int.Parse throws and the load stops
                // partway.
                var level = int.Parse(item.Key);
                var rwdItem = new GoldenHelmetRwdCfgItem();
                var detailJsonData = item.Value as Dictionary<string, object>;
                rwdItem.score = DataUtil.TryGetInt(detailJsonData, "sc", 0);
                rwdItem.platinumRwd = DataUtil.TryGetString(detailJsonData, "r1", string.Empty);
                rwdItem.goldenRwd = DataUtil.TryGetString(detailJsonData, "r2", string.Empty);
                rwdDataDic[level] = rwdItem;
                if (level > maxLevel)
                {
                    maxLevel = level;
                }
            }
        }

        private GoldenHelmetRwdCfgItem GetRwdCfgItem(int level)
        {
            GoldenHelmetRwdCfgItem rwdCfgItem = null;
            rwdDataDic.TryGetValue(level, out rwdCfgItem);
            return rwdCfgItem;
        }

        public int GetMinScore(int level)
        {
            // Levels below 1 or above maxLevel are moved to the nearest end, so GetMinScore(0)
            // returns the same value as GetMinScore(1).
            level = Mathf.Clamp(level, 1, maxLevel);
            var cfgItem = GetRwdCfgItem(level);
            // A level with no row returns int.MaxValue, so GetLevel skips it for every score below
            // int.MaxValue.
            return cfgItem != null ? cfgItem.score : int.MaxValue;
        }

        public int GetLevelUpNeedScore(int level)
        {
            int score = 0;
            // At or above the top level there is no next level, so int.MaxValue is returned.
            if(level >= MaxLevel)
            {
                score = int.MaxValue;
            }
            else
            {
                // Example: minimum scores of 0, 100 and 250 for levels 1 to 3 give 250 - 100 = 150
                // for level 2.
                score = GetMinScore(level + 1) - GetMinScore(level);
            }
            return score;
        }

        public int GetLevel(int score)
        {
            int level = 1;
            // The loop checks every level instead of stopping at the first miss, and it keeps the
            // last level whose minimum is met. With minimums 0, 100 and 250, a score of 175 gives
            // level 2. A score below level 1's minimum still gives 1.
            for(int cur = 1; cur <= maxLevel; ++cur)
            {
                if(score >= GetMinScore(cur))
                {
                    level = cur;
                }
            }
            return level;
        }

        public float CalcLevelProgress(int score)
        {
            if(score < 0)
            {
                score = 0;
            }
            float fillAmount = 0;
            int curLev = GetLevel(score);
            // At the top level the progress bar is shown as full.
            if(curLev >= MaxLevel)
            {
                return 1;
            }
            // Fraction of the way from the current level's minimum to the next level's minimum;
            // with minimums 0, 100 and 250 and a score of 175, (175 - 100) / 150 = 0.5.
            fillAmount = (float)(score - GetMinScore(curLev)) / GetLevelUpNeedScore(curLev);
            return fillAmount;
        }

        public string GetPlatinumRwd(int level)
        {
            // Clamped the same way as GetMinScore; a level with no row gives an empty string.
            level = Mathf.Clamp(level, 1, maxLevel);
            var cfgItem = GetRwdCfgItem(level);
            return cfgItem == null ? string.Empty : cfgItem.platinumRwd;
        }

        public string GetGoldenRwd(int level)
        {
            // Same lookup as GetPlatinumRwd, but it returns the r2 string.
            level = Mathf.Clamp(level, 1, maxLevel);
            var cfgItem = GetRwdCfgItem(level);
            return cfgItem == null ? string.Empty : cfgItem.goldenRwd;
        }

        private void LoadGoldenHelmetMisc()
        {
            ticketList.Clear();
            seasonList.Clear();
            string jsonStr = ConfigDataHelper.ReadFileContent("goldenHelmetMisc");
            var jsonData = MiniJSON.Json.Deserialize(jsonStr) as Dictionary<string, object>;
            // A missing key falls back to 0.
            DiamondPerLev = DataUtil.TryGetInt(jsonData, "diamondPerLev", 0);
            var tmpList = DataUtil.TryGetList(jsonData, "ticket");
            if (tmpList != null)
            {
                foreach (var item in tmpList)
                {
                    var detailJsonData = item as Dictionary<string, object>;
                    var cfgTicket = new GoldenHelmetCfgTicket();
                    cfgTicket.id = DataUtil.TryGetInt(detailJsonData, "id", 0);
                    cfgTicket.price = DataUtil.TryGetInt(detailJsonData, "pri", 0);
                    cfgTicket.addLevel = DataUtil.TryGetInt(detailJsonData, "lev", 0);
                    // scale defaults to 1, while the other ticket fields default to 0.
                    cfgTicket.scale = DataUtil.TryGetFloat(detailJsonData, "scale", 1);
                    ticketList.Add(cfgTicket);
                }
            }
            tmpList = DataUtil.TryGetList(jsonData, "season");
            if(tmpList != null)
            {
                foreach (var item in tmpList)
                {
                    var detailJsonData = item as Dictionary<string, object>;
                    var season = new GoldenHelmetSeason();
                    season.id = DataUtil.TryGetInt(detailJsonData, "id", 0);
                    season.number = DataUtil.TryGetInt(detailJsonData, "nb", 0);
                    // The s field is read through the indexer and parsed as a date, so every
                    // season entry needs it; a missing key or unparsable text throws.
                    var startDt = DateTime.Parse((string)detailJsonData["s"]);
                    // Seconds since TimeManager.UNIX_START, then shifted by
                    // TimeManager.PRCZoneOffsetSeconds; GetSeasonAtGivenTime compares timestamps
                    // against this value.
                    season.startTimestamp = (startDt - TimeManager.UNIX_START).TotalSeconds - TimeManager.PRCZoneOffsetSeconds;
                    // d is a length in days, so d = 7 adds 604800 seconds. A missing d gives a
                    // zero-length season that no timestamp falls inside.
                    season.closeTimestamp = season.startTimestamp + DataUtil.TryGetFloat(detailJsonData, "d", 0) * 24 * 60 * 60;
                    seasonList.Add(season);
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first ticket with a matching id, or null if none matches.
        /// </summary>
        public GoldenHelmetCfgTicket GetTicket(int ticketId)
        {
            int cnt = ticketList.Count;
            for(int i = 0; i < cnt; ++i)
            {
                if(ticketList[i].id == ticketId)
                {
                    return ticketList[i];
                }
            }
            return null;
        }

        public GoldenHelmetSeason GetSeasonAtGivenTime(double timestamp)
        {
            int cnt = seasonList.Count;
            for(int i = 0; i < cnt; ++i)
            {
                GoldenHelmetSeason season = seasonList[i];
                // Both bounds are exclusive, so a timestamp exactly at a season's start or close
                // does not match that season. If seasons overlap, the one earliest in file order
                // wins.
                if (timestamp > season.startTimestamp && timestamp < season.closeTimestamp)
                {
                    return season;
                }
            }
            return null;
        }

        public int GetWeekIdxAtGivenTime(double timestamp)
        {
            var season = GetSeasonAtGivenTime(timestamp);
            if(season == null)
            {
                // Times outside every season get the last week index.
                return MaxWeekIndex;
            }

            var sinceStart = timestamp - season.startTimestamp;
            var raw = sinceStart / wholeWeekSeconds;
            // Rounding up counts a partial week as the week in progress: 8 days in gives 691200 /
            // 604800 ≈ 1.14, which becomes 2. The clamp turns 0 into 1 and caps anything after
            // week 10.
            int idx = Mathf.CeilToInt((float)raw);
            idx = Mathf.Clamp(idx, 1, MaxWeekIndex);
            return idx;
        }

        private void LoadGoldenHelmetTask()
        {
            taskList.Clear();
            string jsonStr = ConfigDataHelper.ReadFileContent("goldenHelmetTask");
            var jsonData = MiniJSON.Json.Deserialize(jsonStr) as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> item in jsonData)
            {
                var task = new GoldenHelmetTaskCfgDetail();
                var detailJsonData = item.Value as Dictionary<string, object>;
                // Task ids come from the keys and must be integer strings.
                task.id = int.Parse(item.Key);
                task.cond = DataUtil.TryGetInt(detailJsonData, "cd", 0);
                task.targetType = DataUtil.TryGetInt(detailJsonData, "tt", 0);
                task.targetExtra = DataUtil.TryGetInt(detailJsonData, "te", 0);
                task.targetAmount = DataUtil.TryGetInt(detailJsonData, "ta", 0);
                task.score = DataUtil.TryGetInt(detailJsonData, "sc", 0);
                // GetTaskListWithWeekIdx compares tm against week ranges that start at 0, so tm
                // counts seconds from the start of week 1.
                task.openTime = DataUtil.TryGetInt(detailJsonData, "tm", 0);
                task.uiId = DataUtil.TryGetInt(detailJsonData, "ui", 0);
                taskList.Add(task);
            }
            // Sorting by ascending id gives GetTaskListWithWeekIdx and GetTask a fixed order that
            // does not depend on dictionary order.
            taskList.Sort((x, y) =>
            {
                return x.id - y.id;
            });
        }

        public List<GoldenHelmetTaskCfgDetail> GetTaskListWithWeekIdx(int weekIdx)
        {
            // A new list is built on each call, in id order.
            var ret = new List<GoldenHelmetTaskCfgDetail>();
            // Week 2 spans [604800, 1209600). The end is exclusive, so each open time falls into
            // exactly one week.
            var weekStart = (weekIdx - 1) * wholeWeekSeconds;
            var weekEnd = weekStart + wholeWeekSeconds;
            int cnt = taskList.Count;
            for(int i = 0; i < cnt; ++i)
            {
                var task = taskList[i];
                if (task.openTime >= weekStart && task.openTime < weekEnd)
                {
                    ret.Add(task);
                }
            }
            return ret;
        }

        /// <summary>
        /// Linear search that returns null when no task has the id.
        /// </summary>
        public GoldenHelmetTaskCfgDetail GetTask(int taskId)
        {
            GoldenHelmetTaskCfgDetail item = null;
            foreach (var i in taskList)
            {
                if (i.id == taskId)
                {
                    item = i;
                    break;
                }
            }
            return item;
        }
    }
}
