/*
 * Caches downloaded file assets in memory under a key made of file name plus SHA-1. The coroutine
 * DownloadAssetBundle checks the copy in persistentDataPath against the expected hash. On a
 * mismatch it downloads and overwrites the file; it can DES-decrypt the bytes and then caches
 * them. GetFileAsset returns the cached bytes, and Unload and Clear drop them. GetFileAsset
 * returns null until the coroutine has finished successfully.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Debug = MyDebug.Debug;

public static class FileAssetUtils
{
    static Dictionary<string, FileAssetRef> dictFileAssetRefs;

    static FileAssetUtils()
    {
        dictFileAssetRefs = new Dictionary<string, FileAssetRef>();
    }

    public static byte[] GetFileAsset(string fileName, string sha1)
    {
        // Plain concatenation with no separator, e.g. "words.txt" + "AB12" gives "words.txtAB12".
        string key = fileName + sha1;
        FileAssetRef faRef;
        if (dictFileAssetRefs.TryGetValue(key, out faRef))
        {
            return faRef.bytes;
        }
        return null;
    }

    public static IEnumerator DownloadAssetBundle(string url, string fileName, string sha1, bool encrypt, string privateKey)
    {
        string keyName = fileName + sha1;
        // Skipping a key that is already cached also keeps the Add calls below from throwing on a
        // duplicate key.
        if (dictFileAssetRefs.ContainsKey(keyName))
        {
            Debug.Log(keyName + " exit! ");
            yield break;
        }
        Debug.Log(keyName);
        //由Web端返回的文件Hash值
        string baseDir = Path.GetFullPath(Application.persistentDataPath);
        string path = Path.GetFullPath(Path.Combine(baseDir, fileName));
        // Rejects names such as "../x" that resolve outside persistentDataPath.
        if (!IsInsideFolder(baseDir, path))
        {
            Debug.LogError("Invalid file name: " + fileName);
            yield break;
        }
        // A missing file hashes to an empty string, which never matches, so it is always
        // downloaded.
        string fileSha1 = FileHashUtils.SHA1File(path);
        // Case-insensitive because SHA1File returns upper-case hex.
        if (string.Compare(fileSha1, sha1, true) != 0)
        {
            Debug.Log(fileName + " Need Update");
            // The time query makes each request URL distinct, so a cached response is not reused.
            string realyUrl = url + "?t=" + Time.realtimeSinceStartup;
            WWW www = new WWW(realyUrl);
            yield return www;
            // On error nothing is cached and GetFileAsset keeps returning null for this key.
            if (www.error != null)
            {
                Debug.LogError(www.error);
            }
            else
            {
                byte[] bytes = www.bytes;
                // The file on disk keeps the downloaded, still encrypted bytes; only the in-memory
                // copy is decrypted, so later hash checks compare the encrypted file.
                File.WriteAllBytes(path, bytes);

                if (encrypt)
                {
                    bytes = DESEncryption.Decrypt(bytes, privateKey);
                }

                // The ref records the hash of the file just written, while the dictionary key
                // still uses the requested sha1.
                sha1 = FileHashUtils.SHA1File(path);
                FileAssetRef faRef = new FileAssetRef(fileName, sha1);
                faRef.bytes = bytes;
                dictFileAssetRefs.Add(keyName, faRef);
            }
        }
        else
        {
            byte[] bytes = File.ReadAllBytes(path);

            if (encrypt)
            {
                bytes = DESEncryption.Decrypt(bytes, privateKey);
            }

            FileAssetRef faRef = new FileAssetRef(fileName, sha1);
            faRef.bytes = bytes;
            dictFileAssetRefs.Add(keyName, faRef);
        }
    }

    private static bool IsInsideFolder(string baseDir, string fullPath)
    {
        // A trailing separator is appended so that "/data/app" does not accept "/data/appX/...";
        // the comparison is ordinal and case-sensitive.
        string root = baseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return fullPath.StartsWith(root, System.StringComparison.Ordinal);
    }

    public static void Unload(string key)
    {
        FileAssetRef faRef;
        // An unknown key is ignored.
        if (dictFileAssetRefs.TryGetValue(key, out faRef))
        {
            Debug.Log("Unload " + key);
            faRef.bytes = null;
            faRef = null;
            dictFileAssetRefs.Remove(key);
        }
    }

    public static void Unload(string fileName, string sha1)
    {
        string key = fileName + sha1;
        Unload(key);
    }

    public static void Clear()
    {
        dictFileAssetRefs.Clear();
    }
}

public class FileAssetRef
{
    public byte[] bytes;
    public string fileName;
    public string sha1;
    public FileAssetRef(string fileName, string sha1)
    {
        this.fileName = fileName;
        this.sha1 = sha1;
    }
}
