/*
 * Keeps the misc JSON object and reads each tuning value on demand through Get, which converts the
 * stored value to the requested type.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// Loose tuning values of the "misc" file, one key each.
    /// </summary>
    public class MiscCfgData : IMiscCfgData
    {
        private Dictionary<string, object> data = new Dictionary<string, object>();

        public void LoadConfig()
        {
            // Content that is not a JSON object leaves data null. Get checks for that and returns
            // defaults.
            data = Json.Deserialize(ConfigDataHelper.ReadFileContent("misc")) as Dictionary<string, object>;
        }

        public int UpgradeRwdDmd { get { return Get<int>("UpgradeRwdDmd"); } }
        public float VipDailyRwdGoldAdd { get { return Get<float>("VipDailyRwdGoldAdd"); } }
        public float VipRwdGoldAdd { get { return Get<float>("VipRwdGoldAdd"); } }
        public float VipRwdExpAdd { get { return Get<float>("VipRwdExpAdd"); } }
        public float QuickMatchRwdAdd { get { return Get<float>("QuickMatchRwdAdd"); } }
        public float ColorSmokeSustain { get { return Get<float>("ColorSmokeSustain"); } }
        public int MaxFriendCount { get { return Get<int>("MaxFriendCount"); } }
        public int GuideGold { get { return Get<int>("GuideGold"); } }
        public int GuideDiamond { get { return Get<int>("GuideDiamond"); } }
        public int GuidePowerFragment { get { return Get<int>("GuidePowerFragment"); } }
        public int CoinF2DiamondRate { get { return Get<int>("CoinF2DiamondRate"); } }
        public int WorldChatFreeCount { get { return Get<int>("WorldChatFreeCount"); } }

        public T Get<T>(string key, T defaultValue = default(T))
        {
            object value;
            // A missing key or a null value gives defaultValue, which is 0 for the typed
            // properties above.
            if (data == null || !data.TryGetValue(key, out value) || value == null)
                return defaultValue;
            // Convert.ChangeType turns the reader's numbers into the requested type. A fractional
            // number read as int is rounded (for example, 2.7 gives 3), and a value that cannot
            // convert throws.
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
