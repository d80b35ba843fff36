using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// Crosses in front of the target from its left to its right, where its cannon can hit the
    /// plane; ends once the plane is past the target's nose on the far side.
    /// </summary>
    public class AIPlaneState_FitBeCannonHitL2R : AIPlaneState_CfgState
    {
        /// <summary>
        /// +1 crosses toward the target's right, -1 toward its left.
        /// </summary>
        protected virtual int Direction
        {
            get { return 1; }
        }

        protected override AIPlaneStateType GetStateType()
        {
            return AIPlaneStateType.FitBeCannonHitL2R;
        }

        public override void Enter(AIPlaneEntity entity)
        {
            SetDataOnEnter(entity);
        }

        public override bool Excute()
        {
            if (!entity.HasTarget || Time.time > exitTime)
            {
                entity.MajorStateMachine.ReselectState();
                return false;
            }
            Transform target = entity.AttackTarget;
            // Areas 2 and 3 lie right of the nose, 6 and 7 left of it.
            int area = AIUtilities.CalcRelativeArea(target, entity.AITrans.position);
            if (Direction > 0 ? (area == 2 || area == 3) : (area == 6 || area == 7))
            {
                entity.MajorStateMachine.ReselectState();
                return false;
            }
            Vector3 aim = target.position + target.forward * 500f + target.right * 600f * Direction;
            AIUtilities.RotateTowardPosition(entity, aim, entity.RotateSpeed);
            return true;
        }
    }
}
