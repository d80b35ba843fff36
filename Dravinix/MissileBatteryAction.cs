/*
 * Runs an anti-air missile battery on the master client. Each Update either searches for the
 * nearest enemy unit with no terrain in the way, or, while holding a target, aims at it and fires.
 * A target is dropped once it leaves LockDistance. Each shot spawns a local missile aimed slightly
 * off the target, then sends the launch to the network through Game.CloudContainer.MissileFire.
 * The battery's reload-model animation is started for part of the reload interval. The next
 * interval is re-rolled after every shot.
 */
using UnityEngine;

/// <summary>
/// 防空导弹单位
/// </summary>
public class MissileBatteryAction : BatteryActionBase
{
    private UnitManager preTarget;
    private Vector3 preTargetPos;

    /// <summary>
    /// 上一次发射导弹的时间
    /// </summary>
    private float lastFireMissileTime = 0;

    /// <summary>
    /// 发射间隔(s)
    /// </summary>
    private float reloadTime = 0;

    /// <summary>
    /// 原始发射间隔
    /// </summary>
    private float originReloadTime = 0;

    /// <summary>
    /// 当前的目标
    /// </summary>
    private UnitManager targetUnitMnager = null;

    #region constructor..

    /// <summary>
    /// 构造函数
    /// </summary>
    public MissileBatteryAction()
    {
    }

    #endregion

    /// <summary>
    /// Awake
    /// </summary>
    protected void Awake()
    {
        // The component starts disabled in Awake.
        this.enabled = false;
    }

    /// <summary>
    /// 发射导弹
    /// </summary>
    private void MissileFire()
    {
        var from = this.VirtualBarrel.muzzleTrans.position;
        // The target is not null-checked here; only FireToTarget calls this method, and it does so
        // after confirming a target.
        var dest = this.targetUnitMnager.Keeper.Root.position;
        var deltaPos = dest - transform.position;
        var distance = deltaPos.magnitude;

        //一定的角度的衍生目标位置
        var direction = deltaPos.normalized;
        var vOffset = Vector3.Cross(direction, Vector3.up);
        // Spinning the perpendicular vector by a random angle about the line of fire places the
        // aim point anywhere on a ring around the target.
        vOffset = Quaternion.AngleAxis(Random.Range(0f, 360f), direction) * vOffset;
        vOffset = vOffset.normalized;
        // The ring radius is distance times the tangent of an integer angle from 10 to 14 degrees.
        // E.g. 1000 units at 10 degrees gives about 176 units of offset.
        var offsetDistance = distance * Mathf.Tan(Random.Range(10, 15) * Mathf.Deg2Rad);
        var posOffset = dest + vOffset * offsetDistance;

        var rot = Quaternion.LookRotation(posOffset - from);

        // The id is incremented before use so the local missile and the network message carry the
        // same new id.
        LastMissileFireId++;
        // The spawn position comes from the overridden GetMissileFirePosition, i.e. the muzzle, so
        // the weapon id and side arguments have no effect here.
        MissileFire_Base(LastMissileFireId, UnitManager, MissilePropertyToAir, 0, Vector3.zero,
            GetMissileFirePosition(0,true), rot, targetUnitMnager, true);

        // The shared parameter dictionary is overwritten in place for each shot, so values from
        // the previous launch are replaced key by key.
        MissileFireParameters[207] = this.UnitManager.HashCode;
        MissileFireParameters[120] = (int)MissilePropertyToAir.Id;
        MissileFireParameters[121] = Time.realtimeSinceStartup;
        MissileFireParameters[173] = (int)LastMissileFireId;
        MissileFireParameters[209] = targetUnitMnager != null ? targetUnitMnager.HashCode : 0;
        MissileFireParameters[125] = true;
        Game.CloudContainer.MissileFire(MissileFireParameters);

        var hierarchyKeeper = BatteryHierarchyKeeper as MissileBatteryHierarchyKeeper;
        if (hierarchyKeeper != null)
        {
            // reloadTime still holds the interval rolled after the previous shot. The reload
            // animation lasts 60% of it.
            hierarchyKeeper.ReloadMissileModel(reloadTime * 0.6f);
        }
    }

    protected override Vector3 GetMissileFirePosition(int weaponId, bool isLeft)
    {
        return VirtualBarrel.muzzleTrans.position;
    }

    protected override Quaternion GetMissileFireRotation(int weaponId, bool isLeft)
    {
        return VirtualBarrel.muzzleTrans.rotation;
    }

    /// <summary>
    /// 如果锁定的目标和自己之间有障碍物，丢弃目标
    /// </summary>
    private void CheckObstacleBetweenTarget()
    {
        var hasObstacle = false;
        if (this.targetUnitMnager != null)
        {
            hasObstacle = HasObstacle(this.targetUnitMnager);
        }

        if (hasObstacle)
        {
            this.targetUnitMnager = null;
        }
    }

