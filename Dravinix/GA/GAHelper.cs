/*
 * Turns game identifiers such as modes, levels and item, plane and weapon ids into display text.
 * Most methods build a prefixed key and look it up in one of several string-to-string tables. The
 * static constructor loads a GameAnalysName config once and copies its dictionaries into static
 * fields, so every lookup depends on that load succeeding. Nearly all public methods go through
 * TryGetValue, which returns the key itself when there is no entry. A missing name therefore
 * appears as the raw key rather than failing. A few methods skip the tables and return fixed
 * literals or formatted strings instead.
 */
using System.Collections.Generic;

namespace GA
{
    using Dravinix;
    public class GAHelper
    {
        /// <summary>
        /// Config asset that owns every table. It is kept only so the constructor can copy its
        /// dictionaries out.
        /// </summary>
        private static GameAnalysName _gameAnalysName;
        private static StringStringDictionary CommonTxtDic;
        private static StringStringDictionary MissionNameDic;
        private static StringStringDictionary OAEventName;
        private static StringStringDictionary OATaskNameDic;
        private static StringStringDictionary OAFestivalNameDic;
        private static StringStringDictionary ChannelIdNameDic;
        /// <summary>
        /// Runs once, before the first use of any static member. If the loader returns null, the
        /// field reads below throw and the type fails to initialize, so every later call on
        /// GAHelper throws as well.
        /// </summary>
        static GAHelper()
        {
            _gameAnalysName = Loader.ScriptableConfigLoader<GameAnalysName>("GameAnalysName");
            CommonTxtDic = _gameAnalysName.CommonTxtDic;
            MissionNameDic = _gameAnalysName.MissionNameDic;
            OAEventName = _gameAnalysName.OAEventName;
            OATaskNameDic = _gameAnalysName.OATaskNameDic;
            OAFestivalNameDic = _gameAnalysName.OAFestivalNameDic;
            ChannelIdNameDic = _gameAnalysName.ChannelIdNameDic;
        }

        public static string GetOATaskName(string targetType)
        {
            // For example, targetType "Kill" looks up "ActTarget_Kill" in the task table.
            string key = "ActTarget_" + targetType;
            return TryGetValue(OATaskNameDic, key);
        }

        public static string GetOATheme(string tag)
        {
            string key = "ActTitle_" + tag;
            return TryGetValue(OAEventName, key);
        }

