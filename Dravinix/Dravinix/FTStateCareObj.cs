/*
 * Shows or hides its GameObject from fight tutorial states sent as "FTEnterState", and applies
 * TutorialController.CurFTState once in Start. Nothing happens while TutorialMgr reports IsWork
 * false. The object is visible when the state is in careState, or when it is not if reverse is
 * set. With sustainAfterActive, the first shown result is held.
 */
using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// 战斗教学状态看护对象
    /// </summary>
    public class FTStateCareObj : MonoBehaviour
    {
        [HideInInspector]
        public FightTutorialState[] careState;
        public bool reverse;
        // 激活后是否粘滞, 禁止后续变换状态
        public bool sustainAfterActive;


        /// <summary>
        /// 当前是否已被激活
        /// </summary>
        private bool isActived;

        void Awake()
        {
            Messenger<FightTutorialState>.AddListener("FTEnterState", OnFTEnterState);
        }

        // Use this for initialization
        void Start()
        {
            OnFTEnterState(TutorialController.CurFTState);
        }

        void OnDestroy()
        {
            Messenger<FightTutorialState>.RemoveListener("FTEnterState", OnFTEnterState);
        }

        void OnFTEnterState(FightTutorialState _state)
        {
            if (!MonoSingletonAC<TutorialMgr>.Inst.IsWork)
                return;

            // Entering s02_Calibrate always clears the latch, so a sustained object is evaluated
            // again from that state on.
            if (_state == FightTutorialState.s02_Calibrate)
            {
                isActived = false;
            }

            if (sustainAfterActive && isActived)
                return;

            bool isCare = IsCareState(_state);

            if (reverse)
                isCare = !isCare;

            gameObject.SetActive(isCare);
            // Only a shown result sets the latch. For example, with reverse and careState
            // {s02_Calibrate}, the object hides on that state and stays shown after any other.
            isActived = isCare;
        }

        bool IsCareState(FightTutorialState _state)
        {
            bool isCare = false;
            foreach(FightTutorialState state in careState)
            {
                if(state == _state)
                {
                    isCare = true;
                    break;
                }
            }
            return isCare;
        }

    }


}
