using UnityEngine;

namespace Dravinix
{
    public abstract class BatteryHierarchyKeeper : UnitHierarchyKeeper
    {
    }
}
