using System;
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    // Token: 0x0200014F RID: 335
    public class AIMs_near_leftFlee : AIMs_near
    {
        // Token: 0x06000989 RID: 2441 RVA: 0x000518FC File Offset: 0x0004FAFC
        public override void AIEnter(AIEntity entity)
        {
            base.AIEnter(entity);
            // The flag is read by doStepOne: true turns the heading left by a negative yaw, false
            // turns it right.
            this.moveDirection = this.GetDirection();
            entity.lastEnterStateTime = Time.time;
        }

        // Token: 0x0600098A RID: 2442 RVA: 0x0005191C File Offset: 0x0004FB1C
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
            // Unlike the circle state, this returns false on the frame the state change is
            // requested.
            return false;
        }

        // Token: 0x0600098B RID: 2443 RVA: 0x00051984 File Offset: 0x0004FB84
        protected virtual bool GetDirection()
        {
            return true;
        }

        // Token: 0x0600098C RID: 2444 RVA: 0x0005198C File Offset: 0x0004FB8C
        private bool IsStepOneOver(AIEntity entity)
        {
            return entity.lastEnterStateTime + 5f < Time.time;
        }

        // Token: 0x0600098D RID: 2445 RVA: 0x000519A8 File Offset: 0x0004FBA8
        private bool IsStepTwoOver(AIEntity entity)
        {
            // Step two ends 10 s after entry, 5 s for each step.
            return entity.lastEnterStateTime + 5f + 5f < Time.time;
        }

        // Token: 0x0600098E RID: 2446 RVA: 0x000519C8 File Offset: 0x0004FBC8
        private void doStepOne(AIEntity entity)
        {
            Transform aiTrans = entity.AITrans;
            Transform targetTrans = entity.targetTransform;
            if (targetTrans == null)
            {
                return;
            }
            Vector3 normalized = targetTrans.forward.normalized;
            // The aim point is 1500 units ahead of the target along its flattened facing, so the
            // entity heads toward where the target is going.
            Vector3 to = targetTrans.position + new Vector3(normalized.x, 0f, normalized.z) * 1500f;
            Quaternion rot = Quaternion.LookRotation(to - aiTrans.position, Vector3.up);
            // A new random offset of 30 to 69 degrees is drawn every frame, because Random.Range
            // with integers excludes the upper bound.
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

        // Token: 0x0600098F RID: 2447 RVA: 0x00051A9C File Offset: 0x0004FC9C
        private void doStepTwo(AIEntity entity)
        {
            // In step two the heading is recomputed every frame rather than held.
            entity.lastRunAwayQuaternion = this.GetRotationByMoveStateType(entity);
            float diffMag = entity.otherRotateSpeed;
            AIUtilities.setRotateDirection_new2(entity, entity.lastRunAwayQuaternion, diffMag);
        }

        // Token: 0x04000F38 RID: 3896
        private const float stepOneSustain = 5f;

        // Token: 0x04000F39 RID: 3897
        private const float stepTwoSustain = 5f;

        // Token: 0x04000F3A RID: 3898
        protected bool moveDirection;
    }
}
