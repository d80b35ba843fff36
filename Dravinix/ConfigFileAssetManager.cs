using UnityEngine;

/// <summary>
/// Config files from the "encrypted/configfile" asset bundle, by name.
/// </summary>
public class ConfigFileAssetManager : MonoSingleton<ConfigFileAssetManager>
{
    public bool IsFileExist(string fileName)
    {
        return Loader.ConfigLoader(fileName) != null;
    }

    /// <summary>
    /// Null when there is no such file.
    /// </summary>
    public string LoadText(string fileName)
    {
        TextAsset asset = Loader.ConfigLoader(fileName);
        return asset != null ? asset.text : null;
    }

    public byte[] LoadBytes(string fileName)
    {
        TextAsset asset = Loader.ConfigLoader(fileName);
        return asset != null ? asset.bytes : null;
    }
}
