/*
 * Plane-selection page for one anti-warship mission. OnBringIn takes the mission ID from its
 * parameters and resolves the plane category from the mission's current level data. It then
 * gathers owned planes plus planes still under hire and filters them to that category. The model
 * table is filled with them, padded with empty rows, and the model is refreshed. When dismissed,
 * the page broadcasts "AntiWarshipChoosePlaneFinish", which the mission list page listens for to
 * refresh its rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class AntiWarshipChoosePlanePage : BasePage
{
	
	/// <summary>
	/// Guarded by awaked so that Refresh can call it if the page is shown before Unity has run
	/// Awake. The model is created and bound as view context only once.
	/// </summary>
	private void Awake()
	{
		if (this.awaked)
		{
			return;
		}
		this.awaked = true;
		this.choosePlaneModel = new AntiWarshipChoosePlaneModel();
		this.choosePlaneModel.basePage = this;
		base.View.SetContext(this.choosePlaneModel);
		this.choosePlaneModel.CurrentChoosePlaneIndex = 0;
		this.choosePlaneModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ChoosePlaneTitle");
	}
	
	public override void OnCreate(Hashtable param)
	{
	}
	
	public override void OnBringIn(Hashtable param)
	{
		base.OnBringIn(param);
		// The parameters must hold a boxed int under "missionID"; the unboxing cast throws if it
		// is missing or of another type.
		int missionID = (int)param["missionID"];
		// Refresh must run before RefreshContent because it sets planeCategory, which
		// ValidatePlaneList filters on.
		this.Refresh(missionID);
		this.RefreshContent();
	}
	
	private void Refresh(int missionID)
	{
		if (!this.awaked)
		{
			this.Awake();
		}
		this.missionID = missionID;
		int missionLevel = NavalBattleRecordMgr.Inst.GetMissionLevel(missionID);
		NavalBattleLevelBean navalBattleLevelBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleLevelBean(missionID, missionLevel);
		this.planeCategory = navalBattleLevelBean.planeCategory;
	}
	
	private void RefreshContent()
	{
		this.choosePlaneModel.PlaneUseInLevelRaceHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MissionModeChoosePlaneTitle", this.planeCategory);
		this.choosePlaneModel.Tip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MissionModeChoosePlaneTip");
		this.choosePlaneModel.CanChoosePlaneHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ChoosePlaneBottomMsg") + ":";
		List<string> list = new List<string>();
		list.AddRange(Singleton<PlaneRecordMgr>.inst.OwnerPlanes);
		// Hired planes are added only while IsInHireOfPlane still reports them as hired.
		List<string> list2 = Enumerable.ToList<string>(Singleton<PlaneRecordMgr>.inst.HirePlanes.Keys);
		foreach (string text in list2)
		{
			if (Singleton<PlaneRecordMgr>.inst.IsInHireOfPlane(text))
			{
				list.Add(text);
			}
		}
		this.ValidatePlaneList(list);
		this.choosePlaneModel.Table.Clear();
		// Row count is the larger of the plane count and 5. For example, 3 valid planes give 5
		// rows, the last two with null data; 7 planes give 7 rows.
		for (int i = 0; i < ((list.Count >= 5) ? list.Count : 5); i++)
		{
			AntiWarshipChoosePlaneItemModel antiWarshipChoosePlaneItemModel;
			if (this.choosePlaneModel.Table.Count >= i + 1)
			{
				antiWarshipChoosePlaneItemModel = (AntiWarshipChoosePlaneItemModel)this.choosePlaneModel.Table.GetItem(i);
			}
			else
			{
				antiWarshipChoosePlaneItemModel = new AntiWarshipChoosePlaneItemModel(this.choosePlaneModel, this.missionID, this.planeCategory);
				this.choosePlaneModel.Table.Add(antiWarshipChoosePlaneItemModel);
			}
			if (i < list.Count)
			{
				antiWarshipChoosePlaneItemModel.SetPlaneData(list[i]);
			}
			else
			{
				antiWarshipChoosePlaneItemModel.SetPlaneData(null);
			}
		}
		this.choosePlaneModel.Refresh(this.missionID, this.planeCategory);
	}
	
	/// <summary>
	/// Filters the list in place. The index advances only when an item is kept, so the item that
	/// slides into a removed slot is still checked. Codes with no PlaneEtcInfo are removed. A plane
	/// is kept when its category matches, or when the page category is X and the plane is X2.
	/// </summary>
	private void ValidatePlaneList(List<string> canChoosePlane)
	{
		int i = 0;
		while (i < canChoosePlane.Count)
		{
			PlaneEtcInfo planeEtcInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(canChoosePlane[i]);
			bool flag = false;
			if (planeEtcInfo != null)
			{
				if (this.planeCategory == planeEtcInfo.Category)
				{
					flag = true;
				}
				else if (this.planeCategory == PlaneCategory.X && planeEtcInfo.Category == PlaneCategory.X2)
				{
					flag = true;
				}
			}
			if (!flag)
			{
				canChoosePlane.RemoveAt(i);
			}
			else
			{
				i++;
			}
		}
	}
	
	public override void OnFinishDismiss(Hashtable param)
	{
		base.OnFinishDismiss(param);
		// Broadcast after the base dismiss so listeners refresh once this page is gone.
		Messenger.Broadcast("AntiWarshipChoosePlaneFinish");
	}
	
	private AntiWarshipChoosePlaneModel choosePlaneModel;
	private int missionID;
	private PlaneCategory planeCategory;
	private bool awaked;
}
