/*
 * Static UI helpers that turn game enums, ids and codes into sprite names, texture paths,
 * localized strings, colors and formatted numbers. Most methods build a name by joining a fixed
 * prefix or suffix to an id. Others read GameEtcCfgMgr, LanguageManager or ChannelManager at call
 * time, so their results follow the current settings and language. The class holds no mutable
 * state, only constants, readonly values and one static lookup dictionary. Hash and HashArgs pack
 * alternating key/value arguments into a Hashtable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public static class UIDataUtils
{
    public const string EmptySprite = "None";
    public const string BTN_Green = "H_BTN_Green";
    public const string BTN_Gray = "H_BTN_Gray";
    public const string BTN_Blue = "H_BTN_Blue";
    public const string BTN_Organge = "H_BTN_Orange";
    static readonly Color __COLOR_GRAYSCALE = new Color(0, 0, 0, 1);
    public static Color COLOR_GRAYSCALE
    {
        get
        {
            // This is evaluated on every read rather than cached, so a change to the grayscale
            // setting takes effect on the next access. When the setting is on it returns opaque
            // black; otherwise it returns white.
            return GameEtcCfgMgr.Inst.DisplayGrayscale ? __COLOR_GRAYSCALE : Color.white;
        }
    }

    /// <summary>
    /// This scales 0-255 channel values into Unity's 0-1 range. For example, ConvertColor(255, 128,
    /// 0) yields roughly (0.9996, 0.5018, 0, 0.9996), since the default alpha of 255 is scaled the
    /// same way.
    /// </summary>
    public static readonly float CX = 0.00392f;
    public static string GetCostSprite(CostType cType)
    {
        string name = string.Empty;
        switch (cType)
        {
            case CostType.gold:
                name = "Icon_Gold";
                break;
            case CostType.diamond:
                name = "Icon_Diamond";
                break;
            case CostType.powerCrystal:
                name = "Energy_crystal";
                break;
            case CostType.powerFragment:
                name = "Energy_shard";
                break;
            case CostType.powerShard:
                name = "Energy_fragment";
                break;
            case CostType.darkCrystal:
                name = "Dark_energy_crystal";
                break;
            // Any cost type without its own case falls back to this name.
            default:
                name = "Icon_gold";
                break;

        }
        return name;
    }

    /// <summary>
    /// These are Z-axis rotations in degrees applied to equipment icons. GetEquipSpriteAngle
    /// selects one of them by equipment type.
    /// </summary>
    public static readonly Vector3 iconAngle_airfoil = new Vector3(0, 0, -60);
    public static readonly Vector3 iconAngle_armor = new Vector3(0, 0, 0);
    public static readonly Vector3 iconAngle_engine = new Vector3(0, 0, 150);

    public static string GetEquipSprite(EquipmentType _eType, int _ID)
    {
        string icon = string.Empty;
        if (_eType == EquipmentType.airfoil)
        { //机翼
            icon = "Icon_wing_" + _ID;
        }
        else if (_eType == EquipmentType.armor)
        {//装甲
            icon = "Icon_armor_" + _ID;
        }
        else if (_eType == EquipmentType.engine)
        {//引擎
            icon = "Icon_engine_" + _ID;
        }

        // An equipment type matching none of the three branches returns an empty string, not null.
        return icon;
    }

    public static Vector3 GetEquipSpriteAngle(EquipmentType _eType)
    {
        switch (_eType)
        {
            case EquipmentType.airfoil:
                return iconAngle_airfoil;
            case EquipmentType.armor:
                return iconAngle_armor;
            case EquipmentType.engine:
                return iconAngle_engine;
            default:
                // Unknown equipment types get no rotation.
                return Vector3.zero;
        }
    }

    public static string GetWeaponSprite(string _weaponName)
    {
        WeaponAttr attr = WeaponAttrMgr.Inst.GetWeaponAttr(_weaponName);
        // A weapon name that is not registered logs an error and returns null, so callers must
        // handle a null sprite name. Otherwise the lookup delegates to the typed overload using
        // the stored type and ID.
        if (attr == null)
        {
            MyDebug.Debug.LogError(_weaponName + "   not exist");
            return null;
        }
        return UIDataUtils.GetWeaponSprite(attr.WType, attr.ID);
    }

    public static string GetWeaponSprite(WeaponType _wType, int _weaponID)
    {
        string icon = string.Empty;
        if (_wType == WeaponType.Cannon)
        {
            icon = "Cannon_" + _weaponID;
        }
        else if (_wType == WeaponType.Missile)
        {
            icon = "Missile_" + _weaponID;
        }
        else if (_wType == WeaponType.MissileGr)
        {
            icon = "MissileGr_" + _weaponID;
        }
        else
        { //其他未知类型，先搞个炮弹图案代替
            // The ID is ignored on this path, so every weapon type that is not listed shares this
            // single sprite.
            icon = "Cannon_1";
        }
        return icon;
    }

    /// <summary>
    /// These three methods pass straight through to TimeFormatter and add no logic of their own.
    /// </summary>
    public static string ConvertToTime(float _time)
    {
        return TimeFormatter.ConvertToTime(_time);
    }
    public static string FormatTime(double _time)
    {
        return TimeFormatter.FormatTime(_time);
    }
    public static string ConvertToTimeIgnoreHours(float _time)
    {
        return TimeFormatter.ConvertToTimeIgnoreHours(_time);
    }
    /// <summary>
    /// This truncates to at most one decimal digit and does no rounding. For example, 3.29 becomes
    /// "3.2", 3.05 becomes "3" because the first decimal is '0', and 5 has no dot and comes back as
    /// "5". Float-to-string conversion uses the current culture, so where the decimal separator is
    /// not '.', IndexOf finds nothing and the full string is returned.
    /// </summary>
    public static string FormatFloat(float _val)
    {
        string str1 = _val + "";//转成字符串 
        int n = str1.IndexOf("."); //如果是浮点数 
        if (n > 0)
        {
            string b = str1.Substring(n + 1); //取小数点后面的数 
            if (b[0] != '0')
            {
                return str1.Substring(0, n + 2);
            }
            else
            {
                return str1.Substring(0, n);
            }
        }
        else
            return str1;
    }
    public static string GetPlaneTexture(string planeCode)
    {
        string texturePathName = PlayerPlanePrefabDataMgr.Inst.GetPlanePrefabName(planeCode);
        // The path is this folder prefix plus the prefab name that PlayerPlanePrefabDataMgr
        // reports for the plane code.
        return "Texture/Plane/" + texturePathName;
    }
    public static string GetWarshipMissionTexture(string shipCode)
    {
        return "Texture/Warship/warship_" + shipCode;
    }

    public static string GetUserAvatarSprite(string _avatar)
    {
        int index = 1;
        // TryParse leaves index at 0 when it fails, so it is reset to 1. GetAvatarSprite then
        // clamps out-of-range numbers. For example, "abc" gives Avatar_1, and "0" parses to 0 and
        // is also clamped to Avatar_1.
        if (!int.TryParse(_avatar, out index))
        {
            index = 1;
        }

        return UIDataUtils.GetAvatarSprite(index);
    }

    public static string GetIAPSprite(string packName)
    {
        return "IAP_" + packName;
    }

    public static string GetPremiumSprite(int id)
    {
        return "Premium_" + id;
    }


    public static string GetAvatarSprite(int id)
    {
        // Ids below 1 or above the configured number of open avatars fall back to avatar 1.
        if (id > GameEtcCfgMgr.Inst.OpenAvatarNum || id < 1)
        {
            id = 1;
        }
        return "Avatar_" + id;
    }

    public static string GetAvatarSpritePath(int id)
    {
        return "Texture/Avatar/" + UIDataUtils.GetAvatarSprite(id);
    }

    public static string GetLoadingTip()
    {
        // The int overload of Random.Range excludes its upper bound, so the key picked is one of
        // LoadingTip1 through LoadingTip37.
        return LanguageManager.inst.GetValue("LoadingTip" + UnityEngine.Random.Range(1, 38).ToString());
    }

    public static string GetAntiWarshipMissionIcon(string shipCode)
    {
        return "Labs_antiWarship_" + shipCode;
    }

    public static string GetShipLevel(string shipCode)
    {
        return LanguageManager.inst.GetValue(shipCode + "_ShipLevel");
    }

    public static string GetGameModeName(GameModes gameMode)
    {
        // The two race modes are looked up with a "_Name" suffix. Every other mode uses its enum
        // name directly as the localization key.
        if (gameMode == GameModes.LEVEL_RACE || gameMode == GameModes.LEVEL_RACE_X2)
        {
            return LanguageManager.inst.GetValue(gameMode.ToString() + "_Name");
        }
        return LanguageManager.inst.GetValue(gameMode.ToString());
    }

    public static string GetShipName(int missionID)
    {
        return LanguageManager.inst.GetValue("ShipName_" + missionID);
    }

    public static string GetNavalBattleMissionName(int missionID)
    {
        return LanguageManager.inst.GetValue("MissionName_" + missionID);
    }

    public static string GetNavalBattleMissionName_UppderCase(int missionID)
    {
        return LanguageManager.inst.GetValue("MISSIONNAME_" + missionID);
    }

    public static string GetTeamOperation(string operation, params object[] value)
    {
        return LanguageManager.inst.GetValue("Team_" + operation, value);
    }

    public static string GetHolidayTitle(string holidayName)
    {
        return LanguageManager.inst.GetValue(holidayName);
    }

    public static string GetHolidayTip(string holidayName)
    {
        return LanguageManager.inst.GetValue(holidayName + "_Tip");
    }

    public static string GetPhotonServerAlias(CloudServerRegion region)
    {
        // The key starts as the US alias, so any region other than China resolves to the US server
        // label.
        string key = "USServer";
        switch (region)
        {
            case CloudServerRegion.American:
                key = "USServer";
                break;
            case CloudServerRegion.China:
                key = "CHNServer";
                break;
        }
        return LanguageManager.inst.GetValue(key);
    }

    public static string GetSpecialPackSprite(string id)
    {

        // Ids "5" and "8" map to the same sprite. Any id outside 5 to 8 returns an empty string.
        if (id == "5")
        {
            return "Main_kong";
        }
        else if (id == "6")
        {
            return "Main_lu";
        }
        else if (id == "7")
        {
            return "Main_hai";
        }
        else if (id == "8")
        {
            return "Main_kong";
        }
        return string.Empty;
    }

    public static string GetSeasonTime(string time)
    {
        // The input must have the year at positions 0-3, the month at 5-6 and the day at 8-9. A
        // shorter string makes Substring throw, and a non-numeric day makes Convert.ToInt32 throw.
        // Days 1-9 select week 1 and day 10 or later selects week 2. For example, a day of "12"
        // picks the TeamLeaderboardSeasonTitle_2 key, formatted with the year and month.
        string year = time.Substring(0, 4);
        string month = time.Substring(5, 2);
        int day = Convert.ToInt32(time.Substring(8, 2));
        int weekNum = 1;
        if (day > 9)
        {
            weekNum = 2;
        }
        else
        {
            weekNum = 1;
        }

        return LanguageManager.inst.GetValue("TeamLeaderboardSeasonTitle_" + weekNum, year, month);
    }

    public static string GetSeasonRankLabel(int rank)
    {
        return LanguageManager.inst.GetValue("RankLabel_" + rank);
    }

    public static string GetTeamSeasonRankLabel(int rank)
    {
        return LanguageManager.inst.GetValue("TeamRankLabel_" + rank);
    }

    public static string GetTeamType(int teamType)
    {
        return LanguageManager.inst.GetValue("TeamType" + teamType);
    }

    public static string GetTeamTitle(int teamTitle)
    {
        return LanguageManager.inst.GetValue("TeamTitle" + teamTitle);
    }

    public static string GetSpecialSprite(string id)
    {
        // Ids "5", "6" and "7" share one sprite, which switches to a separate variant when the
        // separate Chinese version is enabled. Any other id apart from "8" returns an empty
        // string.
        if (id == "5" || id == "6" || id == "7")
        {
            if (GameEtcCfgMgr.Inst.SeparateChineseVersion)
            {
                return "PLAAF_CN";
            }
            else
            {
                return "PLAAF";
            }
        }
        else if (id == "8")
        {
            return "USAF-A";
        }
        return string.Empty;
    }

    /// <summary>
    /// 以指定的动画计时器形式创建Hashtable
    /// </summary>
    static public System.Collections.Hashtable Hash(params object[] args)
    {
        // An odd argument count logs an error and returns null. With an even count, each pair is
        // added in order. Int32 and double values are converted to float before being stored, and
        // this writes the converted value back into the args array itself. Null values are stored
        // as-is. A duplicate key makes Hashtable.Add throw, and so does a null key.
        System.Collections.Hashtable hashTable = new System.Collections.Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {		//检查参数是否为偶数个
            MyDebug.Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        else
        {
            for (int i = 0; i < args.Length - 1; i += 2)
            {
                if (args[i + 1] != null)
                {
                    // The int check runs first. After conversion the value is a float, so the
                    // double check below it does not match a second time.
                    if (args[i + 1].GetType() == typeof(Int32))
                    {
                        int val = (Int32)args[i + 1];
                        args[i + 1] = (float)val;
                    }
                    if (args[i + 1].GetType() == typeof(double))
                    {
                        double val = (double)args[i + 1];
                        args[i + 1] = (float)val;
                    }
                }
                hashTable.Add(args[i], args[i + 1]);
            }
            return hashTable;
        }
    }

    public static System.Collections.Hashtable HashArgs(params object[] args)
    {
        // This behaves like Hash but stores every value unchanged, with no numeric conversion.
        System.Collections.Hashtable hashTable = new System.Collections.Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {		//检查参数是否为偶数个
            MyDebug.Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        else
        {
            for (int i = 0; i < args.Length - 1; i += 2)
            {
                hashTable.Add(args[i], args[i + 1]);
            }
            return hashTable;
        }
    }



    /// <summary>
    /// Create a standardised Color from floats ranging 0-255
    /// </summary>
    public static Color ConvertColor(float r, float g, float b, float a = 255)
    {
        // Colors take floats from 0-1, we have 0-255 
        return new Color(r * CX, g * CX, b * CX, a * CX);
    }

    public static Color32 GetTeamItemColor(int index)
    {
        // Even and odd indices give the same RGB for alternating rows. Even rows are fully opaque,
        // while odd rows have an alpha byte of 1 out of 255.
        if (index % 2 == 0)
        {
            return new Color32(40, 84, 120, 255);
        }
        else
        {
            return new Color32(40, 84, 120, 1);
        }
    }

    /// <summary>
    /// The next two methods also alternate by index parity, choosing between sprite 01 and sprite
    /// 02. A negative odd index gives a remainder of -1, so it follows the odd branch too.
    /// </summary>
    public static string GetRoomItemSprite(int index)
    {
        if (index % 2 == 0)
        {
            return "Bottom_List_01";
        }
        else
        {
            return "Bottom_List_02";
        }
    }

    public static string GetBottmButtonListItemSprite(int index)
    {
        if (index % 2 == 0)
        {
            return "Bottom_Button_List_01";
        }
        else
        {
            return "Bottom_Button_List_02";
        }
    }

    public static string GetLoadingIcon()
    {
        string loadingIcon = "loading_logo_EN";
        if (LanguageManager.inst.Language == SupportedLanguage.Chinese)
        {
            loadingIcon = "loading_logo_ZH";
        }

        // The channel check runs after the language check, so this channel overrides the Chinese
        // logo choice.
        if (ChannelManager.inst.GetChannelId() == "Admob")
        {
            loadingIcon = "loading_logo_EN_Infinity";
        }

        return loadingIcon;
    }

    public static string GetWeaponAmmount(int annount)
    {
        const int MAX_VALUE = 2047483647;
        // Counts at or above this threshold show the localized unlimited text. Counts above 999999
        // are capped as "999999+", and anything else, including negative values, is printed as-is.
        if (annount >= MAX_VALUE)
        {
            return LocalizeUtils.GetUnlimitedText();
        }
        else
        {
            return annount > 999999 ? "999999+" : annount.ToString();
        }
    }

    public static string GetVSIconName()
    {
        // This method and the three after it return the "_CN" or "_test" variant when the separate
        // Chinese version is enabled.
        if (GameEtcCfgMgr.Inst.SeparateChineseVersion)
        {
            return "Icon_VS_CN";
        }
        return "Icon_VS";
    }

    public static string GetExpIconName()
    {
        if (GameEtcCfgMgr.Inst.SeparateChineseVersion)
        {
            return "Boost_XP_CN";
        }
        return "Boost_XP";
    }

    public static string GetALTIconName()
    {
        if (GameEtcCfgMgr.Inst.SeparateChineseVersion)
        {
            return "ALT_test";
        }
        return "ALT";
    }

    public static string GetSPDIconName()
    {
        if (GameEtcCfgMgr.Inst.SeparateChineseVersion)
        {
            return "SPD_test";
        }
        return "SPD";
    }

	/// <summary>
	/// Only four natures are mapped here.
	/// </summary>
	static Dictionary<Dravinix.PlaneNature, string> PlaneNatureIconDic = new Dictionary<Dravinix.PlaneNature, string> ()
	{
		{ Dravinix.PlaneNature.Agility, "Icon_AgileType" },
		{ Dravinix.PlaneNature.Attack, "Icon_AttackType" },
		{ Dravinix.PlaneNature.Defense, "Icon_DefenseType" },
		{ Dravinix.PlaneNature.Blance, "Icon_BalanceType" }
	};

	public static string GetPlaneNatureIcon(Dravinix.PlaneNature nature)
	{
		string iconName = null;
		// A nature that is not in the dictionary leaves iconName as null, so callers can get a
		// null icon name.
		PlaneNatureIconDic.TryGetValue (nature, out iconName);
		return iconName;
	}
}
