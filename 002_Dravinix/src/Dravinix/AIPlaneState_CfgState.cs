using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// A major AI plane state whose length and re-entry pause come from the state config.
    /// </summary>
    public abstract class AIPlaneState_CfgState : IAIPlaneState
    {
        /// <summary>
        /// Used when the config has no entry for the state.
        /// </summary>
        private const float DefaultSustain = 5f;

        protected AIPlaneEntity entity;
        protected float exitTime;

        public AIPlaneStateType StateType
        {
            get { return GetStateType(); }
        }

        public int Substep { get; protected set; }

        protected abstract AIPlaneStateType GetStateType();

        public virtual void Enter(AIPlaneEntity entity)
        {
            this.entity = entity;
        }

        /// <summary>
        /// Takes the entity, sets when the state ends and blocks it for its cooldown.
        /// </summary>
        protected void SetDataOnEnter(AIPlaneEntity entity)
        {
            this.entity = entity;
            var param = AIStatePicker.GetAIStateFixedParam(StateType);
            exitTime = Time.time + (param != null ? param.Sustain : DefaultSustain);
            if (param != null && param.Cooldown > 0)
                entity.BlockStates[StateType] = Time.time + param.Cooldown;
        }

        public abstract bool Excute();

        public virtual void Exit()
        {
        }
    }
}
