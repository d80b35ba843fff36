/*
 * Governs the far-range stage of evasion. On entry it switches the entity to farBehaviourList and
 * at once draws a behaviour, a duration and a target rotation, so steering has a goal from the
 * first tick. Each tick it first checks whether EnemyAIUtil allows searching, moving to
 * SearchTargetState, or whether the target is within aware distance, moving to
 * RunAwayPlayerFollowState. Otherwise it re-picks when the duration has elapsed and steers toward
 * the cached rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunAwayPlayerFollowFarState : State
{
    private static RunAwayPlayerFollowFarState single;
    private RunAwayPlayerFollowFarState()
    {
        behaviourTimeList.Clear();
        behaviourTimeList.Add(6);
        behaviourTimeList.Add(8);
        behaviourTimeList.Add(10);
        behaviourTimeList.Add(12);
        behaviourTimeList.Add(14);
    }
    
    public static List<float> behaviourTimeList = new List<float>{  };
    
    //获得单例
    public static RunAwayPlayerFollowFarState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowFarState();
        }
        return single;
    }
    
    public void AIEnter(AIEntity entity)
    {
        entity.lastEnterStateTime = Time.time;
        // lastRotateTime is stamped rather than zeroed, because a full pick happens right here and
        // must run its whole duration.
        entity.lastRotateTime = Time.time;
        entity.behaviourList = entity.farBehaviourList;

        entity.currentAIBehaviour = getCommandPara_new(ref entity);
        entity.currentAIBehaviour.time = getBehaviourTime();
        entity.lastRunAwayQuaternion =  EnemyAIUtil.doCommand_new2(entity.currentAIBehaviour, ref entity);

        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowFarState");
    }
    
    public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowFarState");
        
        // Checks run in order, so a search opportunity wins over the aware-distance handover.
        if (EnemyAIUtil.canSearchTime(ref entity))
        {
            entity.sm.ChangeState(SearchTargetState.Instance());
            return false;
        }
        
        //是否进入追赶状态
        if (EnemyAIUtil.IsInAwareDistance(ref entity))
        {
            //break away the weapon damage range
            entity.sm.ChangeState(RunAwayPlayerFollowState.Instance());
            return false;
        }
        
        //三个命令里选一个
        if (entity.lastRotateTime + entity.currentAIBehaviour.time < Time.time)
        {
            entity.lastRotateTime = Time.time;
            entity.currentAIBehaviour = getCommandPara_new(ref entity);
            entity.currentAIBehaviour.time = getBehaviourTime();
            entity.lastRunAwayQuaternion =  EnemyAIUtil.doCommand_new2(entity.currentAIBehaviour, ref entity);
        }
        float speed = entity.otherRotateSpeed;
        EnemyAIUtil.setRotateDirection_new2(ref entity, entity.lastRunAwayQuaternion, speed);

        return true;
    }
    
    //退出此状态时触发
    public void AIExit(AIEntity entity)
    {
        entity.lastRandomSignal = Vector3.zero;
    }

    //获取巡逻行为的时间和行为
    public static float getBehaviourTime()
    {
        int count = behaviourTimeList.Count;
        // The integer overload of Random.Range excludes its maximum, so indices run from 0 to
        // count - 1.
        int idx = Random.Range(0, count);

        //每次执行命令时间 0
        return behaviourTimeList[idx];
    }

    /// <summary>
    /// No left/right flipping here: the entity's current list is sampled as is, and a null list
    /// yields a default AIBehaviour.
    /// </summary>
    private AIBehaviour getCommandPara_new(ref AIEntity entity)
    {
        AIBehaviour behaviour = new AIBehaviour();

        if (entity.behaviourList != null)
        {
            behaviour = EnemyAIUtil.getBehaviour(entity.behaviourList);
        }

        return behaviour;
    }
}
