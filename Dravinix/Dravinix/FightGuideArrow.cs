/*
 * Drives a bouncing guide arrow from fight tutorial states received as "FTEnterState", with a
 * first refresh from TutorialController.CurFTState in Start. The arrow is shown and animated while
 * the state is listed in careState. Otherwise it is hidden and its tween is stopped.
 */
using UnityEngine;


namespace Dravinix
{
    /// <summary>
    /// 战斗引导箭头
    /// </summary>
    public class FightGuideArrow : GuideArrowBase
    {
        [HideInInspector]
        public FightTutorialState[] careState;

        // Use this for initialization
        void Awake()
        {
            Messenger<FightTutorialState>.AddListener("FTEnterState", RefreshState);
        }
        void OnDestroy()
        {
            Messenger<FightTutorialState>.RemoveListener("FTEnterState", RefreshState);
        }

        // Use this for initialization
        void Start()
        {
            RefreshState(TutorialController.CurFTState);
        }

        void RefreshState(FightTutorialState _newProccess)
        {
            // The first refresh records the current local position as the bounce target, so the
            // arrow must sit on its target by then.
            if(!initPos)
            {
                InitTweenPoint();
            }

            bool iscare = false;
            // A null careState matches no state, so the arrow stays hidden.
            if (careState != null)
            {
                foreach (FightTutorialState state in careState)
                {
                    if (state == _newProccess)
                    {
                        iscare = true;
                        break;
                    }
                }
            }

            if(iscare)
            {
                if(!gameObject.activeSelf)
                    gameObject.SetActive(true);
                // Each matching state restarts the bounce from the tail point, even when the arrow
                // is already showing.
                transform.localPosition = tailPoint;
                JumpToTarget();
            }
            else
            {
                if(gameObject.activeSelf)
                {
                    gameObject.SetActive(false);
                    iTween.Stop(gameObject);
                }
            }
        }
    }
}
