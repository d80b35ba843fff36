/*
 * Runs one entity's states. Each tick, global states run first in list order, and the first one
 * that returns true ends the tick. If that one is a target-null or change-target state, the
 * machine first switches to SearchTargetState. Otherwise the current state runs. ChangeState exits
 * the old state, remembers it as previous and enters the new one, after swapping the follow and
 * near states for a variant that matches the entity.
 */
using UnityEngine;
using System.Collections.Generic;

using MyDebug;

public class StateMachine
{
    private State previousState;
    private State currentState;
    private AIEntity ownerEntity;
	private List<State> globalStateList = new List<State>();

    public StateMachine(AIEntity ownerEntity)
    {
        this.ownerEntity = ownerEntity;
    }

    public void ChangeState(State state)
    {
		updateState(ref state);
        if (currentState != null)
        {
            previousState = currentState;
            currentState.AIExit(ownerEntity);
        }

        SetCurrentState(state);
        if (currentState != null)
            currentState.AIEnter(ownerEntity);
    }

	/// <summary>
	/// Robots always get the High variant. Intelligence 1 gets Low, and 5 or more gets High. Any
	/// other value, such as 3, keeps the base state.
	/// </summary>
	private void updateState(ref State state)
	{
		if( state is RunAwayPlayerFollowState )
		{
			if( ownerEntity.isRobotAI )
			{
				state = RunAwayPlayerFollowHighState.Instance();
			}
			else if( ownerEntity.intelligent == 1 )
			{
				state = RunAwayPlayerFollowLowState.Instance();
			}else if( ownerEntity.intelligent >= 5 )
			{
				state = RunAwayPlayerFollowHighState.Instance();
			}
		}
		else if( state is RunAwayPlayerFollowNearState )
		{
			if( ownerEntity.isRobotAI )
			{
				state = RunAwayPlayerFollowNearHighState.Instance();
			}
			else if( ownerEntity.intelligent == 1 )
			{
				state = RunAwayPlayerFollowNearLowState.Instance();
			}else if( ownerEntity.intelligent >= 5 )
			{
				state = RunAwayPlayerFollowNearHighState.Instance();
			}
		}
	}

    public void machineExcute()
    {
		if( globalStateList.Count > 0 )
		{
		    foreach ( State globalState in globalStateList )
		    {
		        if (globalState == null)
		            continue;
		        else if (globalState.AIExcute(ref ownerEntity))
		        {
		            if (globalState is TargetNullState||
					    globalState is ChangeTargetState)
					{
						ChangeState(SearchTargetState.Instance());
					}
		            return;
		        }
		    }
		}

        if (currentState != null)
        {
            currentState.AIExcute(ref ownerEntity);
        }
    }

    public void RevertToPreviousState()
    {
        // If no previous state is set, this exits the current state and leaves none running. It
        // also overwrites previousState with the state being left.
        ChangeState(previousState);
    }


	public void SetGlobalState(List<State> globalStateList)
	{
		// Keeps the caller's list object itself, so later changes the caller makes to that list
		// affect which global states run.
		this.globalStateList = globalStateList;
	}

	public void AddGlobalState(State globalState)
	{
		globalStateList.Add(globalState);
	}

    public void SetCurrentState(State state)
    {
        currentState = state;
    }

    public void SetPreviousState(State state)
    {
        previousState = state;
    }

    public State getCurrentState()
    {
        return currentState;
    }

}
