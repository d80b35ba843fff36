using UnityEngine;

namespace Dravinix
{
    public abstract class BatteryHierarchyKeeper : UnitHierarchyKeeper
    {
        // Set on the prefab; the battery action aims and fires through it.
        public VirtualBarrel VirtualBarrel;
        // The loaded weapon model under this keeper.
        protected GameObject ModelObj;
    }
}
