/*
 * Stores the entity on Enter but never claims a frame: Excute always returns false, Exit does
 * nothing, and the substep is always 0.
 */
namespace Dravinix
{
    using UnityEngine;
    using XLua;

public class AIPlaneGlobalState_Sample : IAIPlaneState, IAIBasicState
    {
        private AIPlaneEntity entity;

        public void Enter(AIPlaneEntity entity)
        {
            this.entity = entity;
        }

        public bool Excute()
        {
            return false;
        }

        public void Exit()
        {
        }

        public AIPlaneStateType StateType =>
            AIPlaneStateType.Sample;

        public int Substep =>
            0;
    }
}
