/*
 * Does the same for the hangar guide, listening for "HGEnterState" and taking its starting state
 * from HangarGuider.CurHGState in Start. The arrow is visible and bouncing only while the current
 * HangarGuideState appears in careState.
 */
using UnityEngine;


namespace Dravinix
{
    /// <summary>
    /// 新手引导箭头
    /// </summary>
    public class GuideArrow : GuideArrowBase
    {
        [HideInInspector]
        public HangarGuideState[] careState;

        // Use this for initialization
        void Awake()
        {
            Messenger<HangarGuideState>.AddListener("HGEnterState", RefreshState);
        }

        void OnDestroy()
        {
            Messenger<HangarGuideState>.RemoveListener("HGEnterState", RefreshState);
        }


        // Use this for initialization
        void Start()
        {
            RefreshState(MonoSingletonAC<HangarGuider>.Inst.CurHGState);
        }

        void RefreshState(HangarGuideState _newProccess)
        {
            if(!initPos)
            {
                // The target is fixed from wherever the arrow sits at the first refresh. Later
                // moves of the object do not change it.
                InitTweenPoint();
            }

            bool iscare = false;
            if (careState != null)
            {
                foreach (HangarGuideState state in careState)
                {
                    if (state == _newProccess)
                    {
                        iscare = true;
                        break;
                    }
                }
            }

            // A null careState also lands in the hidden branch.
            if(iscare)
            {
                if(!gameObject.activeSelf)
                    gameObject.SetActive(true);
                transform.localPosition = tailPoint;
                JumpToTarget();
            }
            else
            {
                // The tween is stopped only when a showing arrow is hidden. An arrow that is
                // already inactive is left as is.
                if(gameObject.activeSelf)
                {
                    gameObject.SetActive(false);
                    iTween.Stop(gameObject);
                }
            }
        }

    }
}
