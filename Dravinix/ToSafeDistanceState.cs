/*
 * Waits for the entity to reach a safe distance, then hands it to the follow state, which
 * StateMachine may turn into a variant. Otherwise it leaves for target search once the search
 * timeout allows.
 */
using UnityEngine;

using MyDebug;

public class ToSafeDistanceState : State
{

    private static ToSafeDistanceState single;

    private ToSafeDistanceState()
    {
    }

    public static ToSafeDistanceState Instance()
    {
        if (single == null)
        {
            single = new ToSafeDistanceState();
        }
        return single;
    }

    public void AIEnter(AIEntity entity)
    {
        EnemyAIUtil.debugInfo("enter ToSafeDistanceState");
    }

    public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute ToSafeDistanceState");

        // Safe distance is checked before the search timeout, so if both hold in the same frame
        // the entity goes on fleeing.
        if (EnemyAIUtil.InSafeDistance(ref entity))
        {
            entity.sm.ChangeState(RunAwayPlayerFollowState.Instance());
            return false;
        }

		if( EnemyAIUtil.canSearchTime(ref entity) )
		{
			entity.sm.ChangeState(SearchTargetState.Instance());
			return false;
		}

        return true;
    }

    public void AIExit(AIEntity entity)
    {

    }
}
