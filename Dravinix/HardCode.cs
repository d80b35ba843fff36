using UnityEngine;
using UnityEngine.SceneManagement;

#if UNITY_EDITOR
using UnityEditor;
#endif

[CreateAssetMenu(fileName = "HardCode.asset", menuName = "HardCode", order = 1100)]
public class HardCode : ScriptableObject
{
private static HardCode _inst = null;

[ShowInInspector("", AttributeColor.IndianRed)]
public static string AssetBundle
{
    get
    {
        if (!_loaded)
        {
            LoadConfig();
        }
        return _inst._tempAssetBundle;
    }
}

[ShowInInspector("", AttributeColor.IndianRed)]
public static string Http
{
    get
    {
        if (!_loaded)
        {
            LoadConfig();
        }
        return _inst._tempHttp;
    }
}

[SerializeField, InspectorReadOnly]
private string _assetBundle;
[SerializeField, InspectorReadOnly]
private string _http;

private string _tempAssetBundle;
private string _tempHttp;
private static bool _loaded = false;

private static void LoadConfig()
{
    _inst = Resources.Load<HardCode>(nameof(HardCode));

    _inst._tempAssetBundle = DESEncryption.Decrypt(_inst._assetBundle, nameof(HardCode));
    _inst._tempHttp = DESEncryption.Decrypt(_inst._http, nameof(HardCode));

    _loaded = true;
}
}
