using UnityEngine;

/// <summary>
/// Runtime representation of the manifest object in an asset bundle
/// </summary>
[System.Serializable] //JsonUtility要一个可以序列化的类，类型前面加这个
public class AssetBundleManifest
{
    public string Builder;
    //
    // 摘要:
    //     All the AssetBundles contained in the manifest.
    public AssetBundleBuild[] Builds;
    public string BuildTime;
    public string Platform;
    public string UnityVersion;
    public string Version;
    public int VersionCode;

    //
    // 摘要:
    //     Gets all the AssetBundle names in the manifest .
    //
    // 返回结果:
    //     An array of all the AssetBundle names in the manifest.
    public string[] GetAllAssetBundles()
    {
        string[] allAssetBundles = new string[Builds.Length];
        for (int i = 0; i < Builds.Length; i++)
            allAssetBundles[i] = Builds[i].AssetBundleName;
        return allAssetBundles;
    }
    //
    // 摘要:
    //     Variants are not supported; always returns an empty array.
    public string[] GetAllAssetBundlesWithVariant()
    {
        return new string[0];
    }
    //
    // 摘要:
    //     Gets all the dependent AssetBundles for the given AssetBundle.
    //
    // 参数:
    //   assetBundleName:
    //
    // 返回结果:
    //     An array of all the dependencies.
    public string[] GetAllDependencies(string assetBundleName)
    {
        System.Collections.Generic.HashSet<string> results = new System.Collections.Generic.HashSet<string>();
        string[] directDependencies = GetDirectDependencies(assetBundleName);
        // Direct dependencies are added first, then each one's own dependencies recursively. The
        // HashSet drops names reached by more than one path.
        results.UnionWith(directDependencies);

        System.Collections.Generic.Stack<string> pending = new System.Collections.Generic.Stack<string>(directDependencies);
        while (pending.Count > 0)
        {
            foreach (var item in GetDirectDependencies(pending.Pop()))
            {
                if (results.Add(item))
                    pending.Push(item);
            }
        }

        // Sorted with the default string comparer, so the result does not follow Builds order.
        // Example: if A needs B and C, and B needs C, then A gives B, C.
        System.Collections.Generic.List<string> finalResults = new System.Collections.Generic.List<string>(results);
        finalResults.Sort();
        return finalResults.ToArray();
    }
    //
    // 摘要:
    //     Get the hash for the given AssetBundle.
    //
    // 参数:
    //   assetBundleName:
    //     The name of the AssetBundle without variant, such as "catalogs_01".
    //
    // 返回结果:
    //     The Hash128 for the given AssetBundle if it's in the manifest; otherwise, returns
    //     an empty Hash128 .
    public Hash128 GetAssetBundleHash(string assetBundleName)
    {
        foreach (var item in Builds)
        {
            if (item.AssetBundleName == assetBundleName)
            {
                return Hash128.Parse(item.Hash);
            }
        }
        return Hash128.Parse("");
    }
    //
    // 摘要:
    //     Gets all the direct dependency AssetBundles for the given AssetBundle.
    //
    // 参数:
    //   assetBundleName:
    //
    // 返回结果:
    //     An array of all the direct dependencies.
    public string[] GetDirectDependencies(string assetBundleName)
    {
        foreach (var item in Builds)
        {
            if (item.AssetBundleName == assetBundleName)
            {
                // Returns the stored array itself, so a caller changing it changes the manifest.
                // Only the first entry with a matching name is used.
                return item.Dependency;
            }
        }
        // An unknown name gives an empty array rather than null.
        return new string[0];
    }
    public string ToJson()
    {
        return JsonUtility.ToJson(this, true);
    }
    public void FromJson(string json)
    {
        // Fields missing from the JSON keep their current values instead of being reset.
        JsonUtility.FromJsonOverwrite(json, this);
    }
    [System.Serializable]
    public class AssetBundleBuild
    {
        public string AssetBundleName;
        public string[] Dependency;
        public string Hash;
        public string Sha1;
    }
}
