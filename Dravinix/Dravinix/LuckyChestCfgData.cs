/*
 * Reads chest definitions keyed by numeric id, then builds per-chest lists of reward plane numbers
 * and other rewards from separate JSON files. LoadConfig must run first: it fills the item map and
 * then calls both parsers, each of which clears and refills its own map. Chests 1, 3 and 5 keep no
 * lists of their own, so the getters redirect them to 2, 4 and 6.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
	public class LuckyChestCfgData : ILuckyChestCfgData, ICfgData
	{
		private Dictionary<int, LuckyChestCfgItem> dataDic;
		private Dictionary<int, List<int>> rewardPlaneDic;
		private Dictionary<int, List<string>> rewardOtherDic;
		
		public LuckyChestCfgData()
		{
			dataDic = new Dictionary<int, LuckyChestCfgItem> ();
			rewardPlaneDic = new Dictionary<int, List<int>> ();
			rewardOtherDic = new Dictionary<int, List<string>>();
		}

		public void LoadConfig()		// 加载配表
		{
			dataDic.Clear ();
			string defContent = ConfigDataHelper.ReadFileContent("luckyChest");
			var cfgData = Json.Deserialize (defContent) as Dictionary<string, object>;
			foreach (var item in cfgData) {
				var temp = item.Value as Dictionary<string, object>;
				LuckyChestCfgItem wCfgItem = new LuckyChestCfgItem ();
				wCfgItem.id = int.Parse (item.Key);
				wCfgItem.priceType = DataUtil.TryGetString (temp, "priT", string.Empty);
				wCfgItem.priceValue = DataUtil.TryGetInt (temp, "priV", 0);
				wCfgItem.priceValueSec = DataUtil.TryGetInt (temp, "priV2", 0);
				wCfgItem.scale = DataUtil.TryGetFloat (temp, "sca", 0f);
				float resetInterval = DataUtil.TryGetFloat (temp, "rst", 0f);
				// A positive rst is multiplied by 3600, converting hours to seconds; for example,
				// 2 becomes 7200. Zero or negative values pass through unchanged.
				wCfgItem.resetInterval = resetInterval > 0f ? resetInterval * 60 * 60 : resetInterval;

				wCfgItem.propNum = DataUtil.TryGetInt (temp, "prop", 0);
				wCfgItem.rewardNum = DataUtil.TryGetInt (temp, "rwd", 0);
				
				// Assigning through the indexer lets a later duplicate id overwrite an earlier one
				// instead of throwing.
				dataDic [wCfgItem.id] = wCfgItem;
			} 
			ParseRewardPlaneList ();
			ParseRewardOtherList ();
		}
		
		private void ParseRewardPlaneList()
		{
			rewardPlaneDic.Clear ();
			string defContent = ConfigDataHelper.ReadFileContent("luckyChestPlaneProb");
			var cfgData = Json.Deserialize (defContent) as Dictionary<string, object>;
			foreach (var item in cfgData) 
			{
				var chestId = item.Key;
				// These ids are skipped because GetAllRewardPlaneList maps them to the next even
				// id.
				if (chestId == "1" || chestId == "3" || chestId == "5")
				{
					continue;
				}
				int key = int.Parse (chestId);
				var prbCfg = item.Value as Dictionary<string, object>;

				List<int> list = new List<int> ();
				// Only the keys of each probability map are kept, parsed as plane numbers in
				// enumeration order; the values are ignored.
				foreach(var data in prbCfg)
				{
					int planeNum = int.Parse (data.Key);
					list.Add (planeNum);
				}
				rewardPlaneDic.Add (key, list);
			} 
		}

		private void ParseRewardOtherList()
		{
			rewardOtherDic.Clear ();
			
			string defContent = ConfigDataHelper.ReadFileContent("luckyChestRwd_2");
			var cfgData = Json.Deserialize (defContent) as Dictionary<string, object>;
			// Each of the three files becomes one list of "key:amount" strings under chest 2, 4 or
			// 6. For example, key 12 with "a" of 50 yields "12:50", and entries whose amount is
			// zero or less are dropped.
			List<string> list = new List<string>();
			foreach (var item in cfgData) 
			{
				var prbCfg = item.Value as Dictionary<string, object>;
				// Appending "" turns the boxed JSON value into text so int.Parse can read it.
				int amt = int.Parse(prbCfg["a"] + "");
				if (amt <= 0)
				{
					continue;
				}
				list.Add (item.Key + ":" + amt);
			} 
			rewardOtherDic.Add (2, list);
			
			defContent = ConfigDataHelper.ReadFileContent("luckyChestRwd_4");
			cfgData = Json.Deserialize (defContent) as Dictionary<string, object>;
			list = new List<string>();
			foreach (var item in cfgData) 
			{
				var prbCfg = item.Value as Dictionary<string, object>;
				int amt = int.Parse(prbCfg["a"] + "");
				if (amt <= 0)
				{
					continue;
				}
				list.Add (item.Key + ":" + amt);
			} 
			rewardOtherDic.Add (4, list);
			
			defContent = ConfigDataHelper.ReadFileContent("luckyChestRwd_6");
			cfgData = Json.Deserialize (defContent) as Dictionary<string, object>;
			list = new List<string>();
			foreach (var item in cfgData) 
			{
				var prbCfg = item.Value as Dictionary<string, object>;
				int amt = int.Parse(prbCfg["a"] + "");
				if (amt <= 0)
				{
					continue;
				}
				list.Add (item.Key + ":" + amt);
			} 
			rewardOtherDic.Add (6, list);
		}

		public LuckyChestCfgItem GetCfgItem(int id)
		{
			LuckyChestCfgItem wItem = null;
			dataDic.TryGetValue (id, out wItem);
			return wItem;
		}
		
		public Dictionary<int, LuckyChestCfgItem> GetAllCfgItems()
		{
			return dataDic;
		}

		public List<int> GetAllRewardPlaneList(int chestId)
		{
			if (chestId == 1 || chestId == 3 || chestId == 5)
			{
				chestId += 1;
			}
			List<int> list = new List<int> ();
			if (rewardPlaneDic.ContainsKey (chestId))
				list = rewardPlaneDic [chestId];
			return list;
		}
		
		public List<string> GetAllRewardOtherList(int chestId)
		{
			if (chestId == 1 || chestId == 3 || chestId == 5)
			{
				chestId += 1;
			}
			List<string> list = new List<string> ();
			if (rewardOtherDic.ContainsKey (chestId))
				list = rewardOtherDic [chestId];
			return list;
		}
		
		public List<int> GetCoreRewardPlaneList(int chestId)
		{
			List<int> fullList = GetAllRewardPlaneList (chestId);
			List<int> list = new List<int> ();
			int count = fullList.Count;
			if (count > 0)
			{
				int high = fullList [count - 1];
				// Example: a last entry of 1205 gives low 1200, so only entries strictly above
				// 1200 are kept.
				int low = (high / 100) * 100;

				for (int i = 0; i < count; i++)
				{
					int prb = fullList [i];
					if (prb > low)
					{
						list.Add (prb);
					}
				}
			}
			return list;
		}
	}
}
