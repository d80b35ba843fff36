/*
 * Builds a missile battery unit, except in the naval labs mode, where the whole build, including
 * the base step, is skipped. The first build instantiates the missile model under this object and
 * hooks its model keeper to the virtual barrel; later builds reuse it.
 */
using UnityEngine;
using System.Collections.Generic;


public class MissileBatteryHierarchyKeeper : Dravinix.BatteryHierarchyKeeper
{
    private MissileBatteryModelHierarchyKeeper hierarchyKeeper;

    public override void BuildUnit(Dictionary<byte, object> parameters, bool revive)
    {
        if (Dravinix.BattleContext.GameMode == Dravinix.GameMode.LABS_NAVAL_BATTLE)
            return;

        if (ModelObj == null)
        {
            //如果模型不存在，则生成模型，并把索引赋给模型root
            GameObject modelWeapon = Loader.GameEctPrefabLoader("BatteryModel_Missile");
            // If the prefab fails to load, ModelObj stays null and the next build tries again.
            if (modelWeapon != null)
            {
                ModelObj = GameObject.Instantiate(modelWeapon, this.transform) as GameObject;
                ModelObj.name = "Model";
                ModelObj.transform.localPosition = Vector3.zero;
                ModelObj.transform.localRotation = Quaternion.identity;
                Model = ModelObj.transform;

                hierarchyKeeper = Model.GetComponent<MissileBatteryModelHierarchyKeeper>();
                if (hierarchyKeeper != null)
                {
                    hierarchyKeeper.SetUp(this.VirtualBarrel);
                }
            }
        }

        if (hierarchyKeeper != null)
        {
            // Reset runs on every build, including revives, not only when the model is created.
            hierarchyKeeper.Reset();
        }

        base.BuildUnit(parameters, revive);
    }

    public void ReloadMissileModel(float delay)
    {
        if (hierarchyKeeper != null)
        {
            hierarchyKeeper.ReloadMissileModel(delay);
        }
    }
}
