/*
 * Turns game IDs, enum values and tag strings into display text by building a language key and
 * passing it to LanguageManager.GetValue. Most methods prepend or append a fixed prefix or suffix,
 * and format arguments are forwarded to the lookup. Some methods first read config tables through
 * CfgDataCollection, such as plane prefab names, plane categories, premium boost values,
 * repository entries and resource name keys. Others branch on a mode, category, type code or the
 * first '_' segment of a reward id to choose among fixed keys. Many wrap the result in Unity
 * rich-text color tags, and the battle-log methods share the two public color-tag fields.
 */
using GameFramework;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Dravinix {
    public static class LocalizeUtils {
        /// <summary>
        /// Opening rich-text tag used when the mate flag passed to GetKillInfo,
        /// GetFieldPlayerStateInfo or GetFlagInfo is false; those methods append the closing
        /// "&lt;/color&gt;" themselves.
        /// </summary>
        public static string INGAMEREDHEXCOLORTAG = "<color=#FB7777FF>";

        /// <summary>
        /// Counterpart of the red tag, used when the mate flag is true; GetCommandInfo uses it for
        /// every alias.
        /// </summary>
        public static string INGAMEBLUEHEXCOLORTAG = "<color=#5CBFF7FF>";

        private static Dictionary<string, int> keyIndexCacheFirst;

        private static Dictionary<string, int> keyIndexCacheSecond;
        
        private static Dictionary<string, int> keyIndexCacheThird;
        
        // 飞机名
        
        public static string GetPlaneName(this int planeId)
        {
            // Id 0 returns null without a lookup, so callers must handle null; GetRewardName
            // passes that null on for a reward like "FJ_0".
            if (planeId == 0)
            {
                return null;
            }
            // The key is built from the plane's prefab name taken from config, not from the
            // numeric id, so the text follows the prefab assigned to that id.
            IPlaneMiscCfgData planeMiscCfgData = CfgDataCollection.GetPlaneMiscCfgData(true);
            return LanguageManager.GetValue("planeName_" + planeMiscCfgData.GetPlanePrefabName(planeId));
        }
        
        // 飞机代号
        
        public static string GetPlaneCode(int planeId)
        {
            // Same zero guard as GetPlaneName: id 0 returns null.
            if (planeId == 0)
            {
                return null;
            }
            IPlaneMiscCfgData planeMiscCfgData = CfgDataCollection.GetPlaneMiscCfgData(true);
            return LanguageManager.GetValue("planeCode_" + planeMiscCfgData.GetPlanePrefabName(planeId));
        }
        
        // 飞机介绍
        
        public static string GetPlaneIntro(int planeId)
        {
            // Unlike GetPlaneName and GetPlaneCode, id 0 is not short-circuited here and goes to
            // GetPlanePrefabName as is.
            IPlaneMiscCfgData planeMiscCfgData = CfgDataCollection.GetPlaneMiscCfgData(true);
            string text = "planeIntro_" + planeMiscCfgData.GetPlanePrefabName(planeId);
            return LanguageManager.GetValue(text);
        }
        
        // 飞机属性
        
        public static string GetPlanePara(this ParameterType pType)
        {
            // The key uses the enum member name, so renaming a ParameterType member changes the
            // key this method asks for.
            return LanguageManager.GetValue("para_" + pType.ToString());
        }
        
        // 飞机属性定性
        
        public static string GetPlaneNature(PlaneNature pNature)
        {
            string text = "pNature_" + pNature.ToString();
            return LanguageManager.GetValue(text);
        }
        
        // 研究技术名称
        
        public static string GetTechName(int techId)
        {
            return LanguageManager.GetValue("techName_" + techId);
        }
        
        // 研究技术属性
        
        public static string GetTechPara(ParameterType _paraType)
        {
            // Takes the same ParameterType enum as GetPlanePara and GetWeaponEffectAttr, but with
            // a different prefix, so one enum value maps to three separate language entries.
            return LanguageManager.GetValue("techPara_" + _paraType.ToString());
        }
        
        // 武器名字
        
        public static string GetWeaponName(int weaponId)
        {
            // Numeric id goes straight into the key, e.g. weapon 12 reads "weaponName_12".
            return LanguageManager.GetValue("weaponName_" + weaponId);
        }
        
        // 武器效果属性
        
        public static string GetWeaponEffectAttr(ParameterType weAttr)
        {
            return LanguageManager.GetValue("weAttr_" + weAttr.ToString());
        }
        
        // 新手提示
        
        public static string GetTutorialHint(TutorialHint tHint)
        {
            return LanguageManager.GetValue("tHint_" + tHint.ToString());
        }

        // 获取客户端内购货币名称本地化
        
        public static string GetIAPName(string primaryKey)
        {
            return LanguageManager.GetValue("IAP_" + primaryKey);
        }
        
        /// <summary>
        /// The tag comes before a fixed suffix rather than after a prefix, e.g. "starter" reads
        /// "starterOffer".
        /// </summary>
        public static string GetOfferName(string tag)
        {
            return LanguageManager.GetValue(tag + "Offer");
        }
        
        //获取成就名称本地化
        
        public static string GetAchievementName(string tag)
        {
            return LanguageManager.GetValue("AchievementName_" + tag);
        }
        
        //获取活动名称本地化
        
        public static string GetActivityTheme(string tag)
        {
            return LanguageManager.GetValue("ActTheme_" + tag);
        }
        
        public static string GetActivityTitle(string tag)
        {
            return LanguageManager.GetValue("ActTitle_" + tag);
        }
        
        public static string GetActivityHead(string tag)
        {
            return LanguageManager.GetValue("ActHead_" + tag);
        }
        
        public static string GetActivitySubHead(string tag)
        {
            return LanguageManager.GetValue("ActSubHead_" + tag);
        }
        
        public static string GetActivityDes(string tag)
        {
            return LanguageManager.GetValue("ActDes_" + tag);
        }

        // 7天活动标题
        
        public static string GetSevenDayTitle(this int tag)
        {
            // Extension on int; day 3 reads "SevenDayTitle_3".
            return LanguageManager.GetValue("SevenDayTitle_" + tag);
        }
        
        // 7天活动信息
        
        public static string GetSevenDayInfo(this int tag)
        {
            return LanguageManager.GetValue("SevenDayInfo_" + tag);
        }
        
        // 新手期按钮名称
        
        public static string GetNewbieBtnName(int tag)
        {
            return LanguageManager.GetValue("NewbieName_" + tag);
        }
        
        // 新手期按钮描述
        
        public static string GetNewbieBtnInfo(int tag)
        {
            return LanguageManager.GetValue("NewbieInfo_" + tag);
        }
        
        // 新手期界面说明
        
        public static string GetNewbieContextInfo(int tag, string duration)
        {
            // Tag 1 ignores duration and picks a key by server region; every other tag formats
            // duration into "NewbieContextInfo_<tag>".
            if (tag == 1)
            {
                // GCN uses the base key, and every other region uses the "Global" variant.
                bool flag = GameConfig.Region == ServerRegion.GCN;
                string format;
                if (flag)
                {
                    format = "NewbieContextInfo_1";
                }
                else
                {
                    format = "NewbieContextInfo_1Global";
                }
                return LanguageManager.GetValue(format);
            }
            return LanguageManager.GetValue("NewbieContextInfo_" + tag, duration);
        }

        // 钻石礼包
        public static string GetDiamondPackName(int tag)
        {
            // Tag 1 has its own key; every other tag reuses the "IAP_" keys with the number, the
            // same prefix GetIAPName uses.
            if (tag == 1)
            {
                return LanguageManager.GetValue("DiamondPack_1");
            }
            return LanguageManager.GetValue("IAP_" + tag);
        }
        
        // 成就描述
        
        public static string GetAchievementDesc(string tag, params object[] values)
        {
            // values are forwarded as the format arguments of the description template.
            return LanguageManager.GetValue("AchievementDesc_" + tag, values);
        }
        
        // 获取军衔本地化
        
        public static string GetMilitaryRank(string mr)
        {
            return LanguageManager.GetValue("Military_" + mr);
        }
        
        // 获取敌人飞机名称
        
        public static string GetEnemyPlaneName(int planeId)
        {
            return LanguageManager.GetValue("ENEMY_" + planeId);
        }
        
        // 无限本地化

        public static string GetUnlimitedText()
        {
            // The lookup key is the infinity symbol itself.
            return LanguageManager.GetValue("∞");
        }

        // 获取飞机库界面顶部提示

        public static string GetSelectPlaneTitle(GameMode mode, PlaneCategory cat = PlaneCategory.None)
        {
            // Three modes get dedicated keys with the category as format argument; every other
            // mode falls through to the one-plane or three-plane branch below.
            switch (mode)
            {
                case GameMode.LABS_NAVAL_BATTLE:
                    {
                        string format = "MissionModeChoosePlaneTitle";
                        return LanguageManager.GetValue(format, cat);
                    }

                case GameMode.LEVEL_RACE:
                    {
                        string format2 = "PlaneUseInLevelRaceHint";
                        return LanguageManager.GetValue(format2, cat);
                    }

                case GameMode.LEVEL_RACE_X2:
                    {
                        string format3 = "PlaneUseInLevelRaceX2Hint";
                        return LanguageManager.GetValue(format3, cat);
                    }
            }

            // Activity modes and PHOTON_FREE_FLIGHT get the "Choose1" key and all remaining modes
            // get "Choose3". Both insert the mode's display name from GetGameModeName.
            if (GameModeHelper.IsActMode(mode) || mode == GameMode.PHOTON_FREE_FLIGHT)
            {
                string format = "Choose1PlaneTopMsg";
                return LanguageManager.GetValue(format, GetGameModeName(mode));
            }

            string format4 = "Choose3PlaneTopMsg";
            return LanguageManager.GetValue(format4, GetGameModeName(mode));
        }

        // 获取飞机库界面选择提示

        public static string GetSelectPlaneDes(GameMode mode, PlaneCategory cat = PlaneCategory.None)
        {
            switch (mode)
            {
                // Same three special modes as GetSelectPlaneTitle, but the naval battle tip takes
                // no argument, while both race tips still get the category.
                case GameMode.LABS_NAVAL_BATTLE:
                    {
                        string format = "MissionModeChoosePlaneTip";
                        return LanguageManager.GetValue(format);
                    }

                case GameMode.LEVEL_RACE:
                    {
                        string format2 = "LevelRaceChooseTip";
                        return LanguageManager.GetValue(format2, cat);
                    }

                case GameMode.LEVEL_RACE_X2:
                    {
                        string format3 = "LevelRaceX2ChooseTip";
                        return LanguageManager.GetValue(format3, cat);
                    }
            }

            // Same split as the title: activity modes and free flight use the one-plane tip, and
            // everything else uses the three-plane tip.
            if (GameModeHelper.IsActMode(mode) || mode == GameMode.PHOTON_FREE_FLIGHT)
            {
                string format = "Choose1PlaneTip";
                return LanguageManager.GetValue(format, GetGameModeName(mode));
            }

            string format4 = "Choose3PlaneTip";
            return LanguageManager.GetValue(format4, GetGameModeName(mode));
        }

        // 获取飞机库界面 飞机品质

        public static string GetPlaneCategoryLabel(PlaneCategory cat)
        {
            // Maps category letters to rarity keys: B to Common, A to Rare, S to Epic, X to
            // Legendary; None and any other value read "AlreadyHave".
            switch (cat)
            {
                case PlaneCategory.B:
                    {
                        string format = "Common";
                        return LanguageManager.GetValue(format);
                    }

                case PlaneCategory.A:
                    {
                        string format2 = "Rare";
                        return LanguageManager.GetValue(format2);
                    }

                case PlaneCategory.S:
                    {
                        string format3 = "Epic";
                        return LanguageManager.GetValue(format3);
                    }

                case PlaneCategory.X:
                    {
                        string format4 = "Legendary";
                        return LanguageManager.GetValue(format4);
                    }

                default:
                    {
                        string format5 = "AlreadyHave";
                        return LanguageManager.GetValue(format5);
                    }
            }
        }

        // 积分活动名称
        
        public static string GetComSumName(string name, float target)
        {
            // The six consumption codes (CJB, CZS, CPS, CT, CLC, CK) share the "ActTarget_Consume"
            // template, with the localized currency name as {0} and target as {1}. The other codes
            // have their own templates with target as {0}, and unknown codes return string.Empty
            // without a lookup.
            switch (name)
            {
                case "CJB":
                    return string.Format(
                        LanguageManager.GetValue("ActTarget_Consume"),
                        LanguageManager.GetValue("TapTipGoldTitle"),
                        target);
                case "CZS":
                    return string.Format(
                        LanguageManager.GetValue("ActTarget_Consume"),
                        LanguageManager.GetValue("Diamond"),
                        target);
                case "CPS":
                    return string.Format(
                        LanguageManager.GetValue("ActTarget_Consume"),
                        LanguageManager.GetValue("EnergyStones"),
                        target);
                case "CT":
                    return string.Format(
                        LanguageManager.GetValue("ActTarget_Consume"),
                        LanguageManager.GetValue("coinF"),
                        target);
                case "CLC":
                    return string.Format(
                        LanguageManager.GetValue("ActTarget_Consume"),
                        LanguageManager.GetValue("coinL"),
                        target);
                case "CK":
                    return string.Format(
                        LanguageManager.GetValue("ActTarget_Consume"),
                        LanguageManager.GetValue("keyC"),
                        target);
                case "GFJ":
                    return string.Format(LanguageManager.GetValue("ActTarget_GLJ"), target);
                case "GTZ":
                    return string.Format(LanguageManager.GetValue("ActTarget_GTZ"), target);
                case "CEP":
                    return string.Format(LanguageManager.GetValue("ActTarget_CEP"), target);
                case "UEP":
                    return string.Format(LanguageManager.GetValue("ActTarget_UEP"), target);
                case "AEP":
                    return string.Format(LanguageManager.GetValue("ActTarget_AEP"), target);
                case "UTC":
                    return string.Format(LanguageManager.GetValue("ActTarget_UTC"), target);
                case "OLC":
                    return string.Format(LanguageManager.GetValue("ActTarget_OLC"), target);
                default:
                    return string.Empty;
            }
        }
        
        // 获取入口弹出页面标题

        public static string GetPopPageTitleInfo(bool pIsDailySign, int pAmount)
        {
            // Both branches format pAmount into the chosen template as its only argument.
            if (pIsDailySign)
            {
                return string.Format(LanguageManager.GetValue("DailySignReward"), pAmount);
            }
            return string.Format(LanguageManager.GetValue("NewbieTitle"), pAmount);
        }
        
        public static string GetNumberWithChinese(this int pTag)
        {
            // Reads "day_<n>", e.g. 7 reads "day_7".
            return string.Format(LanguageManager.GetValue("day_" + pTag));
        }

        // 获取飞机选择页面，飞机锁定的提示信息
        
        public static string GetPlaneLockTip(PlaneState curState, PlaneUnlockType unlockType, object unlockArg)
        {
            // Text appears only for the Locked and BuyEarly states combined with the level,
            // starNum or medal unlock types. Every other combination returns string.Empty, and
            // unlockArg is the single format argument.
            string result = string.Empty;
            
            if (curState == PlaneState.Locked || curState == PlaneState.BuyEarly)
            {
                if (unlockType == PlaneUnlockType.level)
                {
                    result = LanguageManager.GetValue("LevelLock", unlockArg);
                }
                else if (unlockType == PlaneUnlockType.starNum)
                {
                    result = LanguageManager.GetValue("StarLock", unlockArg);
                }
                else if (unlockType == PlaneUnlockType.medal)
                {
                    result = LanguageManager.GetValue("MedalLock", unlockArg);
                }
            }

            return result;
        }
        
        // 获取任务标题
        
        public static string GetTaskName(int targetId)
        {
            
            // Ids above 1000 have their last digit replaced by 1, so 1234 and 1230 both become
            // 1231, while 1000 and below are unchanged. The number is then zero-padded to four
            // digits, so 5 gives "DTT_0005".
            if (targetId > 1000) targetId = targetId / 10 * 10 + 1;
            var keyNum = targetId.ToString();
                 keyNum = keyNum.PadLeft(4, '0');
            var key = "DTT_" + keyNum;
            var name = LanguageManager.GetValue(key);
            return name;
        }

        // 获取任务介绍

        public static string GetTaskDes(int targetId, int targetAmount)
        {
            
            // Same normalisation and padding as GetTaskName, e.g. 1237 gives "DTD_1231", with
            // targetAmount as the format argument.
            if (targetId > 1000) targetId = targetId / 10 * 10 + 1;
            var keyNum = targetId.ToString();
                 keyNum = keyNum.PadLeft(4, '0');
            var key = "DTD_" + keyNum;
            var name = LanguageManager.GetValue(key, targetAmount);
            return name;
        }

        // 获取装备类型描述

        public static string GetEquipmentType(int equipId)
        {
            // Ids 1 to 4 pick an "equipType_" key. Any other id leaves key as string.Empty and
            // passes that to the lookup, whereas GetEquipmentTypeName returns null in that case.
            var key = string.Empty;
            switch (equipId)
            {
                case 1:
                    key = "equipType_engine";
                    break;
                case 2:
                    key = "equipType_airfoil";
                    break;
                case 3:
                    key = "equipType_armor";
                    break;
                case 4:
                    key = "equipType_radar";
                    break;
            }
            return LanguageManager.GetValue(key);
        }

        // 获取装备名字

        public static string GetEquipmentName(int equipId, int star)
        {
            // The star fills the last two digits and is raised to at least 1: equipment 3 with
            // star 0 gives 301, and with star 5 gives 305.
            var id = equipId * 100 + Mathf.Max(1, star);
            var key = "equipName_" + id;
            return LanguageManager.GetValue(key);
        }

        // 获取装备类型名称（头盔界面）

        public static string GetEquipmentTypeName(int equipId)
        {
            // Same 1 to 4 ids as GetEquipmentType but different keys; any other id returns null.
            switch (equipId)
            {
                case 1:
                {
                    return LanguageManager.GetValue("Engine");
                }
                case 2:
                {
                    return LanguageManager.GetValue("Airfoil");
                }
                case 3:
                {
                    return LanguageManager.GetValue("ARMOR");
                }
                case 4:
                {
                    return LanguageManager.GetValue("Radar");
                }
            }
            return null;
        }

        // 获取功能名称本地化

        public static string GetFunctionName(int funcId)
        {
            var name = string.Empty;
            // Function ids 1001 to 1018 each map to one fixed key; an unknown id returns
            // string.Empty without a lookup.
            switch (funcId)
            {
                // 研发
                case 1001:
                    name = LanguageManager.GetValue("Research");
                    break;

                // （组队团战）多人竞技
                case 1002:
                    name = LanguageManager.GetValue("PHOTON_VER_2V2");
                    break;

                // 故事模式
                case 1003:
                    name = LanguageManager.GetValue("CarrerModeTitle");
                    break;
                // 俱乐部
                case 1004:
                    name = LanguageManager.GetValue("Team");
                    break;

                // 自由作战
                case 1005:
                    name = LanguageManager.GetValue("MissionModeUnlock");
                    break;

                // 单人活动
                case 1006:
                    name = LanguageManager.GetValue("SingleActiveMode");
                    break;

                // 肉搏战
                case 1007:
                    name = LanguageManager.GetValue("PHOTON_ACT_MELEE");
                    break;

                // 单人求生
                case 1008:
                    name = LanguageManager.GetValue("PHOTON_ACT_SC");
                    break;

                // 基地争夺战
                case 1009:
                    name = LanguageManager.GetValue("PHOTON_ACT_CFB");
                    break;

                // 基地爆破战
                case 1010:
                    name = LanguageManager.GetValue("PHOTON_ACT_BDB");
                    break;

                // 限时竞标赛
                case 1011:
                    name = LanguageManager.GetValue("PHOTON_ACT_TSC");
                    break;

                // 好友
                case 1012:
                    name = LanguageManager.GetValue("Friends");
                    break;

                // 世界
                case 1013:
                    name = LanguageManager.GetValue("GlobalChat");
                    break;
                
                // 礼物
                case 1014:
                    name = LanguageManager.GetValue("Function_Give");
                    break;

                // 合作模式
                case 1015:
                    name = LanguageManager.GetValue("Mission");
                    break;

                // 4V4对战-PVP
                case 1016:
                    name = LanguageManager.GetValue("PHOTON_VER_4V4");
                    break;

                // 1v1对战-PVP
                case 1017:
                    name = LanguageManager.GetValue("PHOTON_VER_1V1");
                    break;
                    
                // 商店
                case 1018:
                    name = LanguageManager.GetValue("Store");
                    break;
            }

            return name;
        }

        // 获取涂装名称本地化

        public static string GetCoatName(this int coatId)
        {
            // 获取序列号
            int sn = coatId % 10;
            // The last digit decides: 1023 reads "TZ_1023", while any id ending in 0, such as
            // 1020, shares "StandardPainting". Negative ids give a negative remainder and so also
            // take the standard text.
            if (sn > 0)
            {
                string key = "TZ_" + coatId;
                return LanguageManager.GetValue(key);
            }

            return LanguageManager.GetValue("StandardPainting");
        }

        public static string GetResNameByResId(this string resId)
        {
            // Matches ids such as "S3_25": a capital S, digits, an underscore, then digits. A new
            // Regex is built on every call.
            Regex regex = new Regex("^S\\d+_\\d+$");

            IUIMiscCfgData uIMiscCfgData = CfgDataCollection.GetUIMiscCfgData(true);

            // The name key comes from UI config before the pattern test. For matching ids, the
            // config value may hold two comma-separated parts instead of a single key.
            string resNameKeyWithResId = uIMiscCfgData.GetResNameKeyWithResId(resId);
            if (regex.IsMatch(resId))
            {
                string[] array = resNameKeyWithResId.Split(new char[]
                {
                    ','
                });
                // With two or more parts, the first two are inserted as raw text into the "JFK"
                // template and any further parts are ignored; a single part is looked up as a key.
                if (array.Length > 1)
                {
                    return string.Format(LanguageManager.GetValue("JFK"), array[0], array[1]);
                }
                return LanguageManager.GetValue(resNameKeyWithResId);
            }
            else
            {
                return LanguageManager.GetValue(resNameKeyWithResId);
            }         
        }

        // 获取节日名称
        
        public static string GetHolidayTitle(string holidayName)
        {
            return LanguageManager.GetValue(holidayName);
        }

        // 获取节日描述
        
        public static string GetHolidayTip(string holidayName)
        {
            var key = holidayName + "_Tip";
            return LanguageManager.GetValue(key);
        }

        // 赛季时间
        
        public static string GetSeasonTime(string time)
        {
            // Null, or any string that fails TimeFormatRegex, is returned unchanged. Otherwise
            // characters 0-3 are taken as year, 5-6 as month and 8-9 as day.
            if (time != null && RegexPools.TimeFormatRegex.IsMatch(time))
            {
                string year = (time).Substring(0, 4);
                string month = (time).Substring(5, 2);
                int day = Convert.ToInt32(time.Substring(8, 2));
                int tag = 1;
                // Day 1 to 9 selects title variant 1 and day 10 or later variant 2. Year and month
                // are passed as substrings, so the month keeps any leading zero.
                if(day > 9) tag = 2;
                return LanguageManager.GetValue("TeamLeaderboardSeasonTitle_" + tag, year, month);
            }
            else
            {
                return time;
            }
        }
        
        // 俱乐部类型
        
        public static string GetTeamType(int teamType)
        {
            var typeName = "TeamType" + teamType;
            return LanguageManager.GetValue(typeName);
        }

        // 俱乐部职位
        
        public static string GetTeamTitle(int teamTitle)
        {
            var titleName = "TeamTitle" + teamTitle;
            return LanguageManager.GetValue(titleName);
        }

        // 根据游戏模式获取游戏名
        
        public static string GetGameModeName(GameMode gameMode)
        {
            // 特殊处理
            if(gameMode == GameMode.LEVEL_RACE || gameMode == GameMode.LEVEL_RACE_X2)
            {
                // These two race modes read "<ModeName>_Name"; every other mode uses the bare enum
                // name as its key.
                return LanguageManager.GetValue(gameMode + "_Name");
            }

            return LanguageManager.GetValue(gameMode.ToString());
        }
        
        // 根据游戏模式获取游戏目标
        
        public static string GetGameModeSubTitle(GameMode gameMode, string extraKey = "")
        {
            // extraKey is appended after the mode name, so the default empty string gives the base
            // "GameTarget_<Mode>" key and callers can select variants.
            return LanguageManager.GetValue("GameTarget_" + gameMode + extraKey);
        }
        
        // 获取游戏模式提示信息
        
        public static string GetGameModeInfo(GameMode gameMode, params object[] values)
        {
            // values are forwarded as the template's format arguments.
            return LanguageManager.GetValue(gameMode + "_Info", values);
        }

        // 获取游戏模式简介

        public static string GetGameModeDes(GameMode gameMode)
        {
            return LanguageManager.GetValue(gameMode + "_Des");
        }

        // 获取游戏模式玩法介绍

        public static string GetGameModeRule(GameMode gameMode)
        {
            return LanguageManager.GetValue("Rule_" + gameMode);
        }

        // 获取作战名称
        
        public static string GetTerrainName(TerrainName terrainName)
        {
            return LanguageManager.GetValue("Terrain_" + terrainName);
        }

        // 获取活动名称

        public static string GetMainGameModeName(string gameMode)
        {
            return LanguageManager.GetValue("MainGameMode_" + gameMode);
        }
        
        // 获取战舰名称
        
        public static string GetShipName(int missionID)
        {
            return LanguageManager.GetValue("ShipName_" + missionID);
        }

        // 获取战役名称
        
        public static string GetNavalBattleMissionName(int missionID)
        {
            return LanguageManager.GetValue("MissionName_" + missionID);
        }
        
        // 获取战役名称(首字母大写)
        
        public static string GetNavalBattleMissionName_UppderCase(int missionID)
        {
            // Differs from GetNavalBattleMissionName only by the prefix's letter case, so the two
            // read separate language entries.
            return LanguageManager.GetValue("MISSIONNAME_" + missionID);
        }
        
        // 获取俱乐部操作提示语
        
        public static string GetTeamOperation(string operation, params object[] value)
        {
            // value is passed as the params array of format arguments.
            return LanguageManager.GetValue("Team_" + operation, value);
        }

        // 获取商店资源置换窗口标题

        public static string GetStoreResExchangeTitle(string resId)
        {
            return LanguageManager.GetValue("Exchange_" + resId);
        }

        // 获取聊天消息
        public static string GetBroadcastChatMsg(string alia, string content, string type)
        {
            // txt holds the localized channel label and format the rich-text layout. Its slots are
            // {0} label, {1} sender alias, {2} colon and {3} content.
            string txt = null;
            string format = null;

            switch (type)
            {
                // ChatMsgType members used as case labels of a string switch must be string
                // constants; each known channel gets its own label color.
                case ChatMsgType.world:
                {
                    txt = LanguageManager.GetValue("OnlinePage_0");
                    format = "<color=#FAB73CFF>[{0}]</color><color=#AAC5CCFF>{1}</color>{2}{3}";
                    break;
                }
                case ChatMsgType.team:
                {
                    txt = LanguageManager.GetValue("OnlinePage_1");
                    format = "<color=#59CD32FF>[{0}]</color><color=#AAC5CCFF>{1}</color>{2}{3}";
                    break;
                }
                case ChatMsgType.group:
                {
                    txt = LanguageManager.GetValue("OnlinePage_3");
                    format = "<color=#37A1F4FF>[{0}]</color><color=#AAC5CCFF>{1}</color>{2}{3}";
                    break;
                }
                default:
                {
                    format = "<color=#AAC5CCFF>{1}</color>{2}{3}";
                    break;
                }
            }

            // txt stays null only in the default branch, so this test picks out that branch.
            if (txt == null)
            {
                // In the default branch only the alias is used as the trimming prefix.
                content = InterceptionMsg(alia, content);

                // The default format starts at {1}, so index 0 is left empty and alia, the colon
                // and content fill {1} to {3}.
                return string.Format(format, string.Empty, alia, LanguageManager.GetLanguageColon(), content);
            }
            else
            {
                // For channel messages the trimming prefix repeats the visible "[label]alias:"
                // text, so the interception measures the line as displayed.
                content = InterceptionMsg("[" + txt + "]" + alia + LanguageManager.GetLanguageColon(), content);

                return string.Format(format, txt, alia, LanguageManager.GetLanguageColon(), content);
            }
        }

        /// <summary>
        /// Passes prefix plus content to TextInterceptionMgr with the fixed arguments shown, then
        /// removes the first preText.Length characters so only the processed content returns. If
        /// the returned text is shorter than preText, Substring throws ArgumentOutOfRangeException.
        /// </summary>
        private static string InterceptionMsg(string preText, string content)
        {
            string msg = MonoSingleton<TextInterceptionMgr>.Inst.InterceptionText(preText + content,905f,28);

            msg = msg.Substring(preText.Length);

            return msg;
        }

        // 获取头像名称

        public static string GetAvatarName(string id, int typeId)
        {
            // Types 3 and 5 read the id-specific "TX_<id>" key and type 4 always reads "TX_4001".
            // Types 1 and 2 have fixed keys, and any other type returns string.Empty.
            switch (typeId)
            {
                case 1:
                {
                    return LanguageManager.GetValue("FreeAvatar");
                }
                case 2:
                {
                    return LanguageManager.GetValue("FlagAvatar");
                }
                case 3:
                case 5:
                {
                    return LanguageManager.GetValue("TX_" + id);
                }
                case 4:
                {
                    return LanguageManager.GetValue("TX_4001");
                }
            }

            return string.Empty;
        }

        // 获取头像框名称
        
        public static string GetAvatarBoxName(string id, int typeId)
        {
            // Frame types 2 and 4 read "XK_<id>", while 1 and 3 have fixed keys; other types
            // return string.Empty.
            switch (typeId)
            {
                case 1:
                {
                    return LanguageManager.GetValue("FreeFrame");
                }
                case 3:
                {
                    return LanguageManager.GetValue("PremiumFrame");
                }
                case 2:
                case 4:
                {
                    return LanguageManager.GetValue("XK_" + id);
                }
            }

            return string.Empty;
        }

        public static string GetWeaponAmmoStr(int amt)
        {
            // Builds "+N AMMO", with N in green and the localized label in light blue, e.g. 5
            // gives "+5" followed by the AMMO text.
            return "<color=#5cff6a>+" + amt + "</color> <color=#9DD9EFFF>" + LanguageManager.GetValue("AMMO") + "</color>";
        }

        public static string GetLuckyChestName(int chestId)
        {
            // Ids up to 2 are rare, 3-4 epic and 5-6 legendary, and above 6 returns string.Empty.
            // Zero and negative ids fall into the rare branch.
            if (chestId <= 2) return LanguageManager.GetValue("RareChest");
            if (chestId <= 4) return LanguageManager.GetValue("EpicChest");
            if (chestId <= 6) return LanguageManager.GetValue("LegendaryChest");
            return string.Empty;
        }

        public static string GetRewardName(string rewardId)
        {
            var rewardName = string.Empty;
            // A reward id like "FJ_12" is split on '_': args[0] picks the branch and args[1] holds
            // the number. Branches that read args[1] (DD, FJ and season cards) throw
            // IndexOutOfRangeException if the id has no '_', and int.Parse throws FormatException
            // on non-digits.
            var args = rewardId.Split('_');
            var key = args[0];
            switch (key)
            {
                case "gold":
                case "diamond":
                case "powerFragment":
                case "powerShard":
                case "powerCrystal":
                case "darkCrystal":
                    // The six basic resources read "Res_<key>", e.g. "Res_gold".
                    rewardName = LanguageManager.GetValue("Res_" + key);
                    break;
                case "DD":
                    rewardName = GetWeaponName(int.Parse(args[1]));
                    break;
                case "coinF":
                case "coinL":
                case "keyC":
                    rewardName = LanguageManager.GetValue(key);
                    break;
                case "YG":
                case "DJ":
                case "GMK":
                case "DB":
                case "XK":
                case "TZ":
                case "VIP":
                    // These types use the whole reward id as the key, e.g. "TZ_1023" is looked up
                    // as is.
                    rewardName = LanguageManager.GetValue(rewardId);
                    break;
                case "FJ":
                    // Goes through GetPlaneName, so "FJ_0" yields null rather than text.
                    rewardName = GetPlaneName(int.Parse(args[1]));
                    break;
                case "liveness":
                    rewardName = LanguageManager.GetValue("TodayActivePoint");
                    break;
                case "helmetScore":
                    rewardName = LanguageManager.GetValue("TopGunPoint");
                    break;
			default:
                    // Season-card prefixes fill the "JFK" template with the prefix's second
                    // character and args[1], e.g. "S3_25" gives "3" and "25". Keys that match no
                    // case and no season card return string.Empty.
                    if (CfgDataUtils.IsSeasonCardPrefix(key))
                        rewardName = LanguageManager.GetValue("JFK", key.Substring(1, 1), args[1]);
                    break;
            }
            return rewardName;
        }
        
        public static string GetRewardDes(string rewardId)
        {
            var rewardDes = string.Empty;
            var args = rewardId.Split('_');
            var key = args[0];
            switch (key)
            {
                case "gold":
                    rewardDes = LanguageManager.GetValue("TapTipGold");
                    break;
                case "diamond":
                    rewardDes = LanguageManager.GetValue("TapTipDiamond");
                    break;
                case "powerFragment":
                    rewardDes = LanguageManager.GetValue("TapTipEnegryFragment");
                    break;
                case "powerShard":
                    rewardDes = LanguageManager.GetValue("TapTipEnegryShard");
                    break;
                case "powerCrystal":
                    rewardDes = LanguageManager.GetValue("TapTipEnergyCrystal");
                    break;
                case "darkCrystal":
                    rewardDes = LanguageManager.GetValue("TapTipDarkEnergyCrystal");
                    break;
                case "DD":
                    var id = int.Parse(args[1]);
                    // Weapon ids are banded by tens: below 20 missile, 20-29 cannon, 30-39 missile
                    // group, 40-49 interference. 50 and above leave the description empty.
                    if (id < 20)
                        rewardDes = LanguageManager.GetValue("Weapon_Missile_Des");
                    else if (id < 30)
                        rewardDes = LanguageManager.GetValue("Weapon_Cannon_Des");
                    else if (id < 40)
                        rewardDes = LanguageManager.GetValue("Weapon_MissileGr_Des");
                    else if (id < 50)
                        rewardDes = LanguageManager.GetValue("Weapon_Interference_Des");
                    break;
                case "VIP":
                    // VIP rewards go through the repository config to GetItemDes, so the text
                    // includes the configured effect duration.
                    var res = CfgDataCollection.GetRepositoryCfgData(true).GetRepoCfgRes(rewardId);
                    rewardDes = GetItemDes(res);
                    break;
                case "DJ":
                    var djId = int.Parse(args[1]);
                    var djKey = string.Empty;
                    // Item ids are banded by tens: 0-9 exp, 10-19 gold, 20-29 attack, 30-39 armor.
                    // At 40 and above djKey stays empty.
                    if (djId < 10)
                    {
                        djKey = "DJ_ExpDes";
                    }
                    else if (djId < 20)
                    {
                        djKey = "DJ_GoldDes";
                    }
                    else if (djId < 30)
                    {
                        djKey = "DJ_AttackDes";
                    }
                    else if (djId < 40)
                    {
                        djKey = "DJ_ArmorDes";
                    }
                    // The last digit sets the duration given to TimeFormatter.FormatTime as
                    // ceilHour * n. Digit 1 gives 30 * 60 = 1800, and digit 3 gives (3 - 1) * 3600
                    // = 7200.
                    var ceilHour = djId % 10;
                    var n = ceilHour > 1 ? 3600 : 60;
                    if (ceilHour == 1)
                        ceilHour = 30;
                    else
                        ceilHour--;
                    rewardDes = LanguageManager.GetValue(djKey, TimeFormatter.FormatTime(ceilHour * n));
                    break;
                case "YG":
                    rewardDes = LanguageManager.GetValue("YG_Des");
                    break;
                case "FJ":
                case "DB":
                case "GMK":
                case "XK":
                case "TZ":
                case "coinF":
                case "keyC":
                case "coinL":
                    // These types append "_Des" to the whole reward id, e.g. "FJ_12_Des".
                    rewardDes = LanguageManager.GetValue(rewardId + "_Des");
                    break;
                case "liveness":
                    rewardDes = LanguageManager.GetValue("TodayActivePoint_Des");
                    break;
                case "helmetScore":
                    rewardDes = LanguageManager.GetValue("TopGunPoint_Des");
                    break;
                default:
                    // Season cards use "GetJFKTip" with the same two arguments as GetRewardName.
                    if (CfgDataUtils.IsSeasonCardPrefix(key))
                        rewardDes = LanguageManager.GetValue("GetJFKTip", key.Substring(1, 1), args[1]);
                    break;
            }
            return rewardDes;
        }

        // 头盔任务名称
        
        public static string GetHelmetTaskName(int taskId)
        {
            return LanguageManager.GetValue("TopGunMission_" + taskId);
        }
        
        // 头盔任务描述
        
        public static string GetHelmetTaskDes(int taskId, params object[] value)
        {
            return LanguageManager.GetValue("TopGunMissionDes_" + taskId, value);
        }

        // 获取飞机类型颜色

        public static string GetPlaneCatTextColor(PlaneCategory cat)
        {
            // Known categories return "#RRGGBBFF" because 255.ToString("X") is "FF". Any other
            // category returns "#FFFFFF" with no alpha part.
            switch (cat)
            {
                case PlaneCategory.B:
                {
                    return "#" + "40C2F4" + 255.ToString("X");
                }
                case PlaneCategory.A:
                {
                    return "#" + "32A928" + 255.ToString("X");
                }
                case PlaneCategory.S:
                {
                    return "#" + "CA42CB" + 255.ToString("X");
                }
                case PlaneCategory.X:
                {
                    return "#" + "F32E23" + 255.ToString("X");
                }
            }
            return "#" + "FFFFFF";
        }

        // 抽奖祝贺文本
        
        public static string GetLuckyCongratulateText(string userName, int planeId, bool fromExchange)
        {
            // The category from plane config drives both the color and the class text. Its enum
            // name, e.g. "S", is inserted into "PlaneClass".
            var planeCategory = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(planeId);
            var planeName = GetPlaneName(planeId);
            var color = GetPlaneCatTextColor(planeCategory);
            var planeClass = LanguageManager.GetValue("PlaneClass", planeCategory + string.Empty);
            var content = fromExchange ? "ExchangePlanesAnnouncement" : "GetPlanesAnnouncement";
            // Three arguments are passed: the user name in a fixed color, then class and plane
            // name in the category color. The first two end with a space.
            return LanguageManager.GetValue(content, "<color=#9DB9C7FF>" + userName + "</color> ",  "<color=" + color + ">" + planeClass + "</color> ", "<color=" + color + ">" + planeName + "</color>");
        }

        // 获取队长的军衔
        
        public static string GetBossMilitaryRank(int lev)
        {
            // levs[i] is the lowest level for ranks[i]; the two arrays must stay the same length
            // and in ascending order.
            int[] levs = new int[]
            {
                2,
                14,
                26,
                38
            };

            string[] ranks = new string[]
            {
                "Sergeant",
                "Captain",
                "Colonel",
                "General"
            };

            var index = 0;
            // Scanning from the top finds the highest threshold not above lev. Level 30 gives
            // index 2 (Colonel) and level 14 gives Captain, while levels below 2 keep index 0
            // (Sergeant).
            for (int i = levs.Length - 1; i >= 0; i--)
            {
                if (lev >= levs[i])
                {
                    index = i;
                    break;
                }
            }

            return GetMilitaryRank(ranks[index]);
        }
        
        // 战斗记录
        
        public static string GetKillInfo(string killer, string dead, bool killerIsMate, bool deadIsMate, bool deadIsPlane)
        {
            var value = string.Empty;
            // A null or empty killer is treated as a crash, and only the dead name is shown. Here
            // and in GetFieldPlayerStateInfo a space sits before "</color>", which the kill lines
            // below do not have.
            if (string.IsNullOrEmpty(killer))
            {
                // 撞机
                value = deadIsMate ? INGAMEBLUEHEXCOLORTAG + dead + " </color>" : INGAMEREDHEXCOLORTAG + dead + " </color>";
                return LanguageManager.GetValue("Crashed", value);
            }
            
            // deadIsPlane picks "Killed" or "Destroyed". The colored killer is {0} and the colored
            // victim {1}, each colored by its own mate flag.
            var key = deadIsPlane ? "Killed" : "Destroyed";
            var color1 = killerIsMate ? INGAMEBLUEHEXCOLORTAG + killer + "</color>" : INGAMEREDHEXCOLORTAG + killer + "</color>";
            var color2 = deadIsMate ? INGAMEBLUEHEXCOLORTAG + dead + "</color>" : INGAMEREDHEXCOLORTAG + dead + "</color>";
            
            return LanguageManager.GetValue(key, color1, color2);
        }
        
        // 获取玩家属性
        
        public static string GetFieldPlayerStateInfo(string alias, string key, bool playerIsMate)
        {
            // The key is the caller's language key used as is, with the colored alias as its only
            // argument.
            alias = playerIsMate ? INGAMEBLUEHEXCOLORTAG + alias + " </color>" : INGAMEREDHEXCOLORTAG + alias + " </color>";
            return LanguageManager.GetValue(key, alias);
        }
        
        public static string GetFlagInfo(string val, bool isMate)
        {
            // Wraps val in the side color without any lookup, so val is shown as given.
            return isMate ? INGAMEBLUEHEXCOLORTAG + val + " </color>" : INGAMEREDHEXCOLORTAG + val + " </color>";
        }
        
        public static string GetCommandInfo(string alias, int commandId)
        {
            // commandId is zero-based while the keys start at 1, so 0 reads "Commands_1". The
            // alias and the localized colon are always blue.
            return INGAMEBLUEHEXCOLORTAG + alias + LanguageManager.GetValue(":") + "</color>" + LanguageManager.GetValue("Commands_" + (commandId + 1));
        }

        // 获取增益Buff字符
        
        public static string GetBoostBuff(int boostId)
        {
            // Looks up the premium type for boostId, then its config entry. Exp and gold show
            // Affect as a gain over 1, so 1.5 gives +50%. Damage shows Affect * 100, so 0.2 gives
            // +20%. Armor inserts the raw value into its template.
            var boostType = CfgDataCollection.GetPremiumCfgData(true).GetPremiumType(boostId);
            var boost = CfgDataCollection.GetPremiumCfgData(true).GetPremium(boostType);
            var affect = boost.Affect;

            switch (boostId)
            {
                // 军衔经验
                case 1:
                {
                    return "<color=#AAB3C6FF>" + LanguageManager.GetValue("BuffBonus_Exp") + "</color><color=#F5E985FF>+" + ((affect - 1) * 100) + "%</color>";
                }

                // 金币收益
                case 2:
                {
                    return "<color=#AAB3C6FF>" + LanguageManager.GetValue("BuffBonus_Gold") + "</color><color=#F5E985FF>+" + ((affect - 1) * 100) + "%</color>";
                }

                // 攻击
                case 3:
                {
                    return "<color=#AAB3C6FF>" + LanguageManager.GetValue("BuffBonus_Damage") + "</color><color=#F5E985FF>+" + (affect * 100) + "%</color>";
                }

                // 防御
                case 4:
                {
                    return "<color=#AAB3C6FF>" + LanguageManager.GetValue("BuffBonus_Armor", "<color=#F5E985FF>" + affect + "</color>") + "</color>";
                }
            }

            return string.Empty;
        }

        // 获取增益提示
        
        public static string GetBoostTips(int eId)
        {
            // eId is one higher than the boost id: eId 2 reads the premium type for 1 and shows
            // exp. The formulas match GetBoostBuff but carry no color tags, and armor passes
            // affect directly.
            var boostType = CfgDataCollection.GetPremiumCfgData(true).GetPremiumType(eId - 1);
            var boost = CfgDataCollection.GetPremiumCfgData(true).GetPremium(boostType);
            var affect = boost.Affect;

            switch (eId)
            {
                // 军衔经验
                case 2:
                {
                    return LanguageManager.GetValue("BuffBonus_Exp") + ((affect - 1) * 100) + "%";
                }

                // 金币收益
                case 3:
                {
                    return LanguageManager.GetValue("BuffBonus_Gold") + ((affect - 1) * 100) + "%";
                }

                // 攻击
                case 4:
                {
                    return LanguageManager.GetValue("BuffBonus_Damage") + (affect * 100) + "%";
                }

                // 防御
                case 5:
                {
                    return LanguageManager.GetValue("BuffBonus_Armor", affect);
                }
            }

            return string.Empty;
        }

        
        // 获取商城物品描述
        
        public static string GetItemDes(RepositoryCfgRes res)
        {
            // Splits the repository id on '_' and branches on its first part. VIP and DJ format
            // res.effectDuration through TimeFormatter.FormatTimeForPvpBounds.
            var args = res.id.Split('_');
            switch (args[0])
            {
                // 通用物品
                case "YG":
                {
                    return LanguageManager.GetValue("YG_Des");
                }
                
                // VIP
                case "VIP":
                {
                    return string.Format(LanguageManager.GetValue("VIP_Des"),
                        TimeFormatter.FormatTimeForPvpBounds(res.effectDuration));
                }
                
                // 道具
                case "DJ":
                {
                    var num = int.Parse(args[1]);
                    // Item number bands here are below 4 exp, 4-13 gold and 14-23 attack, and 24
                    // or above armor.
                    if (num < 4)
                    {
                        return string.Format(LanguageManager.GetValue("DJ_ExpDes"),
                            TimeFormatter.FormatTimeForPvpBounds(res.effectDuration));
                    }
                    if (num < 14)
                    {
                        return string.Format(LanguageManager.GetValue("DJ_GoldDes"),
                            TimeFormatter.FormatTimeForPvpBounds(res.effectDuration));
                    }
                    if (num < 24)
                    {
                        return string.Format(LanguageManager.GetValue("DJ_AttackDes"),
                            TimeFormatter.FormatTimeForPvpBounds(res.effectDuration));
                    }
                    return string.Format(LanguageManager.GetValue("DJ_ArmorDes"),
                        TimeFormatter.FormatTimeForPvpBounds(res.effectDuration));
                }
                
                // 战令
                default:
                {
                    // Any other id starting with 'S' fills "JFK_Des" with the whole first part,
                    // e.g. "S3", and args[1]. All remaining ids read "<id>_Des", and an id with an
                    // empty first part throws IndexOutOfRangeException here.
                    var a = args[0][0];
                    // 战令
                    if (a == 'S')
                    {
                        return string.Format(LanguageManager.GetValue("JFK_Des"), args[0], args[1]);
                    }

                    return LanguageManager.GetValue(res.id + "_Des");
                }
            }
        }
        
        // 获取打折文本

        public static string GetDiscount(float discount)
        {
            // The float is turned into text with the current culture, so 0.8 gives "Discount_0.8"
            // or "Discount_0,8" depending on the decimal separator.
            return LanguageManager.GetValue("Discount_" + discount);
        }

        // 获取资源详情描述

        public static string GetResDetails(this string costType)
        {
            // Only "gold" and "diamond" are localized; any other cost type is returned unchanged
            // without a lookup.
            switch (costType)
            {
                case "gold":
                    return LanguageManager.GetValue("Gold");
                case "diamond":
                    return LanguageManager.GetValue("Diamond");
                default:
                    return costType;
            }
        }

        // 获取服务返回信息 code errorMsg 

        public static string GetRequestResult(int code, string errorMsg)
        {
            // errorMsg is the format argument of the "RequestResult_<code>" template.
            return LanguageManager.GetValue("RequestResult_" + code, errorMsg);
        }

        public static string GetAcountResult(this int code)
        {
            return LanguageManager.GetValue("AcountResult_" + code);
        }

        // !服务器返回俱乐部消息
        
        public static string GetTeamMessager(string msg, object[] param)
        {
            // param is forwarded as the whole format argument array.
            return LanguageManager.GetValue("Team_" + msg, param);
        }

        // 获取评价标题

        public static string GetRateTitle(string channelId)
        {
            var key = "RateTitle_" + channelId;
            // Uses the channel-specific title when its key exists and falls back to the generic
            // "RateTitle" otherwise.
            return !LanguageManager.ContainsKey(key) ? LanguageManager.GetValue("RateTitle") : LanguageManager.GetValue(key);
        }

        // 获取服务器名称
        
        public static string GetServerName(ServerRegion region)
        {
            // The region's enum name follows "Server" with no separator, e.g. GCN reads
            // "ServerGCN".
            return LanguageManager.GetValue("Server" + region);
        }
    }
}
