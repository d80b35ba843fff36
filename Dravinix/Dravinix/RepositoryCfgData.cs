/*
 * Parses the "repository" JSON object into RepositoryCfgRes entries keyed by their id string, and
 * answers lookups on them. LoadConfig clears and refills the dictionary, so each call replaces the
 * earlier data. GetRepoMax combines an entry's configured maximum with the amount the repository
 * profile currently holds.
 */
using System;
using System.Collections.Generic;
using XLua;

namespace Dravinix
{
    [Hotfix]
    public class RepositoryCfgData : IRepositoryCfgData
    {
        private Dictionary<string, RepositoryCfgRes> dataDic = new Dictionary<string, RepositoryCfgRes>();
        public void LoadConfig()
        {
            dataDic.Clear();
            string s = ConfigDataHelper.ReadFileContent("repository");
            // If the content is not a JSON object, root is null and the table stays empty after
            // the clear.
            var root = MiniJSON.Json.Deserialize(s) as Dictionary<string, object>;
            if (root != null)
            {
                foreach (var kv in root)
                {
                    string id = kv.Key;
                    var v = kv.Value as Dictionary<string, object>;
                    RepositoryCfgRes item = new RepositoryCfgRes();

                    item.id = id;
                    // Each field is read from a short key, and a missing key gives 0.
                    item.usage = DataUtil.TryGetInt(v, "usg", 0);
                    item.maxAmount = DataUtil.TryGetInt(v, "max", 0);
                    item.sellPrice = DataUtil.TryGetInt(v, "sel", 0);
                    item.order = DataUtil.TryGetInt(v, "ord", 0);
                    item.effectId = DataUtil.TryGetInt(v, "eId", 0);
                    item.effectValue = DataUtil.TryGetFloat(v, "eVa", 0);
                    item.effectDuration = DataUtil.TryGetInt(v, "eDu", 0);
                    
                    string expiryPeriod = DataUtil.TryGetString(v,"ep",string.Empty);
                    
                    item.hasExpiry = false;
                    // Only a non-empty "ep" string gives the item an expiry. DateTime.Parse reads
                    // it with the current culture and throws on text it cannot parse.
                    if (!string.IsNullOrEmpty(expiryPeriod))
                    {
                        item.expiryDate = System.DateTime.Parse(expiryPeriod);
                        item.hasExpiry = true;
                    }
                    dataDic[id] = item;
                }
            }
        }  
        
        /// <summary>
        /// Returns the live dictionary, so a caller that changes it changes this table.
        /// </summary>
        public Dictionary<string,RepositoryCfgRes> GetAllRepoCfgRes()
        {
            return dataDic;
        }
        
        public RepositoryCfgRes GetRepoCfgRes(string id)
        {
            RepositoryCfgRes res;
            dataDic.TryGetValue(id,out res);
            return res;
        }

        public bool IsValidRes(string id)
        {
            return dataDic.ContainsKey(id);
        }

        public int GetRepoMax(string id)
        {
            RepositoryCfgRes res;
            dataDic.TryGetValue(id,out res);
            // Remaining room is the configured maximum minus the amount held. For example, max 99
            // with 40 held gives 59.
            return res.maxAmount - ProfileMgr.RepositoryProfile.GetAmount(res.id);
        }
    }
    

}
