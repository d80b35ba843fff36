/*
 * Drives the screen shown before an anti-warship mission starts. It reads the mission and the
 * player's current level from the naval battle data and record managers, fills its own bound
 * properties and four sub-models (Player, Partner, MissionInfo, Wingman), and passes taps on to
 * PageController. OnBringIn needs an int under "missionID". Refresh stores it together with the
 * level beans that GetChoosePlane, the wingman slots and the tap handlers read later, so it runs
 * before RefreshWhenBringin. While the page is shown, RefreshRewardHint runs each second and sets
 * hasRewardFlag, which decides whether RefreshReward totals unpassed subtask rewards or shows
 * zeros.
 */
using System.Collections;
using System.Collections.Generic;
using MyDebug;
using UnityEngine;
using CYBEVIO;
using Debug = MyDebug.Debug;

public class AntiWarshipPreparePage : BasePage
{
	private readonly EZData.Property<bool> _privateDisplayBackBtnProperty = new EZData.Property<bool>();
	private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateTaskProgressProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateRewardHintProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateRewardXPProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateExpIconNameProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateRewardGoldProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateRewardCrystalProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateCrystalSpriteProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateVSIconNameProperty = new EZData.Property<string>();
	/// <summary>
	/// Root transform measured in Awake and scaled down when its measured width exceeds the screen
	/// width.
	/// </summary>
	[SerializeField]
	private Transform scal;

	/// <summary>
	/// Set by Refresh on each bring-in and read afterwards by the reward, plane, wingman slot and
	/// chooser code.
	/// </summary>
	private int missionID;

	private PlaneCategory canChoosePlaneCategory;

	/// <summary>
	/// Open wingman slot count for the current level. The slot and tap code only compare it with 1,
	/// 2 and 3, so any value of 3 or more opens all three slots.
	/// </summary>
	private int canChoosePlaneCnt;

	private NavalBattleBean nbBean;

	private NavalBattleLevelBean nbLevelBean;

	/// <summary>
	/// Starts at -1, so the first RefreshRewardHint tick always counts as a change and runs
	/// RefreshReward. After that, 1 lets RefreshReward add unpassed rewards and any other value
	/// makes it show zeros. OnDismiss does not reset it, so the next showing starts from the last
	/// value.
	/// </summary>
	private int hasRewardFlag = -1;

	/// <summary>
	/// Limits RequestServerResetReward to one call per showing; OnDismiss clears it.
	/// </summary>
	private bool requested;

	public EZData.Property<bool> DisplayBackBtnProperty
	{
		get
		{
			return _privateDisplayBackBtnProperty;
		}
	}

	public bool DisplayBackBtn
	{
		get
		{
			return DisplayBackBtnProperty.GetValue();
		}
		set
		{
			DisplayBackBtnProperty.SetValue(value);
		}
	}

	public EZData.Property<string> TitleProperty
	{
		get
		{
			return _privateTitleProperty;
		}
	}

	public string Title
	{
		get
		{
			return TitleProperty.GetValue();
		}
		set
		{
			TitleProperty.SetValue(value);
		}
	}

	public EZData.Property<string> TaskProgressProperty
	{
		get
		{
			return _privateTaskProgressProperty;
		}
	}

	public string TaskProgress
	{
		get
		{
			return TaskProgressProperty.GetValue();
		}
		set
		{
			TaskProgressProperty.SetValue(value);
		}
	}

	public EZData.Property<string> RewardHintProperty
	{
		get
		{
			return _privateRewardHintProperty;
		}
	}

	public string RewardHint
	{
		get
		{
			return RewardHintProperty.GetValue();
		}
		set
		{
			RewardHintProperty.SetValue(value);
		}
	}

	public EZData.Property<string> RewardXPProperty
	{
		get
		{
			return _privateRewardXPProperty;
		}
	}

	public string RewardXP
	{
		get
		{
			return RewardXPProperty.GetValue();
		}
		set
		{
			RewardXPProperty.SetValue(value);
		}
	}

	public EZData.Property<string> ExpIconNameProperty
	{
		get
		{
			return _privateExpIconNameProperty;
		}
	}

	public string ExpIconName
	{
		get
		{
			return ExpIconNameProperty.GetValue();
		}
		set
		{
			ExpIconNameProperty.SetValue(value);
		}
	}

