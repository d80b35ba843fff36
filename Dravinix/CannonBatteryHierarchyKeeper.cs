using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeper of an anti-air cannon: loads the cannon model once and lets it follow the barrel.
/// </summary>
public class CannonBatteryHierarchyKeeper : Dravinix.BatteryHierarchyKeeper
{
    public override void BuildUnit(Dictionary<byte, object> parameters, bool revive)
    {
        // In labs naval battle mode the whole build is skipped, as for missile batteries.
        if (Dravinix.BattleContext.GameMode == Dravinix.GameMode.LABS_NAVAL_BATTLE)
            return;

        if (ModelObj == null)
        {
            GameObject modelWeapon = Loader.GameEctPrefabLoader("BatteryModel_Cannon");
            if (modelWeapon != null)
            {
                ModelObj = GameObject.Instantiate(modelWeapon, this.transform) as GameObject;
                ModelObj.name = "Model";
                ModelObj.transform.localPosition = Vector3.zero;
                ModelObj.transform.localRotation = Quaternion.identity;
                Model = ModelObj.transform;

                var hierarchyKeeper = Model.GetComponent<CannonBatteryModelHierarchyKeeper>();
                if (hierarchyKeeper != null)
                {
                    hierarchyKeeper.SetUp(this.VirtualBarrel);
                }
            }
        }

        base.BuildUnit(parameters, revive);
    }
}
