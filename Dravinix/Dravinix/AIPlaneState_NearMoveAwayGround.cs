/*
 * Flies the plane away from its attack target along a heading chosen once in Enter, and holds that
 * heading until a per-tick check ends the state. Enter reads the distance band from the state
 * picker's enter condition. It then picks a point 9000 units out, roughly opposite the target, or
 * a random point when there is no target, and may start an aerobatic toward it. Each Excute tick
 * sets the speed status, then checks the target, the distance and the timeout, and otherwise turns
 * toward the stored point. Every exit path calls ReselectState and returns false.
 */
namespace Dravinix
{
    using global::System;
    using XLua;

    [Hotfix]
    public class AIPlaneState_NearMoveAwayGround : AIPlaneState_CfgState
    {
        /// <summary>
        /// Time of the last distance check. Excute tests the distance again only after more than
        /// one second has passed since this time.
        /// </summary>
        private float lastCheckDisTime;
        private float maxSqrDis;
        private float minSqrDis;
        private UnityEngine.Vector3 targetPosition;
        private float nextCheckSpeedStatusTime;

        public AIPlaneState_NearMoveAwayGround()
        {
            // The squared band is compared against SqrDistanceToTarget, so no square root is
            // needed. These defaults make the range test always pass when Enter finds no enter
            // condition.
            this.maxSqrDis = float.MaxValue;
            this.minSqrDis = float.MinValue;
        }

        protected override AIPlaneStateType GetStateType() => 
            AIPlaneStateType.NearMoveAwayGround;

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
                }
            }
            if (entity.AttackTarget != null)
            {
                UnityEngine.Vector3 self = entity.AITrans.position;
                UnityEngine.Vector3 dir2Target = entity.AttackTarget.position - self;
                // Reverses the vector to the target and passes it to RotateVector3 with world up
                // and a random angle from -15 to 15. With the target 1000 units straight ahead and
                // an angle of 0, targetPosition lands 9000 units straight behind.
                UnityEngine.Vector3 awayDir = MathUtil.RotateVector3(-dir2Target, UnityEngine.Vector3.up, UnityEngine.Random.Range(-15f, 15f));
                this.targetPosition = self + awayDir.normalized * 9000f;
                UnityEngine.Debug.DrawLine(self, entity.AttackTarget.position, UnityEngine.Color.red, 2f);
                UnityEngine.Debug.DrawLine(self, this.targetPosition, UnityEngine.Color.green, 2f);
            }
            else
            {
                this.targetPosition = AIUtilities.CalcRandomTargetPoition(entity);
            }
            AIUtilities.TryAerobaticWhenMoveAway(entity, this.targetPosition);
            // Zero makes the first Excute run CheckSpeedStatus at once instead of waiting 0.2 s.
            this.nextCheckSpeedStatusTime = 0f;
        }

        public override bool Excute()
        {
            if (!base.entity.HasTarget)
            {
                base.entity.MajorStateMachine.ReselectState();
                return false;
            }
            this.CheckSpeedStatus();
            // The test is strictly more than one second, so the first distance check comes just
            // over a second after Enter.
            if ((UnityEngine.Time.time - this.lastCheckDisTime) > 1f)
            {
                this.lastCheckDisTime = UnityEngine.Time.time;
                float sqrDis = base.entity.SqrDistanceToTarget();
                if ((sqrDis < this.minSqrDis) || (sqrDis > this.maxSqrDis))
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
            AIUtilities.RotateTowardPosition(base.entity, this.targetPosition, base.entity.RotateSpeed);
        }

        private void CheckSpeedStatus()
        {
            if (UnityEngine.Time.time >= this.nextCheckSpeedStatusTime)
            {
                this.nextCheckSpeedStatusTime = UnityEngine.Time.time + 0.2f;
                // Inside a 45 degree cone toward the stored point the plane speeds up. Outside it,
                // while still turning, the plane slows down. This is rechecked every 0.2 s.
                if (UnityEngine.Vector3.Angle(base.entity.AITrans.forward, this.targetPosition - base.entity.AITrans.position) < 45f)
                {
                    base.entity.SpeedStatus = AIPlaneSpeedStatus.up;
                }
                else
                {
                    base.entity.SpeedStatus = AIPlaneSpeedStatus.down;
                }
            }
        }
    }
}