	public EZData.Property<string> RewardGoldProperty
	{
		get
		{
			return _privateRewardGoldProperty;
		}
	}

	public string RewardGold
	{
		get
		{
			return RewardGoldProperty.GetValue();
		}
		set
		{
			RewardGoldProperty.SetValue(value);
		}
	}

	public EZData.Property<string> RewardCrystalProperty
	{
		get
		{
			return _privateRewardCrystalProperty;
		}
	}

	public string RewardCrystal
	{
		get
		{
			return RewardCrystalProperty.GetValue();
		}
		set
		{
			RewardCrystalProperty.SetValue(value);
		}
	}

	public EZData.Property<string> CrystalSpriteProperty
	{
		get
		{
			return _privateCrystalSpriteProperty;
		}
	}

	public string CrystalSprite
	{
		get
		{
			return CrystalSpriteProperty.GetValue();
		}
		set
		{
			CrystalSpriteProperty.SetValue(value);
		}
	}

	public EZData.Property<string> VSIconNameProperty
	{
		get
		{
			return _privateVSIconNameProperty;
		}
	}

	public string VSIconName
	{
		get
		{
			return VSIconNameProperty.GetValue();
		}
		set
		{
			VSIconNameProperty.SetValue(value);
		}
	}

	public AntiWarshipPrepareItem Player { get; set; }

	public AntiWarshipPrepareItem Partner { get; set; }

	public AntiWarshipPrepareMissionInfo MissionInfo { get; set; }

	public WingmanItem Wingman { get; set; }

	private void Awake()
	{
		// The measured width divided by the pixel size adjustment is compared with Screen.width.
		// Example: width 1600 with adjustment 1.25 gives 1280, so on a 1136-wide screen the scale
		// is multiplied by 1136/1280 = 0.8875. Content that already fits keeps its size.
		Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(scal);
		float pixelSizeAdjustment = UIRoot.GetPixelSizeAdjustment(UICamera.current.gameObject);
		float num = bounds.size.x / pixelSizeAdjustment;
		if (num > (float)Screen.width)
		{
			scal.localScale *= (float)Screen.width / num;
		}
		// The sub-models are built once and reused by every later showing, so any field a showing
		// does not write keeps its earlier value.
		Player = new AntiWarshipPrepareItem();
		Partner = new AntiWarshipPrepareItem();
		MissionInfo = new AntiWarshipPrepareMissionInfo();
		Wingman = new WingmanItem();
		// The handler stays registered for the page's whole lifetime; OnDestroy removes the same
		// handler.
		AddListener();
	}

	private void OnDestroy()
	{
		RemoveListener();
	}

	public override void OnCreate(Hashtable param)
	{
		VSIconName = UIDataUtils.GetVSIconName();
		ExpIconName = UIDataUtils.GetExpIconName();
	}

	public override void OnBringIn(Hashtable param)
	{
		base.OnBringIn(param);
		// Unboxing throws if the key is missing, which gives null, or if it holds something other
		// than a boxed int.
		int missionID = (int)param["missionID"];
		Refresh(missionID);
		RefreshWhenBringin();
	}

	private void Refresh(int missionID)
	{
		this.missionID = missionID;
		nbBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleBean(missionID);
		// The level read here picks the level bean, and with it the plane category and wingman
		// slot count for this showing.
		int missionLevel = NavalBattleRecordMgr.Inst.GetMissionLevel(missionID);
		nbLevelBean = nbBean.GetLevelBean(missionLevel);
		canChoosePlaneCategory = nbLevelBean.planeCategory;
		canChoosePlaneCnt = nbLevelBean.maxWingmanAmt;
		// Example: if "step" localizes to Step, level 2 of a five-level mission shows "Step: 2/5".
		TaskProgress = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("step") + ": " + missionLevel + "/" + nbBean.LevelCnt;
		// This call uses whatever hasRewardFlag held before this showing. The first
		// RefreshRewardHint tick recomputes the rewards if the flag changes.
		RefreshReward();
	}

