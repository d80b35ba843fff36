/*
 * Sets the AI plane's current speed every tick by choosing a target speed and easing toward it
 * with Mathf.SmoothDamp. The target's UnitManager is cached and looked up again only when the
 * followed transform changes. A speed case is picked in priority order: close-range geometry
 * first, then matching a boosting followed plane, then the speed scale of an AIMoveStateBeta
 * state, and normal speed otherwise. All cases share entity.speedUpVelocity as the SmoothDamp
 * velocity, so switching target speeds stays continuous.
 */
using UnityEngine;
using Dravinix;
using Common;

/// <summary>
/// 自动调控加速和减速的逻辑
/// </summary>
public class AdjustSpeedState : State
{

    /// <summary>
    /// 近目标的距离，距离小于这个距离后就会开加速
    /// </summary>
    static readonly float closeDistance = Mathf.Pow(200, 2);
    
    public AdjustSpeedState()
    {
    }

    Transform preTarget;
    UnitManager preUnitManager;
    /// <summary>
    /// No per-entity setup is needed, because the cached target fields refresh themselves on the
    /// first execute.
    /// </summary>
    public void AIEnter(AIEntity entity) {
        
    }

    public bool AIExcute(AIEntity entity)
    {
        // Speed is only a side effect here, so the state always reports false.
        autoAdjustSpeed(entity);
        return false;
    }

    public void AIExit(AIEntity entity) {
        
    }

    /// <summary>
    /// 自动变化速度，在快接近目标时，会开加速
    /// </summary>
    private void autoAdjustSpeed(AIEntity entity)
    {
        Transform mTransform = entity.AITrans;
        //判断目标是否有变化
        if (preTarget != entity.targetTransform)
        {
            preTarget = entity.targetTransform;
            if (preTarget != null)
            {
                // GetComponent runs only on a target change, not every frame, and the result may
                // be null for targets without a UnitManager.
                preUnitManager = preTarget.GetComponent<UnitManager>();
            }
        }
        Dravinix.PlaneProperty planeProperty = entity.aiPlaneAction.PlaneProperty;
        if (preTarget == null) {
            // With no target the speed drifts back to normal speed with a slow 2-second smoothing
            // time, compared with 0.5 seconds in the other cases.
            entity.CurrentSpeed = Mathf.SmoothDamp(entity.CurrentSpeed, planeProperty.NormalSpeed, ref entity.speedUpVelocity, 2f);
            return;
        }
        int speedType = 0;//0 表示不是减速也不是加速 1表示加速 -1表示减速 2表示特定减速状态
        float speedRateMultiple = 1.0f;//速度倍率
        float distanceSqr = (mTransform.position - preTarget.position).sqrMagnitude;
        // Distances are compared squared, so 200 units becomes 40000; for example, a target 150
        // units away gives 22500 and counts as close.
        if (distanceSqr < closeDistance)
        {
            // A negative local z means the target lies behind this plane.
            if (mTransform.InverseTransformPoint(preTarget.position).z < 0)
            {
                //背后，保持加速
                speedType = 1;
            }
            else if (Vector3.Angle(mTransform.forward, preTarget.forward) < 60)
            {
                //减速绕圈
                speedType = -1;
            }
        }

        if (speedType == 0)
        {
            // This branch runs only when this plane's own camp is not a player teammate.
            bool isTargetIsEnemy = BattleContext.IsPlayerTeamate(entity.aiPlaneAction.UnitManager.Camp);
            if (!isTargetIsEnemy)
            {
                //跟随的目标是战斗飞机，判断是否正在开加速
                if (preUnitManager !=null && preUnitManager.UnitType == Dravinix.UnitType.Plane)
                {
                    if (preUnitManager.IsSpeedUp())
                    {
                        // This plane boosts only when the followed plane is boosting, lies behind
                        // it, and heads within 30 degrees of its direction.
                        if (mTransform.InverseTransformPoint(preTarget.position).z < 0 && Vector3.Angle(mTransform.forward, preTarget.forward) < 30)
                        {
                            //背后，保持加速
                            speedType = 1;
                        }
                    }
                }
            }
        }

        if (speedType == 0 && entity.sm != null)
        {
            State curState = entity.sm.getCurrentState();
            if (curState is AIMoveStateBeta)
            {
                AIMoveStateBeta moveState = curState as AIMoveStateBeta;
                if (moveState.IsSpeedUp)
                {
                    speedType = 2;
                    // The scale multiplies normal speed, not max speed; for example, NormalSpeed
                    // 100 and SpeedScale 1.5 give a target of 150.
                    speedRateMultiple = moveState.SpeedScale;
                }
            }
        }

        if (speedType == 1)
        {
            entity.CurrentSpeed = Mathf.SmoothDamp(entity.CurrentSpeed, planeProperty.MaxSpeed, ref entity.speedUpVelocity, 0.5f);
        }
        else if (speedType == -1)
        {
            entity.CurrentSpeed = Mathf.SmoothDamp(entity.CurrentSpeed, planeProperty.MinSpeed, ref entity.speedUpVelocity, 0.5f);
        }
        else if (speedType == 2)
        {
            float speed = (float)planeProperty.NormalSpeed * speedRateMultiple;
            entity.CurrentSpeed = Mathf.SmoothDamp(entity.CurrentSpeed, speed, ref entity.speedUpVelocity, 0.5f);
        }
        else
        {
            //不是加速就是减速就是直线速度
            entity.CurrentSpeed = Mathf.SmoothDamp(entity.CurrentSpeed, planeProperty.NormalSpeed, ref entity.speedUpVelocity, 0.5f);
        }
    }
}
