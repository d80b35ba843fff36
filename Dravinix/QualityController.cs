/*
 * Applies one of three graphics presets. The int overload casts to QualityLevel, whose declared
 * order makes 0 High, 1 Medium and 2 Low. SetQualityLevel records the level before switching, so
 * an int outside 0..2 is stored but applies no settings. Each preset sets Unity QualitySettings,
 * passes a per-level value to CloudController_Debug.SetOptimizeFrame and switches fog on or off,
 * and FogEnable reports fog on for every level except Low to match.
 */
using System;
using UnityEngine;

/// <summary>
/// 配置表图像设置等级
/// </summary>
public enum QualityLevel : int
{
    High,
    Medium,
    Low
}

public static class QualityController
{
    public static void SetQualityLevel(int level)
    {
        SetQualityLevel((QualityLevel)level);
    }

    /// <summary>
    /// Holds the last level passed to SetQualityLevel and is read by FogEnable.
    /// </summary>
    public static QualityLevel QualityLevel { get; private set; }

    public static void SetQualityLevel(QualityLevel level)
    {
        Debug.Log("SetQualityLevel : " + level);
        QualityLevel = level;
        switch (level)
        {
            case QualityLevel.Low:
                Low();
                break;
            case QualityLevel.Medium:
                Medium();
                break;
            case QualityLevel.High:
                High();
                break;
        }
    }

    /// <summary>
    /// Low does not touch shadowResolution; it disables shadows instead.
    /// </summary>
    private static void Low()
    {
        QualitySettings.antiAliasing = 0;
        QualitySettings.pixelLightCount = 1;
        QualitySettings.shadows = ShadowQuality.Disable;
        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;

        CloudController_Debug.SetOptimizeFrame(9);

        GlobalFogControl.DisableFog();

        var appSetting = UnityEngine.Object.FindObjectOfType<AppSettings>();
    }

    private static void Medium()
    {
        QualitySettings.antiAliasing = 0;
        QualitySettings.pixelLightCount = 2;
        QualitySettings.shadows = ShadowQuality.HardOnly;
        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        QualitySettings.shadowResolution = ShadowResolution.Medium;

        CloudController_Debug.SetOptimizeFrame(7);

        GlobalFogControl.EnableFog();

        var appSetting = UnityEngine.Object.FindObjectOfType<AppSettings>();
    }

    private static void High()
    {
        // High is the only preset that turns on anti-aliasing (2 samples) and anisotropic
        // filtering.
        QualitySettings.antiAliasing = 2;
        QualitySettings.pixelLightCount = 4;
        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
        QualitySettings.shadows = ShadowQuality.All;
        QualitySettings.shadowResolution = ShadowResolution.High;

        CloudController_Debug.SetOptimizeFrame(3);

        GlobalFogControl.EnableFog();

        var appSetting = UnityEngine.Object.FindObjectOfType<AppSettings>();
    }

    public static bool FogEnable()
    {
        return QualityLevel != QualityLevel.Low;
    }
}
