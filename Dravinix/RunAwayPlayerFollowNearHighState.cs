/*
 * Runs a timed two-step manoeuvre close to the target. On entry it picks a left or right
 * horizon-in command with even odds, starts the step timers and raises closeDistanceCoefficient to
 * 3; AIExit restores it to 1.8. Step one lasts stepOneTime seconds and steers with the EnemyAIUtil
 * rotation call that takes no target rotation. Step two lasts stepTwoTime seconds from the end of
 * step one and steers toward the rotation built from the chosen command. Then it hands over to
 * RunAwayPlayerFollowState unless searching becomes possible first.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunAwayPlayerFollowNearHighState : State
{
    private static RunAwayPlayerFollowNearHighState single;
    public float stepOneTime = 3;
    public float stepTwoTime = 5;

    private RunAwayPlayerFollowNearHighState()
    {
        behaviourTimeList.Clear();
        behaviourTimeList.Add(6);
        behaviourTimeList.Add(7);
        behaviourTimeList.Add(8);
        behaviourTimeList.Add(9);
        behaviourTimeList.Add(10);
    }
    
    public static List<float> behaviourTimeList = new List<float>{  };
    
    //获得单例
    public static RunAwayPlayerFollowNearHighState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowNearHighState();
        }
        return single;
    }
    
    public void AIEnter(AIEntity entity)
    {
        missileEnter(ref entity);
        startUpSpeed(ref entity);
        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowNearHighState");
    }
    public void missileEnter(ref AIEntity entity)
    {
        entity.lastEnterStateTime = Time.time;

        //进入第二阶段计时初始化
        entity.isStepTwoStart = true;
        entity.stepTwoStartTime = Time.time;
        
        //进入第二阶段剩余计时初始化
        entity.stepTwoStartChangeTime = Time.time;
        
        // The command is chosen once per visit and kept through both steps.
        entity.currentAIBehaviour = getCurrentAIBehaviour();
    }

    public bool AIExcute(ref AIEntity entity)
    {
        bool isBreakAwayOut = true;

        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowNearHighState");
        
        isBreakAwayOut = cannonExecute(ref entity);
        
        return isBreakAwayOut;
    }
    
    public bool cannonExecute(ref AIEntity entity)
    {
        // E.g. entering at t=100 gives step one until just after 103 and step two until about 108,
        // after which the state changes; searching overrides both.
        if (EnemyAIUtil.canSearchTime(ref entity))
        {
            entity.sm.ChangeState(SearchTargetState.Instance());
            return false;
        }
        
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
    
    private AIBehaviour getCurrentAIBehaviour()
    {
        AIBehaviour action = new AIBehaviour();
        action.time = 5;
        
        float val = Random.value;
        if (val > 0.5f)
        {
            //改变左右转向
            action.command = "leftHorizonIn";
        }
        else
        {
            action.command = "rightHorizonIn";
        }
        return action;
    }

    public void doStepOne(ref AIEntity entity)
    {
        float speed = entity.otherRotateSpeed;
        EnemyAIUtil.setRotateDirection_new2(ref entity, speed);
        // Stamped every tick of step one, so step two's clock starts when step one ends rather
        // than at entry.
        entity.stepTwoStartTime = Time.time;
    }
    
    public void doStepTwo(ref AIEntity entity)
    {
        //第二阶段，阶段模拟事件改变，左右和高度变化是个离散方式，模拟不同帧之间内逆向左右变化
        if (entity.stepTwoStartChangeTime + stepTwoTime / 2 < Time.time)
        {
            entity.stepTwoStartChangeTime = Time.time;
        }
        entity.lastRunAwayQuaternion =  EnemyAIUtil.doCommand_new2(entity.currentAIBehaviour, ref entity);
        
        float speed = entity.otherRotateSpeed;
        EnemyAIUtil.setRotateDirection_new2(ref entity, entity.lastRunAwayQuaternion, speed);
    }

    private void startUpSpeed(ref AIEntity entity)
    {
        entity.startSpeedUpTime = Time.time;
        // Raised while in this state; stopUpSpeed, called from AIExit, puts it back to 1.8 and
        // clears startSpeedUpTime.
        entity.closeDistanceCoefficient = 3;
    }

    private void stopUpSpeed(ref AIEntity entity)
    {
        entity.startSpeedUpTime = 0;
        entity.closeDistanceCoefficient = 1.8f;
    }
    
}
