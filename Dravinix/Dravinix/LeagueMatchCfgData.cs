/*
 * Reads the leagueMatchData JSON into a list of league reward entries and a list of downgrade
 * rules, which the getters hand out as the live lists. Both top-level keys must be present,
 * because indexing rootDict throws KeyNotFoundException when one is missing. Before LoadConfig,
 * the getters return empty lists.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    [CustomLuaClass]
    public class LeagueMatchCfgData : ILeagueMatchCfgData, ICfgData
    {
        public LeagueMatchCfgData()
        {
            leagueList = new List<LeagueMatchCfg>();
            downList = new List<DowngradeCfg>();
        }

        private List<LeagueMatchCfg> leagueList;
        private List<DowngradeCfg> downList;

        /// <summary>
        /// Both lists are cleared, so each reload replaces the earlier entries.
        /// </summary>
        public void LoadConfig()
        {
            this.leagueList.Clear();
            this.downList.Clear();
            var fileContent = ConfigDataHelper.ReadFileContent("leagueMatchData");
            var rootDict = Json.Deserialize(fileContent) as Dictionary<string, object>;
            var leagueDict = rootDict["leagueMatch"] as Dictionary<string, object>;
            var downDict = rootDict["leagueMatchDowngrade"] as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> kvp in leagueDict)
            {
                var d = kvp.Value as Dictionary<string, object>;
                var league = new LeagueMatchCfg();
                // The JSON key becomes the league title, and list order follows the dictionary's
                // iteration order.
                league.title = kvp.Key;
                // A missing reward key counts as 0.
                league.personRwd = DataUtil.TryGetInt(d, "person",0);
                league.leagueMatchRwd = DataUtil.TryGetInt(d, "leagueMatch",0);
                leagueList.Add(league);
            }

            foreach (KeyValuePair<string, object> kvp in downDict)
            {
                // Downgrade entry keys are not kept. Only the fromDown, fromTop and to values are
                // stored, each 0 when absent, in the dictionary's iteration order.
                var d = kvp.Value as Dictionary<string, object>;
                DowngradeCfg downData = new DowngradeCfg();
                downData.fromDown = DataUtil.TryGetInt(d, "fromDown", 0);
                downData.fromTop = DataUtil.TryGetInt(d, "fromTop", 0);
                downData.to = DataUtil.TryGetInt(d, "to", 0);
                downList.Add(downData);
            }
        }

        public List<LeagueMatchCfg> GetList()
        {
            // Returns the stored list itself, so a caller's changes show in later calls until the
            // next LoadConfig clears it.
            return this.leagueList;
        }

        public List<DowngradeCfg> GetDownGradeList()
        {
            // Also the stored list, not a copy.
            return downList;
        }
    }
}
