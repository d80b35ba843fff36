/*
 * Loads a festival id and a map of per-item purchase records from JSON. CanBuy then refuses an
 * item only when the festival id matches and that item's record equals 1.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public class IAPFestivalGiftProfile : JsonProfile, IIAPFestivalGiftProfile
    {
        int festivalId;
        Dictionary<string, int> profileData;

        public IAPFestivalGiftProfile()
        {
            festivalId = -1;
            profileData = new Dictionary<string, int>();
        }

        /// <summary>
        /// Record entries are merged into profileData without clearing it, so keys from earlier
        /// loads remain, and festivalId keeps its old value when "id" is absent. Non-numeric values
        /// make int.Parse throw.
        /// </summary>
        protected override void Load(string jsonContent)
        {
            var dic = Json.Deserialize(jsonContent) as Dictionary<string, object>;
            if (dic != null)
            {
                if (dic.ContainsKey("id"))
                {
                    festivalId = int.Parse(dic["id"].ToString());
                }
                if (dic.ContainsKey("record"))
                {
                    foreach (var kv in (Dictionary<string, object>)dic["record"])
                    {
                        var key = kv.Key;
                        var v = int.Parse(kv.Value.ToString());
                        if (profileData.ContainsKey(key))
                        {
                            profileData[key] = v;
                        }
                        else
                        {
                            profileData.Add(key, v);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example: after loading {"id":3,"record":{"2":1}}, CanBuy(3, "2") is false, while
        /// CanBuy(4, "2") and CanBuy(3, "5") are true.
        /// </summary>
        public bool CanBuy(int id, string index)
        {
            return !(festivalId == id && profileData.ContainsKey(index) && profileData[index] == 1);
        }
    }
}
