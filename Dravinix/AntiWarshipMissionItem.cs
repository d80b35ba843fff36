/*
 * Bindable row for one anti-warship mission in the mission list. BindMission caches the mission,
 * its current level and its data beans, sets the icon and names, then calls Refresh. Refresh
 * recomputes open and locked state, progress text and title, and the page model calls it
 * periodically. OnTapMission gates entry in order: a closed mission shows a coming-soon dialog,
 * and an unpassed previous mission shows a lock dialog. Too few planes for the level's category
 * opens the plane picker. Otherwise it closes the mode page, fills BeforeGameInfo, snapshots the
 * profile and opens the prepare page.
 */
using EZData;
using MyDebug;


public class AntiWarshipMissionItem : Context
{
	
	/// <summary>
	/// Each XProperty exposes the backing Property for view binding; the matching plain property
	/// reads and writes through it, so a set updates bound widgets.
	/// </summary>
	public Property<string> TaskStatusProperty
	{
		get
		{
			return this._privateTaskStatusProperty;
		}
	}
	
	public string TaskStatus
	{
		get
		{
			return this.TaskStatusProperty.GetValue();
		}
		set
		{
			this.TaskStatusProperty.SetValue(value);
		}
	}
	
	public Property<string> TaskProgressProperty
	{
		get
		{
			return this._privateTaskProgressProperty;
		}
	}
	
	public string TaskProgress
	{
		get
		{
			return this.TaskProgressProperty.GetValue();
		}
		set
		{
			this.TaskProgressProperty.SetValue(value);
		}
	}
	
	public Property<string> MissionIconProperty
	{
		get
		{
			return this._privateMissionIconProperty;
		}
	}
	
	public string MissionIcon
	{
		get
		{
			return this.MissionIconProperty.GetValue();
		}
		set
		{
			this.MissionIconProperty.SetValue(value);
		}
	}
	
	public Property<string> MissionTitleProperty
	{
		get
		{
			return this._privateMissionTitleProperty;
		}
	}
	
	public string MissionTitle
	{
		get
		{
			return this.MissionTitleProperty.GetValue();
		}
		set
		{
			this.MissionTitleProperty.SetValue(value);
		}
	}
	
	public Property<bool> ModeOpenProperty
	{
		get
		{
			return this._privateModeOpenProperty;
		}
	}
	
	public bool ModeOpen
	{
		get
		{
			return this.ModeOpenProperty.GetValue();
		}
		set
		{
			this.ModeOpenProperty.SetValue(value);
		}
	}
	
	public Property<string> MissionNameProperty
	{
		get
		{
			return this._privateMissionNameProperty;
		}
	}
	
	public string MissionName
	{
		get
		{
			return this.MissionNameProperty.GetValue();
		}
		set
		{
			this.MissionNameProperty.SetValue(value);
		}
	}
	
	public Property<string> ShipNameProperty
	{
		get
		{
			return this._privateShipNameProperty;
		}
	}
	
	public string ShipName
	{
		get
		{
			return this.ShipNameProperty.GetValue();
		}
		set
		{
			this.ShipNameProperty.SetValue(value);
		}
	}
	
	public Property<bool> IsLockedProperty
	{
		get
		{
			return this._privateIsLockedProperty;
		}
	}
	
