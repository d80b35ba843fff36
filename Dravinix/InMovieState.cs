/*
 * Reports true, claiming control, only while the battle manager is playing a movie.
 */
using UnityEngine;
using Dravinix;

public class InMovieState : State
{
    public InMovieState() { }


    public void AIEnter(AIEntity entity)
    {

    }


    public bool AIExcute(AIEntity entity)
    {
        if (BattleManager.Inst.IsInMovie)
        {
            return true;
        }

        return false;
    }

    public void AIExit(AIEntity entity)
    {
    }
}
