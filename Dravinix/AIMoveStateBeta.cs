/*
 * Base class for AI movement states. InitMoveState binds each instance to one AIMoveStateType and
 * loads that type's configuration block. Entering a state decides whether a speed boost applies
 * from that block and the entity's intelligence, and exiting resets it. SwitchState chooses the
 * next state from configuration using squared distance, target-relative area and height, and hands
 * it to the state machine. GetRotationByMoveStateType turns the block's rotation offsets into a
 * heading based on the target's yaw.
 */
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

public abstract class AIMoveStateBeta : State
{
    protected AIMoveStateType msType;

    public AIMoveStateType MSType
    {
        get { return this.msType; }
    }

    protected bool isSpeedUp = false;
    protected float speedScale = 1f;

    public float SpeedScale
    {
        get { return this.speedScale; }
    }

    private AIMoveStateParam param = null;

    public AIMoveStateParam Param
    {
        get { return this.param; }
    }

    public bool IsSpeedUp
    {
        get { return this.isSpeedUp; }
    }

    public virtual void AIEnter(AIEntity entity)
    {
        this.JudgeSpeedUp(entity);
    }

    public virtual void AIExit(AIEntity entity)
    {
        isSpeedUp = false;
        speedScale = 1f;
    }

    public virtual bool AIExcute(AIEntity entity)
    {
        return true;
    }

    /// <summary>
    /// 指定并初始化一个状态
    /// </summary>
    /// <param name="moveStateType">状态名称</param>
    public void InitMoveState(AIMoveStateType moveStateType)
    {
        msType = moveStateType;
        param = CfgDataCollection.GetAIMoveStateParamCfgData().GetParam(moveStateType);
        // Until the first AIEnter the configured scale applies; JudgeSpeedUp then resets it to 1
        // unless a boost is chosen.
        speedScale = param == null ? 1f : param.speedScale;
    }

    /// <summary>
    /// 判断是否加速
    /// </summary>
    protected void JudgeSpeedUp(AIEntity entity)
    {
        // With no configuration block, isSpeedUp and speedScale keep whatever values they already
        // have.
        if (param == null)
            return;

        isSpeedUp = false;
        // Both cross states always boost, whatever the trend and intelligence.
        if (MSType == AIMoveStateType.etc_leftCross || MSType == AIMoveStateType.etc_rightCross)
        {
            this.isSpeedUp = true;
        }
        else
        {
            // With trend 1, disFlag 1 boosts levels 2 to 4, and disFlag 2 boosts every level below
            // 5, because its two branches together cover all of them. For example, level 0 boosts
            // only under disFlag 2, and level 5 never boosts.
            if (param.trend == 1)
            {
                int nLevel = entity.intelligent; // 智商设置
                if (param.disFlag == 1)
                {
                    if (nLevel > 1 && nLevel < 5)
                    {
                        isSpeedUp = true;
                    }
                }
                else if (param.disFlag == 2)
                {
                    if (nLevel <= 1)
                    {
                        isSpeedUp = true;
                    }
                    else
                    {
                        if (nLevel < 5)
                        {
                            isSpeedUp = true;
                        }
                    }
                }
            }
        }
        this.speedScale = isSpeedUp ? param.speedScale : 1.0f;
    }

    public static void SwitchState(AIEntity entity)
    {
        float disSqr = AIUtilities.GetSqrDisToTarget(entity);
        int posFlag = DetectTargetArea(entity);

        // The cross states are offered only while the plane faces the target.
        List<AIMoveStateType> avoidStateList = new List<AIMoveStateType>();
        if (!AIUtilities.IsFaceTarget(entity))
        {
            avoidStateList.Add(AIMoveStateType.etc_leftCross);
            avoidStateList.Add(AIMoveStateType.etc_rightCross);
        }
        float h = AIUtilities.GetHeight(entity);
        AIMoveStateParam param = CfgDataCollection.GetAIMoveStateParamCfgData().GetParamWithout(avoidStateList, entity.intelligent, disSqr, posFlag, h);
        entity.sm.ChangeMoveToState(param.msType);
    }

    private bool isBackOfTarget(AIEntity srcEntity)
    {
        return AIUtilities.isBackOfTarget(srcEntity);
    }

    protected Quaternion GetRotationByMoveStateType(AIEntity entity)
    {
        return GetRotationByMoveStateType(this.msType, entity);
    }

    protected Quaternion GetRotationByMoveStateType(AIMoveStateType moveStateType, AIEntity entity)
    {
        if (this.param == null)
        {
            return Quaternion.identity;
        }
        Transform thisTransform = entity.AITrans;
        Transform bossTransform = entity.targetTransform;
        if (bossTransform == null)
        {
            return Quaternion.identity;
        }
        Quaternion rotateTo = Quaternion.identity;
        Vector3 targetRot = Vector3.zero;
        // rotFlag 1 bases the heading on the direction from the target to this plane, pointing
        // away from it; otherwise it uses the target's own orientation.
        if (this.param.rotFlag == 1)
        {
            Vector3 direction = thisTransform.position - bossTransform.position;
            rotateTo = Quaternion.LookRotation(direction);
            targetRot = rotateTo.eulerAngles;
        }
        else
        {
            targetRot = bossTransform.eulerAngles;
        }
        // Only relFlag 1 lets the rotAtBak offsets apply, and only when the plane is behind the
        // target; every other case uses rotAtFwd.
        if (this.param.relFlag == 1)
        {
            if (this.isBackOfTarget(entity))
            {
                // Only the base yaw is kept. The offset's yaw is added, then its pitch is applied
                // in that turned frame. For example, a base yaw of 90 with an offset of (10, 30)
                // gives yaw 120 and pitch 10.
                rotateTo = Quaternion.Euler(0, targetRot.y, 0) * Quaternion.Euler(0, param.rotAtBak.y, 0) * Quaternion.Euler(param.rotAtBak.x, 0, 0);
            }
            else
            {
                rotateTo = Quaternion.Euler(0, targetRot.y, 0) * Quaternion.Euler(0, this.param.rotAtFwd.y, 0) * Quaternion.Euler(this.param.rotAtFwd.x, 0, 0);
            }
        }
        else
        {
            rotateTo = Quaternion.Euler(0, targetRot.y, 0) * Quaternion.Euler(0, this.param.rotAtFwd.y, 0) * Quaternion.Euler(this.param.rotAtFwd.x, 0, 0);
        }
        return rotateTo;
    }

    public static int DetectTargetArea(AIEntity entity)
    {
        // Returns 0 when there is no target; every other value comes from CalcRelativeArea.
        if (entity.targetTransform == null)
            return 0;
        return AIUtilities.CalcRelativeArea(entity.targetTransform, entity.AITrans.position);
    }
}
