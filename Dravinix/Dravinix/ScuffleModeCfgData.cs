/*
 * Parses the "scuffleModeData" JSON object into ScuffleData records keyed by mission id. Each
 * record is built from an AI id, a game time and a comma-separated list of planes. GetScuffleData
 * returns null for an unknown id.
 */
using System.Collections.Generic;
using XLua;


namespace Dravinix
{
    [Hotfix]
    public class ScuffleModeCfgData : TextCfgData, IScuffleModeCfgData
    {
        private Dictionary<int, ScuffleData> dataDic = new Dictionary<int, ScuffleData>();

        public override string ConfigFileName
        {
            get { return "scuffleModeData"; }
        }

        protected override void Load(string cfgDataContent)
        {
            // Clearing first means a reload replaces the whole table.
            dataDic.Clear();

            var root = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;

            foreach (var kv in root)
            {
                int id = int.Parse(kv.Key);
                var v = kv.Value as Dictionary<string, object>;

                int aiId = DataUtil.TryGetInt(v, "aiID", 0);
                int gameTime = DataUtil.TryGetInt(v, "gameTime", 0);

                // "planes" is required: unlike the other fields, it is read through the dictionary
                // indexer, so a missing key throws KeyNotFoundException.
                List<int> planes = DataUtil.ParseIntList(v["planes"].ToString(), ',');
                var item = new ScuffleData(aiId, gameTime, planes);
                dataDic[id] = item;
            }
        }

        public ScuffleData GetScuffleData(int missionID)
        {
            ScuffleData res = null;
            dataDic.TryGetValue(missionID, out res);
            return res;
        }
    }
}
