/*
 * Loads the "uiMisc" config into four lookup tables: icon id to name, resource id to icon name,
 * weapon id to icon name, and resource id to name key. Lookups are answered from these tables.
 * LoadConfig must run before any lookup can find something; until then every getter falls back.
 * The icon getters return an empty string on a miss, while the name-key getter returns the
 * resource id unchanged.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public class UIMiscCfgData : IUIMiscCfgData, ICfgData
    {
        Dictionary<int, string> iconId2NameDic = new Dictionary<int, string>();
        Dictionary<string, string> resId2IconNameDic = new Dictionary<string, string>();
        Dictionary<int, string> weaponId2IconNameDic = new Dictionary<int, string>();
        Dictionary<string, string> resId2NameKeyDic = new Dictionary<string, string>();

        /// <summary>
        /// Each section is read on its own, and each target table is cleared before it is refilled.
        /// Calling this again therefore replaces the tables rather than merging into them.
        /// </summary>
        public void LoadConfig()
        {
            string content = ConfigDataHelper.ReadFileContent("uiMisc");
            var json = Json.Deserialize(content) as Dictionary<string, object>;
            RawDicToTarDic_IntString(DataUtil.TryGetDictionary(json, "iconId2Name"), iconId2NameDic);
            RawDicToTarDic_StringString(DataUtil.TryGetDictionary(json, "resId2IconName"), resId2IconNameDic);
            RawDicToTarDic_StringString(DataUtil.TryGetDictionary(json, "resId2NameKey"), resId2NameKeyDic);
            RawDicToTarDic_IntString(DataUtil.TryGetDictionary(json, "weaponId2IconName"), weaponId2IconNameDic);
        }

        public string GetIconNameWithIconId(int iconId)
        {
            string name = null;
            iconId2NameDic.TryGetValue(iconId, out name);
            if (name == null)
                return string.Empty;
            return name;
        }

        public string GetIconNameWithResId(string resId)
        {
            string name = null;
            resId2IconNameDic.TryGetValue(resId, out name);
            if (name == null)
                return string.Empty;
            return name;
        }

        public string GetIconNameWithWeaponId(int weaponId)
        {
            string name = null;
            weaponId2IconNameDic.TryGetValue(weaponId, out name);
            if (name == null)
                return string.Empty;
            return name;
        }

        /// <summary>
        /// On a miss the resource id itself is returned. For example, an unmapped "gold" yields
        /// "gold", so callers still get a key they can use.
        /// </summary>
        public string GetResNameKeyWithResId(string resId)
        {
            string nameKey = null;
            resId2NameKeyDic.TryGetValue(resId, out nameKey);
            if (nameKey == null)
                return resId;
            return nameKey;
        }

        /// <summary>
        /// JSON object keys are strings, so each one is parsed to int. A non-numeric key makes
        /// int.Parse throw and leaves the table partly filled. Keys that parse to the same number,
        /// such as "7" and "07", keep the later value.
        /// </summary>
        void RawDicToTarDic_IntString(Dictionary<string, object> rawDic, Dictionary<int, string> tarDic)
        {
            tarDic.Clear();
            foreach(var item in rawDic)
            {
                int key = int.Parse(item.Key);
                string value = item.Value.ToString();
                tarDic[key] = value;
            }
        }

        void RawDicToTarDic_StringString(Dictionary<string, object> rawDic, Dictionary<string, string> tarDic)
        {
            tarDic.Clear();
            foreach (var item in rawDic)
            {
                string key = item.Key;
                string value = item.Value.ToString();
                tarDic[key] = value;
            }
        }
    }
}
