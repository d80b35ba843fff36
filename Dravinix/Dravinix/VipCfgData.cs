/*
 * Loads the "vipData" config into two lists: VIP entries with an id, a price and a duration, and
 * extra entries with a number and an icon. Lookups scan the VIP list by id. GetAll and
 * VipExtraData return the internal lists themselves, so changes made by callers show up here.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public class VipCfgData : IVipCfgData, ICfgData
    {
        private List<VipCfgInfo> vipCfgInfos = new List<VipCfgInfo>();

        private List<VipExtraCfgInfo> vipExtraCfgInfos = new List<VipExtraCfgInfo>();

        public void LoadConfig()
        {
            // Both lists are cleared here, so reloading replaces the previous entries.
            vipCfgInfos.Clear();
            vipExtraCfgInfos.Clear();

            string content = ConfigDataHelper.ReadFileContent("vipData");
            Dictionary<string, object> dic = Json.Deserialize(content) as Dictionary<string, object>;
            // Both sections must be present, because the dictionary indexer throws
            // KeyNotFoundException when either key is missing.
            var vipData = dic["vipData"] as Dictionary<string, object>;
            var vipExtraData = dic["vipExtraData"] as Dictionary<string, object>;
            foreach (var kvPair in vipData)
            {
                int id = int.Parse(kvPair.Key);
                var vInfos = kvPair.Value as Dictionary<string, object>;
                // Each entry needs "p", a price string passed to ResCost, and "t", a whole number
                // parsed with int.Parse.
                ResCost price = new ResCost(vInfos["p"].ToString());
                int t = int.Parse(vInfos["t"].ToString());
                // t is converted to seconds at 86400 per unit. For example, t = 30 gives 30 *
                // 86400 = 2,592,000.
                double sustain = t * 86400;
                VipCfgInfo info = new VipCfgInfo();
                info.id = id;
                info.price = price;
                info.sustain = sustain;
                vipCfgInfos.Add(info);
            }
            // The keys of the extra entries are not used. Going by the defaults passed in, a
            // missing "n" becomes 0 and a missing "i" becomes an empty icon name.
            foreach (var kvPair in vipExtraData)
            {
                var vE = kvPair.Value as Dictionary<string, object>;
                VipExtraCfgInfo info = new VipExtraCfgInfo();
                info.n= DataUtil.TryGetFloat(vE, "n", 0f);
                info.icon = DataUtil.TryGetString(vE, "i", string.Empty);
                vipExtraCfgInfos.Add(info);
            }
        }

        public List<VipCfgInfo> GetAll()
        {
            return vipCfgInfos;
        }

        public VipCfgInfo GetVipCfgInfo(int id)
        {
            foreach (var item in vipCfgInfos)
            {
                if (item.id == id)
                {
                    return item;
                }
            }
            return null;
        }

        public List<VipExtraCfgInfo> VipExtraData()
        {
            return vipExtraCfgInfos;
        }

        public bool ValidateId(int id)
        {
            foreach (var item in vipCfgInfos)
            {
                if (item.id == id)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
