/*
 * Fires one or two missiles at the current target, keeping the aim predicted on every tick. The
 * first missile goes out on the next tick, and later ones follow at random 0.5 or 1 second gaps.
 * When the count reaches zero the state picks the next state by distance and returns true.
 */
using Dravinix;
using UnityEngine;

/// <summary>
/// 飞机导弹开火的逻辑
/// </summary>
public class MissileFireState : State
{
    const float doubleFireProb = 0.7f;
    const float doubleFireInterval = 10;//使用双发分发前，距离上次发射的最小间隔

    int fireMissileCnt = 0;                  //导弹数量，少于等于0时结束状态
    float fireNextMissileTime = 0;           //下次发射导弹的时间


    public MissileFireState() { }


    public void AIEnter(AIEntity entity)
    {
        if (AIUtilities.CanFireMissile(entity))
        {
            // Only robot AIs can roll a double shot; every other AI fires one missile.
            if (entity.isRobotAI)
                fireMissileCnt = NeedDoubleFire(entity) ? 2 : 1;
            else
                fireMissileCnt = 1;
            fireNextMissileTime = Time.time;
        }
        else
        {
            // A zero count makes the first execute leave the state at once.
            fireMissileCnt = 0;
        }
    }

    public bool AIExcute(AIEntity entity)
    {
        doRobotFireRotate(entity);

        if (fireMissileCnt > 0)
        {
            if (Time.time > fireNextMissileTime)
            {
                fireMissileCnt--;
                FireMissile(entity);

                if (fireMissileCnt > 0)
                {
                    // No wait is scheduled after the last missile, because the count is already
                    // zero.
                    fireNextMissileTime = Time.time + GetEachMissileInterval();
                }
            }
            return false;
        }
        else
        {
            AIUtilities.ChangeStateByDistance(entity);
            return true;
        }
    }

    public void AIExit(AIEntity entity) { }

    private void FireMissile(AIEntity entity)
    {
        entity.lastFireMissileTime = Time.time;
        entity.aiPlaneAction.MissileFire(entity.targetUnitManager);
    }
    /// <summary>
    /// 开火时需要的开火方向预判
    /// </summary>
    /// <param name="entity"></param>
    private void doRobotFireRotate(AIEntity entity)
    {
        AIUtilities.setRotateDirection_predict(entity, entity.searchRotateSpeed);
    }

    /// <summary>
    /// 满足双发条件，随机发双发
    /// </summary>
    /// <returns></returns>
    private bool NeedDoubleFire(AIEntity entity)
    {
        bool isNeed = false;
        float prob = UnityEngine.Random.value;
        // A double shot needs a roll above 0.3, about a 70% chance, and at least 10 seconds since
        // this entity last fired.
        if (prob > 0.3f && entity.lastFireMissileTime + doubleFireInterval < Time.time)
        {
            isNeed = true;
        }
        return isNeed;
    }

    private float GetEachMissileInterval()
    {
        //随机返回一个时间间隔
        return UnityEngine.Random.value < 0.5f ? 0.5f : 1f;
    }
}
