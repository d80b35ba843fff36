/*
 * Keeps the exp and gold reward for each AI id, loaded from a JSON table keyed by AI id; lookups
 * of an unknown id give 0.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// What shooting down an AI plane earns, from the "aiPlaneBonus" file: per AI id the row
    /// "exp,gold".
    /// </summary>
    public class AIPlaneBonusCfgData : TextCfgData, IAIPlaneBonusCfgData
    {
        private readonly Dictionary<int, List<int>> bonusDic = new Dictionary<int, List<int>>();

        public override string ConfigFileName { get { return "aiPlaneBonus"; } }

        protected override void Load(string cfgDataContent)
        {
            bonusDic.Clear();
            // Keys must be integer text, else int.Parse throws. A row "120,30" gives exp 120 and
            // gold 30.
            foreach (var pair in Json.Deserialize(cfgDataContent) as Dictionary<string, object>)
                bonusDic[int.Parse(pair.Key)] = DataUtil.ParseIntList(pair.Value.ToString(), ',');
        }

        public int GetBonusExp(int aiId)
        {
            List<int> bonus;
            return bonusDic.TryGetValue(aiId, out bonus) ? bonus[0] : 0;
        }

        public int GetBonusGold(int aiId)
        {
            List<int> bonus;
            // A row with only one number gives gold 0.
            return bonusDic.TryGetValue(aiId, out bonus) && bonus.Count > 1 ? bonus[1] : 0;
        }
    }
}
