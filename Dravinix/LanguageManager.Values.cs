using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LanguageManager
{
    /// <summary>
    /// Raised after a language table has been loaded.
    /// </summary>
    public static event Action onLanguageLoaded;

    /// <summary>
    /// The text of key in the current language, formatted with args when given; a key with no
    /// text comes back as it is.
    /// </summary>
    public static string GetValue(string key, params object[] args)
    {
        if (key == null)
        {
            return string.Empty;
        }
        string text = I18N.Get(key) ?? key;
        return args != null && args.Length > 0 ? string.Format(text, args) : text;
    }

    /// <summary>
    /// The same through the instance ("in" only keeps the signature apart from the static one).
    /// </summary>
    public string GetValue(in string key, params object[] args)
    {
        return GetValue(key, args);
    }

    public bool HasKey(string key)
    {
        return ContainsKey(key);
    }

    /// <summary>
    /// The current language as the language page names it.
    /// </summary>
    public SupportedLanguage Language
    {
        get { return ToSupported(CurrentLanguage); }
    }

    /// <summary>
    /// Name of each supported language in itself, in the order of SupportedLanguages.
    /// </summary>
    public Dictionary<SupportedLanguage, string> languageSorted
    {
        get
        {
            var sorted = new Dictionary<SupportedLanguage, string>();
            foreach (var pair in SupportedLanguages)
            {
                sorted[ToSupported(pair.Key)] = pair.Value;
            }
            return sorted;
        }
    }

    public void ReloadLanguae()
    {
        LoadLanguage();
    }

    static void RaiseLanguageLoaded()
    {
        if (onLanguageLoaded != null)
        {
            onLanguageLoaded();
        }
    }

    static SupportedLanguage ToSupported(SystemLanguage language)
    {
        switch (language)
        {
            case SystemLanguage.ChineseSimplified:
                return SupportedLanguage.Simplified_Chinese;
            case SystemLanguage.ChineseTraditional:
                return SupportedLanguage.Traditional_Chinese;
            default:
                SupportedLanguage supported;
                return Enum.TryParse(language.ToString(), out supported) ? supported : SupportedLanguage.English;
        }
    }
}
