/*
 * Chooses the game's display language and feeds its string table to I18N. On construction it takes
 * the language from a saved preference, otherwise from the device when AutoDetect is on, otherwise
 * from DefaultLanguage. It then loads the built-in table from Resources, which also rebuilds the
 * loading-tip key list. SetLanguage saves a new choice and reloads from an asset bundle, which
 * leaves the tip list alone. Each load path raises the loaded event only when a table was found.
 */
using System;
using System.Collections.Generic;
using GameFramework;
using UnityEngine;
using Dravinix;
[XLua.HotfixAttribute]
public partial class LanguageManager : MonoSingleton<LanguageManager>
{
    private const string LanguageKey = "Language";

    [ShowInInspector]
    public static SystemLanguage CurrentLanguage = SystemLanguage.English;

    /// <summary>
    /// Keys are the languages auto-detection accepts; values are each language's name written in
    /// that language.
    /// </summary>
    public static readonly Dictionary<SystemLanguage, string> SupportedLanguages = new Dictionary<SystemLanguage, string>()
    {
        { SystemLanguage.English,"English"},
        { SystemLanguage.German,"Deutsch"},
        { SystemLanguage.Spanish,"Español"},
        { SystemLanguage.French,"Français"},
        { SystemLanguage.Italian,"Italiano"},
        { SystemLanguage.ChineseSimplified,"简体中文"},
        { SystemLanguage.ChineseTraditional,"繁體中文"},
        { SystemLanguage.Japanese,"日本語"},
        { SystemLanguage.Portuguese,"Português"},
        { SystemLanguage.Russian,"Русский"},
        { SystemLanguage.Korean,"한국어"},
    };

    public bool AutoDetect = true;

    public SystemLanguage DefaultLanguage = SystemLanguage.English;
    /// <summary>
    /// Stays empty until LoadBuildInLanguage fills it, so a tip requested earlier passes a null key
    /// to GetValue.
    /// </summary>
    private static readonly List<string> LoadingTipKeys = new List<string>();

