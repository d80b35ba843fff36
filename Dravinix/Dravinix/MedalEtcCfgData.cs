/*
 * Parses the medalEtc JSON, where every row is a comma-separated string and the "-1" row lists the
 * column names. The result is one item per area, kept sorted by area number. Column positions are
 * looked up by name, so the columns may appear in any order. GetArea maps a medal count to an
 * area, and the getters read that area's item.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// Medal areas of the "medalEtc" file: one row per area (the "-1" row names the columns) with
    /// the medal threshold and the kill gold and exp for each team size.
    /// </summary>
    public class MedalEtcCfgData : TextCfgData, IMedalEtcCfgData
    {
        private readonly SortedDictionary<int, MedalEtcCfgItem> items = new SortedDictionary<int, MedalEtcCfgItem>();

        public override string ConfigFileName { get { return "medalEtc"; } }

        public int MaxArea { get; private set; }

        protected override void Load(string cfgDataContent)
        {
            items.Clear();
            MaxArea = 0;
            var json = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            // A column name missing from the header gives IndexOf -1, and indexing values at -1
            // throws when the rows are read.
            var keys = DataUtil.ParseStringList(DataUtil.TryGetString(json, "-1", string.Empty), ',');
            // The header row is removed before the loop so that it is not parsed as an area row.
            json.Remove("-1");
            foreach (var pair in json)
            {
                var values = pair.Value.ToString().Split(',');
                var item = new MedalEtcCfgItem();
                item.area = int.Parse(pair.Key);
                item.minMedal = int.Parse(values[keys.IndexOf("minMedal")]);
                item.rwd1v1 = int.Parse(values[keys.IndexOf("rwd1v1")]);
                item.rwd2v2 = int.Parse(values[keys.IndexOf("rwd2v2")]);
                item.rwd4v4 = int.Parse(values[keys.IndexOf("rwd4v4")]);
                item.exp1v1 = int.Parse(values[keys.IndexOf("exp1v1")]);
                item.exp2v2 = int.Parse(values[keys.IndexOf("exp2v2")]);
                item.exp4v4 = int.Parse(values[keys.IndexOf("exp4v4")]);
                items[item.area] = item;
                if (item.area > MaxArea)
                    MaxArea = item.area;
            }
        }

        /// <summary>
        /// The highest area whose threshold the medal count reaches; 1 below every threshold.
        /// </summary>
        public int GetArea(int medal)
        {
            int area = 1;
            // SortedDictionary walks the areas in ascending order, and the last threshold reached
            // wins. For example, thresholds 0, 100 and 300 for areas 1 to 3 put 150 medals in area
            // 2.
            foreach (var item in items.Values)
            {
                if (medal >= item.minMedal)
                    area = item.area;
            }
            return area;
        }

        public int GetMinMedal(int area) { return GetItem(area).minMedal; }
        public int Get1v1KillGold(int area) { return GetItem(area).rwd1v1; }
        public int Get2v2KillGold(int area) { return GetItem(area).rwd2v2; }
        public int Get4v4KillGold(int area) { return GetItem(area).rwd4v4; }
        public int Get1v1KillExp(int area) { return GetItem(area).exp1v1; }
        public int Get2v2KillExp(int area) { return GetItem(area).exp2v2; }
        public int Get4v4KillExp(int area) { return GetItem(area).exp4v4; }

        private MedalEtcCfgItem GetItem(int area)
        {
            MedalEtcCfgItem item;
            // An unknown area yields a new empty item, so every getter then returns 0 instead of
            // throwing.
            return items.TryGetValue(area, out item) ? item : new MedalEtcCfgItem();
        }
    }
}
