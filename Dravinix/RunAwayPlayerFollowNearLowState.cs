/*
 * Runs a two-step break-off close to the target. On entry it picks a left or right horizon-out
 * command with even odds and records the side in nearDirectionLeft. It also starts the timers and
 * raises closeDistanceCoefficient to 3 until AIExit restores 1.8. Step one, for stepOneTime
 * seconds, steers toward a point ahead of the target turned aside by a random angle. Step two, for
 * stepTwoTime seconds after step one ends, steers toward the rotation EnemyAIUtil builds from the
 * command, and then the state hands over to RunAwayPlayerFollowState. A search opportunity
 * overrides either step.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunAwayPlayerFollowNearLowState : State
{
    private static RunAwayPlayerFollowNearLowState single;
    
    public float stepOneTime = 5;
    public float stepTwoTime = 5;
    public float stepTwoChangeTime = 1.5f;

    private RunAwayPlayerFollowNearLowState()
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
    public static RunAwayPlayerFollowNearLowState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowNearLowState();
        }
        return single;
    }
    
    public void AIEnter(AIEntity entity)
    {
        missileEnter(ref entity);
        startUpSpeed(ref entity);
        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowNearLowState");
    }
    public void missileEnter(ref AIEntity entity)
    {
        entity.currentAIBehaviour = getCurrentAIBehaviour();
        // nearDirectionLeft mirrors the command so step one can choose its yaw offset by side
        // without comparing strings each tick.
        if (entity.currentAIBehaviour.command == "leftHorizonOut")
        {
            entity.nearDirectionLeft = true;
        }
        else
        {
            entity.nearDirectionLeft = false;
        }
        
        entity.lastEnterStateTime = Time.time;
        
        // stepTwoStartTime is restamped each tick of step one, so this initial value only matters
        // if step one never steers.
        entity.stepTwoStartTime = Time.time;
        entity.stepTwoStartChangeTime = 0;
    }

    public bool AIExcute(ref AIEntity entity)
    {
        bool isBreakAwayOut = true;

        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowNearLowState");
        
        isBreakAwayOut = cannonExecute(ref entity);
        
        return isBreakAwayOut;
    }
    
    public bool cannonExecute(ref AIEntity entity)
    {
        if (EnemyAIUtil.canSearchTime(ref entity))
        {
            entity.sm.ChangeState(SearchTargetState.Instance());
            return false;
        }
        
        // With the defaults, entering at t=100 gives step one until just after 105 and step two
        // until about 110.
        if (!IsStepOneOver(ref entity))
        {
            doStepOne(ref entity);
            //execute normal miss
            return true;
        }
        if (!IsStepTwoOver(ref entity))
        {
            doStepTwo(ref entity);
            //execute normal miss
            return true;
        }
        
        entity.sm.ChangeState(RunAwayPlayerFollowState.Instance());
        
        return false;
    }
    
    //退出此状态时触发
    public void AIExit(AIEntity entity)
    {
        entity.lastRandomSignal = Vector3.zero;
        stopUpSpeed(ref entity);
    }
    
    public bool IsStepOneOver(ref AIEntity entity)
    {
        //进入第二阶段判断，定时判断

        if(entity.lastEnterStateTime + stepOneTime < Time.time)
        {
            return true;
        }
        return false;
    }
    
    public bool IsStepTwoOver(ref AIEntity entity)
    {
        //进入第二阶段判断，定时判断

        if(entity.stepTwoStartTime + stepTwoTime < Time.time)
        {
            return true;
        }
        return false;
    }

    public void doStepOne(ref AIEntity entity)
    {
        Transform SelfTransform = entity.AIObj.transform;
        Transform destTF = entity.targetTransform;

        // Without a target nothing is steered and stepTwoStartTime is not restamped, so step two's
        // clock keeps counting from the last tick that had a target.
        if (destTF == null)
        {
            return;
        }

        //1、目的转向
        Vector3 relativePos = destTF.forward.normalized;
        // Aim point: 1500 units ahead of the target along its forward direction flattened to the
        // horizontal plane; the flattened part is not renormalized, so a target pitched up or down
        // puts the point closer than 1500.
        Vector3 destPos = destTF.position + new Vector3(relativePos.x, 0, relativePos.z) * 1500;
        
        Quaternion faceTo = Quaternion.LookRotation(destPos - SelfTransform.position, Vector3.up);

        //偏离30度到70度之间进行侧机动

        float val = Random.Range(30, 70);

        // Both Range arguments are integers, so the offset is a whole number of degrees from 30 to
        // 69, redrawn every tick; it is added to the yaw when nearDirectionLeft is set and
        // subtracted otherwise.
        if (entity.nearDirectionLeft)
        {
            faceTo = faceTo * Quaternion.Euler(0, val, 0);
        }
        else
        {
            faceTo = faceTo * Quaternion.Euler(0, -val, 0);
        }

        EnemyAIUtil.setRotateDirection_new2(ref entity, faceTo, entity.otherRotateSpeed);
        // Restamped each tick so step two's duration is measured from the end of step one.
        entity.stepTwoStartTime = Time.time;
    }
    
    private AIBehaviour getCurrentAIBehaviour()
    {
        AIBehaviour action = new AIBehaviour();
        action.time = 5;
        
        float val = Random.value;
        if (val > 0.5f)
        {
            //改变左右转向
            action.command = "leftHorizonOut";
        }
        else
        {
            action.command = "rightHorizonOut";
        }
        
        return action;
    }
    
    public void doStepTwo(ref AIEntity entity)
    {
        
        // The rotation is rebuilt every tick from the command chosen at entry rather than cached
        // between picks.
        entity.lastRunAwayQuaternion =  EnemyAIUtil.doCommand_new2(entity.currentAIBehaviour, ref entity);
        
        float speed = entity.otherRotateSpeed;
        EnemyAIUtil.setRotateDirection_new2(ref entity, entity.lastRunAwayQuaternion, speed);
    }

    private void startUpSpeed(ref AIEntity entity)
    {
        // closeDistanceCoefficient goes to 3 for this state and back to 1.8 in stopUpSpeed on
        // exit.
        entity.startSpeedUpTime = Time.time;
        entity.closeDistanceCoefficient = 3;
    }

    private void stopUpSpeed(ref AIEntity entity)
    {
        entity.startSpeedUpTime = 0;
        entity.closeDistanceCoefficient = 1.8f;
    }

}
