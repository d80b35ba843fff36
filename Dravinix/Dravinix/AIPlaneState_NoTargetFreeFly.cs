/*
 * Flies toward a random point picked in Enter, and ends once that point is passed or the state
 * times out, without checking for any target.
 */
namespace Dravinix
{
    using global::System;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class AIPlaneState_NoTargetFreeFly : AIPlaneState_CfgState
    {
        private UnityEngine.Vector3 targetPosition;
        /// <summary>
        /// Direction to the point at entry, kept so Excute can tell when the plane has flown past
        /// the point.
        /// </summary>
        private UnityEngine.Vector3 initDir2Tar;

        public AIPlaneState_NoTargetFreeFly()
        {
        }

        protected override AIPlaneStateType GetStateType() => 
            AIPlaneStateType.NoTargetFreeFly;

        public override void Enter(AIPlaneEntity entity)
        {
            base.SetDataOnEnter(entity);
            this.targetPosition = AIUtilities.CalcRandomTargetPoition(entity);
            UnityEngine.Vector3 self = entity.AITrans.position;
            this.initDir2Tar = this.targetPosition - self;
            UnityEngine.Debug.DrawLine(self, this.targetPosition, Color.red, 2f);
        }

        public override bool Excute()
        {
            AIUtilities.RotateTowardPosition(base.entity, this.targetPosition, base.entity.RotateSpeed);
            UnityEngine.Vector3 dir2Tar = this.targetPosition - base.entity.AITrans.position;
            // A negative dot means the plane has crossed the plane through the point that is
            // perpendicular to the original direction, so it has flown past the point even if it
            // never came close.
            if (UnityEngine.Vector3.Dot(dir2Tar, this.initDir2Tar) < 0f)
            {
                base.entity.MajorStateMachine.ReselectState();
                return false;
            }
            if (UnityEngine.Time.time > base.exitTime)
            {
                base.entity.MajorStateMachine.ReselectState();
                return false;
            }
            return true;
        }

        public override void Exit()
        {
        }
    }
}
