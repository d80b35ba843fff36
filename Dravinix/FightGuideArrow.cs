/*
 * Shows a bouncing guide arrow only while the fight tutorial is in one of the careState states. It
 * subscribes to "FTEnterState" in Awake and unsubscribes only in OnDestroy, so a hidden arrow
 * still hears state changes and can switch itself back on. Start applies
 * TutorialController.CurFTState once, to cover a state entered before the arrow was listening.
 */
using UnityEngine;
using Dravinix;

public class FightGuideArrow : GuideArrowBase
{
    #region MonoBehaviour

    public FightTutorialState[] careState;

    void Awake()
    {
        Messenger<FightTutorialState>.AddListener("FTEnterState", RefreshState);
    }

    void OnDestroy()
    {
        Messenger<FightTutorialState>.RemoveListener("FTEnterState", RefreshState);
    }

    void Start()
    {
        RefreshState(TutorialController.CurFTState);
    }

    #endregion

    /// <summary>
    /// A null careState counts as matching nothing, so the arrow hides.
    /// </summary>
    private void RefreshState(FightTutorialState _newProccess)
    {
        if (!initPos)
        {
            InitTweenPoint();
        }
        var careThis = false;
        if(careState != null)
        {
            foreach (var item in careState)
            {
                if(item == _newProccess)
                {
                    careThis = true;
                    break;
                }
            }
        }
        if (careThis)
        {
            if (!this.gameObject.activeSelf)
                this.gameObject.SetActive(true);
            transform.localPosition = tailPoint;
            JumpToTarget();
        }
        else
        {
            if (this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(false);
                iTween.Stop(this.gameObject);
            }
        }
    }
}
