/*
 * Names the NearUpSpeedRotate type for AIPlaneState_NearRotate; it is the state the speed-up check
 * switches to.
 */
namespace Dravinix
{
    using global::System;
    using XLua;

    [Hotfix]
    public class AIPlaneState_NearUpSpeedRotate : AIPlaneState_NearRotate
    {
        public AIPlaneState_NearUpSpeedRotate()
        {
        }

        protected override AIPlaneStateType GetStateType() => 
            AIPlaneStateType.NearUpSpeedRotate;
    }
}
