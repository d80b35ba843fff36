/*
 * Each tick, overwrites the entity's target with the nearest enemy unit, measured by squared
 * distance. If no unit passes the enemy-camp check, the target becomes null. It always returns
 * false, so it never claims control.
 */
using UnityEngine;
using Dravinix;
using System.Collections.Generic;

public class TargetNullState : State
{
    public TargetNullState() { }

    public void AIEnter(AIEntity aiObj)
    {
    }

    public bool AIExcute(AIEntity aiObj)
    {
        Transform myTrans = aiObj.AITrans;
        aiObj.targetTransform = GetTarget(myTrans.position, aiObj.aiPlaneAction.UnitManager);

        return false;
    }

    public void AIExit(AIEntity aiObj)
    {
    }

    private Transform GetTarget(Vector3 curPos, UnitManager thisUnit)
    {
        // The value -1 marks that no candidate has been seen yet, so the first enemy is always
        // taken before any comparison.
        float dist = -1;

        Transform closestTarget = null;

        List<UnitManager> usHelicoptersArr = BattleContext.GetAllUnits();
        for (int i = 0; i < usHelicoptersArr.Count; i++)
        {
            UnitManager unitMan = usHelicoptersArr[i];
            // This unit itself and every unit whose camp is not an enemy of its camp are skipped.
            if ((unitMan == thisUnit) || !BattleContext.IsEnemyCampCur(thisUnit.Camp, unitMan.Camp))
            {
                continue;
            }

            float tempDist = Vector3.SqrMagnitude(unitMan.transform.position - curPos);

            if (dist < 0)
            {
                dist = tempDist;
                closestTarget = unitMan.transform;
            }

            if (tempDist < dist)
            {
                dist = tempDist;
                closestTarget = unitMan.transform;
            }
        }
        return closestTarget;
    }
}
