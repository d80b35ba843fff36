/*
 * Loads the downloadable language file for a language key. It remembers where the file came from
 * in PlayerPrefs under "LanguageUpdate", a JSON object that maps each key to its url, fileName and
 * sha1. The coroutine overload saves that entry, fetches the unencrypted file through
 * FileAssetUtils and tells LanguageManager to reload. The overload with no parameters looks up the
 * current language's saved entry and starts that coroutine.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using System.Text;
using System.Collections;

public class LanguageFileAssetManager : MonoSingleton<LanguageFileAssetManager>
{
    public string url;
    public string fileName;
    public string sha1;
    public string key;

    public IEnumerator LoadFromCacheOrDownload(string key, string fileName, string url, string sha1)
    {
        // A change in any of url, key, file name or hash triggers a reload; identical values do
        // nothing.
        if (this.url != url || this.key != key || this.fileName != fileName || this.sha1 != sha1)
        {
            FileAssetUtils.Unload(this.fileName, this.sha1);
            this.fileName = fileName;
            this.sha1 = sha1;
            this.key = key;
            this.url = url;

            if (PlayerPrefs.HasKey("LanguageUpdate"))
            {
                string json = PlayerPrefs.GetString("LanguageUpdate");
                Dictionary<string, object> dict = Json.Deserialize(json) as Dictionary<string, object>;
                // If the saved JSON cannot be read as an object, nothing is written, so this entry
                // is not persisted.
                if (dict != null)
                {
                    // Replaces only this language's entry and keeps the others.
                    dict[key] = new Dictionary<string, string>()
                    {
                        { "url" , url},
                        { "fileName" , fileName },
                        { "sha1" , sha1 }
                    };

                    PlayerPrefs.SetString("LanguageUpdate", Json.Serialize(dict));
                }
            }
            else
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict[key] = new Dictionary<string, string>()
                {
                    { "url" , url},
                    { "fileName" , fileName },
                    { "sha1" , sha1 }
                };
                PlayerPrefs.SetString("LanguageUpdate", Json.Serialize(dict));
            }
            PlayerPrefs.Save();

            // Passes false for encryption, so the bytes are used as stored.
            yield return StartCoroutine(FileAssetUtils.DownloadAssetBundle(url, this.fileName, this.sha1, false, string.Empty));
            // Runs even when the download failed, in which case GetFiileAsset returns null.
            LanguageManager.inst.ReloadLanguae();

        }
        else
        {
            yield break;
        }
    }

    public void LoadFromCacheOrDownload()
    {
        if (PlayerPrefs.HasKey("LanguageUpdate"))
        {
            string json = PlayerPrefs.GetString("LanguageUpdate");
            Dictionary<string, object> dict = Json.Deserialize(json) as Dictionary<string, object>;
            if (dict != null && dict.ContainsKey(LanguageManager.inst.Language.ToString()))
            {
                // Json.Deserialize returns nested objects as Dictionary<string, object>, which is
                // why the saved entry is cast to that type and not to the string map it was
                // written from.
                Dictionary<string, object> dataDict = dict[LanguageManager.inst.Language.ToString()] as Dictionary<string, object>;
                if (dataDict != null && dataDict.ContainsKey("url") && dataDict.ContainsKey("fileName") && dataDict.ContainsKey("sha1"))
                {
                    StartCoroutine(LanguageFileAssetManager.inst.LoadFromCacheOrDownload(LanguageManager.inst.Language.ToString(),
                        dataDict["fileName"].ToString(),
                        dataDict["url"].ToString(),
                        dataDict["sha1"].ToString()));
                }
            }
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
