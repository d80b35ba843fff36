/*
 * Defines one AI plane state with an Enter, Excute and Exit cycle bound to an AIPlaneEntity. It
 * also defines the config tables, keyed by AIPlaneStateType, that the state machine reads when
 * choosing transitions.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IAIPlaneState : IAIBasicState
    {
        AIPlaneStateType StateType { get; }

        Int32 Substep { get; }

        void Enter(AIPlaneEntity entity);

        Boolean Excute();

        void Exit();
    }

    /// <summary>
    /// Ai状态机可能根据某些运行参数来决定跳转
    /// </summary>
    public interface IAIStateArgCfgData
    {
        Dictionary<AIPlaneStateType, AIStateFixedParam> AiStateFixedParam { get; }
        /// <summary>
        /// (出现频率,持续时间,概率)
        /// </summary>
        Dictionary<AIPlaneStateType, List<Single>> StateProbDic { get; }
        /// <summary>
        /// EnemyTypeArgsHead and EnemyLockWhoArgsHead are Int32 lists, each kept beside a
        /// dictionary that maps a state to a list of Single values.
        /// </summary>
        List<Int32> EnemyTypeArgsHead { get; }
        Dictionary<AIPlaneStateType, List<Single>> EnemyTypeArgsDic { get; }
        List<Int32> EnemyLockWhoArgsHead { get; }
        Dictionary<AIPlaneStateType, List<Single>> EnemyLockWhoArgsDic { get; }
        Dictionary<AIPlaneStateType, Single> MeleeModeArgsDic { get; }
    }
}
