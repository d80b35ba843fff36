/*
 * Missile firing state. Enter rolls whether to fire and how many missiles to fire, and Excute
 * releases them one at a time with a random pause between shots, then hands control back to
 * PrepareFire. If the first roll fails, the count stays at zero, so the first Excute returns to
 * PrepareFire without firing.
 */
using System;
using UnityEngine;

namespace Dravinix
{
    public class AIPlaneFireState_FireMissile : IAIPlaneState, IAIBasicState
    {
        /// <summary>
        /// Maximum angle, in degrees, between the plane's forward direction and the target
        /// direction that allows a four-missile salvo at a ground target.
        /// </summary>
        private static float GroundTarget4MissileAngle = 5.0f;

        private AIPlaneEntity entity;

        private float fireNextMissileTime;

        private int fireMissileCnt;

        public AIPlaneStateType StateType
        {
            get
            {
                return AIPlaneStateType.Fire_FireMissile;
            }
        }

        public int Substep
        {
            get
            {
                return 0;
            }
        }

        public void Enter(AIPlaneEntity entity)
        {
            this.entity = entity;
            var fireMissileProb = entity.BehaviourParam.fireMissileProb;
            var rndVal = UnityEngine.Random.Range(0, 1.0f);
            if (rndVal < fireMissileProb)
            {
                bool IsTargetGround = false;
                if (entity.AttackTargetUnit != null)
                {
                    if (BattleContext.IsGroundUnit(entity.AttackTargetUnit.UnitType))
                    {
                        IsTargetGround = true;
                    }
                }

                if (IsTargetGround)
                {
                    rndVal = UnityEngine.Random.Range(0, 1.0f);
                    // The same roll is compared with both grade thresholds, so four missiles need
                    // it to fall under both gt2MissileProb and gt4MissileProb; for example, a roll
                    // of 0.1 against thresholds of 0.3 and 0.2 passes both.
                    if (rndVal < entity.GradeParam.gt2MissileProb)
                    {
                        fireMissileCnt = 2;
                        if (rndVal < entity.GradeParam.gt4MissileProb)
                        {
                            Vector3 targetDirection = entity.AttackTarget.position - entity.AITrans.position;
                            float angle = Vector3.Angle(entity.AITrans.forward, targetDirection);
                            if (angle < GroundTarget4MissileAngle)
                            {
                                fireMissileCnt = 4;
                            }
                        }
                    }
                    else
                    {
                        fireMissileCnt = 1;
                    }

                }
                else
                {
                    var doubleMissileProb = entity.BehaviourParam.doubleMissileProb;
                    var rndVal2 = UnityEngine.Random.Range(0, 1.0f);
                    fireMissileCnt = rndVal2 < doubleMissileProb ? 2 : 1;
                }
                
                // Set to the current time so the first missile goes out on the first Excute after
                // time has moved past Enter.
                fireNextMissileTime = Time.time;
            }
            else
            {
                fireMissileCnt = 0;
            }
        }

        public bool Excute()
        {
            if (fireMissileCnt > 0)
            {
                if (Time.time > fireNextMissileTime)
                {
                    fireMissileCnt--;
                    entity.PlaneAction.MissileFire(entity.AttackTargetUnit);

                    if (fireMissileCnt > 0)
                    {
                        // No wait is scheduled after the last missile; the next Excute sees a zero
                        // count and leaves the state.
                        fireNextMissileTime = Time.time + GetEachMissileInterval();
                    }
                }

                return false;
            }
            else
            {
                //最后一发击出，直接返回MajorState，让MajorState进行目标距离判断，切换状态
                entity.MajorStateMachine.FireStateMachine.EnterState(entity.InstanceState<AIPlaneFireState_PrepareFire>());

                return false;
            }
        }

        public void Exit()
        {
            
        }

        /// <summary>
        /// Picks 0.5 or 1.0 seconds with even odds, so a four-missile salvo spreads its last three
        /// shots over 1.5 to 3 seconds.
        /// </summary>
        private float GetEachMissileInterval()
        {
            // 导弹开火间隔加随机
            return UnityEngine.Random.value < 0.5f ? 0.5f : 1.0f;
        }
    }
}