	/// <summary>
	/// Sums, per reward type, the major reward of each subtask 1..SubtaskCnt that is not yet
	/// passed, but only while hasRewardFlag is 1; otherwise every total is 0. It looks up the
	/// mission and level again instead of using nbBean. Example with flag 1: subtask 1 gold 100
	/// passed, subtask 2 gold 50 open and subtask 3 exp 30 open give gold 50, XP 30 and crystal 0.
	/// </summary>
	private void RefreshReward()
	{
		int missionLevel = NavalBattleRecordMgr.Inst.GetMissionLevel(missionID);
		NavalBattleBean navalBattleBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleBean(missionID);
		NavalBattleLevelBean levelBean = navalBattleBean.GetLevelBean(missionLevel);
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		for (int i = 1; i <= levelBean.SubtaskCnt; i++)
		{
			bool flag = NavalBattleRecordMgr.Inst.IsTaskPassed(missionID, missionLevel, i);
			NavalBattleRewardBean navalBattleRewardBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleRewardBean(missionID, missionLevel, i);
			NavalBattleTaskReward majorReward = navalBattleRewardBean.GetMajorReward();
			switch (majorReward.rewardType)
			{
			case NavalBattleTaskRewardType.exp:
				if (!flag && hasRewardFlag == 1)
				{
					num2 += majorReward.rewardAmount;
				}
				break;
			case NavalBattleTaskRewardType.gold:
				if (!flag && hasRewardFlag == 1)
				{
					num += majorReward.rewardAmount;
				}
				break;
			// The three power reward types add into one crystal total. CrystalSprite is set
			// whether or not the amount counts, so the last power-type subtask in loop order
			// decides the icon.
			case NavalBattleTaskRewardType.powerCrystal:
				if (!flag && hasRewardFlag == 1)
				{
					num3 += majorReward.rewardAmount;
				}
				CrystalSprite = "Energy_crystal";
				break;
			case NavalBattleTaskRewardType.powerFragment:
				if (!flag && hasRewardFlag == 1)
				{
					num3 += majorReward.rewardAmount;
				}
				CrystalSprite = "Energy_shard";
				break;
			case NavalBattleTaskRewardType.powerShard:
				if (!flag && hasRewardFlag == 1)
				{
					num3 += majorReward.rewardAmount;
				}
				CrystalSprite = "Energy_fragment";
				break;
			}
		}
		RewardGold = num.ToString();
		RewardXP = num2.ToString();
		RewardCrystal = num3.ToString();
	}

	private void SetPlayerItemInfo()
	{
		Player.Name = UserProfile.inst.UserAlias;
		Player.Avatar = UIDataUtils.GetUserAvatarSprite(UserProfile.inst.UserAvatar);
		// A negative season score falls back to the overall VSPoint.
		Player.VsPoint = ((UserProfile.inst.SeasonVSPoint < 0) ? UserProfile.inst.VSPoint : UserProfile.inst.SeasonVSPoint);
		Player.MissileSprite = UIDataUtils.GetWeaponSprite(MissileRecordMgr.Inst.GetActiveWeapon());
		Player.MissileGrSprite = UIDataUtils.GetWeaponSprite(MissileGrRecordMgr.Inst.GetActiveWeapon());
		Player.CannonSprite = UIDataUtils.GetWeaponSprite(CannonRecordMgr.Inst.GetActiveWeapon());
		// Only slot 0 gets a plane name; the other two name fields are cleared, while all three
		// sprites are filled.
		Player.PlaneName1 = LocalizeUtils.GetPlaneName(GetChoosePlane(0));
		Player.PlaneName2 = string.Empty;
		Player.PlaneName3 = string.Empty;
		Player.PlaneSprite1 = UIDataUtils.GetPlaneTexture(GetChoosePlane(0));
		Player.PlaneSprite2 = UIDataUtils.GetPlaneTexture(GetChoosePlane(1));
		Player.PlaneSprite3 = UIDataUtils.GetPlaneTexture(GetChoosePlane(2));
		Player.Readying = true;
	}

	/// <summary>
	/// The slot index is 0-based. The lookup uses missionID and nbLevelBean, so Refresh must have
	/// run first.
	/// </summary>
	private string GetChoosePlane(int slot)
	{
		return NavalBattlePlaneRecordMgr.Inst.GetChoosePlane(slot, missionID, nbLevelBean.planeCategory);
	}

