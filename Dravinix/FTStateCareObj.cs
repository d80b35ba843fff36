/*
 * Shows or hides its GameObject as the fight tutorial changes state. It is active when the state
 * is listed in careState, with reverse inverting that, and only while TutorialMgr is working. With
 * sustainAfterActive, once shown it stays unchanged until the calibrate state clears the latch. It
 * listens from Awake and applies the current state in Start.
 */
using UnityEngine;
using Dravinix;

public class FTStateCareObj : MonoBehaviour
{
	public FightTutorialState[]		careState;
	public bool						reverse;
	public bool                     sustainAfterActive;

    private bool isActived = false;

	void Awake()
	{
		Messenger<FightTutorialState>.AddListener("FTEnterState", OnFTEnterState);
	}

	void Start()
	{
	    OnFTEnterState(TutorialController.CurFTState);
	}

	void OnDestroy()
	{
		Messenger<FightTutorialState>.RemoveListener("FTEnterState", OnFTEnterState);
	}

	private void OnFTEnterState(FightTutorialState _state)
	{
        if (!TutorialMgr.Inst.IsWork)
        {
            return;
        }

	    // Entering calibrate clears the latch, so a sustained object is evaluated again from this
	    // state on.
	    if (_state == FightTutorialState.s02_Calibrate)
	    {
	        isActived = false;
	    }

        if (sustainAfterActive && isActived)
            return;

		bool flag = IsCareState(_state);
		if(reverse)
			flag = !flag;

		gameObject.SetActive(flag);
        isActived = flag;
	}

	private bool IsCareState(FightTutorialState _state)
	{
		bool result = false;
		foreach(FightTutorialState st in careState)
		{
			if(st == _state)
			{
				result = true;
				break;
			}
		}
		return result;
	}
}
