using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameFramework
{
    /// <summary>
    /// The game's AssetBundles: those the bundle manifest (data path/platform/platform) lists, read
    /// from the data path; bundles under "encrypted/" are decrypted with the key given to
    /// InitializeEncryption. Assets are then loaded by bundle and asset name.
    /// </summary>
    public class ABManager : MonoBehaviour
    {
        const string EncryptedPrefix = "encrypted/";

        static readonly Dictionary<string, AssetBundle> _bundles = new Dictionary<string, AssetBundle>();
        static string _key;
        static Func<byte[], string, byte[]> _decrypt;

        public static AssetBundleManifest AssetBundleManifest { get; private set; }

        /// <summary>
        /// True once LoadAllAssetbundles has run, until Unload.
        /// </summary>
        public static bool Loaded { get; private set; }

        static string BundleDir
        {
            get { return PathUtils.PathCombine(Application.persistentDataPath, Common.Utility.GetPlatformName()); }
        }

        public static void InitializeEncryption(string key, Func<byte[], string, byte[]> decrypt)
        {
            _key = key;
            _decrypt = decrypt;
        }

        /// <summary>
        /// Reads the manifest and makes sure an ABManager object is there to load the bundles.
        /// </summary>
        public static void Initialize()
        {
            var manifestPath = PathUtils.PathCombine(BundleDir, Common.Utility.GetPlatformName());
            AssetBundleManifest = File.Exists(manifestPath) ? JsonUtility.FromJson<AssetBundleManifest>(File.ReadAllText(manifestPath)) : null;
            if (FindObjectOfType<ABManager>() == null)
            {
                var go = new GameObject("ABManager");
                DontDestroyOnLoad(go);
                go.AddComponent<ABManager>();
            }
        }

        public IEnumerator LoadAllAssetbundles()
        {
            if (AssetBundleManifest != null)
            {
                foreach (var bundleName in AssetBundleManifest.GetAllAssetBundles())
                {
                    var path = PathUtils.PathCombine(BundleDir, bundleName);
                    if (!_bundles.ContainsKey(bundleName) && File.Exists(path))
                    {
                        var bundle = bundleName.StartsWith(EncryptedPrefix) && _decrypt != null
                            ? AssetBundle.LoadFromMemory(_decrypt(File.ReadAllBytes(path), _key))
                            : AssetBundle.LoadFromFile(path);
                        if (bundle != null)
                        {
                            _bundles[bundleName] = bundle;
                        }
                    }
                    yield return null;
                }
            }
            Loaded = true;
        }

        /// <summary>
        /// Null when the bundle is not loaded or holds no such asset.
        /// </summary>
        public static T LoadAsset<T>(string bundleName, string assetName) where T : Object
        {
            return LoadAsset(bundleName, assetName, typeof(T)) as T;
        }

        public static Object LoadAsset(string bundleName, string assetName, Type type)
        {
            AssetBundle bundle;
            return _bundles.TryGetValue(bundleName, out bundle) ? bundle.LoadAsset(assetName, type) : null;
        }

        /// <summary>
        /// Unloads every bundle and the assets loaded from them.
        /// </summary>
        public static IEnumerator Unload()
        {
            foreach (var bundle in _bundles.Values)
            {
                bundle.Unload(true);
            }
            _bundles.Clear();
            Loaded = false;
            yield break;
        }
    }
}
