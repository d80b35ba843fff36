/*
 * Loads per-plane configuration records from a JSON file into a list sorted by an order field,
 * then answers queries on them: lookup by id, category filters, unlock and purchase checks, and
 * random selections. LoadConfig must run before any query; until then the list is empty and
 * basicPlaneInfo is null. Lookups scan the list linearly by Id and return the first match.
 * Purchase answers combine each record's availability and unlock fields with the player's profile
 * through ProfileUtils and ProfileMgr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix {
    public class PlaneEtcInfoCfgData : IPlaneEtcInfoCfgData, ICfgData {
        private List<PlaneEtcInfo> dataList;

        /// <summary>
        /// Set to the first record the deserialized dictionary yields during loading, before
        /// sorting, so it need not be the record with the lowest Ord; it also pads the random
        /// selection below.
        /// </summary>
        private PlaneEtcInfo basicPlaneInfo;

        public PlaneEtcInfoCfgData() {
            dataList = new List<PlaneEtcInfo>();
        }

 
        #region ICfgData implementation
        /// <summary>
        /// The list is never cleared here, so a second call appends a second copy of every record.
        /// Each key must parse as an int, or int.Parse throws. If the file does not deserialize to
        /// a JSON object, nothing is loaded.
        /// </summary>
        public void LoadConfig() {
            string json = ConfigDataHelper.ReadFileContent("planeEtcInfo");

            Dictionary<string, object> dic = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;

            // After all records are added, the list is sorted by ascending Ord, and every query
            // that walks the list sees that order; for example, Ord values 3, 1, 2 come out as 1,
            // 2, 3.
            if (dic != null) {
                foreach (var a in dic) {
                    int id = int.Parse(a.Key);

                    Dictionary<string, object> values = a.Value as Dictionary<string, object>;
                    PlaneEtcInfo info = new PlaneEtcInfo();
                    info.Id = id;
                    info.Category = DataUtil.TryGetEnum<PlaneCategory>(values, "cat");
                    info.Ord = DataUtil.TryGetInt(values, "ord", 0);
                    info.AvailableLimit = DataUtil.TryGetEnum<PlaneAvailableLimit>(values, "avl");
                    info.UnlockType = DataUtil.TryGetEnum<PlaneUnlockType>(values, "ulkt");
                    info.UnlockArg = DataUtil.TryGetInt(values, "ulka", 0);

                    CostType priceType = DataUtil.TryGetEnum<CostType>(values, "priTyp");
                    // The price type is stored by its enum name, so ResCost receives the string
                    // form of the parsed CostType.
                    info.Price = new ResCost(priceType.ToString(), DataUtil.TryGetInt(values, "pri", 0));

                    info.AdvPri = DataUtil.TryGetInt(values, "advPri", 0);
                    info.PshPri = DataUtil.TryGetInt(values, "pshPri", 0);
                    info.ActPri = DataUtil.TryGetInt(values, "actPri", 0);
                    info.GifPri = DataUtil.TryGetInt(values, "gifPri", 0);  
                    info.Scale = DataUtil.TryGetFloat(values, "sca", 0);
                    info.TPS = DataUtil.TryGetEnum<TechnologPriceSys>(values, "tps");
                    info.PushOrder = DataUtil.TryGetInt(values, "psh", 0);
                    // The two price multipliers default to 1.0 when absent, while the other
                    // numeric fields default to 0.
                    info.TechPriceMult = DataUtil.TryGetFloat(values, "tpm",1.0f);
                    info.EquipPriceMult = DataUtil.TryGetFloat(values, "epm", 1.0f);

                    dataList.Add(info);
                    if (basicPlaneInfo == null)
                        basicPlaneInfo = info;
                }

                // 排序
                dataList.Sort((PlaneEtcInfo x, PlaneEtcInfo y) => { return x.Ord - y.Ord; });
            }
        }
        #endregion

        #region IPlaneEtcInfoCfgData implementation

        /// <summary>
        /// Requires a loaded record; before LoadConfig, basicPlaneInfo is still null.
        /// </summary>
        public int GetBasicPlane()
        {
            return basicPlaneInfo.Id;
        }
       
        /// <summary>
        /// Returns null when no record has this id.
        /// </summary>
        public PlaneEtcInfo GetPlaneEtcInfo (int planeId) {
            PlaneEtcInfo info = null;

            for (int i = 0; i < dataList.Count; ++i) {
                if (dataList [i].Id == planeId) {
                    info = dataList [i];
                    break;
                }
            }

            return info;
        }

        /// <summary>
        /// The id must be configured, because the record is used without a null check.
        /// </summary>
        public bool IsPushPlane(int planeId)
        {
            PlaneEtcInfo etcInfo = GetPlaneEtcInfo(planeId);

            if (etcInfo.AvailableLimit == PlaneAvailableLimit.push)
                return true;

            return false;
        }

        public bool IsValidPlane(int planeId)
        {
            PlaneEtcInfo etcInfo = GetPlaneEtcInfo(planeId);
            if (etcInfo != null)
                return true;

            return false;
        }

        public PlaneCategory GetPlaneCategory (int planeId) {
            PlaneEtcInfo etcInfo = GetPlaneEtcInfo (planeId);
            if (etcInfo != null)
                return etcInfo.Category;
          
            Debug.LogError (planeId + " not config!");
            return PlaneCategory.None;
        }

        /// <summary>
        /// Walks the sorted list from its end toward the start. Once the target id is passed, it
        /// looks for the nearest earlier plane that is unlock-limited and has the target's own
        /// unlock type, and only level or starNum types can match. If nothing matches, the target
        /// id itself is returned. Example: with Ord order A(level), B(starNum), C(level), the query
        /// for C skips B and returns A, and the query for A returns A.
        /// </summary>
        public int FindPreSameUnlockTypePlane(int planeId)
        {
            int returnPlaneId = planeId;
            bool found = false;
            PlaneUnlockType findUnlockType = PlaneUnlockType.level;
            for (int i = dataList.Count - 1; i >= 0; i--)
            {
                if (found)
                {
                    var infoTemp = dataList[i];
                    if (infoTemp.AvailableLimit == PlaneAvailableLimit.unlock)
                    {
                        if (infoTemp.UnlockType == PlaneUnlockType.level ||
                            infoTemp.UnlockType == PlaneUnlockType.starNum)
                        {
                            if (infoTemp.UnlockType == findUnlockType)
                            {
                                returnPlaneId = dataList[i].Id;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (dataList[i].Id == planeId)
                    {
                        findUnlockType = dataList[i].UnlockType;
                        found = true;
                    }                
                }
            }

            return returnPlaneId;
        }

        /// <summary>
        /// Medal-unlocked planes never qualify. When no earlier plane of the same type exists, the
        /// plane qualifies at once. Otherwise the player must already own that earlier plane. Ids
        /// of zero or below always give false.
        /// </summary>
        public bool CanAdvanceBuy(int planeId)
        {
            bool canBuy = false;

            PlaneEtcInfo info = GetPlaneEtcInfo(planeId);
            if (info.UnlockType != PlaneUnlockType.medal)
            {
                // 尝试提前购买的飞机必须保证降一级的飞机已解锁
                int pre_id = FindPreSameUnlockTypePlane(planeId);
                if (pre_id > 0)
                {
                    if (planeId == pre_id)
                        canBuy = true;
                    else 
                        canBuy = ProfileMgr.PlaneProfile.ContainsPlane(pre_id); 
                }
            }
           
            return canBuy;
        }

        public bool IsPlaneUnlocked(int planeId)
        {
            PlaneEtcInfo info = GetPlaneEtcInfo(planeId);
            if (info != null)
                return ProfileUtils.CheckPlaneUnlocked(info.UnlockType, info.UnlockArg);

            return false;
        }

        /// <summary>
        /// Sets flag to 1 with the regular price for push planes and for unlocked planes. It sets 2
        /// with the advance price in diamonds when a plane is locked but CanAdvanceBuy allows it.
        /// Otherwise flag stays 0 and cost is left unchanged.
        /// </summary>
        public void GetPurchaseInfo(int planeId, ref int flag, ref ResCost cost)
        {
            PlaneEtcInfo info = GetPlaneEtcInfo (planeId);

            flag = 0;
            if (IsPushPlane(planeId))
            {
                cost.SetValue(info.Price.CostType, info.Price.CostValue);
                flag = 1;
            }
            else if (!IsPlaneUnlocked(planeId))
            {
                if (CanAdvanceBuy(planeId))
                {
                    cost.SetValue(CostType.diamond.ToString(), info.AdvPri);
                    flag = 2;
                }
            }
            else
            {
                cost.SetValue(info.Price.CostType, info.Price.CostValue);
                flag = 1;
            }
        }

  
        /// <summary>
        /// Push planes are always left out. Any other plane is listed, in Ord order, if its unlock
        /// condition is met or the profile already owns it.
        /// </summary>
        public List<int> GetCurrentUnlockedAndOwnedPlane()
        {
            List<int> planeAcquired = new List<int>();

            for (int i = 0; i < this.dataList.Count; i++)
            {
                PlaneEtcInfo info = this.dataList[i];
                int id = info.Id;

                if (IsPushPlane(id))
                    continue;

                if (IsPlaneUnlocked(id)) // 解锁条件满足            
                    planeAcquired.Add(id);
                else if (ProfileMgr.PlaneProfile.ContainsPlane(id)) // 是否已拥有
                    planeAcquired.Add(id);
            }

            return planeAcquired;
        }


        public List<int> GetPlaneList(PlaneCategory _category) {
            List<int> planeList = new List<int>();

            for (int i = 0; i < dataList.Count; ++i) {
                PlaneEtcInfo info = dataList [i];
                if (info.Category == _category)
                    planeList.Add (info.Id);  
            }

            return planeList;
        }

        public List<int> GetPlaneList()
        {
            List<int> planeList = new List<int>();

            for (int i = 0; i < dataList.Count; ++i)
            {
                PlaneEtcInfo info = dataList[i];
                planeList.Add(info.Id);
            }

            return planeList;
        }

        public List<PlaneEtcInfo> GetPlaneEtcInfoList(PlaneCategory _category) {
            List<PlaneEtcInfo> planeList = new List<PlaneEtcInfo>();
            for (int i = 0; i < dataList.Count; ++i) {
                PlaneEtcInfo info = dataList [i];
                if (info.Category == _category)
                    planeList.Add (info);  
            }
            return planeList;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes a caller makes alter the loaded
        /// configuration.
        /// </summary>
        public List<PlaneEtcInfo> GetAllPlaneEtcInfo()
        {
            return dataList;
        }

        /// <summary>
        /// Picks _num records at random from the categories between two bounds, and the result is
        /// ordered by descending Id.
        /// </summary>
        public List<PlaneEtcInfo> GetPlaneEtcInfoList(PlaneCategory _lowCat, PlaneCategory _highCat, int _num) {
            List<PlaneEtcInfo> planeList = new List<PlaneEtcInfo> ();

            foreach (var cat in new PlaneCategory[]{PlaneCategory.B,PlaneCategory.A,PlaneCategory.S,PlaneCategory.X}) {
                // The product is zero or negative exactly when cat's underlying enum value lies
                // between the two bounds, inclusive and in either order, so swapping the bounds
                // gives the same categories.
                if ((cat - _lowCat) * (cat - _highCat) <= 0) {
                    planeList.AddRange (GetPlaneEtcInfoList (cat)); // 总列表往后堆 保证资源顺序调用
                }
            }

            // Pads with the basic plane until at least _num entries exist, so the result can hold
            // it more than once.
            while (planeList.Count < _num) {
                planeList.Add (basicPlaneInfo);
            }

            // 洗牌
            for (int i = 0; i < _num; ++i) {
                PlaneEtcInfo info = planeList [i];
                int r = UnityEngine.Random.Range (0, planeList.Count);
                planeList [i] = planeList [r];
                planeList [r] = info;
            }

            // Only the first _num shuffled entries are kept; when _num is zero or less, the result
            // is empty.
            List<PlaneEtcInfo> tempList = new List<PlaneEtcInfo>();
            for (int i = 0; i < _num; ++i) {
                tempList.Add (planeList [i]);
            }

            // 保证资源顺序调用
            tempList.Sort ((PlaneEtcInfo x, PlaneEtcInfo y) => { return y.Id - x.Id; });

            return tempList;
        }

        /// <summary>
        /// Maps the ids chosen by RandomUtils.RandomChoose to their records through
        /// GetPlaneEtcInfo, then sorts the records by descending Id, as the range overload does.
        /// </summary>
        public List<PlaneEtcInfo> GetPlaneEtcInfoList(List<int> planeIDList, List<float> probList, int _num)
        {
            List<int> planeIDs = RandomUtils.RandomChoose(planeIDList, probList, _num, false);
            List<PlaneEtcInfo> planeEtcInfos = new List<PlaneEtcInfo>();
            for (int i = 0; i < planeIDs.Count; ++i)
            {
                int planeID = planeIDs[i];
                planeEtcInfos.Add(GetPlaneEtcInfo(planeID));
            }
            // 保证资源顺序调用
            planeEtcInfos.Sort((PlaneEtcInfo x, PlaneEtcInfo y) => { return y.Id - x.Id; });
            return planeEtcInfos;
        }
        #endregion
    }
}
