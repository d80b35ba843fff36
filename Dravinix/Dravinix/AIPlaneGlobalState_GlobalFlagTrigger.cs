/*
 * Switches one AI plane's major state in response to the two battle flags, using three
 * independently timed checks. Enter binds the plane and arms the timers. Each later Excute call
 * tests which timers have passed, rearms them, and reads flag status from BattleFlagMgr for the
 * plane's camp. A check that acts either retargets the plane or enters a flag state on its
 * MajorStateMachine, then returns at once.
 */
namespace Dravinix
{
    using System;
    using UnityEngine;
    using XLua;

/// <summary>
/// Three separate timers react to flag states. Check one runs for the plane carrying the enemy
/// flag. Check two sends others to protect their carrier. Check three sends planes to recapture an
/// idle own flag. The first check that changes state ends the frame, and Excute always returns
/// false.
/// </summary>
public class AIPlaneGlobalState_GlobalFlagTrigger : IAIPlaneState, IAIBasicState
    {
        /// <summary>
        /// Set only in Enter, and Excute dereferences it, so Enter must run before the first
        /// Excute.
        /// </summary>
        private AIPlaneEntity entity;
        private float nextCheckTime;
        private float nextCheckTime2;
        private float nextCheckTime3;
        /// <summary>
        /// These intervals are static and not readonly, so every plane using this state shares one
        /// value for each.
        /// </summary>
        private static float CheckInterval = 2f;
        private static float CheckInterval2 = 5f;
        private static float CheckInterval3 = 5f;

        public void Enter(AIPlaneEntity entity)
        {
            this.entity = entity;
            // Example: entering at t = 10 makes the first check eligible after 12 and the other
            // two after 15.
            nextCheckTime = Time.time + CheckInterval;
            nextCheckTime2 = Time.time + CheckInterval2;
            nextCheckTime3 = Time.time + CheckInterval3;
        }

        public bool Excute()
        {
            if (Time.time > nextCheckTime)
            {
                // The timer is rearmed from the current time rather than the old deadline, so a
                // check that runs at 12.03 schedules the next one after 14.03. It is rearmed even
                // when nothing changes.
                nextCheckTime = Time.time + CheckInterval;
                Camp camp = entity.PlaneAction.UnitManager.Camp;
                BattleFlag enemyFlag = BattleFlagMgr.GetEnemyBattleFlag(camp);
                // A match on hashCode means this plane is the one carrying the enemy flag.
                if (enemyFlag != null && enemyFlag.flagStatus == BattleFlagStatus.Moving && enemyFlag.hashCode == entity.PlaneAction.UnitManager.HashCode)
                {
                    BattleFlag ownFlag = BattleFlagMgr.GetBattleFlag(camp);
                    if (ownFlag != null)
                    {
                        if (ownFlag.flagStatus == BattleFlagStatus.Moving)
                        {
                            // If the enemy has our flag while we carry theirs, target its carrier
                            // unless it is already the target.
                            if (!(entity.HasTarget && entity.AttackTargetUnit.HashCode == ownFlag.hashCode))
                            {
                                UnitManager carrier = BattleContext.GetUnit(ownFlag.hashCode);
                                entity.SetAttackTarget(carrier);
                                // After retargeting, the state machine reselects its state so the
                                // new target is acted on.
                                entity.MajorStateMachine.ReselectState();
                                return false;
                            }
                        }
                        else if (ownFlag.flagStatus == BattleFlagStatus.Idle)
                        {
                            // Checking the current state first stops the recapture state from
                            // being re-entered, and so restarted, every two seconds.
                            if (entity.MajorStateMachine.CurrentStateType != AIPlaneStateType.Flag_Recapture)
                            {
                                entity.MajorStateMachine.EnterState(entity.InstanceState<AIPlaneState_Flag_Recapture>());
                                return false;
                            }
                        }
                        else if (ownFlag.flagStatus == BattleFlagStatus.AtTheBase && entity.MajorStateMachine.CurrentStateType != AIPlaneStateType.Flag_Holding)
                        {
                            entity.MajorStateMachine.EnterState(entity.InstanceState<AIPlaneState_Flag_Holding>());
                            return false;
                        }
                    }
                }
            }
            // An early return above leaves this timer unrearmed, so an overdue check here still
            // runs on the next call.
            if (Time.time > nextCheckTime2)
            {
                nextCheckTime2 = Time.time + CheckInterval2;
                Camp camp = entity.PlaneAction.UnitManager.Camp;
                BattleFlag enemyFlag = BattleFlagMgr.GetEnemyBattleFlag(camp);
                // Acts only when a unit other than this plane carries the enemy flag and this
                // plane is not already protecting.
                if (enemyFlag != null && enemyFlag.flagStatus == BattleFlagStatus.Moving && enemyFlag.hashCode != entity.PlaneAction.UnitManager.HashCode && entity.MajorStateMachine.CurrentStateType != AIPlaneStateType.Flag_Protect)
                {
                    float roll = UnityEngine.Random.Range(0f, 1f);
                    // Random.Range with floats can return both 0 and 1. About 80% of eligible
                    // checks enter protection, and a miss waits a full five seconds for the next
                    // roll.
                    if (roll < 0.8f)
                    {
                        entity.MajorStateMachine.EnterState(entity.InstanceState<AIPlaneState_Flag_Protect>());
                        return false;
                    }
                }
            }
            if (Time.time > nextCheckTime3)
            {
                nextCheckTime3 = Time.time + CheckInterval3;
                Camp camp = entity.PlaneAction.UnitManager.Camp;
                BattleFlag ownFlag = BattleFlagMgr.GetBattleFlag(camp);
                // Carriers are not excluded here, so this check can also move the carrying plane
                // into recapture.
                if (ownFlag != null && ownFlag.flagStatus == BattleFlagStatus.Idle && entity.MajorStateMachine.CurrentStateType != AIPlaneStateType.Flag_Recapture)
                {
                    float roll = UnityEngine.Random.Range(0f, 1f);
                    if (roll < 0.8f)
                    {
                        entity.MajorStateMachine.EnterState(entity.InstanceState<AIPlaneState_Flag_Recapture>());
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Nothing is reset here. A later Enter rebinds the plane and rearms all three timers from
        /// the time of that call.
        /// </summary>
        public void Exit()
        {
        }

        public AIPlaneStateType StateType =>
            AIPlaneStateType.GlobalFlagTrigger;

        public int Substep =>
            0;
    }
}
