using UnityEngine;

namespace GameFramework
{
    /// <summary>
    /// Where AppUpdateMgr asks about the app's state, a new version and new assets.
    /// </summary>
    public class AppUpdateSettings : ScriptableObject
    {
        public string AppState;
        public string VersionUpdate;
        public string AssetUpdate;
        public int Timeout = 30;
    }
}
