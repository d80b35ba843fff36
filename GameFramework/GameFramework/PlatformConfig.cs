using System;

namespace GameFramework
{
    /// <summary>
    /// Version and server of one build, as GameConfig.CurrentConfig.
    /// </summary>
    [Serializable]
    public class PlatformConfig
    {
        public Platform platform;
        public string version;
        public string displayVersion;
        public string buildVersion;
        public string URL;
        public string assetPrivateKey;
    }
}
