/*
 * In melee mode, every ten seconds it counts living units near the plane's attack target. When
 * more than four are close, a chance that grows with the count switches the major state machine to
 * moving away from the melee center. Excute returns true only on the frame of that switch.
 */
namespace Dravinix
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

public class AIPlaneGlobalState_GlobalEtcTrigger : IAIPlaneState, IAIBasicState
    {
        private AIPlaneEntity entity;
        private float nextCheckMeleeTime;
        private static float CheckMeleeInterval = 10f;

        public void Enter(AIPlaneEntity entity)
        {
            this.entity = entity;
            if (BattleContext.IsMeleeMode)
            {
                nextCheckMeleeTime = Time.time + CheckMeleeInterval;
            }
            else
            {
                // Time.time never exceeds float.MaxValue, so outside melee mode the check never
                // fires.
                nextCheckMeleeTime = float.MaxValue;
            }
        }

        public bool Excute()
        {
            if (Time.time > nextCheckMeleeTime)
            {
                // Rescheduled before the target check, so frames without a target also wait a full
                // interval.
                nextCheckMeleeTime = Time.time + CheckMeleeInterval;
                if (entity.HasTarget)
                {
                    Vector3 targetPosition = entity.AttackTarget.position;
                    List<UnitManager> units = BattleContext.GetAllUnits();
                    // 2000 units squared.
                    float crowdSqrRadius = 4e+06f;
                    int nearbyCount = 0;
                    for (int i = 0; i < units.Count; i++)
                    {
                        UnitManager unit = units[i];
                        if (!unit.IsAlive)
                        {
                            continue;
                        }
                        Vector3 unitPosition = unit.Keeper.Root.position;
                        if (Vector3.SqrMagnitude(unitPosition - targetPosition) < crowdSqrRadius)
                        {
                            nearbyCount++;
                        }
                    }
                    if (nearbyCount > 4)
                    {
                        // Five units give 0.7, six give 0.9, and seven or more reach at least 1.1,
                        // so leaving is then certain.
                        float leaveProb = nearbyCount * 0.2f - 0.3f;
                        float roll = UnityEngine.Random.Range(0f, 1f);
                        if (roll < leaveProb)
                        {
                            entity.MajorStateMachine.EnterState(entity.InstanceState<AIPlaneState_MoveAwayMeleeCenter>());
                            // Waits twenty seconds after sending the plane away before checking
                            // again.
                            nextCheckMeleeTime = Time.time + 20f;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public void Exit()
        {
        }

        public AIPlaneStateType StateType =>
            AIPlaneStateType.GlobalEtcTrigger;

        public int Substep =>
            0;
    }
}
