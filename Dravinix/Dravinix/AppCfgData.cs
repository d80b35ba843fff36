/*
 * Holds the "gameEtc" XML values as raw strings by element name and converts them on each read.
 * LoadConfig must run first. Until then, and for any name it did not find, every property returns
 * its own default.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Dravinix
{
    /// <summary>
    /// Application tuning values from the "gameEtc" file, whose root children each hold one value
    /// (e.g. &lt;FakeBulletCnt type="int"&gt;50&lt;/FakeBulletCnt&gt;). A value the file leaves
    /// out keeps the default that GameEtcCfgMgr uses for it.
    /// </summary>
    public class AppCfgData : IAppCfgData
    {
        /// <summary>
        /// Maps element name to text. The type attribute is not read, and a repeated name keeps its
        /// last value.
        /// </summary>
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void LoadConfig()
        {
            // Cleared so that a reload drops values removed from the file.
            values.Clear();
            var document = XDocument.Parse(ConfigDataHelper.ReadFileContent("gameEtc"));
            // Only direct children of the root are read, and a child's Value is all the text
            // inside it.
            foreach (var element in document.Root.Elements())
                values[element.Name.ToString()] = element.Value;
        }

        public T Get<T>(string key, T defaultValue = default(T))
        {
            string value;
            if (!values.TryGetValue(key, out value))
                return defaultValue;
            // Conversion happens at read time, so a value that does not fit T throws here, not in
            // LoadConfig. Numbers follow the current culture's format, since no provider is given.
            return (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// Each property reads the dictionary on every access, so an element FakeBulletCnt with
        /// text 80 gives 80, and without it 50. A bool value must read true or false, in any case.
        /// </summary>
        public bool DisplayFakeBullet { get { return Get("DisplayFakeBullet", true); } }
        public int FakeBulletCnt { get { return Get("FakeBulletCnt", 50); } }
        public int FakeBulletSpeed { get { return Get("FakeBulletSpeed", 1000); } }
        public float FakeBulletMinItv { get { return Get("FakeBulletMinItv", 0.2f); } }
        public float FakeBulletMaxItv { get { return Get("FakeBulletMaxItv", 0.5f); } }
        public int FakeBulletRandomArea { get { return Get("FakeBulletRandomArea", 500); } }
        public int FakeBulletRange { get { return Get("FakeBulletRange", 6000); } }
        public float CannonBatteryBulletSpeed { get { return Get("CannonBatteryBulletSpeed", 800f); } }
        public float ShowGameModeDelay { get { return Get("ShowGameModeDelay", 3f); } }
        public float FirstWaveWaitTime { get { return Get("FirstWaveWaitTime", 2f); } }
        public float WaveFixedWaitTime { get { return Get("WaveFixedWaitTime", 0.75f); } }
        public float WaveStartDelayTime { get { return Get("WaveStartDelayTime", 1.75f); } }
        public float TimeInfoFadein { get { return Get("TimeInfoFadein", 0.4f); } }
        public float TimeInfoFadeout { get { return Get("TimeInfoFadeout", 0.25f); } }
        public float TimeInfoSustain { get { return Get("TimeInfoSustain", 1f); } }
        public float TimeRewardFadein { get { return Get("TimeRewardFadein", 0.15f); } }
        public float TimeRewardFadeout { get { return Get("TimeRewardFadeout", 0.15f); } }
        public float TimeRewardSustain { get { return Get("TimeRewardSustain", 1f); } }
        public float EnterAnimCameraNCP { get { return Get("EnterAnimCameraNCP", 2f); } }
        public float DfmCameraNCP_Android { get { return Get("DfmCameraNCP_Android", 5f); } }
        public float DfmCameraNCP_iOS { get { return Get("DfmCameraNCP_iOS", 2f); } }
        public bool EnableLanguageSetting { get { return Get("EnableLanguageSetting", false); } }
    }
}
