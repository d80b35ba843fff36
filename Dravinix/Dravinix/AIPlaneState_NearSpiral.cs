/*
 * Base for close-range spiral states that aim at a point beside the target instead of at the
 * target itself. Enter loads the distance band and area masks from the state picker's enter
 * condition. Excute calls ReselectState when the target is lost, when the distance or either
 * relative area leaves the condition, or when exitTime passes. Otherwise it turns toward the
 * offset point. Subclasses supply the state type and, through GetSide, which side of the target to
 * aim at.
 */
namespace Dravinix
{
    using global::System;
    using XLua;

    [Hotfix]
    public abstract class AIPlaneState_NearSpiral : AIPlaneState_CfgState
    {
        private float maxSqrDis;
        private float minSqrDis;
        private float lastCheckDisTime;
        private int targetAreaMask;
        private int selfAreaMask;

        protected AIPlaneState_NearSpiral()
        {
            // These defaults let every distance pass when no enter condition is found.
            this.maxSqrDis = float.MaxValue;
            this.minSqrDis = float.MinValue;
        }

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
        }

        public override bool Excute()
        {
            if (!base.entity.HasTarget)
            {
                base.entity.MajorStateMachine.ReselectState();
                return false;
            }
            // More than one second after the previous check, the band and both area masks are
            // tested again, while the timeout is tested each tick.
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
            UnityEngine.Vector3 target = base.entity.AttackTarget.position;
            UnityEngine.Vector3 targetRight = base.entity.AttackTarget.right;
            // Aims 20 units out along the target's own right vector, on its right for side 1 and
            // its left for side -1. With the target at (100,0,0) facing +z, side 1 gives (120,0,0)
            // and side -1 gives (80,0,0).
            UnityEngine.Vector3 targetPos = target + targetRight.normalized * 20f * (float) this.GetSide();
            AIUtilities.RotateTowardPosition(base.entity, targetPos, base.entity.RotateSpeed);
            UnityEngine.Debug.DrawLine(base.entity.AITrans.position, targetPos, UnityEngine.Color.green);
        }

        /// <summary>
        /// Sign of the sideways offset used in Rotate; the subclasses here return only 1 or -1.
        /// </summary>
        protected abstract int GetSide();
    }
}
