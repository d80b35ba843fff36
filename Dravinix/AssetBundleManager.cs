using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Brings the file assets named in a server answer's "UpdateList" up to date.
/// </summary>
public class AssetBundleManager : MonoSingleton<AssetBundleManager>
{
    /// <summary>
    /// updateList holds entries {"url", "fileName", "sha1"}; each one is downloaded unless the
    /// cache already holds that fileName and sha1.
    /// </summary>
    public IEnumerator CheckAssetBundleVersion(object updateList)
    {
        var list = updateList as List<object>;
        if (list == null)
        {
            yield break;
        }
        foreach (var item in list)
        {
            var entry = item as Dictionary<string, object>;
            if (entry == null || !entry.ContainsKey("url") || !entry.ContainsKey("fileName") || !entry.ContainsKey("sha1"))
            {
                continue;
            }
            string fileName = entry["fileName"].ToString();
            string sha1 = entry["sha1"].ToString();
            if (FileAssetUtils.GetFileAsset(fileName, sha1) == null)
            {
                yield return StartCoroutine(FileAssetUtils.DownloadAssetBundle(entry["url"].ToString(), fileName, sha1, false, string.Empty));
            }
        }
    }
}
