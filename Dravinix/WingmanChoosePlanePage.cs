/*
 * Lets the player pick wingman planes for a mission. OnBringIn reads the mission id, allowed
 * category and pick count, stores them, then builds the list. The list holds owned planes and
 * currently hired planes of that category that are not yet chosen for the mission and category.
 * Table entries are reused or appended, extras are trimmed, and the wait count is published before
 * the model refreshes. Dismissing the page broadcasts "WingmanChoosePlaneFinish".
 */
using UnityEngine;
using System.Collections;
using MyDebug;
using System.Collections.Generic;
using System.Linq;

public class WingmanChoosePlanePage : BasePage
{
	private WingmanChoosePlaneModel choosePlaneModel;
	private PlaneCategory canChooseCategory;
	private int missionID;
	/// <summary>
	/// Ensures the model is built once, whether Unity's Awake or Refresh runs first.
	/// </summary>
	private bool awaked = false;

	private void Awake()
	{
		if (awaked == true) {
			return;
		}
		awaked = true;

		choosePlaneModel = new WingmanChoosePlaneModel();
		choosePlaneModel.basePage = this;
		View.SetContext (choosePlaneModel);

		choosePlaneModel.CurrentChoosePlaneIndex = 0;
		choosePlaneModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ChooseWingman");
	}

	public override void OnCreate (Hashtable param)
	{
	}

	public override void OnBringIn (Hashtable param)
	{
		base.OnBringIn (param);

		// All three keys must hold boxed ints or the casts throw. The locals shadow the fields,
		// which are set only inside Refresh.
		int missionID = (int)param["missionID"];
		PlaneCategory canChooseCategory = (PlaneCategory)(int)param["canChooseCategory"];
		int canChooseCnt = (int)param["canChooseCnt"];

		// Refresh must come first because RefreshContent and IsCategoryMatch read
		// canChooseCategory and missionID from the fields.
		Refresh (missionID, canChooseCategory, canChooseCnt);
		RefreshContent ();
	}

	private void Refresh(int missionID, PlaneCategory canChooseCategory, int canChooseCnt)
	{
		if (awaked == false) {
			Awake ();
		}

		this.missionID = missionID;
		this.canChooseCategory = canChooseCategory;
		choosePlaneModel.CanChoosePlaneCnt = canChooseCnt;
	}

	private void RefreshContent()
	{
		choosePlaneModel.PlaneUseInLevelRaceHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue ("WingmanPlaneCategory2", canChooseCategory);
		choosePlaneModel.Tip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("WingmanChoosePlaneTip");
		choosePlaneModel.CanChoosePlaneHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue ("WingmanWaitChoosePlane", canChooseCategory);

		List<string> waitChoosePlanes = new List<string>();
		List<string> ownerPlanes = Singleton<PlaneRecordMgr>.inst.OwnerPlanes;
		// Only the hire map's keys are used. Whether a hire is still active is checked per plane
		// below.
		List<string> hirePlanes = Singleton<PlaneRecordMgr>.inst.HirePlanes.Keys.ToList();

		foreach (string planeCode in ownerPlanes) {
			if (!IsCategoryMatch (planeCode)) {
				continue;
			}

			// Owned planes already chosen for this mission and category are left out of the list.
			if (NavalBattlePlaneRecordMgr.Inst.IsChoosedPlane (planeCode, missionID, canChooseCategory) == false) {
				waitChoosePlanes.Add (planeCode);
			}
		}

		foreach (string planeCode in hirePlanes) {
			if (!IsCategoryMatch (planeCode)) {
				continue;
			}

			// A hired plane is listed only while its hire is active and it is not already chosen.
			if (Singleton<PlaneRecordMgr>.inst.IsInHireOfPlane (planeCode) == true &&
				NavalBattlePlaneRecordMgr.Inst.IsChoosedPlane (planeCode, missionID, canChooseCategory) == false) {
				waitChoosePlanes.Add (planeCode);
			}
		}

		// Existing entries are rebound in place and new ones appended, so the collection grows
		// only when needed.
		if (waitChoosePlanes.Count > 0) {
			int total = waitChoosePlanes.Count;
			for (int i = 0; i < total; i ++) {
				WingmanChoosePlaneItemModel itemModel;
				if (choosePlaneModel.Table.Count >= i + 1) {
					itemModel = (WingmanChoosePlaneItemModel)choosePlaneModel.Table.GetItem (i);
				} else {
					itemModel = new WingmanChoosePlaneItemModel (choosePlaneModel);
					choosePlaneModel.Table.Add (itemModel);
				}

				if (i < waitChoosePlanes.Count) {
					itemModel.SetPlaneData (waitChoosePlanes [i]);
				} else {
					itemModel.SetPlaneData (null);
				}
			}

			// Trims leftovers from an earlier, longer list. If the table had 6 entries and 4
			// planes remain, the entry at position 4 is removed twice, leaving 4 entries.
			while (total < choosePlaneModel.Table.Count) {
				choosePlaneModel.Table.Remove (total);
			}

		} else {
			choosePlaneModel.Table.Clear ();
		}
			
		// Published after the table is rebuilt, and equals the final table size.
		choosePlaneModel.WaitChoosePlaneCnt = waitChoosePlanes.Count;

		choosePlaneModel.Refresh ();
	}

	/// <summary>
	/// Returns false for planes without etc info, and for planes outside the category set by
	/// Refresh.
	/// </summary>
	private bool IsCategoryMatch(string planeName)
	{
		PlaneEtcInfo etc = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo (planeName);
		if (etc == null) {
			return false;
		}

		if (etc.Category != canChooseCategory) {
			return false;
		}

		return true;
	}

	public override void OnFinishDismiss (Hashtable param)
	{
		base.OnFinishDismiss (param);

		// Base dismissal runs first, then listeners learn the wingman choice is finished.
		Messenger.Broadcast ("WingmanChoosePlaneFinish");
	}
}
