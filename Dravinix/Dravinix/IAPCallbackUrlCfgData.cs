/*
 * Loads the "iapCallbackUrl" config into a map from channel id to callback URL and answers URL
 * lookups by channel. A channel without its own entry that is named in OneSDKChannels gets the URL
 * stored under the "OneSDK" key.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public class IAPCallbackUrlCfgData : TextCfgData
    {
        public override string ConfigFileName
        {
            get
            {
                return "iapCallbackUrl";
            }
        }

        private Dictionary<string, string> _urls;

        /// <summary>
        /// Lower-case channel ids that fall back to the shared "OneSDK" entry.
        /// </summary>
        List<string> OneSDKChannels = new List<string> {
            "uc",
            "huawei",
            "vivo",
            "downjoy",
            "wdj",
            "official",
        };

        /// <summary>
        /// Each JSON value is stored in its string form. When the content does not parse to an
        /// object, the previous map is kept.
        /// </summary>
        protected override void Load(string cfgDataContent)
        {
            Dictionary<string, object> data = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            if (data != null)
            {
                _urls = new Dictionary<string, string>(data.Count);
                foreach (KeyValuePair<string, object> pair in data)
                {
                    _urls.Add(pair.Key, pair.Value.ToString());
                }
            }
        }

        /// <summary>
        /// An exact, case-sensitive match is tried first. Only after that is the id lowered and
        /// checked against OneSDKChannels, so "Huawei" with no entry of its own gets the OneSDK
        /// URL. Returns null before any load and for unknown channels.
        /// </summary>
        public string GetCallbackUrl(string channelId)
        {
            if (_urls != null)
            {
                if (_urls.ContainsKey(channelId))
                {
                    return _urls[channelId];
                }
                else
                {
                    var ch = channelId.ToLower();
                    if (OneSDKChannels.Contains(ch))
                    {
                        return _urls["OneSDK"];
                    }
                }
            }
            return null;
        }
    }
}
