/*
 * Drives an evading entity through one state of a state machine. On entry it stamps the time. For
 * an opening interval it only rolls a random left or right behaviour list. After that, whenever
 * the current behaviour's duration runs out, it draws a new behaviour and duration and asks
 * EnemyAIUtil for a target rotation, then steers toward it at otherRotateSpeed every tick. After
 * 15 seconds in the state it hands over to RunAwayPlayerFollowFarState. The class is a lazily
 * created singleton, so all per-entity progress lives on the AIEntity passed in.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunAwayPlayerDFMState : State
{
    private static RunAwayPlayerDFMState single;
    /// <summary>
    /// Runs once, from Instance; it refills the shared static list with five durations in seconds,
    /// which getBehaviourTime draws from.
    /// </summary>
    private RunAwayPlayerDFMState()
    {
        behaviourTimeList.Clear();
        behaviourTimeList.Add(6);
        behaviourTimeList.Add(8);
        behaviourTimeList.Add(10);
        behaviourTimeList.Add(12);
        behaviourTimeList.Add(14);
    }
    
    /// <summary>
    /// Static and empty until the private constructor fills it, so getBehaviourTime relies on
    /// Instance having been called first.
    /// </summary>
    public static List<float> behaviourTimeList = new List<float>{  };
    
    //获得单例
    public static RunAwayPlayerDFMState Instance()
    {
        // Lazy creation without locking; later calls return the same object, which keeps no
        // per-entity data of its own.
        if (single == null)
        {
            single = new RunAwayPlayerDFMState();
        }
        return single;
    }
    
    public void AIEnter(AIEntity entity)
    {
        entity.lastEnterStateTime = Time.time;
        // Zeroing lastRotateTime makes the first duration check after the opening interval pass as
        // soon as game time exceeds the current behaviour's duration, forcing a fresh pick.
        entity.lastRotateTime = 0;
        EnemyAIUtil.debugInfo("enter RunAwayPlayerDFMState");
    }
    
    public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute RunAwayPlayerDFMState");
        // Hard cap: more than 15 seconds since entry moves the entity on; false is returned on
        // every branch that changes state.
        if (Time.time - entity.lastEnterStateTime > 15)
        {
            entity.sm.ChangeState(RunAwayPlayerFollowFarState.Instance());
            return false;
        }
        
        // Opening interval: until startRunAwayFollowTimeInterval has passed since entry, each tick
        // rerolls the side and stamps lastChangeDirectionTime, so the timed flip in
        // getCommandPara_new counts from the end of this interval; no steering happens yet.
        if(entity.lastEnterStateTime + entity.startRunAwayFollowTimeInterval > Time.time)
        {
            entity.lastChangeDirectionTime = Time.time;
            changeBehaviourListRandom(ref entity);
            return true;
        }
        
        // Re-pick only when the current duration has elapsed; e.g. lastRotateTime 20 and time 8
        // re-picks on the first tick after 28. The new duration is written after the behaviour is
        // fetched, replacing whatever time it carried.
        if (entity.lastRotateTime + entity.currentAIBehaviour.time < Time.time)
        {
            entity.lastRotateTime = Time.time;
            entity.currentAIBehaviour = getCommandPara_new(ref entity);
            entity.currentAIBehaviour.time = getBehaviourTime();
            entity.lastRunAwayQuaternion =  EnemyAIUtil.doCommand_new2(entity.currentAIBehaviour, ref entity);
            
        }
        // Steering runs every tick toward the cached lastRunAwayQuaternion, so between re-picks
        // the goal rotation stays fixed.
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
        // The float overload of Random.Range includes its maximum, so the bound is pulled just
        // under count; with five entries the float lies in [0, 4.99] and the cast gives an index
        // from 0 to 4.
        int idx = (int)Random.Range(0, count-0.01f);

        //每次执行命令时间 0
        return behaviourTimeList[idx];
    }
    
    /// <summary>
    /// Treats the list as back-to-back time slots starting at lastRotateTime and returns the first
    /// whose cumulative end is still ahead of now; e.g. durations 2 and 3, lastRotateTime 10, now
    /// 13 gives ends 12 then 15, so the second entry is chosen. If every slot has ended it restarts
    /// the clock, clears the current command and returns a default AIBehaviour.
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
        
        // Every changeDirectionTime seconds there is a 50% chance to swap lists via
        // changeBehaviourList; the stamp is renewed even when no swap happens. With a null list
        // the default AIBehaviour is returned.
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
            
        if(entity.behaviourList != null)
        {
            behaviour = EnemyAIUtil.getBehaviour(entity.behaviourList);
        }
        return behaviour;
    }
    
    /// <summary>
    /// The flag and the list are always set together, which lets changeBehaviourList swap both by
    /// testing currentLeft alone.
    /// </summary>
    void changeBehaviourListRandom(ref AIEntity entity)
    {
        float val = Random.value;
        if (val > 0.5f)
        {
            entity.currentLeft = false;
            entity.behaviourList = entity.beDfmLeftBehaviourList;
        }
        else
        {
            entity.currentLeft = true;
            entity.behaviourList = entity.beDfmRightBehaviourList;
        }
    }
    
    /// <summary>
    /// Moves to the opposite flag-and-list pairing of the two that changeBehaviourListRandom can
    /// set.
    /// </summary>
    void changeBehaviourList(ref AIEntity entity)
    {
        if (entity.currentLeft)
        {
            entity.currentLeft = false;
            entity.behaviourList = entity.beDfmLeftBehaviourList;
        }
        else
        {
            entity.currentLeft = true;
            entity.behaviourList = entity.beDfmRightBehaviourList;
        }
    }

    /// <summary>
    /// Maps a command string to an orientation and returns its Euler angles. Without a target it
    /// returns Vector3.zero, and an unrecognised command yields the identity, which is also zero
    /// angles. "top" and "down" keep the entity's own yaw with pitch -90 or +90, "keep" holds the
    /// current rotation, and "horizon" takes the target's yaw plus 90 degrees.
    /// </summary>
    private Vector3 doCommand(AIBehaviour behaviour, ref AIEntity entity)
    {
        Transform SelfTransform = entity.AIObj.transform;
        Transform destTF = entity.targetTransform;
        
        string cmd = behaviour.command;
        if (destTF == null)
        {
            return Vector3.zero;
        }

        Quaternion tempQuart = Quaternion.identity;

        
        
        if (cmd == "top")
        {
            tempQuart = Quaternion.Euler(-90, SelfTransform.eulerAngles.y, 0); 
        }
        else if (cmd == "keep")
        {
            tempQuart = SelfTransform.rotation; 
        }
        else if (cmd == "horizon")
        {
            tempQuart = Quaternion.Euler(0, destTF.eulerAngles.y, 0) * Quaternion.Euler(0, 90, 0); 
        }
        else if (cmd == "down")
        {
            tempQuart = Quaternion.Euler(90, SelfTransform.eulerAngles.y, 0); 
        }
        else
        {
            tempQuart = Quaternion.identity; 
        }
        
        return tempQuart.eulerAngles;
    }
    
    public Vector3 getBackDirection(Transform destTF) 
    {
        // Points opposite to where the target faces; y is clamped after normalizing, so the vector
        // is shorter than unit length whenever clipping happens.
        Vector3 targetDir = -destTF.forward;
        targetDir = targetDir.normalized;
        targetDir.y = Mathf.Clamp(targetDir.y, -0.1f, 0.1f);  //入水角度不可太大
        return targetDir;
    }
    
    public Vector3 getRightDirection(Transform destTF)
    {
        // Same as getBackDirection but along the target's right axis, with a wider ±0.2 vertical
        // band.
        Vector3 targetDir = destTF.right;
        targetDir = targetDir.normalized;
        targetDir.y = Mathf.Clamp(targetDir.y, -0.2f, 0.2f);  //入水角度不可太大
        return targetDir;
    }

    public Vector3 getTopDirection(Transform destTF)
    {
        // Picks straight up or straight down with equal odds, then adds a small non-negative x and
        // z jitter in [0, 0.1] before normalizing.
        float val = Random.value;
        int y1 = 1;
        if (val > 0.5f)
        {
            y1 = -1;
        }
        Vector3 targetDir = new Vector3(Random.Range(0f, 0.1f), 1 * y1, Random.Range(0f, 0.1f));
        targetDir = targetDir.normalized;
        return targetDir;
    }

}
