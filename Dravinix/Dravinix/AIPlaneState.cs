/*
 * Implements plane AI states that a state machine enters once and then runs through Excute each
 * update. Enter calls base.Enter and SetDataOnEnter. It then reads distance bounds and area masks
 * for this state type from the StatePicker's enter condition. The move-away states also fix a
 * point to steer toward at this time. Excute asks the state machine to reselect and returns false
 * when the target is lost, a throttled range or area test fails, or exitTime passes; otherwise it
 * turns the plane and returns true. Several classes only override GetStateType and reuse a
 * parent's logic under another state type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;


namespace Dravinix
{
    /// <summary>
    /// 飞机状态
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_MidMoveAway : AIPlaneState_CfgState
    {
        /// <summary>
        /// Squared upper distance bound taken from the enter condition. It defaults to
        /// float.MaxValue, so the far test never fires without a condition. Enter does not reset
        /// it, so a later entry with no condition keeps the previous entry's value.
        /// </summary>
        private float maxSqrDis = float.MaxValue;
        /// <summary>
        /// Squared lower bound. float.MinValue is the most negative float, so a squared distance,
        /// which is never negative, is never below it when no condition is loaded.
        /// </summary>
        private float minSqrDis = float.MinValue;
        /// <summary>
        /// Time of the last range test, so that test runs about once per second instead of every
        /// frame.
        /// </summary>
        private float lastCheckDisTime = 0;
        /// <summary>
        /// Chosen once in Enter and steered toward until the state ends; it does not follow the
        /// target as it moves.
        /// </summary>
        private Vector3 targetPosition;

        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            return AIPlaneStateType.MidMoveAway;
        }



        /// <summary>
        /// The order is base setup, then bounds, then the flee point, and last a possible aerobatic
        /// manoeuvre that needs the finished point.
        /// </summary>
        public override void Enter(AIPlaneEntity entity)
		{
			base.Enter(entity);
            SetDataOnEnter(entity);

            // Starting the timer at entry puts off the first range test by about a second, so the
            // state always runs at least that long before a range exit.
            lastCheckDisTime = Time.time;
            AIPlaneStateMachine stateMachine = entity.MajorStateMachine;
            if (stateMachine.StatePicker != null)
            {
                AIStateEnterCond enterCond = stateMachine.StatePicker.GetStateEnterCond(StateType);
                if (enterCond != null)
                {
                    // Squaring once here lets Excute compare with SqrDistanceToTarget without a
                    // square root; for example, MaxDistance 3000 becomes 9,000,000.
                    maxSqrDis = enterCond.MaxDistance * enterCond.MaxDistance;
                    minSqrDis = enterCond.MinDistance * enterCond.MinDistance;
                }
            }

            if (entity.AttackTarget != null)
            {
                Vector3 selfPos = entity.AITrans.position;
                Vector3 offset = entity.AttackTarget.position - selfPos;
                // The y component turns the flee direction about the world up axis and x tilts it
                // about the world right axis, not the plane's own axes.
                Vector2 rotateAngle = AIUtilities.CalcRandomRotateAngle(0, 15);
                // Negating offset gives the direction from the target through the plane, so the
                // unrotated heading points straight away from the target.
                Vector3 targetDir = MathUtil.RotateVector3(-offset, Vector3.up, rotateAngle.y);
                targetDir = MathUtil.RotateVector3(targetDir, Vector3.right, rotateAngle.x);
                // Example: plane at the origin, target at (0,0,1000), no rotation; -offset
                // normalizes to (0,0,-1), so targetPosition is (0,0,-9000). The point is 9000
                // units out whatever the current range is.
                targetPosition = selfPos + targetDir.normalized * 9000f;

                // Editor debug lines that last 2 seconds: red to the target and green to the
                // chosen point.
                Debug.DrawLine(selfPos, entity.AttackTarget.position, Color.red, 2f);
                Debug.DrawLine(selfPos, targetPosition, Color.green, 2f);
            }
            else
            {
                targetPosition = AIUtilities.CalcRandomTargetPoition(entity);
            }
            AIUtilities.TryAerobaticWhenMoveAway(entity, targetPosition);
        }

        /// <summary>
        /// Tests run in order: lost target, then the throttled range test, then the timeout. Each
        /// failure asks for a new state and returns false before any steering happens this frame.
        /// </summary>
        public override bool Excute()
		{
            if (!entity.HasTarget)
            {
                entity.MajorStateMachine.ReselectState();
                return false;
            }

			// Runs at most once a second and tests the live squared distance against the bounds
			// loaded in Enter.
			if (Time.time - lastCheckDisTime > 1f)
			{
                lastCheckDisTime = Time.time;
                var sqrDis = entity.SqrDistanceToTarget();
                if (sqrDis < minSqrDis || sqrDis > maxSqrDis)
                {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }
			}
            // exitTime is inherited; once Time.time passes it, the state ends even if the plane is
            // still in range.
            if (Time.time > exitTime)
            {
                entity.MajorStateMachine.ReselectState();
                return false;
            }

            Rotate();
			return true;
		}

        public override void Exit()
        {
            base.Exit();
        }

        /// <summary>
        /// Turns at the entity's RotateSpeed toward the point fixed in Enter, once per Excute that
        /// passes every test.
        /// </summary>
        private void Rotate()
        {
            AIUtilities.RotateTowardPosition(entity, targetPosition, entity.RotateSpeed);
        }
    }


    /// <summary>
    /// 飞机状态
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_MidMoveAwayGround : AIPlaneState_MidMoveAway
    {
        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            // Behaves exactly like AIPlaneState_MidMoveAway and only reports a different state
            // type.
            return AIPlaneStateType.MidMoveAwayGround;
        }
    }



    /// <summary>
    /// Inherits all behaviour from AIPlaneState_MidMissileFire and only reports
    /// MidRegSpeedMissileFire as its type.
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_MidRegSpeedMissileFire : AIPlaneState_MidMissileFire
    {
        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            return AIPlaneStateType.MidRegSpeedMissileFire;
        }
    }

    /// <summary>
    /// Inherits all behaviour from AIPlaneState_MidMissileFire and only reports
    /// MidUpSpeedMissileFire as its type.
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_MidUpSpeedMissileFire : AIPlaneState_MidMissileFire
    {
        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            return AIPlaneStateType.MidUpSpeedMissileFire;
        }
    }

    /// <summary>
    /// Flees from the crowd around the attack target. Enter averages the living units near the
    /// target and picks a point 4000 units past the plane, directly away from that average.
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_MoveAwayMeleeCenter : AIPlaneState_CfgState
    {
        /// <summary>
        /// Set once in Enter; Excute only steers toward it.
        /// </summary>
        Vector3 targetPosition;


        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            return AIPlaneStateType.MoveAwayMeleeCenter;
        }

        public override void Enter(AIPlaneEntity entity)
        {
            base.Enter(entity);
            SetDataOnEnter(entity);

            if (entity.AttackTarget != null)
            {
                Vector3 entityPos = entity.AITrans.position;
                Vector3 targetPos = entity.AttackTarget.position;

                // Every unit BattleContext returns is scanned, but only once per entry into this
                // state.
                List<UnitManager> allUnits = BattleContext.GetAllUnits();
                // The radius is compared squared (2000 becomes 4,000,000) to avoid a square root
                // for each unit.
                float radius = 2000f;
                float radiusSquare = radius * radius;
                Vector3 centerPos = Vector3.zero;
                int count = 0;
                for (int index = 0; index != allUnits.Count; ++index)
                {
                    UnitManager nearby = allUnits[index];
                    // Dead units are skipped so they do not pull the centre.
                    if (!nearby.IsAlive)
                        continue;
                    Vector3 nearbyPos = nearby.Keeper.Root.position;
                    if (Vector3.SqrMagnitude(nearbyPos - targetPos) < radiusSquare)
                    {
                        ++count;
                        centerPos += nearbyPos;
                    }
                }
                // Example: living units at (0,0,0) and (1000,0,0) near the target give count 2 and
                // centre (500,0,0). If no unit is within the radius, the target's own position is
                // the centre.
                if (count > 0)
                    centerPos /= count;
                else
                    centerPos = targetPos;

                Vector3 offset = entityPos - centerPos;
                // Continuing the example with the plane at (500,0,1000): offset is (0,0,1000), so
                // the point is (500,0,5000).
                targetPosition = entityPos + offset.normalized * 4000;
                // The height is replaced by the centre's height, so the plane heads for the
                // crowd's altitude instead of keeping its own.
                targetPosition.y = centerPos.y;

                Debug.DrawLine(entityPos, targetPosition, Color.yellow, 5f);
            }
            else
            {
                targetPosition = AIUtilities.CalcRandomTargetPoition(entity);
            }
        }

        /// <summary>
        /// Only the timeout is tested here, with no target or range test, so the state lasts until
        /// exitTime whatever the target does.
        /// </summary>
        public override bool Excute()
		{
            if (Time.time > exitTime)
            {
                entity.MajorStateMachine.ReselectState();
                return false;
            }

            Rotate();
			return true;
		}

        public override void Exit()
        {
            base.Exit();
        }

        /// <summary>
        /// The debug line has no duration and is redrawn on each call.
        /// </summary>
        private void Rotate()
        {
            AIUtilities.RotateTowardPosition(entity, targetPosition, entity.RotateSpeed);
            Debug.DrawLine(entity.AITrans.position, targetPosition, Color.green);
        }
    }



    /// <summary>
    /// Flies off on a heading mirrored by which side of the attack target the plane is on. It stays
    /// only while within 500 units of the target and inside its allowed area.
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_NearBacksideAdjustDis : AIPlaneState_CfgState
    {
        /// <summary>
        /// Static and never loaded from config, so all instances share it. 250000 is 500 squared,
        /// so the state ends once the target is more than 500 units away.
        /// </summary>
        private static float maxSqrDis = 250000f;
        private float lastCheckDisTime = 0;
        /// <summary>
        /// Areas the plane may occupy relative to the target, taken from AreaMask_A; 0 until a
        /// condition loads it.
        /// </summary>
        private int selfAreaMask = 0;
        private Vector3 targetPosition;


        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            return AIPlaneStateType.NearBacksideAdjustDis;
        }

        public override void Enter(AIPlaneEntity entity)
		{
			base.Enter(entity);
            SetDataOnEnter(entity);

            lastCheckDisTime = Time.time;
            AIPlaneStateMachine stateMachine = entity.MajorStateMachine;
            if (stateMachine.StatePicker != null)
            {
                AIStateEnterCond enterCond = stateMachine.StatePicker.GetStateEnterCond(StateType);
                if (enterCond != null)
                {
                    selfAreaMask = enterCond.AreaMask_A;
                }
            }


            if (entity.AttackTarget != null)
            {
                Vector3 selfPos = entity.AITrans.position;
                Vector3 targetPos = entity.AttackTarget.position;
                Vector3 offset = selfPos - targetPos;
                float angle = Vector3.Angle(entity.AITrans.forward, entity.AttackTarget.forward);

                // 副机目标在僚机右边
                if (Vector3.Dot(offset, entity.AttackTarget.right) < 0 )
                {
                    // Starts from the plane's own backward direction and turns it about world up
                    // by the unsigned angle between the two forwards. The other branch uses
                    // +angle, so the two headings mirror each other.
                    Vector3 dir = MathUtil.RotateVector3(-entity.AITrans.forward, Vector3.up, -angle);
                    // The point sits 9000 units along that heading, as in the other move-away
                    // states.
                    targetPosition = selfPos + dir.normalized * 9000f;
                }

                // 副机目标在僚机左边
                else
                {
                    Vector3 dir = MathUtil.RotateVector3(-entity.AITrans.forward, Vector3.up, angle);
                    targetPosition = selfPos + dir.normalized * 9000f;
                }
            }
			else
            {
                targetPosition = AIUtilities.CalcRandomTargetPoition(entity);
            }

            // Called after the point is chosen, since it receives that point.
            AIUtilities.TryAerobaticWhenMoveAway(entity, targetPosition);
        }

        public override bool Excute()
		{
			if (!entity.HasTarget)
			{
                entity.MajorStateMachine.ReselectState();
                return false;
			}

            // The once-per-second test covers both the 500-unit limit and the area rule.
            if (Time.time - lastCheckDisTime > 1f)
            {
                lastCheckDisTime = Time.time;
                var sqrDis = entity.SqrDistanceToTarget();
                if (sqrDis > maxSqrDis)
                {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }

                // Area of the plane as measured from the target's transform; leaving the masked
                // areas ends the state.
                int area = AIUtilities.CalcRelativeArea(entity.AttackTarget, entity.AITrans.position);
                if (!AIUtilities.IsInArea(area, selfAreaMask))
                {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }
            }


            if (Time.time > exitTime)
            {
                entity.MajorStateMachine.ReselectState();
                return false;
            }

            Rotate();
			return true;
		}

        public override void Exit()
        {
            base.Exit();
        }

        private void Rotate()
        {
            AIUtilities.RotateTowardPosition(entity, targetPosition, entity.RotateSpeed);
            Debug.DrawLine(entity.AITrans.position, targetPosition, Color.green);
        }
    }



    /// <summary>
    /// Steers straight at the attack target while the distance and both relative areas stay inside
    /// the configured limits.
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_NearDownSpeedAttack : AIPlaneState_CfgState
    {
        private float maxSqrDis = float.MaxValue;
        private float minSqrDis = float.MinValue;
        /// <summary>
        /// targetAreaMask (AreaMask_B) is where the target must be relative to the plane;
        /// selfAreaMask (AreaMask_A) is where the plane must be relative to the target.
        /// </summary>
        private int targetAreaMask = 0;
        private int selfAreaMask = 0;
        private float lastCheckDisTime = 0;


        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            return AIPlaneStateType.NearDownSpeedAttack;
        }

        public override void Enter(AIPlaneEntity entity)
		{
			base.Enter(entity);
            SetDataOnEnter(entity);

            lastCheckDisTime = Time.time;
            AIPlaneStateMachine stateMachine = entity.MajorStateMachine;
            if (stateMachine.StatePicker != null)
            {
                AIStateEnterCond enterCond = stateMachine.StatePicker.GetStateEnterCond(StateType);
                if (enterCond != null)
                {
                    maxSqrDis = enterCond.MaxDistance * enterCond.MaxDistance;
                    minSqrDis = enterCond.MinDistance * enterCond.MinDistance;
                    targetAreaMask = enterCond.AreaMask_B;
                    selfAreaMask = enterCond.AreaMask_A;
                }
            }
        }

        public override bool Excute()
		{
			if (!entity.HasTarget)
			{
                entity.MajorStateMachine.ReselectState();
                return false;
			}

            // Tested every 0.2 seconds, more often than the 1 second the other states in this file
            // use.
            if (Time.time - lastCheckDisTime > 0.2f)
            {
                lastCheckDisTime = Time.time;
                var sqrDis = entity.SqrDistanceToTarget();
                if (sqrDis < minSqrDis || sqrDis > maxSqrDis)
                {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }

                // The same CalcRelativeArea is applied in both directions: the target seen from
                // the plane here, and the plane seen from the target below. Both must pass.
                int targetArea = AIUtilities.CalcRelativeArea(entity.AITrans, entity.AttackTarget.position);
                if (!AIUtilities.IsInArea(targetArea, targetAreaMask))
                {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }

                int selfArea = AIUtilities.CalcRelativeArea(entity.AttackTarget, entity.AITrans.position);
                if (!AIUtilities.IsInArea(selfArea, selfAreaMask))
                {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }
            }
            if (Time.time > exitTime)
            {
                entity.MajorStateMachine.ReselectState();
                return false;
            }

            Rotate();
			return true;
		}

        public override void Exit()
        {
            base.Exit();
        }

        /// <summary>
        /// Reads AttackTarget.position on every call, so the plane tracks a moving target instead
        /// of a point fixed at entry.
        /// </summary>
        private void Rotate()
        {
            Vector3 selfPos = entity.AITrans.position;
            Vector3 targetPos = entity.AttackTarget.position;
            AIUtilities.RotateTowardPosition(entity, targetPos, entity.RotateSpeed);
            Debug.DrawLine(selfPos, targetPos, Color.green);
        }
    }


    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_NearDownSpeedAttackGround : AIPlaneState_NearDownSpeedAttack
    {
        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            // Same behaviour as AIPlaneState_NearDownSpeedAttack, reported as
            // NearDownSpeedAttackGround.
            return AIPlaneStateType.NearDownSpeedAttackGround;
        }
    }



    /// <summary>
    /// 飞机状态
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_NearDownSpeedRotate : AIPlaneState_NearRotate
    {
        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            // All behaviour comes from AIPlaneState_NearRotate; only the reported state type
            // differs.
            return AIPlaneStateType.NearDownSpeedRotate;
        }
    }



    /// <summary>
    /// Uses the same range and two-way area tests as NearDownSpeedAttack, but runs them once per
    /// second, and steers straight at the target.
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_NearFaceRush : AIPlaneState_CfgState
    {
        private float maxSqrDis = float.MaxValue;
        private float minSqrDis = float.MinValue;
        private float lastCheckDisTime = 0;
        private int targetAreaMask = 0;
        private int selfAreaMask = 0;


        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            return AIPlaneStateType.NearFaceRush;
        }

        public override void Enter(AIPlaneEntity entity)
        {
            base.Enter(entity);
            SetDataOnEnter(entity);

            lastCheckDisTime = Time.time;
            AIPlaneStateMachine stateMachine = entity.MajorStateMachine;
            if (stateMachine.StatePicker != null)
            {
                AIStateEnterCond enterCond = stateMachine.StatePicker.GetStateEnterCond(StateType);
                if (enterCond != null)
                {
                    maxSqrDis = enterCond.MaxDistance * enterCond.MaxDistance;
                    minSqrDis = enterCond.MinDistance * enterCond.MinDistance;
                    targetAreaMask = enterCond.AreaMask_B;
                    selfAreaMask = enterCond.AreaMask_A;
                }
            }
        }

        public override bool Excute()
        {
            if (!entity.HasTarget)
            {
                entity.MajorStateMachine.ReselectState();
                return false;
            }

            // A failed range test returns before the area tests, so one failure is enough to end
            // the state.
            if (Time.time - lastCheckDisTime > 1f)
            {
                lastCheckDisTime = Time.time;
                var sqrDis = entity.SqrDistanceToTarget();
                if (sqrDis < minSqrDis || sqrDis > maxSqrDis)
                {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }

                int targetArea = AIUtilities.CalcRelativeArea(entity.AITrans, entity.AttackTarget.position);
                if (!AIUtilities.IsInArea(targetArea, targetAreaMask))
                {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }

                int selfArea = AIUtilities.CalcRelativeArea(entity.AttackTarget, entity.AITrans.position);
                if (!AIUtilities.IsInArea(selfArea, selfAreaMask))
                {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }
            }
            if (Time.time > exitTime)
            {
                entity.MajorStateMachine.ReselectState();
                return false;
            }

            Rotate();
            return true;
        }

        public override void Exit()
        {
            base.Exit();
        }

        /// <summary>
        /// Like the chase state, this re-reads the target position each frame.
        /// </summary>
        private void Rotate()
        {
            Vector3 selfPos = entity.AITrans.position;
            Vector3 targetPos = entity.AttackTarget.position;
            AIUtilities.RotateTowardPosition(entity, targetPos, entity.RotateSpeed);
            Debug.DrawLine(selfPos, targetPos, Color.green);
        }
    }

    /// <summary>
    /// 飞机状态
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_NearFreeFly : AIPlaneState_WithTargetFreeFly
    {
        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            // All behaviour comes from AIPlaneState_WithTargetFreeFly under the NearFreeFly type.
            return AIPlaneStateType.NearFreeFly;
        }
    }



    /// <summary>
    /// 飞机状态
    /// </summary>
    [LuaCallCSharp]
    [Hotfix]
    public class AIPlaneState_NearMoveAway : AIPlaneState_CfgState
    {
        private float maxSqrDis = float.MaxValue;
        private float minSqrDis = float.MinValue;
        private float lastCheckDisTime = 0;
        /// <summary>
        /// Only AreaMask_B is loaded here; it is tested against the target's area as seen from the
        /// plane.
        /// </summary>
        private int targetAreaMask = 0;
        private Vector3 targetPosition;

        /// <summary>
        /// 获取状态类型
        /// </summary>
        protected override AIPlaneStateType GetStateType()
        {
            return AIPlaneStateType.NearMoveAway;
        }

        /// <summary>
        /// Like MidMoveAway's entry, except the random turn is only about world up, by
        /// Random.Range(-15f, 15f), with no pitch.
        /// </summary>
        public override void Enter(AIPlaneEntity entity)
		{
			base.Enter(entity);
            SetDataOnEnter(entity);

            lastCheckDisTime = Time.time;
            AIPlaneStateMachine stateMachine = entity.MajorStateMachine;
            if (stateMachine.StatePicker != null)
            {
                AIStateEnterCond enterCond = stateMachine.StatePicker.GetStateEnterCond(StateType);
                if (enterCond != null)
                {
                    maxSqrDis = enterCond.MaxDistance * enterCond.MaxDistance;
                    minSqrDis = enterCond.MinDistance * enterCond.MinDistance;
                    targetAreaMask = enterCond.AreaMask_B;
                }
            }


            if (entity.AttackTarget != null)
            {
                Vector3 selfPos = entity.AITrans.position;
                Vector3 offset = entity.AttackTarget.position - selfPos;
                // The base direction again points from the target through the plane before the
                // random yaw is applied.
                Vector3 targetDir = MathUtil.RotateVector3(-offset, Vector3.up, UnityEngine.Random.Range(-15f, 15f));
                targetPosition = selfPos + targetDir.normalized * 9000f;

                Debug.DrawLine(selfPos, entity.AttackTarget.position, Color.red, 2f);
                Debug.DrawLine(selfPos, targetPosition, Color.green, 2f);
            }
            else
            {
                targetPosition = AIUtilities.CalcRandomTargetPoition(entity);
            }

            AIUtilities.TryAerobaticWhenMoveAway(entity, targetPosition);
        }

        public override bool Excute()
		{
			if (!entity.HasTarget)
			{
                entity.MajorStateMachine.ReselectState();
                return false;
			}

            // A once-per-second range test against the squared bounds, followed by the area test.
            if (Time.time - lastCheckDisTime > 1f)
            {
                lastCheckDisTime = Time.time;
                var sqrDis = entity.SqrDistanceToTarget();
                if (sqrDis < minSqrDis || sqrDis > maxSqrDis)
                {
                    entity.MajorStateMachine.ReselectState();
                    return false;
                }

                int selfArea = AIUtilities.CalcRelativeArea(entity.AITrans, entity.AttackTarget.position);
                if (!AIUtilities.IsInArea(selfArea, targetAreaMask))
                {
                    entity.MajorStateMachine.ReselectState();
                }
            }
            // exitTime caps the state's length even while the range and area still hold.
            if (Time.time > exitTime)
            {
                entity.MajorStateMachine.ReselectState();
                return false;
            }

            Rotate();
			return true;
		}

        public override void Exit()
        {
            base.Exit();
        }

        /// <summary>
        /// Steers toward the point fixed in Enter; no debug line is drawn here.
        /// </summary>
        private void Rotate()
        {
            AIUtilities.RotateTowardPosition(entity, targetPosition, entity.RotateSpeed);
        }
    }
}
