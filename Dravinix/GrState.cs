/*
 * Defines the ground AI states that GrAIStateMachine drives. The search state picks the nearest
 * opposing unit and hands off to a cannon or missile attack state; both attack states fall back to
 * search. The global null-target state forces a return to search whenever the target is lost. Each
 * state reaches its unit through stateMachine.entity.groundAction.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GrState
{
    public GrAIStateMachine stateMachine;

    public abstract void AIEnter();

    public abstract bool AIExcute();

    public abstract void AIExit();
}


public class GrTargetNullState : GrState
{
    public override void AIEnter()
    {
    }

    public override bool AIExcute()
    {
        // While no target is found, this re-enters the cached search state every frame; search's
        // enter and exit are empty, so only its scan repeats.
        if (stateMachine.entity.groundAction.target == null)
        {
            stateMachine.ChangeState(typeof(GrSearchTargetState));
            return true;
        }
        return false;
    }

    public override void AIExit()
    {
    }
}


public class GrCannonAttackState : GrState
{
    private float lastEnterTime;

    private float lastFireTime;

    private float cannonDistanceSqr;

    private float fireInterval = 0.2f;

    private float canExcuteTime = 10f;

    public override void AIEnter()
    {
        // The distance is squared once so that per-frame checks can compare against SqrMagnitude
        // without a square root; a distance of 2000 gives 4,000,000.
        cannonDistanceSqr = Mathf.Pow(stateMachine.entity.groundAction.cannonProperty.distance, 2f);
        lastEnterTime = Time.time;
        // Zero lets the first shot go out at once, provided Time.time exceeds the 0.2 s interval.
        lastFireTime = 0f;
    }

    public override bool AIExcute()
    {
        // After 10 seconds in this state it returns to search, which may pick a nearer target.
        if (Time.time - lastEnterTime > canExcuteTime)
        {
            stateMachine.ChangeState(typeof(GrSearchTargetState));
            lastEnterTime = Time.deltaTime;
            return false;
        }
        // Unity's bool conversion is false for a null or destroyed target, so nothing fires in
        // that case.
        if (!stateMachine.entity.groundAction.target)
        {
            return false;
        }
        if (IsTargetInRange(stateMachine.entity.groundAction.target, stateMachine.transform) && Time.time - lastFireTime > fireInterval)
        {
            stateMachine.entity.groundAction.CannonFire();
            lastFireTime = Time.time;
            return false;
        }
        return false;
    }

    public override void AIExit()
    {
    }

    private bool IsTargetInRange(Transform target, Transform myTransform)
    {
        if (target == null || myTransform == null)
        {
            return false;
        }
        if (Vector3.SqrMagnitude(myTransform.position - target.position) <= cannonDistanceSqr)
        {
            return true;
        }
        return false;
    }
}


public class GrMissileAttackState : GrState
{
    private float fireDisSqr;

    private float fireInterval = 30f;

    private float beforeFireTime;

    private float lastFireTime;

    private float lockDistance;

    public override void AIEnter()
    {
        // Timing and range are reread on every entry, so the beforeFireTime countdown restarts
        // each time the state is entered.
        fireInterval = stateMachine.entity.groundAction.groundProperty.attackInterval;
        beforeFireTime = stateMachine.entity.groundAction.groundProperty.beforeAttackTime;
        lockDistance = stateMachine.entity.groundAction.missileProperty.lockDistance;
        fireDisSqr = Mathf.Pow(lockDistance, 2f);
    }

    public override bool AIExcute()
    {
        if (stateMachine.entity.groundAction.missileProperty == null)
        {
            return false;
        }
        if (beforeFireTime >= 0f)
        {
            beforeFireTime -= Time.deltaTime;
        }
        else
        {
            // The global null-target state runs earlier in the same frame and leaves this state
            // when the target is null, so the target is set by this point.
            float num = Vector3.SqrMagnitude(stateMachine.transform.position - stateMachine.entity.groundAction.target.position);
            // lastFireTime survives re-entries because the instance is cached. With a 30 s
            // interval, a shot at t=40 blocks the next one until after t=70. After firing, the
            // state returns to search.
            if (Time.time - lastFireTime > fireInterval && fireDisSqr >= num)
            {
                stateMachine.entity.groundAction.MissileFire();
                stateMachine.ChangeState(typeof(GrSearchTargetState));
                lastFireTime = Time.time;
            }
        }
        return true;
    }

    public override void AIExit()
    {
    }

    /// <summary>
    /// Raycasts on layer mask 2048 (layer 11) up to lockDistance. It reports no sight only when the
    /// first hit is tagged Terrain; a miss counts as visible.
    /// </summary>
    private bool CanSee(Transform src, Transform tar)
    {
        if (src == null || tar == null)
        {
            return false;
        }
        RaycastHit hitInfo;
        if (Physics.Raycast(src.position, tar.position - src.position, out hitInfo, lockDistance, 2048) && hitInfo.transform.tag == "Terrain")
        {
            return false;
        }
        return true;
    }
}


public class GrSearchTargetState : GrState
{
    public override void AIEnter()
    {
    }

    public override bool AIExcute()
    {
        // Blue units hunt the enemy list and Red units the friend list; any other camp keeps its
        // current target.
        Camps camp = stateMachine.entity.groundAction.camp;
        if (camp == Camps.Blue)
        {
            stateMachine.entity.groundAction.target = GetTarget(MonoSingleton<GameInfo>.inst.enemyUnitMangerList);
        }
        else if (camp == Camps.Red)
        {
            stateMachine.entity.groundAction.target = GetTarget(MonoSingleton<GameInfo>.inst.friendUnitMangerList);
        }
        if (stateMachine.entity.groundAction.target != null)
        {
            if (stateMachine.entity.groundAction.groundProperty.isCannon)
            {
                stateMachine.ChangeState(typeof(GrCannonAttackState));
            }
            else
            {
                stateMachine.ChangeState(typeof(GrMissileAttackState));
            }
        }
        return true;
    }

    public override void AIExit()
    {
    }

    private Transform GetTarget(List<UnitManager> targetList)
    {
        // The squared-distance cap of 1e8 equals 10,000 units, so nothing farther is ever picked;
        // an empty list yields null.
        float num = 1E+08f;
        Transform result = null;
        foreach (UnitManager target in targetList)
        {
            float num2 = Vector3.SqrMagnitude(target.transform.position - stateMachine.transform.position);
            if (num2 < num)
            {
                num = num2;
                result = target.transform;
            }
        }
        return result;
    }
}
