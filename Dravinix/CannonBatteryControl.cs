/*
 * Puts this cannon battery object on the fight-unit layer when it starts.
 */
using UnityEngine;
using Dravinix;

public class CannonBatteryControl : MonoBehaviour
{
    private void Start()
    {
        gameObject.layer = LayerMgr.Layer_FightUnit;
    }
}
