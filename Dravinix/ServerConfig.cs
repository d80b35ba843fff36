/*
 * Picks the server URL for a region from a config asset chosen by channel, falling back to a
 * default asset. Static accessors load the config once and share one cached instance. They build
 * the rate, store and promotion URLs from the base URL by replacing "index".
 */
using System;
using GameFramework;
using UnityEngine;
using System.Collections;

public struct ServerRegionComparer : System.Collections.Generic.IEqualityComparer<ServerRegion> 
{
	/// <summary>
	/// Equal
	/// </summary>
	public bool Equals(ServerRegion x, ServerRegion y)
	{
		// Enum equality compares the underlying values.
		return x == y;
	}
	
	/// <summary>
	/// HashCode
	/// </summary>
	public int GetHashCode(ServerRegion terrainName)
	{
		// Each distinct underlying enum value gives its own hash.
		return (int)terrainName;
	}
}

/// <summary>
/// Serverurl
/// </summary>
[Serializable]
public class ServerRegionStringDictionary : SerializableDictionary<ServerRegion, string>
{
	public ServerRegionStringDictionary(ServerRegionComparer comparer) : base(comparer) { }
}

/// <summary>
/// Server地址配置
/// </summary>
[CreateAssetMenu(fileName = "ServerConfig.asset", menuName = "ServerConfig", order = 1100)]
public class ServerConfig : ScriptableObject
{
    [SerializeField]
    private ServerRegionStringDictionary _urls;

    [SerializeField]
    private int _timeOut;

    [SerializeField]
    private bool _showWaitingCircle;

    private static ServerConfig _inst;

    public ServerConfig()
    {
        // Default URLs per region, used unless the asset's serialized data replaces them.
        _urls = new ServerRegionStringDictionary(new ServerRegionComparer())
        {
            { ServerRegion.CN, "http://192.168.0.89/EF5/index.php" },
            { ServerRegion.Global, "http://global.ef5.game.example/EF5/index.php" }
        };

        // Matches the fallback that TimeOut returns when no asset loads.
        _timeOut = 30;
    }

    private static bool _loaded = false;

    private static void LoadConfig()
    {
        // Channel-specific asset first, for example ChannelId 7 gives "ServerConfig_7".
        string fileName = "ServerConfig_" + GameConfig.ChannelId;
        _inst = Loader.ScriptableConfigLoader<ServerConfig>(fileName);
        if (_inst == null)
        {
            _inst = Loader.ScriptableConfigLoader<ServerConfig>("ServerConfig");
        }

        // Set even when both loads return null, so the load is not retried. The getters then
        // return null, false or 30.
        _loaded = true;
    }

    public static string Url
    {
        get
        {
            if (!_loaded)
                LoadConfig();

            // The region comes from GameConfig.Region at each read, not at load time.
            return _inst != null ? _inst._urls[GameConfig.Region] : null;
        }
    }

    public static string GetUrl(ServerRegion region)
    {
        if (!_loaded)
            LoadConfig();

        return _inst != null ? _inst._urls[region] : null;
    }

    public static string RateUrl
    {
        get
        {
            // Replace changes every "index" in the URL, so ".../EF5/index.php" with channel 7
            // becomes ".../EF5/Rate.php?channelId=7". Url handles the lazy load.
            return Url.Replace("index", "Rate") + "?channelId=" + GameConfig.ChannelId;
        }
    }

    public static string StoreUrl
    {
        get
        {
            return Url.Replace("index", "Store") + "?channelId=" + GameConfig.ChannelId;
        }
    }

    public static string GetPromotionUrl(string product)
    {
        string url = Url.Replace("index", "Promotion") + "?channelId=" + GameConfig.ChannelId;
        // The product is appended after channelId, for example
        // "...Promotion.php?channelId=7&p=gold".
        url += "&p=" + product;
        
        return url;
    }

    public static bool ShowWaitingCircle
    {
        get
        {
            if (!_loaded)
                LoadConfig();

            // Returns false when no config asset was found.
            return _inst != null && _inst._showWaitingCircle;
        }
    }

    public static int TimeOut
    {
        get
        {
            if (!_loaded)
                LoadConfig();

            // Falls back to 30 when no config asset was found.
            return _inst != null ? _inst._timeOut : 30;
        }
    }
}
