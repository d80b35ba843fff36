/*
 * Runs a ten-second near-range flee in two steps before handing over to the distance-based state
 * change. For the first 5 seconds the entity aims past the target, at a spot 1500 units ahead
 * along its horizontal forward direction. That aim is yawed by a random angle, with GetDirection
 * choosing the sign. For the next 5 seconds it steers by the heading from its move type. Both
 * steps are timed from the entry time stored on the entity.
 */
using System;
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class AIMs_near_leftFlee : AIMs_near
    {
        public override void AIEnter(AIEntity entity)
        {
            base.AIEnter(entity);
            this.moveDirection = this.GetDirection();
            entity.lastEnterStateTime = Time.time;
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
            if (!this.IsStepTwoOver(entity))
            {
                this.doStepTwo(entity);
                return true;
            }
            AIUtilities.ChangeStateByDistance(entity);
            return false;
        }

        protected virtual bool GetDirection()
        {
            return true;
        }

        private bool IsStepOneOver(AIEntity entity)
        {
            return entity.lastEnterStateTime + 5f < Time.time;
        }

        private bool IsStepTwoOver(AIEntity entity)
        {
            // Measured from entry, so step two covers seconds 5 to 10.
            return entity.lastEnterStateTime + 5f + 5f < Time.time;
        }

        private void doStepOne(AIEntity entity)
        {
            Transform aiTrans = entity.AITrans;
            Transform targetTrans = entity.targetTransform;
            if (targetTrans == null)
            {
                return;
            }
            Vector3 normalized = targetTrans.forward.normalized;
            // Forward's vertical part is dropped without renormalising, so a pitched target pulls
            // the spot closer than 1500.
            Vector3 to = targetTrans.position + new Vector3(normalized.x, 0f, normalized.z) * 1500f;
            Quaternion rot = Quaternion.LookRotation(to - aiTrans.position, Vector3.up);
            // Integer Random.Range excludes its maximum, giving 30 to 69 degrees. A new angle is
            // drawn every frame rather than once per entry.
            float angle = (float)UnityEngine.Random.Range(30, 70);
            if (this.moveDirection)
            {
                rot *= Quaternion.Euler(0f, -angle, 0f);
            }
            else
            {
                rot *= Quaternion.Euler(0f, angle, 0f);
            }
            AIUtilities.setRotateDirection_new2(entity, rot, entity.otherRotateSpeed);
        }

        private void doStepTwo(AIEntity entity)
        {
            entity.lastRunAwayQuaternion = this.GetRotationByMoveStateType(entity);
            float diffMag = entity.otherRotateSpeed;
            AIUtilities.setRotateDirection_new2(entity, entity.lastRunAwayQuaternion, diffMag);
        }

        private const float stepOneSustain = 5f;

        private const float stepTwoSustain = 5f;

        protected bool moveDirection;
    }
}
