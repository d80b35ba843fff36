/*
 * Builds and drives the state machines of an AI plane. CreateMajor assembles the major machine
 * with its ordered global states, its state picker and a second machine for firing. Execute is
 * then called each step, and ReselectState swaps the major state for the one the picker chooses,
 * whose class is found by reflection over all state classes. The fire machine is the same class
 * without global states or a picker, so its Execute only runs its current state.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// The state machines of an AI plane. The major machine runs its global states in order each
    /// step (one that returns true takes the step), then its current state and its fire machine.
    /// </summary>
    public class AIPlaneStateMachine
    {
        /// <summary>
        /// Built on first use and shared by all machines.
        /// </summary>
        private static Dictionary<AIPlaneStateType, Type> stateClasses;

        private readonly AIPlaneEntity entity;
        private readonly List<IAIPlaneState> globalStates = new List<IAIPlaneState>();
        /// <summary>
        /// Also kept outside the list so that AerobaticType and StartAerobatic can reach it; null
        /// in the fire machine.
        /// </summary>
        private AIPlaneGlobalState_GlobalAerobatic aerobaticState;

        public AIStatePicker StatePicker { get; private set; }
        public AIPlaneStateMachine FireStateMachine { get; private set; }
        public IAIPlaneState CurrentState { get; private set; }

        public AIPlaneStateType CurrentStateType
        {
            get { return CurrentState != null ? CurrentState.StateType : AIPlaneStateType.Null; }
        }

        public AIAerobaticType AerobaticType
        {
            get { return aerobaticState != null ? aerobaticState.AerobaticType : AIAerobaticType.none; }
        }

        private AIPlaneStateMachine(AIPlaneEntity entity)
        {
            this.entity = entity;
        }

        /// <summary>
        /// The major machine starts in Init, its fire machine in PrepareFire.
        /// </summary>
        public static AIPlaneStateMachine CreateMajor(AIPlaneEntity entity)
        {
            var machine = new AIPlaneStateMachine(entity);
            machine.StatePicker = new AIStatePicker(entity);
            machine.aerobaticState = new AIPlaneGlobalState_GlobalAerobatic();
            // Order is priority: each state runs only when every earlier one returned false, so
            // terrain and obstacle avoidance come before staying in range.
            machine.globalStates.Add(new AIPlaneGlobalState_GlobalFirst());
            machine.globalStates.Add(new AIPlaneGlobalState_AvoidTerrianByHeight());
            machine.globalStates.Add(new AIPlaneGlobalState_AvoidObstacleV5());
            machine.globalStates.Add(new AIPlaneGlobalState_AvoidOutRange());
            machine.globalStates.Add(machine.aerobaticState);
            // Read once at creation, so a machine made while the battle has no flag never gets the
            // flag trigger.
            if (BattleContext.HasBattleFlag)
                machine.globalStates.Add(new AIPlaneGlobalState_GlobalFlagTrigger());
            machine.globalStates.Add(new AIPlaneGlobalState_GlobalEtcTrigger());
            foreach (var state in machine.globalStates)
                state.Enter(entity);

            // The fire machine is built and started before the major state, so it already exists
            // when Init's Enter runs.
            machine.FireStateMachine = new AIPlaneStateMachine(entity);
            machine.FireStateMachine.EnterState(entity.InstanceState<AIPlaneFireState_PrepareFire>());
            machine.EnterState(entity.InstanceState<AIPlaneState_Init>());
            return machine;
        }

        public void Execute()
        {
            for (int i = 0; i < globalStates.Count; i++)
            {
                // A global state that returns true ends the step, and neither the current state
                // nor the fire machine runs.
                if (globalStates[i].Excute())
                    return;
            }
            if (CurrentState != null)
                CurrentState.Excute();
            if (FireStateMachine != null)
                FireStateMachine.Execute();
        }

        public void EnterState(IAIPlaneState state)
        {
            // The old state exits before the new one enters; null leaves the machine with no
            // state.
            if (CurrentState != null)
                CurrentState.Exit();
            CurrentState = state;
            if (state != null)
                state.Enter(entity);
        }

        /// <summary>
        /// Lets the picker choose the next major state; a choice without a state class pauses in
        /// the temporary state.
        /// </summary>
        public void ReselectState()
        {
            Type stateClass;
            var type = StatePicker.PickAIStateType();
            IAIPlaneState state = GetStateClasses().TryGetValue(type, out stateClass)
                ? entity.InstanceState(stateClass)
                : entity.InstanceState<AIPlaneState_Temporary>();
            EnterState(state);
        }

        public void StartAerobatic(AIAerobaticType aerobaticType)
        {
            if (aerobaticState != null)
                aerobaticState.StartAerobatic(aerobaticType);
        }

        public void ClearAllState()
        {
            // Exits the current and fire states, then the global ones; the global list itself is
            // kept.
            EnterState(null);
            if (FireStateMachine != null)
                FireStateMachine.EnterState(null);
            foreach (var state in globalStates)
                state.Exit();
        }

        /// <summary>
        /// Every concrete state class by the state type that it reports.
        /// </summary>
        private static Dictionary<AIPlaneStateType, Type> GetStateClasses()
        {
            if (stateClasses == null)
            {
                stateClasses = new Dictionary<AIPlaneStateType, Type>(new AIPlaneStateTypeComparer());
                // Scans the assembly of IAIPlaneState once. Each concrete state with a public
                // parameterless constructor is created just to read its StateType, and a later
                // class reporting the same type replaces an earlier one.
                foreach (var type in typeof(IAIPlaneState).Assembly.GetTypes())
                {
                    if (!type.IsAbstract && typeof(IAIPlaneState).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                        stateClasses[((IAIPlaneState)Activator.CreateInstance(type)).StateType] = type;
                }
            }
            return stateClasses;
        }
    }
}
