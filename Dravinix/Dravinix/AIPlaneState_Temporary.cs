/*
 * A short filler state that implements the state interfaces directly. It holds for a random one to
 * two seconds and then asks the state machine to reselect.
 */
namespace Dravinix
{
    using System;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class AIPlaneState_Temporary : IAIPlaneState, IAIBasicState
    {
        private AIPlaneEntity entity;
        private float enterStateTime;
        private float sustain;

        public AIPlaneState_Temporary()
        {
        }

        public void Enter(AIPlaneEntity entity)
        {
            this.entity = entity;
            this.enterStateTime = UnityEngine.Time.time;
            // Example: with sustain at 1.4, Excute returns true until more than 1.4 s have passed
            // since Enter.
            this.sustain = UnityEngine.Random.Range(1f, 2f);
        }

        public bool Excute()
        {
            if ((UnityEngine.Time.time - this.enterStateTime) > this.sustain)
            {
                this.entity.MajorStateMachine.ReselectState();
                return false;
            }
            return true;
        }

        public void Exit()
        {
        }

        public AIPlaneStateType StateType =>
            AIPlaneStateType.Temporary;

        public int Substep { get; private set; }
    }
}
