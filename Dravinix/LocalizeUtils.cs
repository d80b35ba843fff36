/*
 * Turns game codes, enum values and ids into localization keys by joining a fixed prefix to them,
 * then reads the text for each key from the LanguageManager singleton through GetValue. Enum
 * arguments become their member names, so renaming an enum member changes the key that is looked
 * up. Most methods pass their argument through without checks. The special pack methods instead
 * map a fixed set of pack-name literals to fixed keys. GetAnnouncementText picks a
 * channel-specific key variant when one exists.
 */
using UnityEngine;

public static class LocalizeUtils
{
	public static string GetPlaneName(string planeCode) {
        // A null or empty code returns an empty string without calling LanguageManager, so the
        // bare key "planeName_" is never looked up.
        if (string.IsNullOrEmpty(planeCode))
        {
            return string.Empty;
        }
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("planeName_" + planeCode);
	}

	public static string GetPlaneIntro(string planeCode) {
		// There is no empty check here: in C# a null string concatenates as empty, so a null code
		// makes the key just "planeIntro_".
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("planeIntro_" + planeCode);
	}

	public static string GetPlanePara(ParameterType pType) {
		// Enum ToString yields the member name, so a member named X is looked up as "para_X". The
		// other enum-based lookups below follow the same pattern.
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("para_" + pType.ToString());
	}
	
	public static string GetPlaneNature(PlaneNature pNature) {
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("pNature_" + pNature.ToString());
	}
	
	#region new method

	public static string GetEquipType(EquipmentType _eType) {
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("equipType_" + _eType.ToString());
	}

	public static string GetEquipName(string equipCode) {
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("equipName_" + equipCode);
	}


	public static string GetTechName(TechnologyType techType) {
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("techName_" + techType.ToString());
	}

	public static string GetTechPara(TechParaType _paraType) {
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("techPara_" + _paraType.ToString());
	}

	#endregion 

	//武器种类名称
	public static string GetWeaponName(string _weaponCode)
	{
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("weaponName_" + _weaponCode);
	}

	public static string GetWeaponEffectAttr(WeaponEffectAttr weAttr) {
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("weAttr_" + weAttr.ToString());
	}
	
	public static string GetTutorialHint(TutorialHint tHint) {
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("tHint_" + tHint.ToString());
	}

	public static string GetIAPName(string packName)
	{
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("IAP_" + packName);
	}
	
	public static string GetAchievementName(int id)
	{
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("AchievementName_" + id);
	}

    public static string GetAchievementDesc(int id, params object[] values)
    {
        // The extra values are handed unchanged to LanguageManager's GetValue overload along with
        // the key. How they are inserted into the text is decided there.
        return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("AchievementDesc_" + id, values);
    }

	public static string GetPremiumName(PremiumType _type)
	{
		// Concatenating an enum with a string calls its ToString implicitly, so this key also ends
		// in the member name.
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PremiumName_" + _type);
	}
	
	public static string GetPremiumDesc(PremiumType _type)
	{
		return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PremiumDesc_" + _type);
    }

    public static string GetMilitaryRank(string mr)
    {
        return MonoBehaviourSingleton<  LanguageManager>.inst.GetValue("Military_" + mr);
    }

    public static string GetEnemyPlaneName(string _planeCode)
    {
        return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ENEMY_" + _planeCode);
    }

    //Special Pack下的类型
    public static string GetSpecialPackCategory(string packName)
    {
        // Pack names "5" and "8" both resolve to the "AirClass" key. Any other value, including
        // null, returns an empty string without a lookup.
        if (packName == "5")
        {
            return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("AirClass");
        }
        else if (packName == "6")
        {
            return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ArmyClass");
        }
        else if (packName == "7")
        {
            return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NavyClass");
        }
        else if (packName == "8")
        {
            return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("AirClass");
        }
        else
        {
            return string.Empty;
        }
    }

    public static string GetSpecialPackShortName(string packName)
    {
        // Each of the four recognised pack names maps to its own key. Anything else returns an
        // empty string.
        if (packName == "5")
        {
            return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PLAAF-A");
        }
        else if (packName == "6")
        {
            return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PLAAF-B");
        }
        else if (packName == "7")
        {
            return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PLANAF");
        }
        else if (packName == "8")
        {
            return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("USAF-A");
        }
        else
        {
            return string.Empty;
        }
    }

    //国际化因为string.format而发生改变的UI,∞
    public static string GetUnlimitedText()
    {
        // The key is the symbol itself, so the displayed text can be swapped per language instead
        // of being hard-coded.
        return MonoBehaviourSingleton<LanguageManager>.inst.GetValue("∞");
    }
    public static string GetAnnouncementText(string key)
    {
        // Only when the channel id equals this literal is the "_MAC" variant preferred, and only
        // if HasKey confirms it exists. For example, key "notice" tries "notice_MAC" first, then
        // falls back to "notice". Every other channel always uses the plain key.
        if (MonoBehaviourSingleton<ChannelManager>.inst.GetChannelId() == "Admob")
        {
            if (MonoBehaviourSingleton<LanguageManager>.inst.HasKey(key + "_MAC"))
            {
                return MonoBehaviourSingleton<LanguageManager>.inst.GetValue(key + "_MAC");
            }
            else
            {
                return MonoBehaviourSingleton<LanguageManager>.inst.GetValue(key);
            }
        }
        else
        {
            return MonoBehaviourSingleton<LanguageManager>.inst.GetValue(key);
        }
    }
}
