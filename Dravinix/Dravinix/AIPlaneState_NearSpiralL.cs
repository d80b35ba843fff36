/*
 * Spirals on the target's left: GetSide returns -1, which flips the 20-unit offset in
 * AIPlaneState_NearSpiral.Rotate to the target's left side.
 */
namespace Dravinix
{
    using global::System;
    using XLua;

    [Hotfix]
    public class AIPlaneState_NearSpiralL : AIPlaneState_NearSpiral
    {
        public AIPlaneState_NearSpiralL()
        {
        }

        protected override AIPlaneStateType GetStateType() => 
            AIPlaneStateType.NearSpiralL;

        protected override int GetSide()
        {
            return -1;
        }
    }
}
