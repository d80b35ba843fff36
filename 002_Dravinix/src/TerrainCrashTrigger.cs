using UnityEngine;

/// <summary>
/// Destroys local units that enter the terrain trigger; AI ground units and remote player planes
/// are left alone.
/// </summary>
public class TerrainCrashTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.transform.root.GetComponent<UnitManager>() != null)
        {
            UnitManager um = col.transform.root.GetComponent<UnitManager>();
            if (um.unitAction.unitType != UnitType.AIGround && um.unitAction.unitType != UnitType.RemotePlayerPlane)
            {                
                // Damage is set to 10 over the starting HP, so that one hit is always lethal.
                um.ApplyDamage(string.Empty, um.unitAction.unitProperty.OriginalHP+10, DamageSource.Unknown);
            }
        }
    }
}
