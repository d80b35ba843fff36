/*
 * Steers an AI plane toward a point 300 units to one side of its attack target and hands it over
 * to a cannon-hit state once it reaches a given zone around that target. Enter must run first: it
 * sets the entity data, reads the distance and area limits from the state picker's enter
 * condition, and schedules the first zone check. Each Excute then checks the rules that make the
 * plane pick a new state. These are a lost target, leaving the distance band or the allowed area
 * (checked about once a second), and passing exitTime. If none applies, it turns the plane and
 * checks the zone every second frame.
 */
namespace Dravinix {
    using UnityEngine;
    using XLua;

    public abstract class AIPlaneState_UpSpeedThruPre : AIPlaneState_CfgState {

        /// <summary>
        /// Subclasses return -1 or 1. The value sets which side of the target the aim point lies on
        /// and which follow-up state is entered.
        /// </summary>
        protected abstract int GetSide();

        private static int CheckFramenterval = 2;

        private float lastCheckDisTime;

        /// <summary>
        /// The defaults make the distance check pass when the picker gives no enter condition. If
        /// one is given, its squared limits stay in place on later entries.
        /// </summary>
        private float maxSqrDis = float.MaxValue;

        private float minSqrDis = float.MinValue;

        private int selfAreaMask;

        private int nextCheckFrame;
        protected AIPlaneState_UpSpeedThruPre()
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
                    selfAreaMask = cond.AreaMask_A;
                }
            }
            // The first zone check waits two frames after entering.
            nextCheckFrame = Time.frameCount + CheckFramenterval;
        }

        public override bool Excute() {
            if (!entity.HasTarget) {
                entity.MajorStateMachine.ReselectState();
                return false;
            }

            // The distance and area tests only run when more than one second has passed since the
            // last one.
            if (Time.time - lastCheckDisTime > 1) {
                lastCheckDisTime = Time.time;
                float disSqr = entity.SqrDistanceToTarget();
                // Squares are compared with squares. For example, MaxDistance 500 gives maxSqrDis
                // 250000.
                if (disSqr < minSqrDis || disSqr > maxSqrDis) {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }
                int selfArea = AIUtilities.CalcRelativeArea(entity.AttackTarget, entity.AITrans.position);
                if (!AIUtilities.IsInArea(selfArea, selfAreaMask)) {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }
            }

            if (Time.time > exitTime) {
                entity.MajorStateMachine.ReselectState();
                return false;
            }
            Rotate();
            Check();
            return true;
        }

        public override void Exit() {
        }

        private void Rotate() {
            Vector3 targetPos = entity.AttackTarget.position;
            // The right vector is normalized and scaled by 300 and by the side. With side -1, the
            // aim point is 300 units to the target's left.
            Vector3 target = targetPos + entity.AttackTarget.right.normalized * 300 * GetSide();
            AIUtilities.RotateTowardPosition(entity, target, entity.RotateSpeed);
            Debug.DrawLine(entity.AITrans.position, target, Color.green);
        }

        private void Check() {
            if (Time.frameCount < nextCheckFrame) {
                return;
            }

            nextCheckFrame = Time.frameCount + CheckFramenterval;
            int area = AIUtilities.CalcRelativeArea(entity.AttackTarget, entity.AITrans.position);
            int side = GetSide();
            // Side -1 waits for area 7; any other side waits for area 2.
            int targetLb = side < 0 ? 7 : 2;
            if (area == targetLb) {
                IAIPlaneState state = null;
                if (side < 0) {
                    state = entity.InstanceState<AIPlaneState_FitBeCannonHitL2R>();
                }
                else {
                    state = entity.InstanceState<AIPlaneState_FitBeCannonHitR2L>();
                }
                entity.MajorStateMachine.EnterState(state);
            }
        }
    }
}
