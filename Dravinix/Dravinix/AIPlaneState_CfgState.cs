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
        protected float enterStateTime;
        protected float duration;

        /// <summary>
        /// The entity's speed choice while this state runs.
        /// </summary>
        protected AIPlaneSpeedStatus SpeedStatus
        {
            get { return entity.SpeedStatus; }
            set { entity.SpeedStatus = value; }
        }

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
            enterStateTime = Time.time;
            duration = param != null ? param.Sustain : DefaultSustain;
            exitTime = enterStateTime + duration;
            if (param != null && param.Cooldown > 0)
                entity.BlockStates[StateType] = Time.time + param.Cooldown;
        }

        public abstract bool Excute();

        public virtual void Exit()
        {
        }
    }
}
