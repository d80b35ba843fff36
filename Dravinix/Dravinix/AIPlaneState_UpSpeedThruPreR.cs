/*
 * Right-hand variant: GetSide returns 1, so the plane aims 300 units to the target's right and
 * later enters the R2L cannon-hit state.
 */
namespace Dravinix {
    using UnityEngine;
    using XLua;

    public class AIPlaneState_UpSpeedThruPreR : AIPlaneState_UpSpeedThruPre {
        public AIPlaneState_UpSpeedThruPreR()
            : base() {
        }

        protected override AIPlaneStateType GetStateType() {
            return AIPlaneStateType.UpSpeedThruPreR;
        }

        protected override int GetSide() {
            return 1;
        }
    }
}