	private void SetMissioInfo()
	{
		string shipShortCode = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetShipShortCode(missionID);
		int missionLevel = NavalBattleRecordMgr.Inst.GetMissionLevel(missionID);
		NavalBattleBean navalBattleBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleBean(missionID);
		NavalBattleLevelBean levelBean = navalBattleBean.GetLevelBean(missionLevel);
		List<string> list = new List<string>();
		List<int> list2 = new List<int>();
		string text = string.Empty;
		// list and list2 stay parallel. They hold the distinct enemy plane names in first-seen
		// order, each paired with the amount from the first subtask that names it. text collects
		// each subtask's warship count followed by '/'.
		foreach (NavalBattleSubtaskBean subtask in levelBean.subtaskList)
		{
			int enemyPlaneModel = subtask.enemyPlaneModel;
			string planeName = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(enemyPlaneModel);
			if (!list.Contains(planeName))
			{
				list.Add(planeName);
				list2.Add(subtask.enemyPlaneAmt);
			}
			text = text + subtask.enemyWarshipList.Count + "/";
		}
		// Example: counts 2, 3 and 1 build "2/3/1/", which is trimmed to "2/3/1"; with no subtasks
		// the result is an empty string.
		MissionInfo.ShipAmount = text.Trim('/');
		int count = list.Count;
		MissionInfo.MissionName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("invader");
		MissionInfo.WarshipMissionTexture = UIDataUtils.GetWarshipMissionTexture(shipShortCode);
		MissionInfo.ShipLevel = UIDataUtils.GetShipLevel(shipShortCode);
		// Only the first three distinct plane types are shown. Slots at or above count are not
		// written and keep what an earlier showing set.
		if (count > 0)
		{
			MissionInfo.PlaneCnt1 = list2[0].ToString();
			MissionInfo.PlaneSprite1 = UIDataUtils.GetPlaneTexture(list[0]);
		}
		if (count > 1)
		{
			MissionInfo.PlaneCnt2 = list2[1].ToString();
			MissionInfo.PlaneSprite2 = UIDataUtils.GetPlaneTexture(list[1]);
		}
		if (count > 2)
		{
			MissionInfo.PlaneCnt3 = list2[2].ToString();
			MissionInfo.PlaneSprite3 = UIDataUtils.GetPlaneTexture(list[2]);
		}
	}

	private void SetWingmanInfo()
	{
		RefreshWingmanSlot();
	}

	/// <summary>
	/// For slot n from 1 to 3: state 3 when canChoosePlaneCnt is below n; otherwise state 1 with
	/// the plane sprite when WingmanPlaneCnt is at least n; otherwise state 2. Whether a slot is
	/// filled is judged by the count, not by looking up that slot. Example: canChoosePlaneCnt 2
	/// with one plane chosen gives states 1, 2 and 3.
	/// </summary>
	private void RefreshWingmanSlot()
	{
		if (canChoosePlaneCnt >= 1)
		{
			if (NavalBattlePlaneRecordMgr.Inst.WingmanPlaneCnt >= 1)
			{
				Wingman.SlotState1 = 1;
				Wingman.PlaneSprite1 = UIDataUtils.GetPlaneTexture(NavalBattlePlaneRecordMgr.Inst.GetWingmanChoosedPlane(0));
			}
			else
			{
				Wingman.SlotState1 = 2;
			}
		}
		else
		{
			Wingman.SlotState1 = 3;
		}
		if (canChoosePlaneCnt >= 2)
		{
			if (NavalBattlePlaneRecordMgr.Inst.WingmanPlaneCnt >= 2)
			{
				Wingman.SlotState2 = 1;
				Wingman.PlaneSprite2 = UIDataUtils.GetPlaneTexture(NavalBattlePlaneRecordMgr.Inst.GetWingmanChoosedPlane(1));
			}
			else
			{
				Wingman.SlotState2 = 2;
			}
		}
		else
		{
			Wingman.SlotState2 = 3;
		}
		if (canChoosePlaneCnt >= 3)
		{
			if (NavalBattlePlaneRecordMgr.Inst.WingmanPlaneCnt >= 3)
			{
				Wingman.SlotState3 = 1;
				Wingman.PlaneSprite3 = UIDataUtils.GetPlaneTexture(NavalBattlePlaneRecordMgr.Inst.GetWingmanChoosedPlane(2));
			}
			else
			{
				Wingman.SlotState3 = 2;
			}
		}
		else
		{
			Wingman.SlotState3 = 3;
		}
	}

