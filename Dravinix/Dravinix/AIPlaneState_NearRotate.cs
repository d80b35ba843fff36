/*
 * Shared close-range behaviour in which the plane turns toward a point mirrored through its
 * target; subclasses only supply the state type. Enter loads the distance band and the two area
 * masks from the state picker's enter condition, schedules the aerobatic and speed-up checks, and
 * picks a random altitude offset. Excute first checks the target, the distance, the relative areas
 * and the timeout, calling ReselectState on any failure. Otherwise it may start an aerobatic, may
 * switch to AIPlaneState_NearUpSpeedRotate, and then turns. The check times are stored in fields,
 * so each entry restarts their schedules.
 */
namespace Dravinix
{
    using global::System;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public abstract class AIPlaneState_NearRotate : AIPlaneState_CfgState
    {
        private float maxSqrDis;
        private float minSqrDis;
        private float lastCheckDisTime;
        private int targetAreaMask;
        private int selfAreaMask;
        private float nextCheckAerobaticTime;
        private float nextCheckSpeedUpTime;
        /// <summary>
        /// Vertical offset added to the aim point, fixed for the whole stay in this state.
        /// </summary>
        private float randomAltitudeDiff;
        /// <summary>
        /// Period in seconds of TryCheckSpeedUp, also used as the delay before its first run.
        /// </summary>
        private static float CheckSpeedUpTimeInterval = 0.5f;

        protected AIPlaneState_NearRotate()
        {
            // These defaults let every distance pass the band test when Enter finds no enter
            // condition.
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
                    // The B mask limits where the target may lie relative to this plane, and the A
                    // mask limits where this plane may lie relative to the target. Excute checks
                    // both.
                    this.targetAreaMask = stateEnterCond.AreaMask_B;
                    this.selfAreaMask = stateEnterCond.AreaMask_A;
                }
            }
            // Zero lets the first tick try an aerobatic at once, while the speed-up check waits
            // one interval.
            this.nextCheckAerobaticTime = 0f;
            this.nextCheckSpeedUpTime = UnityEngine.Time.time + CheckSpeedUpTimeInterval;
            if (entity.HasTarget)
            {
                UnityEngine.Vector3 dir2Target = entity.AttackTarget.position - entity.AITrans.position;
                // The offset scales with distance: at 1000 units it falls somewhere between -80
                // and 80.
                this.randomAltitudeDiff = dir2Target.magnitude * UnityEngine.Random.Range(-0.08f, 0.08f);
            }
            else
            {
                this.randomAltitudeDiff = 0f;
            }
        }

        public override bool Excute()
        {
            if (!base.entity.HasTarget)
            {
                base.entity.MajorStateMachine.ReselectState();
                return false;
            }
            if ((UnityEngine.Time.time - this.lastCheckDisTime) > 1f)
            {
                this.lastCheckDisTime = UnityEngine.Time.time;
                float sqrDis = base.entity.SqrDistanceToTarget();
                if ((sqrDis < this.minSqrDis) || (sqrDis > this.maxSqrDis))
                {
                    base.entity.MajorStateMachine.ReselectState();
                    return false;
                }
                // First the area of the target as seen from this plane, then the area of this
                // plane as seen from the target; either one outside its mask ends the state.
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
            // Neither try-call ends the tick. Even after an aerobatic starts or another state is
            // entered, Rotate still runs and true is returned.
            this.TryCheckAerobatic();
            this.TryCheckSpeedUp();
            this.Rotate();
            return true;
        }

        public override void Exit()
        {
        }

        private void Rotate()
        {
            UnityEngine.Vector3 self = base.entity.AITrans.position;
            UnityEngine.Vector3 target = base.entity.AttackTarget.position;
            // Aims at a point as far beyond the target as the plane is before it. With self at
            // (0,0,0) and the target at (0,0,100), the point is (0,0,200) before the altitude
            // offset is added.
            UnityEngine.Vector3 targetPos = target + (target - self);
            targetPos.y += this.randomAltitudeDiff;
            AIUtilities.RotateTowardPosition(base.entity, targetPos, base.entity.RotateSpeed);
            UnityEngine.Debug.DrawLine(self, targetPos, Color.green);
        }

        private void TryCheckAerobatic()
        {
            if (UnityEngine.Time.time >= this.nextCheckAerobaticTime)
            {
                this.nextCheckAerobaticTime = UnityEngine.Time.time + 2f;
                if (base.entity.AerobaticType == AIAerobaticType.none)
                {
                    UnityEngine.Vector3 dir2Target = base.entity.AttackTarget.position - base.entity.AITrans.position;
                    // 250000 is 500 squared, so this runs only within 500 units of the target.
                    if (dir2Target.sqrMagnitude <= 250000f)
                    {
                        float num = Vector3.Angle(base.entity.AttackTarget.forward, base.entity.AITrans.forward);
                        float num2 = Vector3.Angle(dir2Target, base.entity.AITrans.forward);
                        // The angle to the target off the nose, minus the angle between the two
                        // headings. The aerobatic is rolled for only when this difference is under
                        // 27.5 degrees.
                        if ((num2 - num) < 27.5f)
                        {
                            float nearDisAeroProb = base.entity.GradeParam.nearDisAeroProb;
                            float num4 = UnityEngine.Random.Range(0f, 1f);
                            if (num4 < nearDisAeroProb)
                            {
                                // A positive dot with this plane's right vector means the target
                                // is on the right, which picks the right aerobatic; otherwise left
                                // is picked.
                                AIAerobaticType type = !(Vector3.Dot(dir2Target, base.entity.AITrans.right) > 0f) ? AIAerobaticType.left : AIAerobaticType.right;
                                base.entity.MajorStateMachine.StartAerobatic(type);
                            }
                        }
                    }
                }
            }
        }

        private void TryCheckSpeedUp()
        {
            if (UnityEngine.Time.time >= this.nextCheckSpeedUpTime)
            {
                this.nextCheckSpeedUpTime = UnityEngine.Time.time + CheckSpeedUpTimeInterval;
                // Only the down-speed and regular-speed variants can switch. The up-speed state
                // never passes this test, so it cannot re-enter itself here.
                if ((base.StateType == AIPlaneStateType.NearDownSpeedRotate) || (base.StateType == AIPlaneStateType.NearRegSpeedRotate))
                {
                    UnityEngine.Vector3 lhs = base.entity.AttackTarget.position - base.entity.AITrans.position;
                    if (lhs.sqrMagnitude <= 250000f)
                    {
                        float num = Vector3.Angle(base.entity.AttackTarget.forward, base.entity.AITrans.forward);
                        float num2 = Vector3.Angle(lhs, base.entity.AITrans.forward);
                        float f = num2 - num;
                        // This 27.5 to 37.5 degree band, both ends exclusive, starts where the
                        // aerobatic test stops, so one angle difference never qualifies for both.
                        // For example, 30 degrees passes here but not the aerobatic test.
                        if ((f > 27.5f) && (f < 37.5f))
                        {
                            float nearDisACRTProb = base.entity.GradeParam.nearDisACRTProb;
                            float num4 = UnityEngine.Random.Range(0f, 1f);
                            if (num4 < nearDisACRTProb)
                            {
                                // Gets the up-speed state from the entity and enters it directly
                                // rather than through ReselectState.
                                AIPlaneState_NearUpSpeedRotate stateInstance = base.entity.InstanceState<AIPlaneState_NearUpSpeedRotate>();
                                base.entity.MajorStateMachine.EnterState(stateInstance);
                            }
                        }
                    }
                }
            }
        }
    }
}
