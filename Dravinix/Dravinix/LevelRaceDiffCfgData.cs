/*
 * Loads the levelRaceDiff JSON, an array of objects mapping ParameterType names to numbers, into a
 * list of LevelRaceDiff entries. It picks one entry by seed, so the same seed always selects the
 * same entry for a given list.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Dravinix
{
    [CustomLuaClass]
    public class LevelRaceDiffCfgData : TextCfgData, ILevelRaceDiffCfgData
    {
        private List<LevelRaceDiff> diffList;

        public LevelRaceDiffCfgData()
        {
            diffList = new List<LevelRaceDiff>();
        }

        #region TextCfgData override

        public override string ConfigFileName
        {
            get { return "levelRaceDiff"; }
        }

        protected override void Load(string cfgDataContent)
        {
            // The list is cleared first, so each reload replaces the entries, and the
            // seed-to-entry mapping follows the new count.
            diffList.Clear();

            // A root that is not a JSON array gives null, and the loop then throws.
            var root = Json.Deserialize(cfgDataContent) as List<object>;
            foreach (var obj in root)
            {
                var args = new Dictionary<ParameterType, float>(new ParameterTypeComparer());
                var d = (Dictionary<string, object>)obj;
                foreach (var kvp in d)
                {
                    // Keys must be exact ParameterType member names, because Enum.Parse throws on
                    // any other name.
                    ParameterType type = (ParameterType)Enum.Parse(typeof(ParameterType), kvp.Key);
                    float val = float.Parse(kvp.Value.ToString());
                    args[type] = val;
                }
                LevelRaceDiff raceDiff = new LevelRaceDiff(args);
                diffList.Add(raceDiff);
            }
        }

        #endregion

        #region ILevelRaceDiffCfgData

        public LevelRaceDiff GetDiffWithSeed(int seed)
        {
            int index = 0;
            // Negating int.MinValue still gives a negative number, so the modulo would give a
            // negative index.
            seed = seed < 0 ? -seed : seed;
            // On an empty list the index stays 0 and diffList[0] throws.
            if (diffList.Count != 0)
            {
                // For example, seed 7 with 3 entries gives index 1.
                index = seed % diffList.Count;
            }
            return diffList[index];
        }

        #endregion
    }
}
