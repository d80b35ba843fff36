/*
 * Loads four tech tree config files and answers lookups on them: a tree position to a list of
 * positions, a plane to its ordered tech ids, and a position to its per-level price in two
 * separate tables (general and dark). Tech ids reach prices in two steps: the tech id becomes a
 * 1-based position through the plane's list, then the price is read by position and level.
 * GetFullTech and GetPrice also read other configs through CfgDataCollection (tech level limits
 * and plane price multipliers), so those must be loaded too. Each loader clears its dictionary
 * first, and LoadConfig must run before any lookup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    public class TechCfgData : ICfgData
    {
        /// <summary>
        /// Maps a tree position to the positions parsed from its comma-separated value; GetPrePos
        /// reads it.
        /// </summary>
        private Dictionary<int, List<int>> fixedPosTree;
        /// <summary>
        /// Maps a plane id to its tech ids in tree order, where list index i holds position i + 1.
        /// </summary>
        private Dictionary<int, List<int>> techMapIdDic;
        /// <summary>
        /// Maps a tree position to prices by level, where list index level - 1 holds that level's
        /// price.
        /// </summary>
        private Dictionary<int, List<ResCost>> techPriceDic;
		private Dictionary<int, List<ResCost>> darkTechPriceDic;

        /// <summary>
        /// Holds the largest position key seen, not the number of entries: keys 1, 2 and 5 give 5.
        /// </summary>
        private int totalTechNum;
        public int TotalTechNum
        {
            get
            {
                return totalTechNum;
            }
        }
        
        public TechCfgData()
        {
            fixedPosTree = new Dictionary<int, List<int>>();
            techMapIdDic = new Dictionary<int, List<int>>();
            techPriceDic = new Dictionary<int, List<ResCost>>();
            darkTechPriceDic = new Dictionary<int, List<ResCost>>();
        }

        public void LoadConfig()
        {
            LoadFixedIdTree();
            LoadTechMapIdDic();
            LoadGeneralTechnologyPrice();
            LoadDarkTechnologyPrice();
        }

        private void LoadFixedIdTree()
        {
            fixedPosTree.Clear();
            string configDataContent = ConfigDataHelper.ReadFileContent("techFixedPosTree");
			Dictionary<string, object> json = MiniJSON.Json.Deserialize(configDataContent) as Dictionary<string, object>;

            totalTechNum = 0;
            foreach (KeyValuePair<string, object> idPair in json)
            {
                int pos = int.Parse(idPair.Key);
                string idStr = (string)idPair.Value;
                // A value of "3,4" gives [3, 4]; an empty value splits to one empty string, and
                // int.Parse throws on it.
                string[] ids = idStr.Split(',');
                List<int> preIdList = new List<int>();
                foreach(string id in ids)
                {
                    preIdList.Add(int.Parse(id));
                }
                fixedPosTree.Add(pos, preIdList);
                if (pos > totalTechNum){
                    totalTechNum = pos;
                }
            }
        }

        private void LoadTechMapIdDic()
        {
            techMapIdDic.Clear();
            string configDataContent = ConfigDataHelper.ReadFileContent("techIdMap");
			Dictionary<string, object> json = MiniJSON.Json.Deserialize(configDataContent) as Dictionary<string, object>;

            foreach (KeyValuePair<string, object> idPair in json)
            {
                int planeID = int.Parse(idPair.Key);
                string technologyListstr = (string)idPair.Value;
				string[] technologys = technologyListstr.Split(',');
                List<int> technologyList = new List<int>();
                foreach (string technologyIdStr in technologys)
                {
                    technologyList.Add(int.Parse(technologyIdStr));
                }
                // The indexer assignment lets a later entry for the same plane replace an earlier
                // one instead of throwing.
                techMapIdDic[planeID] = technologyList;
            }
        }

        public List<int> GetPrePos(int _curPos)
        {
            List<int> prePos = null;

            // An unknown position logs an error and returns a list holding only that position,
            // never null.
            if (fixedPosTree.ContainsKey(_curPos)){
                prePos = fixedPosTree[_curPos];
            }
            else{
                prePos = new List<int>();
                prePos.Add(_curPos);
                Debug.LogError(_curPos + " invalid");
            }

            return prePos;
        }

        public int GetTechIdOnPosition(int planeId, int _pos)
        {
            int techId = 0;
            if (techMapIdDic.ContainsKey(planeId)){
                List<int> planeTechList = techMapIdDic[planeId];
                // Positions are 1-based: with the list [11, 12, 13], _pos 2 returns 12, while _pos
                // 4 logs an error and returns 0.
                if (_pos <= planeTechList.Count){
                    techId = planeTechList[_pos - 1];
                }else{
                    Debug.LogError("_pos:" + _pos + " out ");
                }
            }
            else{
                // For a plane with no list, the position itself is returned as the tech id.
                techId = _pos;
                Debug.LogError(planeId + "   not config in tree");
            }

            return techId;
        }

        public int GetTechPosition(int planeId, int _techId)
        {
            int pos = 0;
            if (techMapIdDic.ContainsKey(planeId))
            {
                List<int> planeTechList = techMapIdDic[planeId];
                // Returns the 1-based index of the first match: tech 13 in [11, 12, 13] gives 3.
                // An unknown plane or tech gives 0.
                for (int i = 0; i < planeTechList.Count; i++)
                {
                    if (planeTechList[i] == _techId)
                    {
                        pos = i + 1;
                        break;
                    }
                }
            }

            return pos;
        }

        public List<int> GetPlaneTechList(int planeId)
        {
            List<int> result = null;

            if (techMapIdDic.ContainsKey(planeId))
            {
                // Returns the stored list, so changes made by a caller alter the loaded config.
                result = techMapIdDic[planeId];
            }
            else
            {
                // A missing plane gets a new empty list, so callers such as GetFullTech can loop
                // without a null check.
                result = new List<int>();
                Debug.LogError(planeId + "  not confi technology list!");
            }

            return result;
        }

        public Dictionary<int, int> GetFullTech(int planeId)
        {
            var result = new Dictionary<int, int>();
            var ids = GetPlaneTechList(planeId);
            for (int i=0;i<ids.Count;i++)
            {
                var techid = ids[i];
                // The tech limit config gives the level cap; a tech with no limit entry maps to 0,
                // and a tech id listed twice keeps only its last value.
                var maxlvl = CfgDataCollection.GetTechLimitCfgData(true).
                    GetPlaneTechnologyMaxLevel(planeId, techid);
                result[techid] = maxlvl;
            }
            return result;
        }

        private void LoadGeneralTechnologyPrice()
        {
            techPriceDic.Clear();
            string configDataContent = ConfigDataHelper.ReadFileContent("techPrice");
            Dictionary<string, object> json = MiniJSON.Json.Deserialize(configDataContent) as Dictionary<string, object>;

            foreach (KeyValuePair<string, object> data in json)
            {
                int pos = int.Parse(data.Key);
                List<ResCost> priceList = new List<ResCost>();
                Dictionary<string, object> levelDict = data.Value as Dictionary<string, object>;
                
                foreach (var kvPair in levelDict)
                {
                    // Each level value looks like "g:100" and becomes a gold cost of 100; any
                    // prefix other than "g" is treated as diamond. A value with no colon makes
                    // costs[1] throw. Levels are taken in the enumeration order of the object, and
                    // its keys are ignored.
                    string[] costs = kvPair.Value.ToString().Split(':');

                    int costValue = int.Parse(costs[1]);
                    CostType costType = costs[0] == "g" ? CostType.gold : CostType.diamond;
                    // ResCost receives the cost type as the enum's name string.
                    priceList.Add(new ResCost(costType.ToString(), costValue));
                }
                techPriceDic.Add(pos, priceList);
            }
        }

        private ResCost GetPriceAtPos(int posOnTree, int techLevel)
        {
            // Levels below 1 are clamped, so level 0 returns the level 1 price.
            if (techLevel < 1)
            {
                techLevel = 1;
            }

            ResCost resCost = null;
            if (techPriceDic.ContainsKey(posOnTree))
            {
                List<ResCost> priceList = techPriceDic[posOnTree];
                // A level beyond the configured count, or an unknown position, leaves resCost null
                // and logs an error.
                if (techLevel <= priceList.Count)
                {
                    resCost = priceList[techLevel - 1];
                }
            }
            if (resCost == null)
            {
                Debug.LogError("pos : " + posOnTree + "   leve:" + techLevel + "  not config!");
            }

            return resCost;
        }

        public ResCost GetPrice(int planeId, int techId, int level)
        {
            // The position comes from the tech config instance held by CfgDataCollection; an
            // unknown tech gives position 0, which normally has no price entry, so the result is
            // null.
            int posOnTree = CfgDataCollection.GetTechCfgData(true).GetTechPosition(planeId, techId);
            ResCost resCostOld = GetPriceAtPos(posOnTree, level);
            ResCost resCost = null;

            if (resCostOld != null)
            {
                PlaneEtcInfo planeEtcInfo = CfgDataCollection.GetPlaneEtcInfoCfgData (true).GetPlaneEtcInfo(planeId);

                // The base price is scaled by the plane's multiplier and rounded up: 101 × 1.1 =
                // 111.1, which becomes 112. A new ResCost is built, so the cached price entry is
                // never changed.
                int costValue = Mathf.CeilToInt(resCostOld.CostValue * planeEtcInfo.TechPriceMult);
                
                resCost = new ResCost(resCostOld.CostType, costValue);
            }

            return resCost;
        }
        
        private void LoadDarkTechnologyPrice()
        {
            darkTechPriceDic.Clear();
            string configDataContent = ConfigDataHelper.ReadFileContent("techPriceDark");
            Dictionary<string, object> json = MiniJSON.Json.Deserialize(configDataContent) as Dictionary<string, object>;

            foreach (KeyValuePair<string, object> data in json)
            {
                int pos = int.Parse(data.Key);
                List<ResCost> priceList = new List<ResCost>();
                Dictionary<string, object> levelDict = data.Value as Dictionary<string, object>;
                
                foreach (var kvPair in levelDict)
                {
                    // Dark prices are parsed by ResCost's string constructor, not by the "g:"
                    // split used for general prices.
                    priceList.Add(new ResCost(kvPair.Value.ToString()));
                }
                darkTechPriceDic.Add(pos, priceList);
            }
        }

        private ResCost GetPriceAtPos_Dark(int posOnTree, int techLevel)
        {
            if (techLevel < 1)
            {
                techLevel = 1;
            }

            ResCost resCost = null;
            if (darkTechPriceDic.ContainsKey(posOnTree))
            {
                List<ResCost> priceList = darkTechPriceDic[posOnTree];
                if (techLevel <= priceList.Count)
                {
                    resCost = priceList[techLevel - 1];
                }
            }
            if (resCost == null)
            {
                Debug.LogError("pos : " + posOnTree + "   leve:" + techLevel + "  not config!");
            }

            return resCost;
        }

        public ResCost GetPrice_Dark(int planeId, int techId, int level)
        {
            int posOnTree = CfgDataCollection.GetTechCfgData(true).GetTechPosition(planeId, techId);
            ResCost resCostOld = GetPriceAtPos_Dark(posOnTree, level);
            ResCost resCost = null;

            if (resCostOld != null)
            {
                // Dark prices get no plane multiplier; the value is copied into a new ResCost so
                // the cached entry stays unchanged.
                int costValue = resCostOld.CostValue;
                resCost = new ResCost(resCostOld.CostType, costValue);
            }

            return resCost;
        }
    }
}
