using UnityEngine;

public class CannonBatteryHierarchyKeeper : Dravinix.BatteryHierarchyKeeper
{
}
