/*
 * Flies an AI plane toward a random point chosen on entry while it keeps a target, and gives the
 * decision back to the state machine when needed. Enter reads the squared distance band from the
 * picker's enter condition, picks the point, and stores the starting direction to it. Excute turns
 * toward the point on every call. It asks for a new state when the target is lost, when the
 * once-a-second distance test fails, when the point has been passed, or when exitTime is over.
 */
namespace Dravinix {
    using UnityEngine;
    using XLua;

    public abstract class AIPlaneState_WithTargetFreeFly : AIPlaneState_CfgState {
        private float maxSqrDis = float.MaxValue;

        private float minSqrDis = float.MinValue;

        private float lastCheckDisTime;
        private Vector3 targetPosition;
        /// <summary>
        /// This is the direction from the plane to the point at entry. Later positions are compared
        /// against it to tell whether the point has been passed.
        /// </summary>
        private Vector3 initDir2Tar;

        protected AIPlaneState_WithTargetFreeFly()
            : base() {
        }

        public override void Enter(AIPlaneEntity entity) {
            SetDataOnEnter(entity);
            lastCheckDisTime = Time.time;
            AIPlaneStateMachine machine = entity.MajorStateMachine;
            if (machine.StatePicker != null) {
                AIStateEnterCond cond = machine.StatePicker.GetStateEnterCond(StateType);
                if (cond != null) {
                    maxSqrDis = cond.MaxDistance * cond.MaxDistance;
                    minSqrDis = cond.MinDistance * cond.MinDistance;
                }
            }
            targetPosition = AIUtilities.CalcRandomTargetPoition(entity);
            Vector3 position = entity.AITrans.position;
            initDir2Tar = targetPosition - position;
            Debug.DrawLine(position, targetPosition, Color.red, 2);
        }

        public override bool Excute() {
            // The turn happens before any exit test, so the plane still steers on the call in
            // which it gives up the state.
            AIUtilities.RotateTowardPosition(entity, targetPosition, entity.RotateSpeed);
            if (!entity.HasTarget) {
                entity.MajorStateMachine.ReselectState();
                return false;
            }

            if (Time.time - lastCheckDisTime > 1) {
                lastCheckDisTime = Time.time;
                float disSqr = entity.SqrDistanceToTarget();
                if (disSqr < minSqrDis || disSqr > maxSqrDis) {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }
            }

            Vector3 curSatePos = targetPosition - entity.AITrans.position;
            // 状态跳变
            if (Vector3.Dot(curSatePos, initDir2Tar) < 0) {
                entity.MajorStateMachine.ReselectState();
                return false;
            }

            if (Time.time > exitTime) {
                entity.MajorStateMachine.ReselectState();
                return false;
            }
            return true;
        }

        public override void Exit() {
        }
    }
}
