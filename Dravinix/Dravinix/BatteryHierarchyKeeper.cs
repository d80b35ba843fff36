using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// Keeper of a battery: its barrel and the model that is loaded onto it.
    /// </summary>
    public abstract class BatteryHierarchyKeeper : UnitHierarchyKeeper
    {
        public VirtualBarrel VirtualBarrel;
        protected GameObject ModelObj;

        protected override void OnValidate()
        {
            base.OnValidate();
            if (VirtualBarrel == null)
            {
                VirtualBarrel = GetComponentInChildren<VirtualBarrel>();
            }
        }
    }
}
