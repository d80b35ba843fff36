/*
 * Decoy firing state. Enter arms one decoy, the first Excute fires it, and the next Excute hands
 * control back to PrepareFire; Excute returns false in every case.
 */
namespace Dravinix
{
    public class AIPlaneFireState_FireDecoy : IAIPlaneState, IAIBasicState
    {
        private AIPlaneEntity entity;

        private int fireDecoyCnt;

        public AIPlaneStateType StateType
        {
            get
            {
                return AIPlaneStateType.Fire_FireDecoy;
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
            // One decoy per entry; a larger value makes Excute fire that many decoys, one per
            // call, before returning to PrepareFire.
            fireDecoyCnt = 1;
        }

        public bool Excute()
        {
            if (fireDecoyCnt > 0)
            {
                fireDecoyCnt--;
                entity.PlaneAction.DecoyFire();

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
    }
}
