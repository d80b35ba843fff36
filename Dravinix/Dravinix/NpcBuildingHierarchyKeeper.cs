/*
 * Tears down an NPC building: a built one is removed or hidden with its destroy effect, otherwise
 * its root is deactivated.
 */
using UnityEngine;

namespace Dravinix
{
    public class NpcBuildingHierarchyKeeper : UnitHierarchyKeeper
    {
        private BuildingEffect buildingEffect;
        public GameObject ModelObject;

        public override void DestroyUnit()
        {
            if (IsBuild)
            {
                DestroyOrHideGameObject();
                buildingEffect.DoDestroyEffect();
            }
            else
            {
                RootObj.SetActive(false);
            }
            // Base teardown runs on either path.
            base.DestroyUnit();
        }
    }
}
