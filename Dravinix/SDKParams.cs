/*
 * Unity asset holding SDK ids, keys, secrets and a login server address as plain serialized
 * strings.
 */
using UnityEngine;

/// <summary>
/// SDK参数
/// </summary>
[CreateAssetMenu(fileName = "SDKParams.asset", menuName = "SDKParams", order = 0x834)]
public class SDKParams : ScriptableObject
{
    /// <summary>
    /// 微信id
    /// </summary>
    public string WXId = "YOUR_WECHAT_APP_ID";

    /// <summary>
    /// Values set on the asset in the Inspector replace these initializers.
    /// </summary>
    public string AnySDKKey = "YOUR_ANYSDK_KEY";

    public string AnySDKSecret = "YOUR_ANYSDK_SECRET";

    public string AnySDKPrivateKey = "YOUR_ANYSDK_PRIVATE_KEY";

    public string AnySDKOauthLoginServer = "http://china.ef3.game.example/AnySDK/Login.php";
}
