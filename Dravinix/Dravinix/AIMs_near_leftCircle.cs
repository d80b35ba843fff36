/*
 * Steers a near-range state in two timed steps. For the first 8 seconds the entity follows six
 * waypoints spaced evenly on a circle that starts at its own position. For the next 8 seconds it
 * holds a heading taken from its move type and uses the config speed scale. After that it hands
 * off to the distance-based state change on every frame. GetDirection picks the sign of the
 * 60-degree step between waypoints, so a subclass can flip the direction of travel. Waypoints,
 * index and step flags live on the state instance, while timers and the heading sit on the entity.
 */
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class AIMs_near_leftCircle : AIMs_near
    {
        /// <summary>
        /// Sets its own fields instead of calling base entry. Waypoints are built once here, so
        /// later movement of the target does not move the circle.
        /// </summary>
        public override void AIEnter(AIEntity entity)
        {
            this.nearDirectionLeft = this.GetDirection();
            entity.lastEnterStateTime = Time.time;
            this.isStepTwoStart = false;
            this.getCirclePoints(entity);
            this.currentNearIndex = 0;
            this.speedScale = 1f;
        }

        public override bool AIExcute(AIEntity entity)
        {
            if (AIUtilities.canSearchTime(entity))
            {
                entity.sm.EnterSearchTargetState();
                return false;
            }
            if (!this.IsStepOneOver(entity))
            {
                this.doStepOne(entity);
                return true;
            }
            // Runs once, on the first frame after step one ends. Step two's 8 seconds are timed
            // from here, not from entry.
            if (!this.isStepTwoStart)
            {
                this.isStepTwoStart = true;
                this.stepTwoStartTime = Time.time;
                this.stepTwoStartChangeTime = Time.time;
                entity.lastRunAwayQuaternion = this.GetRotationByMoveStateType(entity);
            }
            if (!this.IsStepTwoOver(entity))
            {
                this.doStepTwo(entity);
                return true;
            }
            // Still reports true after handing off, unlike the flee and spiral states.
            AIUtilities.ChangeStateByDistance(entity);
            return true;
        }

        public override void AIExit(AIEntity entity)
        {
        }

        protected virtual bool GetDirection()
        {
            return true;
        }

        private bool IsStepOneOver(AIEntity entity)
        {
            return entity.lastEnterStateTime + AIMs_near_leftCircle.STEP_ONE_SUSTAIN < Time.time;
        }

        private bool IsStepTwoOver(AIEntity entity)
        {
            return this.stepTwoStartTime + AIMs_near_leftCircle.STEP_TWO_SUSTAIN < Time.time;
        }

        /// <summary>
        /// Within 150 units of the next waypoint (squared 22500) it advances and re-aims at once.
        /// Otherwise it re-aims at the current waypoint every 0.3 seconds, smoothing the turn
        /// between re-aims.
        /// </summary>
        private void doStepOne(AIEntity entity)
        {
            Transform aiTrans = entity.AITrans;
            Vector3 position = aiTrans.position;
            Vector3 destPosition = this.getDestPosition(entity);
            if ((destPosition - position).sqrMagnitude < AIMs_near_leftCircle.pickNextWaypointDistance)
            {
                this.updateIndex(entity);
                destPosition = this.getDestPosition(entity);
                entity.lastRunAwayQuaternion = Quaternion.LookRotation(destPosition - position, Vector3.up);
                entity.lastRotateTime = Time.time;
            }
            float diffMag = entity.otherRotateSpeed;
            AIUtilities.setRotateDirection_new2(entity, entity.lastRunAwayQuaternion, diffMag);
            if (entity.lastRotateTime + AIMs_near_leftCircle.changeRotateTime < Time.time)
            {
                entity.lastRunAwayQuaternion = Quaternion.LookRotation(destPosition - position, Vector3.up);
                entity.lastRotateTime = Time.time;
            }
        }

        private void doStepTwo(AIEntity entity)
        {
            if (this.stepTwoStartChangeTime + this.nearStepTwoChangeTime < Time.time)
            {
                // This timer is restarted every 2.5 seconds, and nothing else in this state reads
                // it.
                this.stepTwoStartChangeTime = Time.time;
            }
            float diffMag = entity.otherRotateSpeed;
            this.speedScale = Param.speedScale;
            AIUtilities.setRotateDirection_new2(entity, entity.lastRunAwayQuaternion, diffMag);
        }

        /// <summary>
        /// Point 0 is the entity itself. The centre lies 400 units from the entity along the
        /// horizontal line toward the target, so the entity is on the circle. Points 1 to 5 rotate
        /// the target-to-entity offset by 60 degrees times i, with the sign set by direction, and
        /// sit 400 units from the centre. Every point uses the mean height of the two positions.
        /// With no target it returns early and keeps the previous points, all zero before any
        /// build.
        /// </summary>
        private void getCirclePoints(AIEntity entity)
        {
            Transform aiTrans = entity.AITrans;
            Transform targetTrans = entity.targetTransform;
            if (targetTrans == null)
            {
                return;
            }
            Vector3 vector = aiTrans.position - targetTrans.position;
            vector.y = 0f;
            float num = (aiTrans.position.y + targetTrans.position.y) / 2f;
            this.nearCirclePoints[0] = new Vector3(aiTrans.position.x, num, aiTrans.position.z);
            int num2 = AIMs_near_leftCircle.aiRhombusEdge;
            Vector3 vector2 = aiTrans.position - vector.normalized * (float)num2;
            vector2.y = num;
            float num3 = (float)(this.nearDirectionLeft ? -60 : 60);
            for (int i = 1; i < this.nearCirclePoints.Length; i++)
            {
                Vector3 rhs = MathUtil.RotateVector3(vector, Vector3.up, num3 * (float)i);
                this.nearCirclePoints[i] = vector2 + rhs.normalized * (float)num2;
            }
        }

        /// <summary>
        /// Returns the point after the current index, wrapping from point 5 back to point 0.
        /// </summary>
        private Vector3 getDestPosition(AIEntity entity)
        {
            Vector3 result = Vector3.zero;
            if (this.currentNearIndex == this.nearCirclePoints.Length - 1)
            {
                result = this.nearCirclePoints[0];
            }
            else
            {
                result = this.nearCirclePoints[this.currentNearIndex + 1];
            }
            return result;
        }

        private void updateIndex(AIEntity entity)
        {
            if (this.currentNearIndex == this.nearCirclePoints.Length - 1)
            {
                this.currentNearIndex = 0;
            }
            else
            {
                this.currentNearIndex++;
            }
        }

        /// <summary>
        /// Draws the six edges, tinting each by 0.2 times (i + 1): 0.2 for the first edge and 1.2
        /// for the edge closing back to point 0.
        /// </summary>
        private void drawCircleLine(AIEntity entity)
        {
            for (int i = 0; i < this.nearCirclePoints.Length; i++)
            {
                Color color = (!this.nearDirectionLeft) ? Color.red : Color.green;
                color = color * 0.2f * (float)(i + 1);
                if (i == this.nearCirclePoints.Length - 1)
                {
                    Debug.DrawLine(this.nearCirclePoints[i], this.nearCirclePoints[0], color);
                    break;
                }
                Debug.DrawLine(this.nearCirclePoints[i], this.nearCirclePoints[i + 1], color);
            }
        }

        private static float pickNextWaypointDistance = Mathf.Pow(150f, 2f);

        private static float changeRotateTime = 0.3f;

        private static float STEP_ONE_SUSTAIN = 8f;

        private static float STEP_TWO_SUSTAIN = 8f;

        private bool isStepTwoStart;

        private float stepTwoStartTime;

        private float stepTwoStartChangeTime;

        private float nearStepTwoChangeTime = 2.5f;

        protected bool nearDirectionLeft;

        private Vector3[] nearCirclePoints = new Vector3[6];

        private int currentNearIndex;

        /// <summary>
        /// Used both as the circle radius and as the centre's offset from the entity.
        /// </summary>
        private static int aiRhombusEdge = 400;
    }
}
