/*
 * Moves a pooled cannon shell and resolves what it hits. InitBullet must run before the first
 * Update, because Update reads the cannon property. Update advances the shell and recycles it once
 * it passes its range. OnTriggerEnter picks the explosion by the layer hit and, on the firing
 * client, sends ApplyDamage to the cloud before returning the shell to the pool.
 */
using System.Collections.Generic;
using Dravinix;
using UnityEngine;

/// <summary>
/// A cannon shell: flies straight on at the cannon's speed until it has covered the cannon's
/// range, and bursts on the first enemy unit, terrain or water its collider (the cannon's
/// precision in size) touches. Only the shooter's own client (isLocal) reports the damage.
/// </summary>
public class BulletMove : MonoBehaviour
{
    public BoxCollider MyCollider;

    private UnitManager _attacker;
    private int _attackerHashCode;
    private Camp _attackerCamp;
    private CannonProperty _cannonProperty;
    private int _fireId;
    private bool _isLocal;
    private float _flown;
    private readonly Dictionary<byte, object> _applyDamageParameters = new Dictionary<byte, object>();

    public void InitBullet(UnitManager attacker, CannonProperty cannonProperty, int fireId, bool isLocal)
    {
        // Hash code and camp are copied now, so the damage report and the enemy test don't read
        // the attacker later.
        _attacker = attacker;
        _attackerHashCode = attacker.HashCode;
        _attackerCamp = attacker.Camp;
        _cannonProperty = cannonProperty;
        _fireId = fireId;
        _isLocal = isLocal;
        // Reset because pooled shells are reused and would otherwise start with the distance of
        // their last flight.
        _flown = 0;
        MyCollider.size = Vector3.one * cannonProperty.ColliderSize;
    }

    private void Update()
    {
        // Moves along the shell's own z axis. At Speed 1000 and 0.02 s frames it moves 20 per
        // frame, so a Distance of 2000 is passed on the 101st frame.
        float step = _cannonProperty.Speed * Time.deltaTime;
        transform.Translate(0, 0, step);
        _flown += step;
        if (_flown > _cannonProperty.Distance)
            Recycle();
    }

    private void OnTriggerEnter(Collider other)
    {
        int layer = other.gameObject.layer;
        if (layer == LayerMgr.Layer_Terrain)
        {
            Dravinix.ExplosionManager.Inst.CannonExplosion_HitTerrain(transform.position);
            Recycle();
        }
        else if (layer == LayerMgr.Layer_Water)
        {
            Dravinix.ExplosionManager.Inst.CannonExplosion_HitWater(transform.position);
            Recycle();
        }
        else if (layer == LayerMgr.Layer_FightUnit)
        {
            // The unit may sit on the collider itself or on the root of its hierarchy.
            var target = other.GetComponent<UnitManager>() ?? other.transform.root.GetComponent<UnitManager>();
            // Hits on the attacker or on a non-enemy are ignored, and the shell keeps flying.
            if (target == null || target == _attacker || !BattleContext.IsEnemyCampCur(target.Camp, _attackerCamp))
                return;
            Dravinix.ExplosionManager.Inst.CannonExplosion_HitOther(transform.position, transform.rotation);
            // Every client shows the explosion, but only the firing client sends the damage
            // report.
            if (_isLocal)
                ApplyDamage(target);
            Recycle();
        }
    }

    private void ApplyDamage(UnitManager target)
    {
        // The dictionary is reused for every hit of this shell and refilled in full each time.
        _applyDamageParameters[CloudMsgKey.HashCode] = target.HashCode;
        _applyDamageParameters[CloudMsgKey.DamageSource] = (byte)Dravinix.DamageSource.Cannon;
        _applyDamageParameters[CloudMsgKey.WeaponId] = (int)_cannonProperty.Id;
        _applyDamageParameters[CloudMsgKey.Damage] = (float)_cannonProperty.Damage;
        _applyDamageParameters[CloudMsgKey.AttackerHashCode] = _attackerHashCode;
        _applyDamageParameters[CloudMsgKey.ClientTime] = Time.realtimeSinceStartup;
        _applyDamageParameters[CloudMsgKey.FireId] = _fireId;
        // The box is a cube with sides of the cannon's ColliderSize, so its x side is that size.
        _applyDamageParameters[CloudMsgKey.ColliderSize] = MyCollider.size.x;
        Game.CloudContainer.ApplyDamage(_applyDamageParameters);
    }

    private void Recycle()
    {
        // Hands the shell back to its pool; the next InitBullet sets it up again.
        UnityObjectPool.GenericPoolManager<BulletMove>.DestroyPooled(this);
    }
}
