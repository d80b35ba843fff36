/*
 * Spirals on the target's right: GetSide returns 1, which places the 20-unit offset of
 * AIPlaneState_NearSpiral.Rotate along the target's right vector.
 */
namespace Dravinix
{
    using global::System;
    using XLua;

    [Hotfix]
    public class AIPlaneState_NearSpiralR : AIPlaneState_NearSpiral
    {
        public AIPlaneState_NearSpiralR()
        {
        }

        protected override AIPlaneStateType GetStateType() => 
            AIPlaneStateType.NearSpiralR;

        protected override int GetSide()
        {
            return 1;
        }
    }
}
