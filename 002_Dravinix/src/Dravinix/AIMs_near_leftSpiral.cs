using UnityEngine;
using Dravinix;

namespace Dravinix
{
    // Token: 0x02000151 RID: 337
    public class AIMs_near_leftSpiral : AIMs_near
    {
        // Token: 0x06000994 RID: 2452 RVA: 0x00051BE0 File Offset: 0x0004FDE0
        public override void AIEnter(AIEntity entity)
        {
            base.AIEnter(entity);
            entity.lastEnterStateTime = Time.time;
        }

        // Token: 0x06000995 RID: 2453 RVA: 0x00051BFC File Offset: 0x0004FDFC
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

        // Token: 0x06000996 RID: 2454 RVA: 0x00051C64 File Offset: 0x0004FE64
        private bool IsStepOneOver(AIEntity entity)
        {
            // Step one lasts 3 s; step two ends 8 s after entry.
            return entity.lastEnterStateTime + AIMs_near_leftSpiral.stepOneSustain < Time.time;
        }

        // Token: 0x06000997 RID: 2455 RVA: 0x00051C80 File Offset: 0x0004FE80
        private bool IsStepTwoOver(AIEntity entity)
        {
            return entity.lastEnterStateTime + AIMs_near_leftSpiral.stepTwoSustain + AIMs_near_leftSpiral.stepOneSustain < Time.time;
        }

        // Token: 0x06000998 RID: 2456 RVA: 0x00051CA4 File Offset: 0x0004FEA4
        private void doStepOne(AIEntity entity)
        {
            float diffMag = entity.otherRotateSpeed;
            // In step one this overload, which takes no heading, steers the entity.
            AIUtilities.setRotateDirection_new2(entity, diffMag);
            // Robots at or above skill 16 store the heading here in step one and keep it fixed
            // through step two.
            if (this.UseFixedRotation(entity))
            {
                entity.lastRunAwayQuaternion = this.GetRotationByMoveStateType(entity);
            }
        }

        // Token: 0x06000999 RID: 2457 RVA: 0x00051CD4 File Offset: 0x0004FED4
        private void doStepTwo(AIEntity entity)
        {
            // Other entities recompute the heading every frame during step two.
            if (!this.UseFixedRotation(entity))
            {
                entity.lastRunAwayQuaternion = this.GetRotationByMoveStateType(entity);
            }
            float diffMag = entity.otherRotateSpeed;
            AIUtilities.setRotateDirection_new2(entity, entity.lastRunAwayQuaternion, diffMag);
        }

        // Token: 0x0600099A RID: 2458 RVA: 0x00051D0C File Offset: 0x0004FF0C
        private bool UseFixedRotation(AIEntity entity)
        {
            bool result = false;
            // A null entity, a non-robot or a skill below 16 all give false.
            if (entity != null && entity.isRobotAI && entity.intelligent >= AIMs_near_leftSpiral.robotFixedRotateThreshold)
            {
                result = true;
            }
            return result;
        }

        // Token: 0x0600099B RID: 2459 RVA: 0x00051D44 File Offset: 0x0004FF44
        public override void AIExit(AIEntity entity)
        {
            base.AIExit(entity);
        }

        // Token: 0x04000F3C RID: 3900
        private static float stepOneSustain = 3f;

        // Token: 0x04000F3D RID: 3901
        private static float stepTwoSustain = 5f;

        // Token: 0x04000F3E RID: 3902
        private static int robotFixedRotateThreshold = 16;
    }
}