    private void DetectCurrentLanguage()
    {
        CurrentLanguage = DefaultLanguage;
        // A saved choice beats detection. An unparsable saved string is deleted, so the next start
        // falls through to auto-detection.
        if (PlayerPrefs.HasKey(LanguageKey))
        {
            var language = PlayerPrefs.GetString(LanguageKey);
            try
            {
                // A parsed saved value is not checked against SupportedLanguages.
                CurrentLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language);
            }
            catch (Exception)
            {
                CurrentLanguage = DefaultLanguage;
                PlayerPrefs.DeleteKey(LanguageKey);
                PlayerPrefs.Save();
            }
        }
        else if (AutoDetect)
        {
            CurrentLanguage = Application.systemLanguage;
            // A device reporting generic Chinese becomes Simplified, or Traditional on Android
            // when the country code is TW or HK in any letter case.
            if (CurrentLanguage == SystemLanguage.Chinese)
            {
                CurrentLanguage = SystemLanguage.ChineseSimplified;
                if (Application.platform == RuntimePlatform.Android)
                {
                    string country = Android.GetCountry();
                    if (country.ToUpper() == "TW" || country.ToUpper() == "HK")
                    {
                        CurrentLanguage = SystemLanguage.ChineseTraditional;
                    }
                }
            }

            // For example, a device reporting Dutch has no entry, so DefaultLanguage is used.
            if (!SupportedLanguages.ContainsKey(CurrentLanguage))
            {
                CurrentLanguage = DefaultLanguage;
            }
        }
    }

    public void LoadLanguage()
    {
        // The asset name is the enum name, such as "ChineseSimplified". If it is missing, I18N
        // keeps its previous table and no event is raised.
        Language language = ABManager.LoadAsset<Language>("languages", CurrentLanguage.ToString());
        if (language != null)
        {
            I18N.LoadLanguage(language.Dict);
            RaiseLanguageLoaded();
        }
    }

    private static string GetRandomLoadingTipKey()
    {
        if (LoadingTipKeys.Count > 0)
        {
            // The upper bound is exclusive for ints, so the index stays within 0 to Count - 1.
            int index = UnityEngine.Random.Range(0, LoadingTipKeys.Count);
            return LoadingTipKeys[index];
        }
        return null;
    }

    public static string GetRandomLoadingTip()
    {
        return GetValue(GetRandomLoadingTipKey());
    }

    private void LoadBuildInLanguage()
    {
        // The Resources text asset is named after the enum, such as "French".
        TextAsset languageAsset = Resources.Load<TextAsset>(CurrentLanguage.ToString());
        if (languageAsset != null)
        {
            I18N.LoadLanguage(languageAsset.text);
            RaiseLanguageLoaded();

            var platformStr = GameConfig.Platform.ToString();
            LoadingTipKeys.Clear();
            // A "LoadingTip" key without an underscore is used on every platform. A key with an
            // underscore is used only when it contains the current platform's name.
            foreach (var key in I18N.AllKeys)
            {
                if (key.StartsWith("LoadingTip"))
                {
                    if (!key.Contains("_"))
                    {
                        LoadingTipKeys.Add(key);
                    }
                    else if (key.Contains(platformStr))
                    {
                        LoadingTipKeys.Add(key);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The choice is saved before loading, so it persists even if the bundle asset is missing.
    /// LoadLanguage reads CurrentLanguage to pick the asset.
    /// </summary>
    public void SetLanguage(SystemLanguage language)
    {
        CurrentLanguage = language;
        Dravinix.TimeFormatter.Reset();

        PlayerPrefs.SetString(LanguageKey, language.ToString());
        PlayerPrefs.Save();

        LoadLanguage();
    }

    public static bool ContainsKey(string key)
    {
        return I18N.ContainsKey(key);
    }

    /// <summary>
    /// Both, and any value outside the enum, pads both sides.
    /// </summary>
    public static string GetAddSpaceValue(string key, AppendPos pos = AppendPos.Front)
    {
        switch (pos)
        {
            case AppendPos.Front:
                return " " + GetValue(key);
            case AppendPos.Rear:
                return GetValue(key) + " ";
            case AppendPos.Both:
            default:
                return " " + GetValue(key) + " ";
        }
    }

    /// <summary>
    /// The colon is looked up under the key ":", so each table supplies its own form. A value
    /// outside the enum prefixes it.
    /// </summary>
    public static string GetAddColonValue(string key, AppendPos pos = AppendPos.Rear)
    {
        switch (pos)
        {
            case AppendPos.Front:
                return GetLanguageColon() + GetValue(key);
            case AppendPos.Rear:
                return GetValue(key) + GetLanguageColon();
            case AppendPos.Both:
                return GetLanguageColon() + GetValue(key) + GetLanguageColon();
            default:
                return GetLanguageColon() + GetValue(key);
        }
    }


    /// <summary>
    /// join string according to language requirement.
    /// </summary>
    public static string GetLanguageSpace()
    {
        if (IsChinese())
            return string.Empty;
        else
            return " ";
    }

    /// <summary>
    /// Same as GetLanguageSpace, except Japanese also joins without a space.
    /// </summary>
    public static string GetActiveLanguageSpace()
    {
        if (IsChinese() || CurrentLanguage == SystemLanguage.Japanese)
            return string.Empty;
        else
            return " ";
    }

    public static bool IsChinese()
    {
        return CurrentLanguage == SystemLanguage.ChineseSimplified
            || CurrentLanguage == SystemLanguage.ChineseTraditional
            || CurrentLanguage == SystemLanguage.Chinese;
    }

    public static bool IsChineseSimplified()
    {
        return CurrentLanguage == SystemLanguage.ChineseSimplified;
    }

    public static string GetLanguageColon()
    {
        return GetValue(":");
    }

    /// <summary>
    /// Detection must come first because the built-in load picks its resource from CurrentLanguage.
    /// </summary>
    protected override void Construct()
    {
        DetectCurrentLanguage();
        LoadBuildInLanguage();
    }

    public override void Release()
    {
    }
}
