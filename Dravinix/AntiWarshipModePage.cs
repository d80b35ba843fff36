/*
 * Page listing the anti-warship missions. Awake creates and binds the page model, and OnCreate
 * fills one row for each open mission. While the page is enabled, every row is refreshed once per
 * second and again whenever the plane picker broadcasts that it has finished. Each bring-in asks
 * the server to reset rewards for passed missions whose reset delay has run out.
 */
using System.Collections;
using EZData;
using Messegers;


public class AntiWarshipModePage : BasePage
{
	
	public override void OnCreate(Hashtable param)
	{
		this.RefreshPage();
	}
	
	public override void OnFinishBringIn(Hashtable param)
	{
		// Scrolls the list to centre the first row.
		this.rootDataModel.MissionTable.Center(0, 0.2f);
	}
	
	private void Awake()
	{
		this.rootDataModel = new AntiWarshipModePageModel();
		base.View.SetContext(this.rootDataModel);
	}
	
	private void OnEnable()
	{
		// Starts immediately and repeats every second until OnDisable cancels it; the listener is
		// added and removed in the same enable and disable pair.
		base.InvokeRepeating("RefreshItems", 0f, 1f);
		Messenger.AddListener("AntiWarshipChoosePlaneFinish", new Callback(this.OnAntiWarshipChoosePlaneFinish));
	}
	
	private void OnDisable()
	{
		base.CancelInvoke("RefreshItems");
		Messenger.RemoveListener("AntiWarshipChoosePlaneFinish", new Callback(this.OnAntiWarshipChoosePlaneFinish));
	}
	
	/// <summary>
	/// Mission IDs are 1-based, so loop index i maps to ID i + 1. The row index advances only for
	/// open missions, so rows stay contiguous. For example, with missions 1 and 3 open out of 3,
	/// row 0 binds ID 1 and row 1 binds ID 3.
	/// </summary>
	private void RefreshPage()
	{
		this.rootDataModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MissionMode");
		int num = 0;
		for (int i = 0; i < DataMgrSingleton<NavalBattleDataMgr>.Inst.MissionCnt; i++)
		{
			int num2 = i + 1;
			NavalBattleBean navalBattleBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleBean(num2);
			if (navalBattleBean.isOpen)
			{
				AntiWarshipMissionItem item = this.GetItem(num);
				item.BindMission(num2, this.rootDataModel);
				num++;
			}
		}
	}
	
	private void RefreshItems()
	{
		if (this.rootDataModel != null)
		{
			this.rootDataModel.Refresh();
		}
	}
	
	/// <summary>
	/// Reuses an existing row at idx when there is one, otherwise appends a new row; callers ask
	/// for indexes in increasing order.
	/// </summary>
	private AntiWarshipMissionItem GetItem(int idx)
	{
		if (this.rootDataModel.MissionTable.Count > idx)
		{
			return this.rootDataModel.MissionTable.GetItem(idx);
		}
		AntiWarshipMissionItem antiWarshipMissionItem = new AntiWarshipMissionItem();
		this.rootDataModel.MissionTable.Add(antiWarshipMissionItem);
		return antiWarshipMissionItem;
	}
	
	private void OnAntiWarshipChoosePlaneFinish()
	{
		this.RefreshItems();
	}
	
	public override void OnBringIn(Hashtable param)
	{
		base.OnBringIn(param);
		this.TryToRequestResetReward();
	}
	
	private void TryToRequestResetReward()
	{
		// Runs over IDs 1 to MissionCnt inclusive. A reset is requested only for passed missions
		// whose remaining delay is zero or below.
		for (int i = 1; i <= DataMgrSingleton<NavalBattleDataMgr>.Inst.MissionCnt; i++)
		{
			bool flag = NavalBattleRecordMgr.Inst.IsMissionPassedCurrent(i);
			if (flag)
			{
				double timeDelayToResetReward = NavalBattleRewardTimeMgr.Inst.GetTimeDelayToResetReward(i);
				if (timeDelayToResetReward <= 0.0)
				{
					NavalBattleRewardTimeMgr.Inst.RequestServerResetReward(i);
				}
			}
		}
	}
	
	public UIScrollView scrollView;
	private AntiWarshipModePageModel rootDataModel;
}