	public void OnTapBack()
	{
		Debug.Log("OnTapBack >>> ");
		MonoSingleton<PageController>.inst.HideAntiWarshipPreparePage();
		MonoSingleton<PageController>.inst.ShowAntiWarshipModePage();
	}

	public void OnTapStart()
	{
		Debug.Log("OnTapStart >>> ");
		Utils.LoadLevel("Level4");
	}

	/// <summary>
	/// Taps on slots beyond canChoosePlaneCnt are ignored. Every open slot opens the same chooser,
	/// which is not told which slot was tapped.
	/// </summary>
	public void OnTapWingman1()
	{
		Debug.Log("OnTapWingman1 >>> ");
		if (canChoosePlaneCnt > 0)
		{
			ShowWingmanChoosePlanePage();
		}
	}

	public void OnTapWingman2()
	{
		Debug.Log("OnTapWingman2 >>> ");
		if (canChoosePlaneCnt > 1)
		{
			ShowWingmanChoosePlanePage();
		}
	}

	public void OnTapWingman3()
	{
		Debug.Log("OnTapWingman3 >>> ");
		if (canChoosePlaneCnt > 2)
		{
			ShowWingmanChoosePlanePage();
		}
	}

	private void ShowWingmanChoosePlanePage()
	{
		MonoSingleton<PageController>.inst.ShowWingmanChoosePlanePage(missionID, canChoosePlaneCategory, canChoosePlaneCnt);
	}

	/// <summary>
	/// Wingman choices are cleared before the slots are drawn, so each showing draws from the
	/// cleared record. The hint timer starts last, with no initial delay, and repeats every second
	/// until OnDismiss cancels it by the same method name.
	/// </summary>
	private void RefreshWhenBringin()
	{
		NavalBattlePlaneRecordMgr.Inst.ClearWingmanPlane();
		DisplayBackBtn = true;
		Title = UIDataUtils.GetNavalBattleMissionName(missionID);
		SetWingmanInfo();
		SetPlayerItemInfo();
		SetMissioInfo();
		// Only Readying is set on Partner here.
		Partner.Readying = false;
		InvokeRepeating("RefreshRewardHint", 0f, 1f);
	}

	public override void OnDismiss(Hashtable param)
	{
		base.OnDismiss(param);
		CancelInvoke("RefreshRewardHint");
		// Clearing this lets the next showing send its own reset request.
		requested = false;
	}

	/// <summary>
	/// Sets num to 1 when IsMissionPassedCurrent is false or the reset delay has run out, and to 0
	/// while a delay remains, in which case the countdown is shown. Once the delay has run out, it
	/// also asks the server once per showing to reset the reward. RefreshReward runs only when num
	/// differs from hasRewardFlag. For example, a countdown ticking 3, 2, 1 keeps the flag at 0,
	/// and at expiry the switch to 1 recomputes once.
	/// </summary>
	private void RefreshRewardHint()
	{
		int num = 0;
		if (NavalBattleRecordMgr.Inst.IsMissionPassedCurrent(missionID))
		{
			double timeDelayToResetReward = NavalBattleRewardTimeMgr.Inst.GetTimeDelayToResetReward(missionID);
			if (timeDelayToResetReward > 0.0)
			{
				string value = TimeFormatter.ConvertToTime((float)timeDelayToResetReward);
				RewardHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("RewardResetInTime") + value;
				num = 0;
			}
			else
			{
				RewardHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("CanGainReward");
				if (!requested)
				{
					NavalBattleRewardTimeMgr.Inst.RequestServerResetReward(missionID);
					requested = true;
				}
				num = 1;
			}
		}
		else
		{
			RewardHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("CanGainReward");
			num = 1;
		}
		if (hasRewardFlag != num)
		{
			hasRewardFlag = num;
			RefreshReward();
		}
	}

	private void AddListener()
	{
		Messenger.AddListener("WingmanChoosePlaneFinish", OnWingmanChoosePlaneFinish);
	}

	private void RemoveListener()
	{
		Messenger.RemoveListener("WingmanChoosePlaneFinish", OnWingmanChoosePlaneFinish);
	}

	/// <summary>
	/// This also runs while the page is hidden, because the listener lives from Awake to OnDestroy.
	/// </summary>
	private void OnWingmanChoosePlaneFinish()
	{
		RefreshWingmanSlot();
	}
}
