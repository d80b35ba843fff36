using UnityEngine;

public class CannonBatteryAction : BatteryActionBase
{
}
