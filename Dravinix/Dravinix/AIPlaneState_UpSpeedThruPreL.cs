/*
 * Left-hand variant: GetSide returns -1, so the plane aims 300 units to the target's left and
 * later enters the L2R cannon-hit state.
 */
namespace Dravinix {
    using UnityEngine;
    using XLua;

    public class AIPlaneState_UpSpeedThruPreL : AIPlaneState_UpSpeedThruPre {
        public AIPlaneState_UpSpeedThruPreL()
            : base() {
        }

        protected override AIPlaneStateType GetStateType() {
            return AIPlaneStateType.UpSpeedThruPreL;
        }

        protected override int GetSide() {
            return -1;
        }
    }
}
