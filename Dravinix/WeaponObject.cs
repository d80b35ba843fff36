using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Common fields for cannon and missile assets.
/// </summary>
public abstract class WeaponObject : ScriptableObject
{
    public string showName;

    public string alias;

    public Price price;

    // 每次购买多少发
    public int countPerBuy;

    public WeaponType weaponType;

    /// <summary>
    /// Logging a weapon prints the Utils.SerializeObject output rather than the type name.
    /// </summary>
    public override string ToString()
    {
        return Utils.SerializeObject(this);
    }
}
