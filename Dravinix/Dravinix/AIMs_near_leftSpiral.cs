/*
 * Runs a two-step near-range state, 3 seconds and then 5 seconds, timed from entry, before passing
 * control to the distance-based state change. Step one turns using the rotate overload that takes
 * no target rotation. Step two steers toward the entity's stored heading. For robot AI with
 * intelligence 16 or more, that heading is updated every frame of step one and frozen for step
 * two. Every other entity gets a fresh heading on each frame of step two.
 */
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class AIMs_near_leftSpiral : AIMs_near
    {
        public override void AIEnter(AIEntity entity)
        {
            base.AIEnter(entity);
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

        private bool IsStepOneOver(AIEntity entity)
        {
            return entity.lastEnterStateTime + AIMs_near_leftSpiral.stepOneSustain < Time.time;
        }

        private bool IsStepTwoOver(AIEntity entity)
        {
            // Both durations are added to entry time, so step two ends 8 seconds after entry.
            return entity.lastEnterStateTime + AIMs_near_leftSpiral.stepTwoSustain + AIMs_near_leftSpiral.stepOneSustain < Time.time;
        }

        private void doStepOne(AIEntity entity)
        {
            float diffMag = entity.otherRotateSpeed;
            AIUtilities.setRotateDirection_new2(entity, diffMag);
            if (this.UseFixedRotation(entity))
            {
                entity.lastRunAwayQuaternion = this.GetRotationByMoveStateType(entity);
            }
        }

        private void doStepTwo(AIEntity entity)
        {
            if (!this.UseFixedRotation(entity))
            {
                entity.lastRunAwayQuaternion = this.GetRotationByMoveStateType(entity);
            }
            float diffMag = entity.otherRotateSpeed;
            AIUtilities.setRotateDirection_new2(entity, entity.lastRunAwayQuaternion, diffMag);
        }

        /// <summary>
        /// Null-guarded. A robot with intelligence 16 qualifies, while 15 or a non-robot does not.
        /// </summary>
        private bool UseFixedRotation(AIEntity entity)
        {
            bool result = false;
            if (entity != null && entity.isRobotAI && entity.intelligent >= AIMs_near_leftSpiral.robotFixedRotateThreshold)
            {
                result = true;
            }
            return result;
        }

        public override void AIExit(AIEntity entity)
        {
            base.AIExit(entity);
        }

        private static float stepOneSustain = 3f;

        private static float stepTwoSustain = 5f;

        private static int robotFixedRotateThreshold = 16;
    }
}
