/*
 * Turns saved equipment JSON into star and level records keyed "planeId@equipId", and raises a
 * plane's equipment one step at a time. Load clears and rebuilds the flat dictionary. It also
 * keeps the parsed JSON tree, so PruneJsonContent can write out chosen planes exactly as they were
 * loaded. Lookups through GetEquipmentRecordItem add a default record when the key is missing, so
 * reading also fills dataDic. UpgradeEquipment uses config limits to pick the next star or level,
 * changes the record directly and sends the request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace Dravinix
{
    [Hotfix]
	public class EquipmentProfile : JsonProfile
	{
        /// <summary>
        /// Flat view of the save, keyed like "5@2" for plane 5 and equipment 2; records are handed
        /// out by reference and changed in place.
        /// </summary>
        private Dictionary<string, EquipmentRecordItem> dataDic;
        /// <summary>
        /// Parsed JSON exactly as loaded; local upgrades never write back into it.
        /// </summary>
        private Dictionary<string, object> rawDataDic;
	
		public EquipmentProfile()
		{
            this.dataDic = new Dictionary<string, EquipmentRecordItem>();
		}

        /// <summary>
        /// Keyed by plane id, then by equipment id, each a [star, level] pair.
        /// </summary>
        protected override void Load(string jsonContent)
        {
            // Clearing first means a later key replaces an earlier one, and entries from a
            // previous load are gone even when parsing yields null.
            this.dataDic.Clear();
            this.rawDataDic = MiniJSON.Json.Deserialize(jsonContent) as Dictionary<string, object>;
            if (this.rawDataDic != null)
            {
                foreach (var planePair in this.rawDataDic)
                {
                    var equips = planePair.Value as Dictionary<string, object>;
                    if (equips == null)
                        continue;
                    foreach (var equipPair in equips)
                    {
                        // The cast throws if a value is not a JSON array; element 0 becomes the
                        // star and element 1 the level.
                        var pair = (List<object>)equipPair.Value;
                        this.dataDic[planePair.Key + "@" + equipPair.Key] = new EquipmentRecordItem(Convert.ToInt32(pair[0]), Convert.ToInt32(pair[1]));
                    }
                }
            }
            // Broadcast even when the content could not be parsed, so listeners refresh against an
            // empty dictionary.
            Messenger.Broadcast("EquipmentUpdate", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// Returns "{}" when nothing is loaded or none of the listed planes exist; unknown planes
        /// are skipped.
        /// </summary>
        public string PruneJsonContent(List<int> planeList)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            if (this.rawDataDic != null)
            {
                foreach (int planeId in planeList)
                {
                    // json格式键名只能是字符串
                    string strKey = planeId.ToString();

                    object obj;
                    if (this.rawDataDic.TryGetValue(strKey, out obj))
                    {
                        dict[strKey] = obj;
                    }
                }
            }

            return MiniJSON.Json.Serialize(dict);
        }

        public EquipmentRecordItem GetEquipmentRecordItem(int planeId, int equipId)
        {
            string strKey = planeId + "@" + equipId;

            EquipmentRecordItem info = null;
            this.dataDic.TryGetValue(strKey, out info);
            // A missing record is stored, not just returned, so the caller and dataDic share the
            // same object.
            if (info == null)
            {
                info = new EquipmentRecordItem();
            }

            this.dataDic[strKey] = info;

            return info;
        }

        public void UpgradeEquipment(int planeId, int equipId)
        {
            int maxStar = CfgDataCollection.GetEquipmentCfgData().GetMaxStar(equipId);
            // Equipment with no configured stars cannot be upgraded.
            if (maxStar <= 0)
            {
                return;
            }

            EquipmentRecordItem info = this.GetEquipmentRecordItem(planeId, equipId);
            int curStar = info.star;
            int curLevel = 0;
            int nextStar = curStar;
            int nextLevel = curLevel;

            // Star 0 means the item is not owned yet; the first upgrade unlocks it at star 1,
            // level 0.
            if (info.star <= 0)
            {
                nextStar = 1;
                nextLevel = 0;
                Client.Request("UpgradeEquipment", planeId, equipId);
            }
            else
            {
                int maxLevel = CfgDataCollection.GetEquipmentCfgData().GetMaxLevel(equipId, curStar);
                curLevel = Mathf.Clamp(info.level, 0, maxLevel);
                nextLevel = curLevel;
                // Example: with star 2, level 5, maxLevel 5 and maxStar 3, the next state is star
                // 3, level 0. When both limits are reached, no request is sent.
                if (curLevel < maxLevel)
                {
                    ++nextLevel;
                    Client.Request("UpgradeEquipment", planeId, equipId);
                }
                else if (curStar < maxStar)
                {
                    ++nextStar;
                    nextLevel = 0;
                    Client.Request("UpgradeEquipment", planeId, equipId);
                }
            }

            // Runs even when nothing advanced, so a stored level above maxLevel is still cut down
            // to the clamped value.
            info.star = nextStar;
            info.level = nextLevel;
            GameWatchdog.RefreshAchievementDelay(Time.deltaTime);
        }

        public int GetOwnedEquipmentMaxStar(EquipmentType equipmentType)
        {
            int equipmentId = CfgDataUtils.EquipmentType2Id(equipmentType);
            string suffix = "@" + equipmentId;
            int maxStar = 0;
            foreach (var pair in this.dataDic)
            {
                // The "@" in the suffix stops equipment 3 from matching key "1@13". Returns 0 when
                // no plane has the item.
                if (pair.Key.EndsWith(suffix))
                {
                    if (pair.Value.star > maxStar)
                    {
                        maxStar = pair.Value.star;
                    }
                }
            }

            return maxStar;
        }

        public Dictionary<string, EquipmentRecordItem> GetEquipmentRecordDic()
        {
            // Returns the live dictionary, so changes made by callers change this profile's state.
            return this.dataDic;
        }

        public Dictionary<string, EquipmentRecordItem> GetFullEquipmentRecord(int planeId)
        {
            Dictionary<string, EquipmentRecordItem> dic = new Dictionary<string, EquipmentRecordItem>();
            EquipmentType[] equipmentTypes = new EquipmentType[]{EquipmentType.Airfoil, EquipmentType.Armor, EquipmentType.Engine, EquipmentType.Radar};
            foreach (EquipmentType type in equipmentTypes)
            {
                EquipmentRecordItem info = new EquipmentRecordItem();
                int equipmentId = CfgDataUtils.EquipmentType2Id(type);
                string suffix = "@" + equipmentId;
                info.star = CfgDataCollection.GetEquipmentCfgData().GetMaxStar(equipmentId);
                info.level = CfgDataCollection.GetEquipmentCfgData().GetMaxLevel(equipmentId, info.star);
                dic[suffix] = info;
            }

            return dic;
        }
	}
}
