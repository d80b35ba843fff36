using Dravinix;
using UnityEngine;

/// <summary>
/// 防空炮单位: on the master client it takes the nearest enemy within cannon range that no terrain
/// hides, turns its barrel to it and fires bursts as long as the cannon's heat time, cooling down
/// for the cannon's cold time between them. Each burst is reported, so the other clients shoot
/// it as a mirror.
/// </summary>
public class CannonBatteryAction : BatteryActionBase
{
    private UnitManager _target;
    private float _burstEndTime;
    private float _nextBurstTime;
    private float _lastShotTime;

    public override void InitUnitAction(UnitManager unitManager, System.Collections.Generic.Dictionary<byte, object> parameters)
    {
        base.InitUnitAction(unitManager, parameters);
        object value;
        if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.CannonProperty, out value))
            CannonProperty = value as CannonProperty;
    }

    protected override Vector3 GetCannonFirePosition()
    {
        return VirtualBarrel.muzzleTrans.position;
    }

    protected override Quaternion GetCannonFireRotation()
    {
        return VirtualBarrel.muzzleTrans.rotation;
    }

    public override void Update()
    {
        if (!BattleContext.IsMasterClient)
        {
            base.Update();
            return;
        }
        if (!IsAlive || MonoSingleton<BattleManager>.Inst.IsInMovie)
            return;

        if (!_target || !CanHit(_target))
            _target = SearchTarget();
        if (_target == null)
            return;

        VirtualBarrel.AimAtTargetPos(_target.Keeper.Root.position);
        if (Time.time >= _nextBurstTime)
            StartBurst();
        if (Time.time < _burstEndTime && Time.time - _lastShotTime > CannonProperty.SparkInterval)
        {
            _lastShotTime = Time.time;
            CannonFire_Base(UnitManager, CannonProperty, GetCannonFirePosition(), GetCannonFireRotation(), LastCannonFireId, true);
        }
    }

    private bool CanHit(UnitManager unit)
    {
        var toUnit = unit.Keeper.Root.position - transform.position;
        return toUnit.sqrMagnitude <= CannonProperty.Distance * CannonProperty.Distance
            && !Physics.Raycast(transform.position, toUnit, toUnit.magnitude, LayerMgr.LayerMask_Terrain);
    }

    private UnitManager SearchTarget()
    {
        UnitManager nearest = null;
        var minDistance = float.MaxValue;
        foreach (var unit in BattleContext.GetAllUnits())
        {
            if (!BattleContext.IsEnemyCampCur(UnitManager.Camp, unit.Camp))
                continue;
            var distance = Vector3.SqrMagnitude(unit.Keeper.Root.position - transform.position);
            if (distance < minDistance && CanHit(unit))
            {
                minDistance = distance;
                nearest = unit;
            }
        }
        return nearest;
    }

    private void StartBurst()
    {
        _burstEndTime = Time.time + CannonProperty.HotTime;
        _nextBurstTime = _burstEndTime + CannonProperty.ColdTime;
        LastCannonFireId++;
        // The keys are the protocol codes of a cannon fire report, as the player plane sends them.
        CannonFireParameters[207] = UnitManager.HashCode;
        CannonFireParameters[120] = (int)CannonProperty.Id;
        CannonFireParameters[127] = true;
        CannonFireParameters[121] = Time.realtimeSinceStartup;
        CannonFireParameters[128] = (float)CannonProperty.HotTime;
        CannonFireParameters[173] = (int)LastCannonFireId;
        Game.CloudContainer.CannonFire(CannonFireParameters);
    }
}
