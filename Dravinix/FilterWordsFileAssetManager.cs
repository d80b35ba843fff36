/*
 * Keeps one filter-words file current. When the requested name or hash differs from the one held,
 * it unloads the old bytes. It then downloads or reads the new file through FileAssetUtils,
 * decrypting with the configured asset private key. GetFiileAsset returns the bytes decoded as
 * UTF-8.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using GameFramework;

public class FilterWordsFileAssetManager : MonoSingleton<FilterWordsFileAssetManager>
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
            // If nothing was cached, the fields go back to null so a later call with the same
            // arguments retries, and GetFiileAsset returns null meanwhile.
            if (FileAssetUtils.GetFileAsset(this.fileName, this.sha1) == null)
            {
                this.fileName = null;
                this.sha1 = null;
            }
        }
        else
        {
            yield break;
        }
    }

    public string GetFiileAsset()
    {
        byte[] bytes = FileAssetUtils.GetFileAsset(fileName, sha1);
        if (bytes != null)
        {
            string txt = Encoding.UTF8.GetString(bytes);
            return txt;
        }
        return null;
    }

    public override void Release()
    {

    }
}
