/*
 * Collects the localisation keys used as loading tips and hands out a random one. Init subscribes
 * to the language-loaded event, and every load rebuilds the list from I18N.AllKeys. A key must
 * start with LoadingTip and either have no underscore, making it shared, or contain the current
 * platform name. GetRandomLoadingTip resolves a random key through LanguageManager, and Release
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MyDebug;

public class LoadingTipManager : MonoBehaviourSingleton<LoadingTipManager>
{
    private List<string> loadingTipKeys = new List<string>();

    public override void Init()
    {
        LanguageManager.onLanguageLoaded += OnLanguageLoaded;
    }

    private void OnLanguageLoaded()
    {
        var platform = MonoSingleton<GameConfigManager>.inst.Config.currentPlatform.ToString();
        // Clearing first keeps repeated language loads from piling up duplicate keys.
        loadingTipKeys.Clear();
        foreach (var key in I18N.AllKeys)
        {
            if (key.StartsWith("LoadingTip"))
            {
                if (!key.Contains("_"))
                {
                    loadingTipKeys.Add(key);
                }
                else if (key.Contains(platform))
                {
                    loadingTipKeys.Add(key);
                }
            }
        }
    }

    public string GetRandomLoadingTipKey()
    {
        if (loadingTipKeys.Count > 0)
        {
            // The integer Range excludes its upper bound, so every index from zero to Count minus
            // one is equally likely.
            var rnd = UnityEngine.Random.Range(0, loadingTipKeys.Count);
            var target = loadingTipKeys[rnd];
            return target;
        }
        else
        {
            MyDebug.Debug.LogError("Load tips error");
            // With no tips loaded an empty key is returned, and GetRandomLoadingTip passes it to
            // GetValue.
            return string.Empty;
        }
    }

    public string GetRandomLoadingTip()
    {
        return MonoBehaviourSingleton<LanguageManager>.inst.GetValue(GetRandomLoadingTipKey());
    }

    public override void Release()
    {
        LanguageManager.onLanguageLoaded -= OnLanguageLoaded;
    }
}
