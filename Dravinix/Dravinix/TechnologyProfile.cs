/*
 * Holds per-plane technology levels read from JSON. Load keeps the raw parsed dictionary for
 * PruneJsonContent and builds dataDic, which maps plane id to a map of tech id to level, then
 * broadcasts "TechnologyUpdate". UpgradeTechnology raises the local level before asking the
 * server. IsFullTech and GetFullTechCount compare the stored levels with the configured maximums.
 */
namespace Dravinix
{
    using MiniJSON;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class TechnologyProfile : JsonProfile
    {
        private Dictionary<int, Dictionary<int, int>> dataDic;
        private Dictionary<string, object> rawDataDic;

        public TechnologyProfile()
        {
            this.dataDic = new Dictionary<int, Dictionary<int, int>>();
        }

        protected override void Load(string jsonContent)
        {
            this.rawDataDic = Json.Deserialize(jsonContent) as Dictionary<string, object>;
            this.dataDic = new Dictionary<int, Dictionary<int, int>>();
            if (this.rawDataDic != null)
            {
                foreach (KeyValuePair<string, object> pair in this.rawDataDic)
                {
                    Dictionary<string, object> dictionary = pair.Value as Dictionary<string, object>;
                    if (dictionary != null)
                    {
                        Dictionary<int, int> dictionary2 = new Dictionary<int, int>();
                        foreach (KeyValuePair<string, object> pair2 in dictionary)
                        {
                            // Both the tech id key and the level value go through int.Parse, so a
                            // non-numeric entry throws and stops the load.
                            dictionary2.Add(int.Parse(pair2.Key), int.Parse(pair2.Value.ToString()));
                        }
                        int num = 0;
                        // A plane key that is not numeric is mapped to an id through PlaneCode2Id.
                        // If two keys end up with the same id, the later one overwrites the
                        // earlier.
                        if (!int.TryParse(pair.Key, out num))
                        {
                            num = CompatibleHelper.PlaneCode2Id(pair.Key);
                        }
                        this.dataDic[num] = dictionary2;
                    }
                }
            }
            // The broadcast fires even when the content did not parse, after dataDic has been
            // reset to empty.
            Messenger.Broadcast("TechnologyUpdate", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// Looks up raw entries by the numeric string of each id, so data stored under a
        /// non-numeric plane code is not copied. Ids with no data are skipped, and the result is
        /// always a JSON object.
        /// </summary>
        public string PruneJsonContent(List<int> planeList)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            if (this.rawDataDic != null)
            {
                foreach (int num in planeList)
                {
                    string item = num.ToString();
                    object obj2 = null;
                    if (this.rawDataDic.TryGetValue(item, out obj2))
                    {
                        dictionary[item] = obj2;
                    }
                }
            }
            return Json.Serialize(dictionary);
        }

        /// <summary>
        /// Returns 0 for a planeId at or below zero, an unknown plane, or a tech with no record.
        /// </summary>
        public int GetTechLevel(int planeId, int techID)
        {
            int num = 0;
            if (planeId > 0)
            {
                Dictionary<int, int> dictionary = null;
                if (this.dataDic.TryGetValue(planeId, out dictionary) && !dictionary.TryGetValue(techID, out num))
                {
                    num = 0;
                }
            }
            return num;
        }

        /// <summary>
        /// A known plane returns the profile's own inner dictionary, so edits to it change the
        /// profile. An unknown plane gets a new empty dictionary that is not stored.
        /// </summary>
        public Dictionary<int, int> GetTechRecordDic(int planeId)
        {
            Dictionary<int, int> dictionary = null;
            this.dataDic.TryGetValue(planeId, out dictionary);
            if (dictionary == null)
            {
                dictionary = new Dictionary<int, int>();
            }
            return dictionary;
        }

        public void UpgradeTechnology(int planeId, int _techID)
        {
            Dictionary<int, int> dictionary = null;
            this.dataDic.TryGetValue(planeId, out dictionary);
            if (dictionary == null)
            {
                dictionary = new Dictionary<int, int>();
                this.dataDic[planeId] = dictionary;
            }
            if (!dictionary.TryGetValue(_techID, out int num))
            {
                num = 0;
            }
            int planeTechnologyMaxLevel = CfgDataCollection.GetTechLimitCfgData(true).GetPlaneTechnologyMaxLevel(planeId, _techID);
            // A level of 2 with a maximum of 3 becomes 3 and sends the request. At 3, nothing
            // happens and no request is sent.
            if (num < planeTechnologyMaxLevel)
            {
                // The level is raised before the server replies and is not rolled back if the
                // request fails.
                dictionary[_techID] = num + 1;
                Client.Request("UpgradeTechnology", new object[] { planeId, _techID }).ContinueWith(delegate (Task<JsonRPCResult> t) {
                    try
                    {
                        if (t.Result.Success)
                        {
                            this.HandleAfter_UpgradeTechnology();
                        }
                    }
                    catch (Exception exception)
                    {
                        Debugger.LogError(exception.StackTrace);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void HandleAfter_UpgradeTechnology()
        {
            Messenger.Broadcast("TechUpgradeSuccess", MessengerMode.DONT_REQUIRE_LISTENER);
            GameWatchdog.RefreshAchievementDelay(Time.deltaTime);
        }

        /// <summary>
        /// Returns false when the plane has no configured techs. Otherwise it stops at the first
        /// tech below its maximum.
        /// </summary>
        public bool IsFullTech(int planeId)
        {
            bool flag = true;
            List<int> planeTechList = CfgDataCollection.GetTechCfgData(true).GetPlaneTechList(planeId);
            if ((planeTechList == null) || (planeTechList.Count == 0))
            {
                return false;
            }
            for (int i = 0; i < planeTechList.Count; i++)
            {
                int planeTechnologyMaxLevel = CfgDataCollection.GetTechLimitCfgData(true).GetPlaneTechnologyMaxLevel(planeId, planeTechList[i]);
                int techLevel = this.GetTechLevel(planeId, planeTechList[i]);
                if (techLevel < planeTechnologyMaxLevel)
                {
                    flag = false;
                    break;
                }
            }
            return flag;
        }

        public int GetFullTechCount()
        {
            int num = 0;
            // Copies OwnerPlanes into a new list before iterating over it.
            List<int> list = new List<int>();
            list.AddRange(ProfileMgr.PlaneProfile.OwnerPlanes);
            foreach (int num2 in list)
            {
                if (this.IsFullTech(num2))
                {
                    num++;
                }
            }
            return num;
        }
    }
}
