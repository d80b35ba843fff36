/*
 * Runs missile-evasion maneuvers for an AI plane. While no maneuver is active, it scans the
 * battle's missile list on a timer for a missile homing on this plane and in range. It then uses
 * the entity's probability parameters to start a flip-back, a climb or a sideways double roll.
 * Excute advances the active maneuver each frame and returns true until the maneuver resets to
 * none. Each maneuver adds its turned degrees into specialRotated through SmoothDamp toward a
 * target past a cap, then clamps the last step so the total lands exactly on the cap. Enter must
 * run before StartAerobatic, because StartAerobatic reads the entity's transform.
 */
namespace Dravinix
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

public class AIPlaneGlobalState_GlobalAerobatic : IAIPlaneState, IAIBasicState
    {
        private AIPlaneEntity entity;
        private float nextDetectMissileTime;
        /// <summary>
        /// Seconds between scans when no missile was found.
        /// </summary>
        private static float DetectMissileInterval = 1f;
        /// <summary>
        /// Wait after a missile was found, whether or not a maneuver started, so the same threat is
        /// not re-rolled every second.
        /// </summary>
        private static float DetectMissileFreeze = 3f;
        /// <summary>
        /// Squared range, so missiles closer than 800 units count (800² = 640000).
        /// </summary>
        private static float PerceiveMissileSqrDis = 640000f;
        /// <summary>
        /// Below this world height no scan happens.
        /// </summary>
        private static float PerceiveMissileMinHeight = 600f;
        private AIAerobaticType aerobaticType = AIAerobaticType.none;
        /// <summary>
        /// Degrees turned so far in the current maneuver: x holds pitch for back, top and
        /// rapid-back, and z holds roll for the sideways roll; setSpecialMoveReset zeroes it.
        /// </summary>
        private Vector3 specialRotated;
        /// <summary>
        /// Sideways slide speed of the roll in units per second.
        /// </summary>
        private float horizSpeed = 200f;
        /// <summary>
        /// Set by StartAerobatic to the current rotation times Euler(180, 0, 180). A 180° pitch
        /// plus a 180° roll equals a 180° yaw, so this is the same attitude facing backwards.
        /// </summary>
        private Quaternion reverseRotation = Quaternion.identity;
        /// <summary>
        /// SmoothDamp velocities: x for pitch, z for roll, and y reused for easing horizSpeed.
        /// </summary>
        private Vector3 specialRotateVelocity = Vector3.zero;
        /// <summary>
        /// False while the post-loop realignment toward reverseRotation runs.
        /// </summary>
        private bool isAutoAdjustOver = true;
        private float verticalRotateStartTime;
        private Vector3 autoAdjustVelocity = Vector3.zero;
        private float verticalSpeedStartTime;

        /// <summary>
        /// Half loop: pitches up until 180° have turned, holds one second, then rolls the model
        /// level and turns the body to reverseRotation before resetting.
        /// </summary>
        private void DoBack()
        {
            float step = 0f;
            Transform aiTrans = entity.AITrans;
            if (specialRotated.x <= 180f)
            {
                // Damping toward 270 rather than 180 keeps the pitch rate from fading to zero
                // before the cap is reached.
                float rotated = Mathf.SmoothDamp(specialRotated.x, 270f, ref specialRotateVelocity.x, 1f);
                if (rotated >= 180f)
                {
                    // Clamps the final step. For example, at 170 with a damped value of 185, the
                    // step is 10, so the total turn is exactly 180.
                    step = 180f - specialRotated.x;
                }
                else
                {
                    step = rotated - specialRotated.x;
                }
                specialRotated.x = rotated;
                // A negative x rotation raises the nose.
                aiTrans.Rotate(-step, 0f, 0f);
                if (specialRotated.x > 180f)
                {
                    isAutoAdjustOver = false;
                    verticalRotateStartTime = Time.time;
                }
            }
            else if (!isVerticalRotateStaticTime())
            {
                if (!isAutoAdjustOver)
                {
                    autoAdjustModel(0.3f);
                    autoAdjustPlayer2(120f);
                    Transform fighter = entity.Fighter;
                    float angleToReverse = Quaternion.Angle(aiTrans.rotation, reverseRotation);
                    Vector3 fighterAngles = fighter.localEulerAngles;
                    // localEulerAngles.z lies in 0..360, so DeltaAngle makes 359.8 count as 0.2
                    // away from level.
                    if (Mathf.Abs(Mathf.DeltaAngle(fighterAngles.z, 0f)) < 0.5f && angleToReverse < 0.5f)
                    {
                        isAutoAdjustOver = true;
                    }
                }
                else
                {
                    // Runs on the frame after both checks pass, which ends the maneuver.
                    setSpecialMoveReset();
                    autoAdjustVelocity = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Pull-up loop capped at 235° with slower easing. It stops early once the nose points
        /// within 10° of the attack target, and it goes straight to realignment without a hold.
        /// </summary>
        private void DoRapidBack()
        {
            float step = 0f;
            Transform aiTrans = entity.AITrans;
            Transform target = entity.AttackTarget;
            if (target == null)
            {
                // Without a target, the maneuver ends at once.
                setSpecialMoveReset();
                return;
            }
            float maxPitch = 235f;
            if (specialRotated.x <= maxPitch)
            {
                float rotated = Mathf.SmoothDamp(specialRotated.x, maxPitch + 90f, ref specialRotateVelocity.x, 2.5f);
                if (rotated >= maxPitch)
                {
                    step = maxPitch - specialRotated.x;
                }
                else
                {
                    step = rotated - specialRotated.x;
                }
                specialRotated.x = rotated;
                aiTrans.Rotate(-step, 0f, 0f);
                if (Vector3.Angle(aiTrans.forward, target.position - aiTrans.position) < 10f)
                {
                    isAutoAdjustOver = false;
                    verticalRotateStartTime = Time.time;
                    // Pushes the total past the cap so the next call takes the realignment branch.
                    specialRotated.x = maxPitch + 0.1f;
                    return;
                }
                if (specialRotated.x > maxPitch)
                {
                    isAutoAdjustOver = false;
                    verticalRotateStartTime = Time.time;
                }
            }
            else if (!isAutoAdjustOver)
            {
                autoAdjustModel(0.3f);
                autoAdjustPlayer2(120f);
                Transform fighter = entity.Fighter;
                float angleToReverse = Quaternion.Angle(aiTrans.rotation, reverseRotation);
                Vector3 fighterAngles = fighter.localEulerAngles;
                if (Mathf.Abs(Mathf.DeltaAngle(fighterAngles.z, 0f)) < 0.5f && angleToReverse < 0.5f)
                {
                    isAutoAdjustOver = true;
                }
            }
            else
            {
                setSpecialMoveReset();
                autoAdjustVelocity = Vector3.zero;
            }
        }

        /// <summary>
        /// Climb: pitches up 70°, then holds for one second and resets without any realignment.
        /// </summary>
        private void DoTop()
        {
            Transform aiTrans = entity.AITrans;
            if (specialRotated.x <= 70f)
            {
                float rotated = Mathf.SmoothDamp(specialRotated.x, 90f, ref specialRotateVelocity.x, 0.5f);
                float step = 0f;
                if (rotated >= 70f)
                {
                    step = 70f - specialRotated.x;
                }
                else
                {
                    step = rotated - specialRotated.x;
                }
                specialRotated.x = rotated;
                aiTrans.Rotate(-step, 0f, 0f);
                if (specialRotated.x > 70f)
                {
                    verticalSpeedStartTime = Time.time;
                }
            }
            else if (!isVerticalSpeedStaticTime())
            {
                // During the hold second this branch is skipped, so nothing changes until the
                // second ends.
                setSpecialMoveReset();
            }
        }

        public void Enter(AIPlaneEntity entity)
        {
            this.entity = entity;
            // The first scan comes one interval after entering.
            nextDetectMissileTime = Time.time + DetectMissileInterval;
        }

        public bool Excute()
        {
            // Scans only while idle, so a running maneuver is never replaced by a new one from
            // here.
            if (aerobaticType == AIAerobaticType.none && Time.time > nextDetectMissileTime)
            {
                DetectMissile();
            }
            switch (aerobaticType)
            {
                case AIAerobaticType.left:
                    HorizRoll(-1);
                    return true;
                case AIAerobaticType.right:
                    HorizRoll(1);
                    return true;
                case AIAerobaticType.back:
                    DoBack();
                    return true;
                case AIAerobaticType.top:
                    DoTop();
                    return true;
                case AIAerobaticType.rapidBack:
                    DoRapidBack();
                    return true;
                default:
                    // Unrecognised types are cleared, and the frame is not claimed.
                    if (aerobaticType != AIAerobaticType.none)
                    {
                        setSpecialMoveReset();
                    }
                    return false;
            }
        }

        public void Exit()
        {
        }

        private void DetectMissile()
        {
            Vector3 position = entity.AITrans.position;
            if (position.y < PerceiveMissileMinHeight)
            {
                // Neither early return reschedules, so the check repeats every frame until the
                // plane climbs or the block lifts.
                return;
            }
            if (entity.IsBlockTrigger(AIPlaneTriggerType.T06))
            {
                return;
            }
            bool missileFound = false;
            bool fromRight = false;
            List<MissileTrace> missiles = BattleContext.GetMissileList();
            for (int i = 0; i < missiles.Count; i++)
            {
                MissileTrace missile = missiles[i];
                // Matches the missile to this plane by comparing unit hash codes, and only the
                // first match in range is used.
                if (missile.TargetUnitManager != null && missile.TargetUnitManager.HashCode == entity.PlaneAction.UnitManager.HashCode)
                {
                    Vector3 offset = missile.transform.position - entity.AITrans.position;
                    if (offset.sqrMagnitude < PerceiveMissileSqrDis)
                    {
                        missileFound = true;
                        // A positive dot with the right vector means the missile is on the right
                        // side.
                        fromRight = Vector3.Dot(entity.AITrans.right, offset) > 0f;
                        break;
                    }
                }
            }
            if (missileFound)
            {
                float dodgeProb = entity.BehaviourParam.dodgeMissileProb;
                float roll = UnityEngine.Random.Range(0f, 1f);
                // One roll splits across outcomes. For example, with dodge 0.8, flip 0.2 and climb
                // 0.3: a roll of 0.1 gives back; 0.35 becomes 0.15, which gives top; 0.6 becomes
                // 0.4, which gives a side roll; 0.9 does nothing.
                if (roll < dodgeProb)
                {
                    if (roll < entity.GradeParam.flipFlopProb)
                    {
                        StartAerobatic(AIAerobaticType.back);
                    }
                    else
                    {
                        roll -= entity.GradeParam.flipFlopProb;
                        if (roll < entity.GradeParam.climboutProb)
                        {
                            StartAerobatic(AIAerobaticType.top);
                        }
                        else if (fromRight)
                        {
                            StartAerobatic(AIAerobaticType.right);
                        }
                        else
                        {
                            StartAerobatic(AIAerobaticType.left);
                        }
                    }
                }
            }
            if (missileFound)
            {
                nextDetectMissileTime = Time.time + DetectMissileFreeze;
            }
            else
            {
                nextDetectMissileTime = Time.time + DetectMissileInterval;
            }
        }

        /// <summary>
        /// Two full rolls of the model, 720°, with target 810 for easing. Meanwhile the body slides
        /// sideways in local x: the slide eases toward 200 during the first turn and toward 0
        /// during the second. A direct of 1 slides right, and -1 slides left.
        /// </summary>
        private void HorizRoll(int direct)
        {
            float step = 0f;
            Transform aiTrans = entity.AITrans;
            if (specialRotated.z <= 720f)
            {
                float rotated = Mathf.SmoothDamp(specialRotated.z, 810f, ref specialRotateVelocity.z, 1f);
                if (rotated >= 720f)
                {
                    step = 720f - specialRotated.z;
                }
                else
                {
                    step = rotated - specialRotated.z;
                }
                specialRotated.z = rotated;
                entity.Fighter.Rotate(0f, 0f, step * -direct);
                if (specialRotated.z <= 360f)
                {
                    horizSpeed = Mathf.SmoothDamp(horizSpeed, 200f, ref specialRotateVelocity.y, 0.5f);
                }
                else
                {
                    horizSpeed = Mathf.SmoothDamp(horizSpeed, 0f, ref specialRotateVelocity.y, 0.5f);
                }
                // Translate defaults to local space, and deltaTime makes the speed per second.
                aiTrans.Translate(horizSpeed * direct * Time.deltaTime, 0f, 0f);
            }
            else
            {
                horizSpeed = 0f;
                setSpecialMoveReset();
            }
        }

        /// <summary>
        /// Also callable from outside with any type. It does not clear specialRotated, so it builds
        /// on whatever progress is already there.
        /// </summary>
        public void StartAerobatic(AIAerobaticType aerobaticType)
        {
            this.aerobaticType = aerobaticType;
            Transform aiTrans = entity.AITrans;
            reverseRotation = aiTrans.rotation * Quaternion.Euler(180f, 0f, 180f);
        }

        /// <summary>
        /// horizSpeed and autoAdjustVelocity are left as they are; callers clear them where needed.
        /// </summary>
        private void setSpecialMoveReset()
        {
            specialRotated = Vector3.zero;
            specialRotateVelocity = Vector3.zero;
            aerobaticType = AIAerobaticType.none;
        }

        private bool isVerticalRotateStaticTime()
        {
            return verticalRotateStartTime + 1f > Time.time;
        }

        private void autoAdjustModel(float needTime)
        {
            Transform fighter = entity.Fighter;
            Vector3 angles = fighter.localEulerAngles;
            // Eases only the model's local roll to 0 within about needTime seconds, keeping pitch
            // and yaw.
            angles.z = Mathf.SmoothDampAngle(angles.z, 0f, ref autoAdjustVelocity.z, needTime);
            fighter.localRotation = Quaternion.Euler(angles);
        }

        private void autoAdjustPlayer2(float needTime)
        {
            Transform aiTrans = entity.AITrans;
            Quaternion targetRotation = reverseRotation;
            // Turns at most needTime degrees per second, so at 120 a 180° gap takes at least 1.5
            // s.
            aiTrans.rotation = Quaternion.RotateTowards(aiTrans.rotation, targetRotation, Time.deltaTime * needTime);
        }

        private bool isVerticalSpeedStaticTime()
        {
            return verticalSpeedStartTime + 1f > Time.time;
        }

        public AIPlaneStateType StateType =>
            AIPlaneStateType.GlobalAerobatic;

        public int Substep =>
            0;

        /// <summary>
        /// Reads none whenever no maneuver is running.
        /// </summary>
        public AIAerobaticType AerobaticType =>
            this.aerobaticType;
    }
}
