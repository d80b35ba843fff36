/*
 * Downloads asset bundles whose main asset is a text asset holding another bundle, which may be
 * encrypted. It rebuilds that inner bundle from memory and keeps it in a static cache keyed by url
 * joined with version. DownloadAssetBundle is a coroutine that fills the cache. GetAssetBundle
 * only reads the cache, so the download must finish before a bundle can be fetched. Unload and
 * Clear release cached bundles and drop their entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Cryptography;
using System;
using MyDebug;

public static class AssetBundleUtils {
	/// <summary>
	/// Keyed by url concatenated with the version number, e.g. "bundleA" and 3 give "bundleA3";
	/// every method here builds the key the same way.
	/// </summary>
	static Dictionary<string, AssetBundleRef> dictAssetBundleRefs = new Dictionary<string, AssetBundleRef>();
	public static AssetBundle GetAssetBundle (string url, int version)
	{
		string key = url + version;
        AssetBundleRef abRef;
        if (dictAssetBundleRefs.TryGetValue(key, out abRef))
        {
            return abRef.assetBundle;
        }
		// Null means the download has not finished, failed, or the bundle was unloaded.
		return null;
	}

    public static IEnumerator DownloadAssetBundle(string url, int version, bool encrypt, string privateKey)
    {
        string keyName = url + version;
        // An entry exists only after a successful download, so a repeat call yields once and
        // leaves the cached bundle untouched.
        if (dictAssetBundleRefs.ContainsKey(keyName))
        {
            MyDebug.Debug.Log(keyName + " exit! ");
            yield return null;
        }
        else
        {
            MyDebug.Debug.Log("Download " + keyName);
            MyDebug.Debug.Log("Cached : " + Caching.IsVersionCached(url, version));
            // Unity's cache is used, so the outer bundle is fetched over the network only when
            // this url and version are not already cached.
            WWW www = WWW.LoadFromCacheOrDownload(url, version);
            yield return www;
            // On error nothing is cached and the coroutine ends, so GetAssetBundle keeps returning
            // null for this key.
            if (www.error != null)
            {
                MyDebug.Debug.LogError(www.error);
            }
            else
            {
                AssetBundleRef abRef = new AssetBundleRef(url, version);
                TextAsset textAsset = www.assetBundle.mainAsset as TextAsset;
                byte[] bytes = textAsset.bytes;
                if (encrypt)
                {
                    // The decrypted bytes must be raw bundle data before CreateFromMemory can read
                    // them.
                    bytes = DESEncryption.Decrypt(bytes, privateKey);
                }
                AssetBundleCreateRequest abcr = null;
                try
                {
                    abcr = AssetBundle.CreateFromMemory(bytes);
                }
                catch (Exception e)
                {
                    // If the bytes cannot become a bundle, the whole Unity cache and the
                    // UpdateList preference are wiped before rethrowing, so the content is
                    // downloaded again later.
                    Caching.CleanCache();
                    PlayerPrefs.DeleteKey("UpdateList");
                    throw e;
                }
                yield return abcr;
                // The outer wrapper bundle and its objects are released once the inner bundle has
                // loaded; only the inner one is kept.
                www.assetBundle.Unload(true);
                abRef.assetBundle = abcr.assetBundle;
                dictAssetBundleRefs.Add(keyName, abRef);
            }
        }
    }

    /// <summary>
    /// An unknown key does nothing; otherwise the bundle is unloaded (allObjects also destroys
    /// objects loaded from it) and its entry removed.
    /// </summary>
    public static void Unload(string key, bool allObjects)
    {
        AssetBundleRef abRef;
        if (dictAssetBundleRefs.TryGetValue(key, out abRef))
        {
            MyDebug.Debug.Log("Unload " + key);
            abRef.assetBundle.Unload(allObjects);
            abRef.assetBundle = null;
            dictAssetBundleRefs.Remove(key);
        }
    }

    public static void Unload(string url, int version, bool allObjects)
    {
        string key = url + version;
        Unload(key, allObjects);
    }

    public static void Clear()
    {
        // Keys are copied first because Unload removes entries, and a dictionary cannot be changed
        // while it is enumerated.
        var keys = dictAssetBundleRefs.Keys.ToList();
        foreach (var key in keys)
        {
            Unload(key, true);
        }
        dictAssetBundleRefs.Clear();
    }
}
