using UnityEngine;

namespace GameFramework
{
    /// <summary>
    /// The files under StreamingAssets, relative paths, that AppUpdateMgr copies to the data path.
    /// </summary>
    public class StreamingAssetsManifest : ScriptableObject
    {
        public string[] Paths = new string[0];
    }
}