        public static string GetBossName(int lev)
        {
            // The two arrays are parallel: threshold i goes with title i.
            var oaceLevels = new int[] { 2, 14, 26, 38 };
            var OABoss_Titles = new string[] { "Sergeant", "Captain", "Colonel", "General" };
            int _progress = 0;

            // Scans from the highest threshold down and stops at the first one lev reaches.
            // Example: lev 20 fails 38 and 26 and passes 14, giving index 1 and the key
            // "Military_Captain". A level below 2 matches nothing, so _progress stays 0 and it
            // also gets the first title.
            for (int i = oaceLevels.Length - 1; i >= 0; i--)
            {
                if (lev >= oaceLevels[i])
                {
                    _progress = i;
                    break;
                }
            }

            string key = "Military_" + OABoss_Titles[_progress];
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetCareerSubName(GameMode mode)
        {
            // The bare enum member name is the key, the same key GetGameModeName builds for modes
            // other than the two race modes.
            string key = mode.ToString();
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetEnemyName(string str)
        {
            string key = "ENEMY_" + str;
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetCoatName(int coatId)
        {
            string key = "TZ_" + coatId;
            // Checking ContainsKey first means an unknown coat id gets a fixed default literal
            // instead of the raw key fallback.
            if (CommonTxtDic.ContainsKey(key))
                return TryGetValue(CommonTxtDic, key);
            return "标准涂装";
        }

        public static string GetMissionName(int tag)
        {
            string key = "MissionName_" + tag;
            return TryGetValue(MissionNameDic, key);
        }


        public static string GetNewbieCarnivalName(int tag)
        {
            string key = "SevenDayTitle_" + tag;
            return TryGetValue(CommonTxtDic, key);
        }


        public static string GetGameModeName(GameMode mode)
        {
            string key = string.Empty;
            // Only the two race modes take a "_Name" suffix. Every other mode looks up its bare
            // enum name.
            if (mode == GameMode.LEVEL_RACE || mode == GameMode.LEVEL_RACE_X2)
            {
                key = mode.ToString() + "_Name";
            }
            else
            {
                key = mode.ToString();
            }

            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetFestivalName(string tag)
        {
            string key = tag;
            return TryGetValue(OAFestivalNameDic, key);
        }

        public static string GetItemNamebyResId(string resId)
        {
            string key = resId;
            return TryGetValue(CommonTxtDic, key);
        }

        /// <summary>
        /// Returns the mapped value when the key is present and otherwise the key itself. Callers
        /// therefore get readable, if unlocalized, output for unmapped ids.
        /// </summary>
        private static string TryGetValue(IDictionary<string, string> dic, string key)
        {
            string v = null;
            if (!dic.TryGetValue(key, out v))
                return key;
            return v;
        }

        public static string GetIAPName(string primaryKey)
        {
            // int.Parse throws on null or non-numeric input. Integer division by 100 equals 5 for
            // ids 500 to 599; for example, "512" gives 5.
            int id = int.Parse(primaryKey);
            if (id / 100 == 5)
            {
                // 节日礼包中不是当前节日gift 还会作为普通的快捷礼包来使用
                FestivalGift festivalGift = CfgDataCollection.GetIAPFestivalGiftCfgData().GetActiveFestivalGift();
                // When an active festival gift exists and its offer can still be received, the
                // name comes from the gift's tag plus "Offer". Otherwise control falls through to
                // the ordinary "IAP_" key.
                if (festivalGift != null && ProfileMgr.IAPRecordProfile.CanReceiveHolidayOffer(festivalGift.id))
                {
                    return TryGetValue(CommonTxtDic, festivalGift.tag + "Offer");
                }                
            }
            return TryGetValue(CommonTxtDic, "IAP_" + primaryKey);
        }

        public static string GetChestName(int chestId)
        {
            return TryGetValue(CommonTxtDic, "ChestName_" + chestId);
        }

        public static string GetCostTypeName(CostType costType)
        {
            string key = "CostName_" + costType;
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetEquipmentName(int equipLevel)
        {
            string key = "equipName_" + equipLevel;
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetPlaneName(int planeCode)
        {
            // The key is built from the prefab name returned by the plane misc config, not from
            // the numeric code.
            string key = "planeName_" + CfgDataCollection.GetPlaneMiscCfgData().GetPlanePrefabName(planeCode);
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetPlaneNature(PlaneNature planeNature)
        {
            string key = "pNature_" + planeNature;
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetAvatarBoxName(string id, int type)
        {
            // Types 1 and 3 return fixed literals, and types 2 and 4 look up "XK_" plus the id.
            // Any other type returns an empty string, not a key fallback.
            switch (type)
            {
                case 1:
                    return "免费头像框";
                case 2:
                case 4:
                    { return TryGetValue(CommonTxtDic, "XK_" + id); }
                case 3:
                    return "高级账号头像框";
                default:
                    return string.Empty;
            }
        }

        public static string GetTechName(int techName)
        {
            string key = "techName_" + techName;
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetWeaponName(int weaponCode)
        {
            // Code 34 returns a fixed literal without consulting the table.
            if (weaponCode == 34)
                return "ASM-61G 虎鲸";
            string key = "weaponName_" + weaponCode;
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetExchangeGoldName(string id)
        {
            string key = "Gold_" + id;
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetPremiumName(string id)
        {
            string key = id + "_Des";
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetBoxName(int id)
        {
            // No table lookup happens here. Ids 1–2 and 3–4 map to two fixed literals, and every
            // other id, including 0 and negatives, maps to a third.
            switch (id)
            {
                case 1:
                case 2:
                    return "稀有宝箱";
                case 3:
                case 4:
                    return "史诗宝箱";
                default:
                    return "传奇宝箱";
            }
        }
        public static string GetComSumName(string name, float target)
        {
            // Each known code yields a fixed format string, with target inserted using
            // string.Format's default float formatting. For example, 1500f prints as 1500 and 2.5f
            // as 2.5. Unknown codes return an empty string.
            switch (name)
            {
                case "CJB":
                    return string.Format("消耗金币{0}", target);
                case "CZS":
                    return string.Format("消耗钻石{0}", target);
                case "CPS":
                    return string.Format("消耗能量石{0}", target);
                case "CT":
                    return string.Format("消耗友谊币{0}", target);
                case "CLC":
                    return string.Format("消耗幸运币{0}", target);
                case "CK":
                    return string.Format("消耗幸运钥匙{0}", target);
                case "GFJ":
                    return string.Format("赠送飞机{0}次", target);
                case "GTZ":
                    return string.Format("赠送涂装{0}次", target);
                case "CEP":
                    return string.Format("制造装备{0}次", target);
                case "UEP":
                    return string.Format("强化装备{0}次", target);
                case "AEP":
                    return string.Format("进阶装备{0}次", target);
                case "UTC":
                    return string.Format("升级科技{0}次", target);
                case "OLC":
                    return string.Format("打开幸运宝箱{0}次", target);
                default:
                    return string.Empty;
            }
        }

        public static string GetAchievementName(string tag)
        {
            string key = "AchievementName_" + tag;
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetMilitaryRank(int league)
        {
            string key = "Rank_" + league;
            return TryGetValue(CommonTxtDic, key);
        }

        public static string GetDailyCommonTaskName(int targetId)
        {
            // Ids above 1000 have their last digit replaced by 1, so 1234 becomes 1231. The value
            // 1000 and everything below it is left unchanged.
            if (targetId > 1000)
            {
                targetId = (targetId / 10) * 10 + 1;
            }
            string key = targetId + string.Empty;
            // Padding gives at least four digits. For example, 7 becomes "DTT_0007" and 1234
            // becomes "DTT_1231".
            key = "DTT_" + key.PadLeft(4, '0');
            return TryGetValue(CommonTxtDic, key);
        }

        public static string ChannelId2Name(string channelId)
        {
            string v = null;
            // Same lookup-with-fallback as TryGetValue, written inline against the channel table.
            // An unknown channel id is returned unchanged.
            if (!ChannelIdNameDic.TryGetValue(channelId, out v))
                return channelId;
            return v;
        }
    }
}
