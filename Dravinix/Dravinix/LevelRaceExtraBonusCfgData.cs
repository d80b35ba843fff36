/*
 * Loads a JSON array of weighted bonus entries and picks one by weight from a random value the
 * caller supplies. Load replaces the list on each call. GetRandomExtraBonus scales randomVal by
 * the summed prob weights, then walks the list, subtracting each weight until the remainder fits.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
	public class LevelRaceExtraBonusCfgData : TextCfgData, ILevelRaceExtraBonusCfgData
	{
		private List<LevelRaceExtraBonus> dataList; 

		public LevelRaceExtraBonusCfgData ()
		{
			dataList = new List<LevelRaceExtraBonus>();
		}

		public override string ConfigFileName {
			get {
				return "levelRaceExtraBonus";
			}
		}

		protected override void Load (string cfgDataContent)
		{
			List<object> configItemList = Json.Deserialize(cfgDataContent) as List<object>;
			dataList.Clear ();
			foreach (object item in configItemList) {
				Dictionary<string, object> data = (Dictionary<string, object>)item;
				LevelRaceExtraBonus raceExtraBonus = new LevelRaceExtraBonus ();
				raceExtraBonus.res = DataUtil.TryGetString (data, "res", string.Empty);
				raceExtraBonus.rate = DataUtil.TryGetFloat (data, "rate", 0);
				raceExtraBonus.prob = DataUtil.TryGetInt (data, "prob", 0);
				dataList.Add (raceExtraBonus);
			}
		}

		public LevelRaceExtraBonus GetRandomExtraBonus (float randomVal)
		{
			int totalWeight = 0;
			for (int i = 0; i < dataList.Count; i++) {
				totalWeight += dataList [i].prob;
			}
			// Example: probs 10, 30 and 60 with randomVal 0.5 give curNum 50. Since 50 > 10, 40
			// remains; since 40 > 30, 10 remains; 10 <= 60 picks the third entry.
			float curNum = randomVal * totalWeight;
			LevelRaceExtraBonus levelRaceExtraBonus = null;
			for (int i = 0; i < dataList.Count; i++) {
				if (curNum <= dataList [i].prob) {
					levelRaceExtraBonus = dataList [i];
					break;
				} else if (i == dataList.Count - 1) {
					levelRaceExtraBonus = dataList [i];
				} else {
					curNum -= dataList [i].prob;
				}
			}
			return levelRaceExtraBonus;
		}
	}

	public class LevelRaceExtraBonus
	{
		public string res;
		public float rate;
		public int prob;

		public override string ToString ()
		{
			return string.Format ("[LevelRaceExtraBonus: res={0}, rate={1}, prob={2}]", res, rate, prob);
		}
	}
}
