/*
 * Pairs a loaded asset bundle with the url and version it was fetched under.
 */
using UnityEngine;

public class AssetBundleRef
{
    public AssetBundle assetBundle;
    public int version;
    public string url;
    public AssetBundleRef(string url,int version)
    {
        this.url = url;
        this.version = version;
    }

}
