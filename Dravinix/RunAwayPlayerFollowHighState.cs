/*
 * Runs a follow stage of evasion that weaves left or right. After the search, aware-distance and
 * near-target checks, it spends an opening interval rolling a random side. It then draws
 * behaviours from leftBehaviourList or rightBehaviourList according to currentLeft and steers
 * toward the rotation EnemyAIUtil builds from each. The helpers that change currentLeft touch no
 * list; updateBehaviourListByDistance turns the flag into the list used at the next draw.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunAwayPlayerFollowHighState : State
{
    private static RunAwayPlayerFollowHighState single;
    private float distanceSqrm = 2000*2000;
    private RunAwayPlayerFollowHighState()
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
    public static RunAwayPlayerFollowHighState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowHighState();
        }
        return single;
    }
    
    public void AIEnter(AIEntity entity)
    {
        entity.lastEnterStateTime = Time.time;
        // Zeroing lastRotateTime lets the first check after the opening interval re-pick as soon
        // as game time exceeds the current duration.
        entity.lastRotateTime = 0;
        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowHighState");
    }
    
    public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowHighState");
        
        // The exits are tested in a fixed order: searching first, then leaving aware distance for
        // the far state, then closing in for the near state.
        if (EnemyAIUtil.canSearchTime(ref entity))
        {
            entity.sm.ChangeState(SearchTargetState.Instance());
            return false;
        }
        
        if (!EnemyAIUtil.IsInAwareDistance(ref entity))
        {
            entity.sm.ChangeState(RunAwayPlayerFollowFarState.Instance());
            return false;
        }
        
        if (EnemyAIUtil.isNearTarget(ref entity))
        {
            entity.sm.ChangeState(RunAwayPlayerFollowNearState.Instance());
            return false;
        }
        
        // During the opening interval only currentLeft is rolled; since the list is rebuilt from
        // that flag at each pick, the last roll decides the first side used.
        if(entity.lastEnterStateTime + entity.startRunAwayFollowTimeInterval > Time.time)
        {
            entity.lastChangeDirectionTime = Time.time;
            changeBehaviourListRandom(ref entity);
            return true;
        }
        
        if (entity.lastRotateTime + entity.currentAIBehaviour.time < Time.time)
        {
            entity.lastRotateTime = Time.time;
            entity.currentAIBehaviour = getCommandPara_new(ref entity);
            entity.currentAIBehaviour.time = getBehaviourTime();
            entity.lastRunAwayQuaternion = EnemyAIUtil.doCommand_new2(entity.currentAIBehaviour, ref entity);
        }
        
        // Steers every tick toward the rotation cached at the last pick.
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
        // The float bound just under count keeps the truncated index within 0 to count - 1, e.g. 0
        // to 4 for five durations.
        int idx = (int)Random.Range(0, count-0.01f);
        
        //每次执行命令时间 0
        return behaviourTimeList[idx];
    }
    
    /// <summary>
    /// Treats the list as consecutive slots from lastRotateTime and returns the first still
    /// running; once all have ended it resets lastRotateTime, clears the current command and
    /// returns a default AIBehaviour.
    /// </summary>
    private AIBehaviour getCommandPara(ref AIEntity entity)
    {
        List<AIBehaviour> behaviouList = entity.behaviourList;
        AIBehaviour behaviour = new AIBehaviour();
        int count = behaviouList.Count;
        float time = 0;
        for (int i = 0; i < count; i++)
        {
            AIBehaviour temp = behaviouList[i];
            time += temp.time;
            if (entity.lastRotateTime + time > Time.time)
            {
                behaviour = temp;
                break;
            }
            else if(i == (count - 1))
            {
                //重新获取随机数
                entity.lastRotateTime = Time.time;
                entity.currentAIBehaviour.command = "";
            }
        }
        
        return behaviour;
    }
    
    private AIBehaviour getCommandPara_new(ref AIEntity entity)
    {
        AIBehaviour behaviour = new AIBehaviour();
        
        // The possible flip must come before updateBehaviourListByDistance, which reads
        // currentLeft to choose the list; after changeDirectionTime seconds there is a 50% chance
        // of switching sides, and the stamp is reset either way.
        if(entity.lastChangeDirectionTime + entity.changeDirectionTime < Time.time)
        {
            float val = Random.value;
            if (val > 0.5f)
            {
                //改变左右转向
                changeBehaviourList(ref entity);
            }
            entity.lastChangeDirectionTime = Time.time;
        }
        
        //更具敌机与玩家机位置，退弹之前，更新方向列表，转向玩家，增加射击时间
        updateBehaviourListByDistance(ref entity);
            
        if(entity.behaviourList != null)
        {
            behaviour = EnemyAIUtil.getBehaviour(entity.behaviourList);
        }
        return behaviour;
    }
    
    private void updateBehaviourListByDistance(ref AIEntity entity)
    {
        // Reads the target's position, so targetTransform must be set before any pick in this
        // state.
        Transform aiTF = entity.AIObj.transform;
        Transform targetTF = entity.targetTransform;
        
        Vector3 dirPT = targetTF.position - aiTF.position;
        
        //完全左右回避，有效躲避只有左右两种机动方式，不估计高度方向
        if (entity.currentLeft)
        {
            // The flag alone picks leftBehaviourList or rightBehaviourList, replacing whatever
            // list the entity held.
            entity.behaviourList = entity.leftBehaviourList;
        }
        else
        {
            entity.behaviourList = entity.rightBehaviourList;
        }

    }

    /// <summary>
    /// Equal odds for either side; only the flag changes.
    /// </summary>
    void changeBehaviourListRandom(ref AIEntity entity)
    {
        float val = Random.value;
        if (val > 0.5f)
        {
            entity.currentLeft = false;
        }
        else
        {
            entity.currentLeft = true;
        }
    }
    
    /// <summary>
    /// Switches the flag to the other side; the list follows at the next pick.
    /// </summary>
    void changeBehaviourList(ref AIEntity entity)
    {
        if (entity.currentLeft)
        {
            entity.currentLeft = false;
        }
        else
        {
            entity.currentLeft = true;
        }
    }

}
