/*
 * Performs a two-stage crossing manoeuvre around the target. Stage 1 steers toward a point 300
 * units to one side of the target. It moves to stage 2 on reaching the side's goal area, and
 * otherwise switches state after 12 seconds or on reaching a break area. Stage 2 steers along the
 * target's forward turned 45 degrees about world up, then switches state after 4 seconds. leftSide
 * mirrors the side, the goal area and the break areas.
 */
using UnityEngine;
using Dravinix;

/// <summary>
/// 实现了方向的翻转对称性
/// </summary>
public class AIMs_etc_leftCross : AIMoveStateGen
{
    // 第一阶段持续时间
    private const float STATGE1_SUSTAIN = 12f;
    // 第二阶段持续时间
    private const float STATGE2_SUSTAIN = 4f;

    // 状态阶段
    private int stage = 0;

    private float stageSustain = 0f;

    protected bool leftSide = true;

    public AIMs_etc_leftCross() : base()
    {
    }

    public override void AIEnter(AIEntity entity)
    {
        base.AIEnter(entity);
        // Every entry restarts at stage 1 on the left side with a zeroed stage timer.
        this.leftSide = true;
        this.stage = 1;
        this.stageSustain = 0f;
    }

    public override bool AIExcute(AIEntity entity)
    {
        if (AIUtilities.canSearchTime(entity))
        {
            entity.sm.EnterSearchTargetState();
            return false;
        }
        if (this.stage == 1)
        {
            // 第一段
            entity.lastRunAwayQuaternion = GetMoveDirStage1(entity);
            AIUtilities.setRotateDirection_new2(entity, entity.lastRunAwayQuaternion, entity.otherRotateSpeed);
            int area = DetectTargetArea(entity);
            if (IsAreaToStage2(area))
            {
                // 进入第二阶段
                this.stage = 2;
                this.stageSustain = 0f;
            }
            else
            {
                this.stageSustain += Time.deltaTime;

                // The stage 1 timer only counts frames spent outside the goal area, since reaching
                // the goal area resets it for stage 2.
                if (this.stageSustain > STATGE1_SUSTAIN || IsAreaToBreak(area))
                {
                    // 结束状态
                    AIMoveStateBeta.SwitchState(entity);
                }
            }
        }
        else if (this.stage == 2)
        {
            // 第二阶段
            this.stageSustain += Time.deltaTime;
            entity.lastRunAwayQuaternion = GetMoveDirStage2(entity);
            AIUtilities.setRotateDirection_new2(entity, entity.lastRunAwayQuaternion, entity.otherRotateSpeed);

            if (this.stageSustain > STATGE2_SUSTAIN)
            {
                AIMoveStateBeta.SwitchState(entity);
            }
        }
        return true;
    }

    private bool IsAreaToStage2(int area)
    {
        // On the left, area 7 starts stage 2; on the right, area 2 does.
        return this.leftSide ? (area == 7) : (area == 2);
    }

    private bool IsAreaToBreak(int area)
    {
        if (leftSide)
        {
            // On the left, area 2 ends the state while 7 advances it. On the right the roles of 2
            // and 7 swap, and areas 1 and 8 end it on both sides.
            if (area == 1 || area == 2 || area == 8)
                return true;
        }
        else
        {
            if (area == 1 || area == 7 || area == 8)
                return true;
        }
        return false;
    }

    protected UnityEngine.Quaternion GetMoveDirStage1(AIEntity entity)
    {
        Transform thisTransform = entity.AITrans;
        Transform bossTransform = entity.targetTransform;

        if ( bossTransform == null )
        {
            return Quaternion.identity;
        }
        int dir = this.leftSide ? -1 : 1;
        // On the left, dir is -1, so the target's right vector is negated to give a point 300
        // units to its left.
        Vector3 tgPos = bossTransform.position + dir * bossTransform.right.normalized * 300f;
        Vector3 direction = tgPos - thisTransform.position;
        return Quaternion.LookRotation(direction);
    }

    protected UnityEngine.Quaternion GetMoveDirStage2(AIEntity entity)
    {
        Transform bossTransform = entity.targetTransform;

        if (bossTransform == null)
        {
            return Quaternion.identity;
        }
        int dir = this.leftSide ? -1 : 1;
        // The angle is 45 on the left and -45 on the right, so the two sides turn in mirrored
        // directions.
        Vector3 direction = MathUtil.RotateVector3(bossTransform.forward, Vector3.up, -dir * 45);
        return Quaternion.LookRotation(direction);
    }
}
