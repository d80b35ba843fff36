/*
 * Makes a one-step decision: the first execute always hands off to the face, follow or
 * safe-distance state, whichever the entity's situation calls for.
 */
using UnityEngine;

using MyDebug;

public class RunAwayState : State
{

    private static RunAwayState single;

    private RunAwayState()
    {
    }

    public static RunAwayState Instance()
    {
        if (single == null)
        {
            single = new RunAwayState();
        }
        return single;
    }

    public void AIEnter(AIEntity entity)
    {
        MyDebug.Debug.Log("enter RunAwayState");
    }

    public bool AIExcute(ref AIEntity entity)
    {
        MyDebug.Debug.Log("excute RunAwayState");

        // The face condition is checked first, so it wins even if the player can also see the
        // entity.
        if (EnemyAIUtil.InRunAwayFaceCondition(ref entity))
        {
            entity.sm.ChangeState(RunAwayPlayerFaceState.Instance());
            return false;
        }

        if (EnemyAIUtil.CanBeSawByPlayer(ref entity))
        {
            // This path returns true even though the state has already changed.
            entity.sm.ChangeState(RunAwayPlayerFollowState.Instance());
        }
        else
        {
            entity.sm.ChangeState(ToSafeDistanceState.Instance());
        }

        return true;
    }

    public void AIExit(AIEntity entity)
    {
        MyDebug.Debug.Log("exit RunAwayState");
    }
}
