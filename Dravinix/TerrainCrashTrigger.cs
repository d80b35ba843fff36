using UnityEngine;

/// <summary>
/// Destroys local planes that enter the terrain trigger; ground units and mirrors of remote units
/// are left alone.
/// </summary>
public class TerrainCrashTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.transform.root.GetComponent<UnitManager>() != null)
        {
            UnitManager um = col.transform.root.GetComponent<UnitManager>();
            if (um.UnitType == Dravinix.UnitType.Plane && !um.IsMirror)
            {                
                // Damage is set to 10 over the starting HP, so that one hit is always lethal.
                um.ApplyDamage(string.Empty, um.unitAction.OriginalHp+10, DamageSource.Unknown);
            }
        }
    }
}
