/*
 * Loads three tables from the equipment file: maximum star per equipment, maximum level per
 * equipment and star, and price per equipment, star and level. It then answers lookups on these
 * tables. The price lookup also reads the plane's price multiplier from CfgDataCollection, so that
 * data must be available when prices are asked for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace Dravinix
{
    public class EquipmentCfgData : ICfgData
    {
		Dictionary<int, ResCost> equipmentPriceDic;
		Dictionary<int, int> maxStarDic;
		Dictionary<int, int> maxLevelDic;

        public EquipmentCfgData()
        {
			equipmentPriceDic = new Dictionary<int, ResCost> ();
			maxStarDic = new Dictionary<int, int> ();
			maxLevelDic = new Dictionary<int, int> ();
        }

        public void LoadConfig()
        {
			LoadMajorData ();
        }

        void LoadMajorData()
        {
			equipmentPriceDic.Clear ();
			maxStarDic.Clear ();
			maxLevelDic.Clear ();

            //先读取文件
			string content = ConfigDataHelper.ReadFileContent("equipment");

            //json转字典
			var dictData = Json.Deserialize(content) as Dictionary<string, object>;
			Dictionary<string, object> dict = null;

			// maxStar keys are equipment ids; maxLev keys pack equipment and star as equipId * 100
			// + star; price keys use equipId * 10000 + star * 100 + level.
			dict = DataUtil.TryGetDictionary (dictData, "maxStar");
			foreach (var pair in dict) 
			{
				var key = int.Parse (pair.Key);
				maxStarDic [key] = Convert.ToInt32 (pair.Value);
			}

			dict = DataUtil.TryGetDictionary (dictData, "maxLev");
			foreach (var pair in dict) 
			{
				var key = int.Parse (pair.Key);
				maxLevelDic [key] = Convert.ToInt32 (pair.Value);
			}

			dict = DataUtil.TryGetDictionary (dictData, "price");
			foreach (var pair in dict) 
			{
				var key = int.Parse (pair.Key);
				equipmentPriceDic [key] = new ResCost (pair.Value.ToString ());
			}
        }

        public int GetMaxStar(int equipId)
        {
			var star = 0;
			// Unknown equipment gives 0.
			maxStarDic.TryGetValue (equipId, out star);
			return star;
        }

        public int GetMaxLevel(int equipId, int star)
        {
			var maxStar = GetMaxStar (equipId);
			// Star is clamped to the range 1 to the max star first, so asking for equip 7 at star
			// 9 with a max star of 3 reads key 703.
			star = Mathf.Clamp (star, 1, maxStar);

			var key = equipId * 100 + star;
			var level = 0;
			maxLevelDic.TryGetValue (key, out level);
			return level;
        }

        public ResCost GetEquipmentPrice(int planeId, int equipId, int star, int level = 0)
        {
			var key = equipId * 10000 + star * 100 + level;
			ResCost oriPrice;
			ResCost curPrice = null;

			// A price exists only for configured keys; otherwise null is returned.
			if (equipmentPriceDic.TryGetValue (key, out oriPrice))
			{
				var etcInfo = CfgDataCollection.GetPlaneEtcInfoCfgData (true).GetPlaneEtcInfo (planeId);
				// The base cost is scaled by the plane's multiplier and rounded up: 101 at 1.5
				// becomes 152.
				var resCost = Mathf.CeilToInt(oriPrice.CostValue * etcInfo.EquipPriceMult);
				curPrice = new ResCost (oriPrice.CostType, resCost);
			}
			return curPrice;
        }

    }
}
