/*
 * Loads festival gift entries, each with a tag, a start time, a duration value and an IAP key, and
 * reports which one is currently active. FestivalGift.Effective decides whether a gift is active,
 * and both queries take the first such gift in file order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Dravinix
{
    public class IAPFestivalGiftCfgData : IIAPFestivalGiftCfgData, ICfgData
    {
        private List<FestivalGift> iapFestivalGift = new List<FestivalGift>();

        public void LoadConfig()
        {
            string content = ConfigDataHelper.ReadFileContent("iapFestivalGift");
            var festivals = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
            // The list is cleared only after deserializing, just before it is rebuilt.
            iapFestivalGift.Clear();
            foreach (var item in festivals)
            {
                var festivalCfgData = item.Value as Dictionary<string, object>;
                var gift = new FestivalGift();
                // The key is the gift id and must be an integer string.
                gift.id = int.Parse(item.Key);
                // These fields are read through the indexer and parsed directly, so a missing key
                // or an unparsable value throws and stops the load partway.
                gift.tag = festivalCfgData["tag"].ToString();
                gift.startTime = DateTime.Parse(festivalCfgData["s"].ToString());
                gift.duration = double.Parse(festivalCfgData["h"].ToString());
                gift.IAPPrimaryKey = festivalCfgData["g"].ToString();
                iapFestivalGift.Add(gift);
            }
        }

        public bool IsFestival()
        {
            // Returns true exactly when GetActiveFestivalGift would return a gift.
            for (int i = 0, iLen = iapFestivalGift.Count; i < iLen; i++)
            {
                if (iapFestivalGift[i].Effective)
                {
                    return true;
                }
            }
            return false;
        }

        public FestivalGift GetActiveFestivalGift()
        {
            for (int i = 0, iLen = iapFestivalGift.Count; i < iLen; i++)
            {
                if (iapFestivalGift[i].Effective)
                {
                    return iapFestivalGift[i];
                }
            }
            return null;
        }
    }
}
