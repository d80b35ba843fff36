using System.Collections.Generic;
using Dravinix;
using UnityEngine;

/// <summary>
/// 飞机检查导弹威胁，发射诱饵干扰
/// </summary>
public class FireDecoyState : State
{
    //检查飞机火焰追踪的区域
    static float beFiringAwareDistance = Mathf.Pow(900, 2);
    //检查导弹威胁间隔
    static float DetectMissileInterval = 0.5f;
    //检查到有威胁时，间隔加大，以便玩家反应
    static float DetectMissileFreeze = 3f;

    float nextDetectMissileTime = 0;

    public FireDecoyState() { }

    public void AIEnter(AIEntity entity)
    {
        // Entering waits the full 3-second freeze before the first check, so the AI never drops a
        // decoy right away.
        nextDetectMissileTime = Time.time + DetectMissileFreeze;
    }

    public bool AIExcute(AIEntity entity)
    {
        DetectMissile(entity);
        return false;
    }

    public void AIExit(AIEntity entity) { }

    /// <summary>
    /// 检查导弹威胁，发射诱饵规避导弹
    /// </summary>
    private void DetectMissile(AIEntity entity)
    {
        if (Time.time < nextDetectMissileTime)
        {
            //还在检查导弹的冻结时间内
            return;
        }

        // A per-entity interval also limits checks, and its timestamp is only refreshed when a
        // missile is found nearby.
        if (Time.time - entity.flameTraceLastJudgeTime < entity.flameTraceIntevalTime)
        {
            //还没过判断诱饵的间隔时间
            return;
        }

        bool isMissileNearby = false;
        List<MissileTrace> missileInScene = BattleContext.GetMissileList();
        for (int i = 0; i < missileInScene.Count; i++)
        {
            MissileTrace missile = missileInScene[i];
            // Missiles are matched to this plane by comparing UnitManager hash codes.
            if (missile.TargetUnitManager != null &&
                missile.TargetUnitManager.HashCode == entity.aiPlaneAction.UnitManager.HashCode)
            {
                //这个导弹的目标是这个单位
                if ((missile.transform.position - entity.AITrans.position).sqrMagnitude < beFiringAwareDistance)
                {
                    isMissileNearby = true;
                    break;
                }
            }
        }

        if (isMissileNearby)
        {
            entity.flameTraceLastJudgeTime = Time.time;
            // Finding a missile does not always mean a decoy; flameTraceProb is the chance of one,
            // for example 0.45 fires on 45% of detections.
            if (UnityEngine.Random.value < entity.flameTraceProb)
            {
                //发射诱饵规避导弹
                entity.aiPlaneAction.DecoyFire();
            }
        }

        if (isMissileNearby)
        {
            // After a threat the next check waits 3 seconds instead of 0.5.
            nextDetectMissileTime = Time.time + DetectMissileFreeze;
        }
        else
        {
            nextDetectMissileTime = Time.time + DetectMissileInterval;
        }
    }

}
