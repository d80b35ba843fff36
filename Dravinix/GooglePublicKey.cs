/*
 * Loads one of two Resources assets, picked by whether the channel is AdMob, decrypts its
 * serialized key with DESEncryption, and caches both in static state. PublicKey triggers this load
 * on first read.
 */
using UnityEngine;
using GameFramework;

/// <summary>
/// Google key
/// </summary>
[CreateAssetMenu(fileName = "GooglePublicKey.asset", menuName = "GooglePublicKey", order = 0x834)]
public class GooglePublicKey : ScriptableObject
{
    [InspectorReadOnly, SerializeField]
    private string _encrypKey;
    private string _decryptKey;

    private static GooglePublicKey _inst;

    private static bool _loaded = false;

    private static void LoadConfig()
    {
        _inst = Resources.Load<GooglePublicKey>(GameConfigExtensions.IsAdmobChannel() ? "GooglePublicKey_Admob" : "GooglePublicKey");
        _inst._decryptKey = DESEncryption.Decrypt(_inst._encrypKey, "string");
        // This flag is set only after the decrypt line returns, so if that line throws, the next
        // read of PublicKey tries the load again.
        _loaded = true;
    }

    [ShowInInspector]
    public static string PublicKey
    {
        get
        {
            if (!_loaded)
                LoadConfig();

            return _inst._decryptKey;
        }
    }
}
