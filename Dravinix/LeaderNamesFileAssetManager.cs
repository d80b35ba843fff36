/*
 * Keeps one leader-names file current, in the same way as the filter-words manager. A new name or
 * hash unloads the old bytes and fetches the file through FileAssetUtils, decrypting with the
 * configured private key. GetFiileAsset returns the text as UTF-8 or null.
 */
using System.Collections;
using System.Text;
using GameFramework;

public class LeaderNamesFileAssetManager : MonoSingleton<LeaderNamesFileAssetManager>
{
    public GameConfig config;
    public string fileName;
    public string sha1;

    public IEnumerator LoadFromCacheOrDownload(string fileName, string url, string sha1)
    {
        if (this.fileName != fileName || this.sha1 != sha1)
        {
            FileAssetUtils.Unload(this.fileName, this.sha1);
            this.fileName = fileName;
            this.sha1 = sha1;
            yield return StartCoroutine(FileAssetUtils.DownloadAssetBundle(url, this.fileName, this.sha1, true, config.CurrentConfig.assetPrivateKey));
            // Clearing the fields after a failed fetch makes the next call with the same arguments
            // try again.
            if (FileAssetUtils.GetFileAsset(this.fileName, this.sha1) == null)
            {
                this.fileName = null;
                this.sha1 = null;
            }
        }
    }

    public string GetFiileAsset()
    {
        byte[] bytes = FileAssetUtils.GetFileAsset(fileName, sha1);
        if (bytes == null)
        {
            return null;
        }
        string txt = Encoding.UTF8.GetString(bytes);
        return txt;
    }

    public override void Release()
    {

    }
}
