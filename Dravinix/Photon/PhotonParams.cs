using Dravinix;
using GameFramework;

namespace Photon
{
    /// <summary>
    /// Settings of the Photon connection and of drawing mirrored units: which server to use and
    /// how far behind network time the mirrors are drawn.
    /// </summary>
    public class PhotonParams
    {
        private static PhotonParams _params;

        public static PhotonParams GetParams()
        {
            return _params ?? (_params = new PhotonParams());
        }

        /// <summary>
        /// The server that answered the pings fastest, the first one until pings are done.
        /// </summary>
        public string BestServerAddress
        {
            get
            {
                var cfg = DataMgrSingleton<PhotonParamMgr>.Inst;
                return MyPingManager.GetMinPingIndex() == 1 ? cfg.PhotonAmerican : cfg.PhotonChina;
            }
        }

        public int Port = 5055;

        /// <summary>
        /// Groups match only groups of the same client version.
        /// </summary>
        public int MatchVersion
        {
            get
            {
                // A hash that every client computes alike (string.GetHashCode differs per process).
                int hash = 0;
                foreach (char c in GameConfig.Version)
                    hash = hash * 31 + c;
                return hash & 0x7fffffff;
            }
        }

        /// <summary>
        /// Seconds behind network time at which mirrors are drawn, before send intervals and ping.
        /// </summary>
        public float BaseDelay = 0.1f;
        /// <summary>
        /// Send intervals added to that delay.
        /// </summary>
        public float PlayBackModulus = 2f;
        /// <summary>
        /// Seconds of ping that the delay takes in, at least and at most.
        /// </summary>
        public Threshold PlayBackPingThreshold = (Threshold)new UnityEngine.Vector2(0f, 0.3f);
        public float InterpolationDelaySmoothTime = 0.5f;

        /// <summary>
        /// Serialize sends per second, fewer on a slower connection.
        /// </summary>
        public int SendRateOnSerialize = 10;
        public int SlowSendRateOnSerialize = 5;
        public int SlowPing = 300;

        /// <summary>
        /// Seconds of quick match after which the player is matched in the fallback mode.
        /// </summary>
        public float QuikMatchMaxTime = 30f;
        public GameMode QuikMatchFallbackMode = GameMode.PHOTON_VER_2V2;

        /// <summary>
        /// Rejoin attempts after a disconnect in battle, then those of the one retry the player may ask for.
        /// </summary>
        public int FirstReconnectTime = 3;
        public int SecondReconnectTime = 1;
    }
}
