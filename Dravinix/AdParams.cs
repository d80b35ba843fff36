/*
 * Holds per-network ad settings in a ScriptableObject asset and picks the values that fit the
 * running device. Each nested parameter class stores one value per target. Its properties check
 * Application.platform on every read and return the Android, Amazon or iOS value. On any other
 * runtime they return an empty string, or 1 for the multiplier. GetParams picks which asset to
 * load from the channel, platform and region settings.
 */
using System;
using GameFramework;
using UnityEngine;

/// <summary>
/// Tapjoy settings: the key and reward multiplier are kept per platform and resolved on each read,
/// not cached.
/// </summary>
[Serializable]
public class TapjoyParam
{
    public string PlacementId = "PointWall";
    public bool EnableLog = true;

    [SerializeField]
    private string _androidKey = string.Empty;
    [SerializeField]
    private float _androidMultiplier = 1f;
    [SerializeField]
    private string _iOSKey = string.Empty;
    [SerializeField]
    private float _iOSMultiplier = 1f;

    public string SdkKey
    {
        get
        {
            // The Editor and desktop players match neither branch, so SdkKey is empty there.
            if (Application.platform == RuntimePlatform.Android)
            {
                return _androidKey;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return _iOSKey;
            }
            return string.Empty;
        }
    }
    public float Multiplier
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return _androidMultiplier;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return _iOSMultiplier;
            }
            // A multiplier of 1 leaves amounts unchanged on unsupported runtimes.
            return 1f;
        }
    }
}

/// <summary>
/// Vungle settings: Android builds are further split by GameConfig.Platform into Amazon and plain
/// Android IDs.
/// </summary>
[Serializable]
public class VungleParam
{
    public int ShowCountPerDay = 10;
    public bool EnableLog = true;

    [SerializeField]
    private string _androidAppID = string.Empty;
    [SerializeField]
    private string _androidPlacementId = string.Empty;
    [SerializeField]
    private string _amazonAppID = string.Empty;
    [SerializeField]
    private string _amazonPlacementId = string.Empty;
    [SerializeField]
    private string _iOSAppID = string.Empty;
    [SerializeField]
    private string _iOSPlacementId = string.Empty;

    public string AppID
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // The Amazon check is only reached on an Android runtime; GameConfig.Platform is
                // never consulted on iOS.
                if (GameConfig.Platform == Platform.Amazon)
                {
                    return _amazonAppID;
                }
                return _androidAppID;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return _iOSAppID;
            }
            return string.Empty;
        }
    }
    public string PlacementId
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (GameConfig.Platform == Platform.Amazon)
                {
                    return _amazonPlacementId;
                }
                return _androidPlacementId;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return _iOSPlacementId;
            }
            return string.Empty;
        }
    }
}

/// <summary>
/// AdColony settings, chosen the same way as Vungle. These fields have no initializer, unlike the
/// empty-string defaults in the other two classes.
/// </summary>
[Serializable]
public class AdColonyParam
{
    public bool EnableLog = true;
    public int ShowCountPerDay = 10;

    [SerializeField]
    private string _amazonAppId;
    [SerializeField]
    private string _amazonZoonId;
    [SerializeField]
    private string _androidAppId;
    [SerializeField]
    private string _androidZoonId;
    [SerializeField]
    private string _iOSAppId;
    [SerializeField]
    private string _iOSZoonId;

    public string AppID
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (GameConfig.Platform == Platform.Amazon)
                {
                    return _amazonAppId;
                }
                return _androidAppId;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return _iOSAppId;
            }
            return string.Empty;
        }
    }
    /// <summary>
    /// Example: on an Android runtime with GameConfig.Platform set to Amazon, this returns
    /// _amazonZoonId; on an iPhone it returns _iOSZoonId whatever the platform setting.
    /// </summary>
    public string ZoonId
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (GameConfig.Platform == Platform.Amazon)
                {
                    return _amazonZoonId;
                }
                return _androidZoonId;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return _iOSZoonId;
            }
            return string.Empty;
        }
    }
}

[CreateAssetMenu(fileName = "AdParams.asset", menuName = "AdParams", order = 2100)]
public class AdParams : ScriptableObject
{
    public TapjoyParam TapjoyParam;
    public VungleParam VungleParam;
    public AdColonyParam AdColonyParam;

    public bool EnableAd = true;

    /// <summary>
    /// The branch order matters: an Admob channel loads AdParams_Admob even when the platform is
    /// NoAd. Region only decides between China and Global when neither earlier case applies.
    /// </summary>
    public static AdParams GetParams()
    {
        string fileName = null;

        if (GameConfigExtensions.IsAdmobChannel())
        {
            fileName = "AdParams_Admob";
        }
        else if (GameConfig.Platform == Platform.NoAd)
        {
            fileName = "AdParams_NoAd";
        }
        else
        {
            fileName = GameConfig.Region == ServerRegion.CN ? "AdParams_China" : "AdParams_Global";
        }

        // The resolved asset name is the only input to the loader.
        return Loader.ScriptableConfigLoader<AdParams>(fileName);
    }
}
