/*
 * Lets the player assign owned planes to the slots of a level race. Awake builds the
 * LevelRaceChoosePlaneModel once and binds it to the view; RefreshPage also calls Awake if
 * bring-in comes first. OnBringIn reads the game mode and race type, stores them, then
 * RefreshContent loads the three chosen slots, the localized hints and a list of owned planes in
 * the race's category. That list is padded to at least five entries and centred. Dismissing the
 * page broadcasts "LevelRaceChoosePlaneFinish".
 */
using UnityEngine;
using System.Collections;
using MyDebug;
using System.Collections.Generic;
using System.Linq;

public class LeveRaceChoosePlanePage : BasePage
{
	private LevelRaceChoosePlaneModel choosePlaneModel;
	private LevelRaceType raceType;
	private GameModes levelRaceGameMode;

	/// <summary>
	/// Guards Awake so the model and view context are created only once, whether Unity or
	/// RefreshPage calls it first.
	/// </summary>
	private bool awaked = false;

	private void Awake()
	{
		if (awaked == true) {
			return;
		}
		awaked = true;

		choosePlaneModel = new LevelRaceChoosePlaneModel();
		choosePlaneModel.basePage = this;
		View.SetContext (choosePlaneModel);

		choosePlaneModel.CurrentChoosePlaneIndex = 0;
		choosePlaneModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue (
			"ChoosePlaneTitle");
	}

	public override void OnCreate (Hashtable param)
	{
	}

	public override void OnBringIn (Hashtable param)
	{	
		// Both keys must hold boxed ints. A missing key or another type makes the unboxing cast
		// throw. These locals shadow the fields, which receive the values only through
		// RefreshPage.
		GameModes levelRaceGameMode = (GameModes)(int)param ["levelRaceMode"];
		LevelRaceType raceType = (LevelRaceType)(int)param ["raceType"];

		// Order matters: RefreshContent reads the raceType and levelRaceGameMode fields that
		// RefreshPage sets.
		RefreshPage (levelRaceGameMode, raceType);
		RefreshContent ();
	}

	public override void OnFinishBringIn (Hashtable param)
	{
		base.OnFinishBringIn (param);
	}

	private void RefreshPage(GameModes levelRaceMode, LevelRaceType _raceType)
	{
		if (awaked == false) {
			Awake ();
		}

		raceType = _raceType;
		levelRaceGameMode = levelRaceMode;

		// Set on every bring in from the current race mode.
		if (levelRaceMode == GameModes.LEVEL_RACE_X2) {
			choosePlaneModel.IsLevelRaceX2 = true;
		} else {
			choosePlaneModel.IsLevelRaceX2 = false;
		}
	}

	private void RefreshContent()
	{
		// Binds the three chosen slots for this race type before the table below is rebuilt.
		choosePlaneModel.BindingPlane (raceType);

		if (levelRaceGameMode == GameModes.LEVEL_RACE) {
			choosePlaneModel.PlaneUseInLevelRaceHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue (
				"PlaneUseInLevelRaceHint",
				raceType);
			// Race type A uses its own tip key with no race type argument. Other types format the
			// shared key with raceType.
			if (raceType == LevelRaceType.A) {
				choosePlaneModel.Tip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue ("LevelRaceChooseTip_B");
			} else {
				choosePlaneModel.Tip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue ("LevelRaceChooseTip", raceType);
			}
		} else {
			choosePlaneModel.PlaneUseInLevelRaceHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue (
				"PlaneUseInLevelRaceX2Hint",
				raceType);
			choosePlaneModel.Tip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue ("LevelRaceX2ChooseTip", raceType);
		}

		// 用于组合赛的备用飞机
		choosePlaneModel.CanChoosePlaneHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue ("LevelRaceReservePlane", raceType);

		List<string> waitChoosePlanes = new List<string>();
		List<string> ownerPlanes = Singleton<PlaneRecordMgr>.inst.OwnerPlanes;

		// Owned planes with no etc info, or whose category differs from the race type's match
		// category, are left out.
		foreach (string planeCode in ownerPlanes) {
			PlaneEtcInfo etc = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo (planeCode);
			if (etc == null) {
				continue;
			}

			PlaneCategory category = DataMgrSingleton<LevelRaceDataMgr>.Inst.GetMatchCategory (raceType);
			if (etc.Category != category) {
				continue;
			}

			waitChoosePlanes.Add (planeCode);
		}

		choosePlaneModel.Table.Clear ();

		int total = waitChoosePlanes.Count; // at least 5

		// The strip always shows at least five entries. With two matching planes there are five
		// items, and items 2 to 4 get SetPlaneData(null) as empty entries.
		if (total < 5) {
			total = 5;
		}

		for (int i = 0; i < total; i ++) {
			LevelRaceChoosePlaneItemModel itemModel;

			if (choosePlaneModel.Table.Count >= i + 1) {
				itemModel = (LevelRaceChoosePlaneItemModel)choosePlaneModel.Table.GetItem (i);
			} else {
				itemModel = new LevelRaceChoosePlaneItemModel(choosePlaneModel);
				choosePlaneModel.Table.Add (itemModel);
			}
			itemModel.BindRaceType (raceType);
			if (i < waitChoosePlanes.Count) {
				itemModel.SetPlaneData (waitChoosePlanes[i]);
			} else {
				itemModel.SetPlaneData (null);
			}
		}

		// Centres on the third entry from the end. With 5 items that is index 2, with 8 items
		// index 5.
		int selectPlaneIndex = choosePlaneModel.Table.Count - 3;
		if (selectPlaneIndex < 0) {
			selectPlaneIndex = 0;
		}
		choosePlaneModel.Table.Center (selectPlaneIndex, 0.2f);

		// Recomputes every entry's selected flag and slot sprite from the current records.
		choosePlaneModel.IsSelected ();
	}

	public override void OnFinishDismiss (Hashtable param)
	{
		base.OnFinishDismiss (param);

		// Base dismissal runs first, then listeners are told the choice is finished.
		Messenger.Broadcast ("LevelRaceChoosePlaneFinish");
	}
}
