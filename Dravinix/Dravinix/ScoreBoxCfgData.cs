/*
 * Reads the "scoreBox" JSON object into entries keyed by integer id, each with a score and a
 * reward string, and looks them up by id.
 */
using System.Collections.Generic;
using XLua;

namespace Dravinix
{
    [Hotfix]
    public class ScoreBoxCfgData : IScoreBoxCfgData
    {
        private Dictionary<int, ScoreBoxCfgDetail> dataDic = new Dictionary<int, ScoreBoxCfgDetail>();

        public void LoadConfig()
        {
            // Clearing first means a reload drops any entries that are missing from the new file.
            dataDic.Clear();
            string s = ConfigDataHelper.ReadFileContent("scoreBox");
            var root = MiniJSON.Json.Deserialize(s) as Dictionary<string, object>;
            if (root != null)
            {
                foreach (var kv in root)
                {
                    // Keys must be integer text; int.Parse throws otherwise.
                    int id = int.Parse(kv.Key);
                    var v = kv.Value as Dictionary<string, object>;
                    ScoreBoxCfgDetail item = new ScoreBoxCfgDetail();
                    item.score = DataUtil.TryGetInt(v, "sc", 0);
                    item.reward = DataUtil.TryGetString(v, "rwd", string.Empty);

                    dataDic[id] = item;
                }
            }

        }

        public ScoreBoxCfgDetail GetScoreBoxCfgDetail(int id)
        {
            ScoreBoxCfgDetail res = null;
            // An unknown id returns null.
            if (!dataDic.TryGetValue(id, out res))
                return null;

            return res;
        }
    }

}
