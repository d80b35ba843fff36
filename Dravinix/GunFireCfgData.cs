/*
 * Maps cannon ids to gun-fire effect names. The constructor fills in default entries.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GunFireCfgData.asset", menuName = "GunFireCfgData", order = 0x834)]
public class GunFireCfgData : ScriptableObject
{
    public IntStringDictionary Data;
    public string GetGunFire(int cannonId)
    {
        string fire;
        Data.TryGetValue(cannonId, out fire);

        // A missing id leaves fire null, so any unlisted id (for example 30) gets "GunFireA". An
        // entry whose value is null also gets "GunFireA".
        return fire ?? "GunFireA";
    }

    /// <summary>
    /// Unity replaces these defaults with the asset's serialized Data when the asset is loaded.
    /// </summary>
    public GunFireCfgData()
    {
        Data = new IntStringDictionary
        {
            { 21, "GunFireA" },
            { 22, "GunFireB" },
            { 23, "GunFireB" },
            { 24, "GunFireC" },
            { 25, "GunFireC" }
        };
    }
}
