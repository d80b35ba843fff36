/*
 * Claims the frame, returning true, only in offline play while the battle manager is playing a
 * movie. It holds no state, and its Enter and Exit do nothing.
 */
namespace Dravinix
{
    using XLua;

public class AIPlaneGlobalState_GlobalFirst : IAIPlaneState, IAIBasicState
    {
        public void Enter(AIPlaneEntity entity)
        {
        }

        public bool Excute()
        {
            if (!BattleContext.IsOnlineMode && MonoSingleton<BattleManager>.Inst.IsInMovie)
            {
                return true;
            }
            return false;
        }

        public void Exit()
        {
        }

        public AIPlaneStateType StateType =>
            AIPlaneStateType.GlobalFirst;

        public int Substep =>
            0;
    }
}
