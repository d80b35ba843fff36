/*
 * Gives static access to the build's GameConfig asset. The first call to Current loads it from
 * Resources and caches the instance. When no asset exists, it creates a blank instance whose
 * fields hold their declared defaults. Every static shortcut reads that shared instance, and
 * setting Region changes only the loaded copy in memory.
 */
using UnityEngine;

namespace GameFramework
{
    /// <summary>
    /// The build's settings asset (Resources "ScriptableObjects/GameConfig/GameConfig"). The static
    /// members read the loaded asset; a build without one gets the defaults.
    /// </summary>
    public class GameConfig : ScriptableObject
    {
        public const string ResourcePath = "ScriptableObjects/GameConfig/GameConfig";

        public Platform currentPlatform;
        public ServerRegion region;
        public string channelId = string.Empty;
        public string gameSymbol = string.Empty;
        public bool encrypt;
        public string privateKey;
        public string Rate_url;
        public string Store_url;
        public string BO_url;
        public PlatformConfig CurrentConfig = new PlatformConfig();

        static GameConfig _current;

        public static GameConfig Current
        {
            get
            {
                // Unity's overloaded == treats a destroyed object as null, so a destroyed instance
                // is loaded again.
                if (_current == null)
                {
                    _current = Resources.Load<GameConfig>(ResourcePath);
                    if (_current == null)
                    {
                        // This fallback exists only in memory and is never saved; Platform and
                        // Region take their types' default values.
                        _current = CreateInstance<GameConfig>();
                    }
                }
                return _current;
            }
        }

        public static Platform Platform { get { return Current.currentPlatform; } }

        public static string ChannelId { get { return Current.channelId; } }

        public static ServerRegion Region { get { return Current.region; } set { Current.region = value; } }

        /// <summary>
        /// Comes from CurrentConfig, which is created with the asset, so it reads PlatformConfig's
        /// default version unless the asset sets one.
        /// </summary>
        public static string Version { get { return Current.CurrentConfig.version; } }

        public static string GameSymbol { get { return Current.gameSymbol; } }
    }
}
