/*
 * Builds and shows the missile models for the plane shown in the menu, driven by the
 * "SwitchMissileInMenu" message that is registered in Awake and removed in OnDestroy. Each weapon
 * id is loaded once from the plane's missile prefab path and cached as two instances, in one of
 * two dictionaries picked by weapon type. Every switch hides all cached instances of that type
 * before handing the chosen pair to Keeper.
 */
using System.Collections.Generic;
using UnityEngine;
using Dravinix;
using DigitalRubyShared;
public class PlanePendantMgr : MonoBehaviour
{
    public int CurrentPlaneId;
    public PlayerPlanePrefabHierarchyKeeper Keeper;
    private readonly Dictionary<int, GameObject[]> _missiles = new Dictionary<int, GameObject[]>();
    private readonly Dictionary<int, GameObject[]> _missileGrs = new Dictionary<int, GameObject[]>();

    private void Awake()
    {
        Messenger<int>.AddListener("SwitchMissileInMenu", SetMissile);
    }

    private void OnDestroy()
    {
        Messenger<int>.RemoveListener("SwitchMissileInMenu", SetMissile);
    }

    public void SetMissile(int id)
    {
        // A CurrentPlaneId of 0 means no plane is set, so no prefab path can be built and nothing
        // is loaded or hidden.
        if (CurrentPlaneId == 0)
        {
            return;
        }
        var wattr = CfgDataCollection.GetWeaponAttrCfgData(true).GetWeaponAttr(id);
        // Missiles go in _missiles and every other weapon type goes in _missileGrs, so switching
        // only hides models of the same group.
        var dic = wattr.WType == Dravinix.WeaponType.Missile ? _missiles : _missileGrs;
        if (!dic.ContainsKey(id))
        {
            var name = CfgDataCollection.GetPlaneMiscCfgData(true).GetWeaponId2Name(id);
            var prefabPath = CfgDataCollection.GetPlaneMiscCfgData(true).GetMissilePrefabPathWithPlaneName(CurrentPlaneId, name);
            var prefab = Loader.MissilePrefabLoader(prefabPath);
            dic.Add(id, new[] { Instantiate(prefab), Instantiate(prefab) });
        }
        foreach (var kv in dic)
        {
            kv.Value[0].SetActive(false);
            kv.Value[1].SetActive(false);
        }
        Keeper.SetMissile(id, dic[id]);
    }
}
