/*
 * Generic movement state that flies the heading computed on entry for a random configured duration
 * scaled by intelligence, then asks the base class to pick the next state. A due search interrupts
 * it before anything else.
 */
using System;
using UnityEngine;
using Dravinix;

public class AIMoveStateGen : AIMoveStateBeta
{
    protected float sustainTime = 0.0f;

    public AIMoveStateGen()
    {
    }

    protected float GetRandomSustainTime()
    {
        float interval = 0;
        if (this.Param != null && this.Param.sustains != null)
        {
            // Draws a random entry from the sustains list; a missing list gives 0, so the state
            // switches on its next tick.
            interval = this.Param.sustains[UnityEngine.Random.Range(0, this.Param.sustains.Length)];
        }
        return interval;
    }

    public override void AIEnter(AIEntity entity)
    {
        base.AIEnter(entity);
        // 该状态持续时间随机
        this.sustainTime = this.GetRandomSustainTime();
        // 持续时间乘进智能系数
        this.sustainTime *= CfgDataCollection.GetAIMoveStateParamCfgData().GetAiSustainScale(entity.intelligent);

        entity.lastEnterStateTime = Time.time;
        entity.lastRunAwayQuaternion = this.GetRotationByMoveStateType(entity);
    }

    public override bool AIExcute(AIEntity entity)
    {
        if (Dravinix.AIUtilities.canSearchTime(entity))
        {
            entity.sm.EnterSearchTargetState();
            return false;
        }
        // After a switch the steering below still runs this tick, using the entity's stored
        // heading, which the new state's entry may already have replaced.
        if (Time.time > entity.lastEnterStateTime + this.sustainTime)
        {
            AIMoveStateBeta.SwitchState(entity);
        }
        // 匀速运动方式
        float rotateSpeed = entity.otherRotateSpeed;
        Dravinix.AIUtilities.setRotateDirection_new2(entity, entity.lastRunAwayQuaternion, rotateSpeed);
        return true;
    }
}