	public bool IsLocked
	{
		get
		{
			return this.IsLockedProperty.GetValue();
		}
		set
		{
			this.IsLockedProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Must run before Refresh or OnTapMission. missionLevel, nbBean and nbLevelBean are read only
	/// here, so later Refresh calls keep using the level cached at bind time.
	/// </summary>
	public void BindMission(int missionID, AntiWarshipModePageModel pageModel)
	{
		this.missionID = missionID;
		this.pageModel = pageModel;
		this.missionLevel = NavalBattleRecordMgr.Inst.GetMissionLevel(missionID);
		this.nbBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleBean(missionID);
		this.nbLevelBean = this.nbBean.GetLevelBean(this.missionLevel);
		string shipShortCode = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetShipShortCode(missionID);
		bool flag = DataMgrSingleton<NavalBattleDataMgr>.Inst.IsOpen(missionID);
		// Only open missions get a texture; closed ones get an empty icon name.
		if (flag)
		{
			this.MissionIcon = UIDataUtils.GetWarshipMissionTexture(shipShortCode);
		}
		else
		{
			this.MissionIcon = string.Empty;
		}
		this.MissionName = UIDataUtils.GetNavalBattleMissionName(missionID);
		this.ShipName = UIDataUtils.GetShipName(missionID);
		this.Refresh();
	}
	
	public void Refresh()
	{
		// A missionID of 0 means the row was never bound, so there is nothing to refresh.
		if (this.missionID == 0)
		{
			return;
		}
		bool flag = DataMgrSingleton<NavalBattleDataMgr>.Inst.IsOpen(this.missionID);
		this.ModeOpen = flag;
		if (flag)
		{
			int levelCnt = this.nbBean.LevelCnt;
			bool flag2 = NavalBattleRecordMgr.Inst.IsPreviousMissionPassedLevel1(this.missionID);
			if (flag2)
			{
				// Progress counts the current level only once the mission has been passed. For
				// example, level 3 of 5 shows "3/5" if passed, else "2/5".
				if (NavalBattleRecordMgr.Inst.IsMissionPassedIncludeOnce(this.missionID))
				{
					this.TaskProgress = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("completed") + ": " + this.missionLevel + "/" + levelCnt;
				}
				else
				{
					this.TaskProgress = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("completed") + ": " + (this.missionLevel - 1) + "/" + levelCnt;
				}
				this.IsLocked = false;
			}
			else
			{
				// TaskStatus is set only in the locked and closed branches, so an unlocked mission
				// keeps whatever TaskStatus it had before.
				this.TaskStatus = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Lock");
				this.IsLocked = true;
			}
			// The title is taken from the plane category of the cached level bean.
			this.MissionTitle = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PlaneLevel", this.nbLevelBean.planeCategory);
		}
		else
		{
			this.MissionTitle = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Lock");
			this.TaskStatus = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ComingSoon");
		}
	}
	
	public void OnTapChoosePlane()
	{
		MonoSingleton<PageController>.inst.ShowAntiWarshipChoosePlanePage(this.missionID);
	}
	
	public void OnTapMission()
	{
		Debug.LogWarning("OnTapMission");
		bool flag = DataMgrSingleton<NavalBattleDataMgr>.Inst.IsOpen(this.missionID);
		if (!flag)
		{
			string str2 = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MissionLockTitle");
			string str3 = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ComingSoon");
			MonoSingleton<PageController>.inst.ShowConfirmDialogPage(str2, str3, MonoBehaviourSingleton<LanguageManager>.inst.GetValue("OK"), null, false, false, true);
			xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip07);
			return;
		}
		bool flag2 = NavalBattleRecordMgr.Inst.IsPreviousMissionPassedLevel1(this.missionID);
		if (!flag2)
		{
			string str4 = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MissionLockTitle");
			string msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PassPreviousMissionFirstStage");
			MonoSingleton<PageController>.inst.ShowConfirmDialogPage(str4, msg, MonoBehaviourSingleton<LanguageManager>.inst.GetValue("OK"), null, false, false, true);
			xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip07);
			return;
		}
		// Plane count is checked against the current level's category; if it is short, the player
		// is sent to the picker instead of the game.
		bool flag3 = !NavalBattlePlaneRecordMgr.Inst.IsEnoughPlaneCnt(this.missionID, this.nbLevelBean.planeCategory);
		if (flag3)
		{
			this.OnTapChoosePlane();
			xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip01);
			return;
		}
		xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip04);
		// The mode page is hidden before the game setup in BeforeGameInfo is written and the
		// prepare page is shown.
		this.pageModel.OnTapClose();
		MonoSingleton<BeforeGameInfo>.inst.GameMode = GameModes.LABS_NAVAL_BATTLE;
		// The terrain comes from the mission and its level cached at bind time.
		MonoSingleton<BeforeGameInfo>.inst.TerrainName = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetTerrainName(this.missionID, this.missionLevel);
		MonoSingleton<BeforeGameInfo>.inst.missionIndex = this.missionID;
		// The profile snapshot is taken before the prepare page opens.
		UserProfile.inst.TakeSnapshot();
		MonoSingleton<PageController>.inst.ShowAntiWarshipPreparePage(this.missionID);
	}
	
	private AntiWarshipModePageModel pageModel;
	private int missionID;
	private int missionLevel;
	private NavalBattleLevelBean nbLevelBean;
	private NavalBattleBean nbBean;
	private readonly Property<string> _privateTaskStatusProperty = new Property<string>(default(string));
	private readonly Property<string> _privateTaskProgressProperty = new Property<string>(default(string));
	private readonly Property<string> _privateMissionIconProperty = new Property<string>(default(string));
	private readonly Property<string> _privateMissionTitleProperty = new Property<string>(default(string));
	private readonly Property<bool> _privateModeOpenProperty = new Property<bool>(default(bool));
	private readonly Property<string> _privateMissionNameProperty = new Property<string>(default(string));
	private readonly Property<string> _privateShipNameProperty = new Property<string>(default(string));
	private readonly Property<bool> _privateIsLockedProperty = new Property<bool>(default(bool));
}
