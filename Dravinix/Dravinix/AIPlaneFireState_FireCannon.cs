/*
 * Cannon firing state of the AI fire state machine. Enter records the start time and reads the
 * cannon's HotTime as the burst length. Excute fires shots at least 0.2 seconds apart until that
 * length has passed, then hands control back to the PrepareFire state. The first shot of a burst
 * also calls CannonFireStart once, and Exit calls CannonFireStop, so the cannon stops whenever the
 * state is left mid-burst.
 */
using UnityEngine;

namespace Dravinix
{
    public class AIPlaneFireState_FireCannon : IAIPlaneState, IAIBasicState
    {
        private AIPlaneEntity entity;

        private float cannonOverheatThreshold = 3; // 默认值
        static float cannonFireRateTime = 0.2f;//0.2f
        private float lastFireCannonTime;

        private float beginFireCannonTime;

        private bool isFiring;

        public AIPlaneStateType StateType
        {
            get
            {
                return AIPlaneStateType.Fire_FireCannon;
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
            beginFireCannonTime = Time.time;
            // Once play time is past 0.2 seconds, zeroing this lets the first Excute shoot
            // immediately.
            lastFireCannonTime = 0;

            // 设置加农炮持续开火时间
            cannonOverheatThreshold = (float)entity.PlaneAction.CannonProperty.HotTime;           
        }

        public bool Excute()
        {
            if (Time.time - beginFireCannonTime < cannonOverheatThreshold)
            {
                // With HotTime 3, shots must be more than 0.2 seconds apart inside a 3-second
                // window, so a burst has at most 15 shots.
                if (Time.time - lastFireCannonTime > cannonFireRateTime)
                {
                    lastFireCannonTime = Time.time;
                    if (!isFiring)
                    {
                        isFiring = true;
                        entity.PlaneAction.CannonFireStart(cannonOverheatThreshold, cannonFireRateTime);
                    }
                    entity.PlaneAction.CannonFire();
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
            if (isFiring)
            {
                entity.PlaneAction.CannonFireStop();
                isFiring = false;
            }
        }
    }
}
