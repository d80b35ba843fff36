/*
 * Names the NearRegSpeedRotate type. Its behaviour comes from AIPlaneState_NearRotate, which lets
 * this type switch to the speed-up variant.
 */
namespace Dravinix
{
    using global::System;
    using XLua;

    [Hotfix]
    public class AIPlaneState_NearRegSpeedRotate : AIPlaneState_NearRotate
    {
        public AIPlaneState_NearRegSpeedRotate()
        {
        }

        protected override AIPlaneStateType GetStateType() => 
            AIPlaneStateType.NearRegSpeedRotate;
    }
}
