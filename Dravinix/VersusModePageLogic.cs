/*
 * Sets up the versus mode selection page: Awake creates a VersusModeModel and binds it to the
 * view, and InitPage, rerun on enable once started is set, locks 1v1 below level 1 and 2v2 below
 * level 10.
 */
using UnityEngine;
using UnityEngine.UI;
using EZData;


public class VersusModePageLogic:CommonPage
{
	VersusModeModel modeModel;

	public VersusModePageLogic() : base()
	{
	}
	
	void Awake()
	{
		modeModel = new VersusModeModel ();
		root = modeModel;
		modeModel.Title = "Versus";
		modeModel.Introduce = "联机对战玩得好High,快试一下吧!";
		
        View.SetContext(root);
	}

	void OnEnable()
	{
		if (started) {
			InitPage ();
		}
	}

	void OnDisable()
	{
	}
	
	public override void InitPage ()
	{
		int level = UserProfile.inst.Level;
		int level2v2 = 10;
		int level1v1 = 1;
		if (level < level1v1) {
			modeModel.IsLocked1v1 = true;
			modeModel.LockHint1v1 = "Level " + level1v1;
		} else {
			modeModel.IsLocked1v1 = false;
			modeModel.Status1v1 = "Win:" + UserProfile.inst.PVP1WinCount + "/" + UserProfile.inst.PVP1Count;
		}
		
		// At level 5, for example, 1v1 shows "Win:W/N" while 2v2 is locked with the hint "Level
		// 10".
		if (level < level2v2) {
			modeModel.IsLocked2v2 = true;
			modeModel.LockHint2v2 = "Level " + level2v2;
		} else {
			modeModel.IsLocked2v2 = false;
			modeModel.Status2v2 = "Win:" + UserProfile.inst.PVP2WinCount + "/" + UserProfile.inst.PVP2Count;
		}
	}
}
