/*
 * Makes the plane rush past its target at an angle, steering along the current direction to the
 * target turned by two random angles chosen once in Enter. Enter reads the distance band and area
 * masks from the state picker's enter condition. Excute calls ReselectState when the target is
 * lost, when the distance or either relative area falls outside the condition, or when time is up.
 * Otherwise it turns toward a point 9000 units along the offset direction. Because the direction
 * to the target is recomputed each tick, the offset stays fixed relative to the line to the
 * target, not to the world.
 */
namespace Dravinix
{
    using global::System;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class AIPlaneState_NearSidelingRush : AIPlaneState_CfgState
    {
        private float lastCheckDisTime;
        private float maxSqrDis;
        private float minSqrDis;
        /// <summary>
        /// Random angles from CalcRandomRotateAngle(30, 45). In Rotate, y is used with world up as
        /// the axis and x with world right.
        /// </summary>
        private UnityEngine.Vector2 rotateAngle;
        private int targetAreaMask;
        private int selfAreaMask;

        public AIPlaneState_NearSidelingRush()
        {
            this.maxSqrDis = float.MaxValue;
            this.minSqrDis = float.MinValue;
        }

        protected override AIPlaneStateType GetStateType() => 
            AIPlaneStateType.NearSidelingRush;

        public override void Enter(AIPlaneEntity entity)
        {
            base.SetDataOnEnter(entity);
            this.lastCheckDisTime = UnityEngine.Time.time;
            AIPlaneStateMachine majorStateMachine = entity.MajorStateMachine;
            if (majorStateMachine.StatePicker != null)
            {
                AIStateEnterCond stateEnterCond = majorStateMachine.StatePicker.GetStateEnterCond(base.StateType);
                if (stateEnterCond != null)
                {
                    this.maxSqrDis = stateEnterCond.MaxDistance * stateEnterCond.MaxDistance;
                    this.minSqrDis = stateEnterCond.MinDistance * stateEnterCond.MinDistance;
                    this.targetAreaMask = stateEnterCond.AreaMask_B;
                    this.selfAreaMask = stateEnterCond.AreaMask_A;
                }
            }
            // Chosen once per entry, so the rush angle stays constant until the state ends.
            this.rotateAngle = AIUtilities.CalcRandomRotateAngle(30f, 45f);
        }

        public override bool Excute()
        {
            if (!base.entity.HasTarget)
            {
                base.entity.MajorStateMachine.ReselectState();
                return false;
            }
            // Distance and area checks run at most once per second, while the timeout below is
            // checked every tick.
            if ((UnityEngine.Time.time - this.lastCheckDisTime) > 1f)
            {
                this.lastCheckDisTime = UnityEngine.Time.time;
                float sqrDis = base.entity.SqrDistanceToTarget();
                if ((sqrDis < this.minSqrDis) || (sqrDis > this.maxSqrDis))
                {
                    base.entity.MajorStateMachine.ReselectState();
                    return false;
                }
                int targetArea = AIUtilities.CalcRelativeArea(base.entity.AITrans, base.entity.AttackTarget.position);
                if (!AIUtilities.IsInArea(targetArea, this.targetAreaMask))
                {
                    base.entity.MajorStateMachine.ReselectState();
                    return false;
                }
                int selfArea = AIUtilities.CalcRelativeArea(base.entity.AttackTarget, base.entity.AITrans.position);
                if (!AIUtilities.IsInArea(selfArea, this.selfAreaMask))
                {
                    base.entity.MajorStateMachine.ReselectState();
                    return false;
                }
            }
            if (UnityEngine.Time.time > base.exitTime)
            {
                base.entity.MajorStateMachine.ReselectState();
                return false;
            }
            this.Rotate();
            return true;
        }

        public override void Exit()
        {
        }

        private void Rotate()
        {
            UnityEngine.Vector3 self = base.entity.AITrans.position;
            UnityEngine.Vector3 dir2Target = base.entity.AttackTarget.position - self;
            // The two axes are world up and world right, not the plane's own axes, and successive
            // rotations generally do not commute, so swapping these two steps changes the result.
            UnityEngine.Vector3 rushDir = MathUtil.RotateVector3(dir2Target, UnityEngine.Vector3.up, this.rotateAngle.y);
            rushDir = MathUtil.RotateVector3(rushDir, UnityEngine.Vector3.right, this.rotateAngle.x);
            // Normalizing and scaling by 9000 puts the aim point far out along the rush direction,
            // however close the target is.
            UnityEngine.Vector3 targetPos = self + rushDir.normalized * 9000f;
            AIUtilities.RotateTowardPosition(base.entity, targetPos, base.entity.RotateSpeed);
            UnityEngine.Debug.DrawLine(self, targetPos, Color.green);
        }
    }
}