    private bool HasObstacle(UnitManager unit)
    {
        // A null unit counts as blocked, so it is never chosen as a target.
        var retVal = true;
        if (unit != null)
        {
            // The ray goes toward the unit for up to LockDistance and only tests the terrain
            // layer. Any terrain hit along it marks the unit as obstructed.
            retVal = Physics.Raycast(this.transform.position, unit.Keeper.Root.position - this.transform.position,
                this.MissilePropertyToAir.LockDistance, Dravinix.LayerMgr.LayerMask_Terrain);
        }

        return retVal;
    }

    /// <summary>
    /// Update
    /// </summary>
    public override void Update()
    {
        if (!IsAlive)
        {
            return;
        }

        // Only the master client runs targeting and firing. Other clients learn of launches
        // through the network message sent in MissileFire.
        if (!Dravinix.BattleContext.IsMasterClient)
        {
            return;
        }
        
        if (MonoSingleton<Dravinix.BattleManager>.Inst.IsInMovie)
        {
            return;
        }

        if (Dravinix.BattleContext.GameMode == Dravinix.GameMode.LABS_NAVAL_BATTLE
            && !NavalBattleController.IsCreatedEnemyNPC)
        {
            return;
        }

        // AimTarget runs before FireToTarget because it may drop an out-of-range target.
        // FireToTarget then sees null and holds fire.
        if (this.targetUnitMnager)
        {
            AimTarget();

            FireToTarget();
        }
        else
        {
            SearchTarget();
        }
    }

    /// <summary>
    /// 瞄准目标
    /// </summary>
    private void AimTarget()
    {
        if (this.targetUnitMnager != null)
        {
            if (this.preTarget != this.targetUnitMnager)
            {
                this.preTarget = this.targetUnitMnager;
                this.preTargetPos = this.preTarget.Keeper.Root.position;
            }

            var position = this.targetUnitMnager.Keeper.Root.position;
            var dist = Vector3.SqrMagnitude(this.VirtualBarrel.muzzleTrans.position - position);
            // Squared lengths are compared to avoid a square root. E.g. LockDistance 500 allows a
            // squared distance up to 250000.
            if (dist <= (this.MissilePropertyToAir.LockDistance * this.MissilePropertyToAir.LockDistance))
            {
                this.VirtualBarrel.AimAtTargetPos(position);
                this.preTargetPos = this.preTarget.Keeper.Root.position;
            }
            else
            {
                // Dropping the target makes the next Update search again.
                targetUnitMnager = null;
            }
        }
    }

    /// <summary>
    /// 搜索目标
    /// </summary>
    private void SearchTarget()
    {
        //搜索范围内的单位
        var unitList = Dravinix.BattleContext.GetAllUnits();
        if (unitList != null)
        {
            UnitManager searchTarget = null;
            var minDistance = float.MaxValue;
            foreach (var tmpUnit in unitList)
            {
                // Units not in an enemy camp relative to this battery are skipped.
                if (!Dravinix.BattleContext.IsEnemyCampCur(UnitManager.Camp, tmpUnit.Camp))
                {
                    continue;
                }
                var dist = Vector3.SqrMagnitude(tmpUnit.Keeper.Root.position - this.transform.position);
                // The obstacle raycast runs only for units closer than the best so far, which
                // limits raycasts. The search has no range limit; a far target is dropped by
                // AimTarget on the next frame.
                if (dist < minDistance)
                {
                    var hasObstacle = HasObstacle(tmpUnit);
                    if (hasObstacle)
                    {
                        continue;
                    }
                    
                    minDistance = dist;
                    searchTarget = tmpUnit;
                }
            }

            // An empty list, or one with no unobstructed enemy, leaves the battery without a
            // target.
            targetUnitMnager = searchTarget;
        }
    }

    /// <summary>
    /// 发射导弹
    /// </summary>
    private void FireToTarget()
    {
        //如果发射间隔>=预定义的发射间隔并且射程内有目标单位，设置生成对应的导弹
        if (this.targetUnitMnager != null
            && this.lastFireMissileTime + this.reloadTime <= Time.time
            && IsTargetInMissileRange())
        {
            MissileFire();
            this.lastFireMissileTime = Time.time;
            // The next interval is the base interval scaled by a factor from 0.5 to 1.5. E.g. a
            // base of 4 s gives 2 to 6 s.
            this.reloadTime = this.originReloadTime * (1 + Random.Range(-0.5f, 0.5f));
        }
    }

    /// <summary>
    /// 目标是否在导弹射程内
    /// </summary>
    /// <returns></returns>
    private bool IsTargetInMissileRange()
    {
        if (targetUnitMnager == null)
        {
            return false;
        }
        //自己和目标点之间的距离
        var distance =
            Vector3.SqrMagnitude(this.VirtualBarrel.muzzleTrans.position -
            targetUnitMnager.Keeper.Root.position);
        if (distance > this.MissilePropertyToAir.LockDistance * this.MissilePropertyToAir.LockDistance)
        {
            return false;
        }
        return true;
    }
}
