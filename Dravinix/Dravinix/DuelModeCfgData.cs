/*
 * Parses the duelModeData JSON object, keyed by mission id, into DuelData entries built from the
 * NPC plane, AI id and game time. It returns the entry for a given mission.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Dravinix
{
    public class DuelModeCfgData : TextCfgData, IDuelModeCfgData
    {
        Dictionary<int, DuelData> dataDic;

        public DuelModeCfgData()
        {
			dataDic = new Dictionary<int, DuelData> ();
        }

        public override string ConfigFileName
        {
            get { return "duelModeData"; }
        }

        protected override void Load(string cfgDataContent)
        {
			dataDic.Clear ();

			var dict = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
			foreach (KeyValuePair<string, object> kv in dict)
			{
				var missionID = int.Parse (kv.Key);
				var info = kv.Value as Dictionary<string, object>;

				var npcPlane = DataUtil.TryGetInt (info, "npcPlane", 0);
				var aiID = DataUtil.TryGetInt (info, "aiID", 0);
				// Absent fields default to 0 instead of failing the load.
				var gameTime = DataUtil.TryGetInt (info, "gameTime", 0);
				var duelData = new DuelData (npcPlane, aiID, gameTime);

				dataDic [missionID] = duelData;
			}
        }

        public DuelData GetDuelData(int missionID)
        {
			DuelData duelData = null;
			// TryGetValue leaves duelData null when the mission has no entry, so callers get null.
			dataDic.TryGetValue (missionID, out duelData);
			return duelData;
        }

    }
}
