/*
 * Fills a ProfileModel bound to the view with the player's profile, stats, planes, team and
 * reputation. UpdatePage runs on each bring-in and on each "UserProfileUpdated" message while
 * enabled, and it ends by calling UpdateReputation. Bring-in also starts a once-per-second
 * UpdateReputation timer. When the delivery countdown ends, UpdateReputation sends a server
 * request, stops its timer and adds reputation locally.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Messegers;
public class ProfilePageLogic : SubInnerPage
{
	/// <summary>
	/// Created in Awake and bound as the view context; every other method writes to it.
	/// </summary>
	private ProfileModel model;

	private void Awake()
	{
		this.model = new ProfileModel(this);
		this.View.SetContext(this.model);
	}

	private void OnEnable()
	{
		Messenger.AddListener("UserProfileUpdated", new Callback(this.UpdatePage));
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("UserProfileUpdated", new Callback(this.UpdatePage));
	}

	public override void OnCreate(Hashtable data)
	{
	}

	public override void OnBringIn(Hashtable data)
	{
		base.OnBringIn(data);
		this.UpdatePage();
		// The IsInvoking guard keeps repeated bring-ins from stacking extra timers.
		if (!base.IsInvoking("UpdateReputation"))
		{
			base.InvokeRepeating("UpdateReputation", 0f, 1f);
		}
		this.model.ClickInfo();
	}

	private void UpdateReputation()
	{
		this.model.ReputationValue = Singleton<ReputationManager>.inst.ReputationValue;
		// Below MinReputation the message has no value; otherwise the message is formatted with
		// the current value.
		if (Singleton<ReputationManager>.inst.ReputationValue < DataMgrSingleton<GameEtcCfgMgr>.Inst.MinReputation)
		{
			this.model.ReputationMsg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ReputationMsg2", new object[0]);
		}
		else
		{
			this.model.ReputationMsg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ReputationMsg1", new object[]
			{
				Singleton<ReputationManager>.inst.ReputationValue
			});
		}
		// A DeliverTime above 0 marks a pending delivery. It is set back to 0 below once the
		// countdown expires, so this block stops running.
		if (Singleton<ReputationManager>.inst.DeliverTime > 0)
		{
			// Seconds left in a 7200-second window after DeliverTime. For example, DeliverTime
			// 1000 and ServerTime 5000 give 1000 + 7200 - 5000 = 3200.
			int num = Singleton<ReputationManager>.inst.DeliverTime + 7200 - (int)MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
			// On expiry the display value is clamped to 0, the request with 0 is sent and flushed,
			// the timer stops, 10 reputation is added and DeliverTime is cleared. The timer
			// restarts only on the next bring-in.
			if (num < 0)
			{
				num = 0;
				MonoSingleton<Client>.inst.Request("UpdateReputation", new object[]
				{
					0
				});
				MonoSingleton<Server>.inst.Flush();
				base.CancelInvoke("UpdateReputation");
				Singleton<ReputationManager>.inst.ReputationValue += 10;
				Singleton<ReputationManager>.inst.DeliverTime = 0;
			}
			// This still runs after expiry, so the countdown text shows 0.
			this.model.ReputationDeliverMsg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ReputationDeliverMsg", new object[]
			{
				TimeFormatter.ConvertToTime(num)
			});
		}
	}

	private void UpdatePage()
	{
		this.model.UserAlias = UserProfile.inst.UserAlias;
		// UserAvatar is parsed as an int, so a non-numeric value throws FormatException.
		this.model.UserAvatar = UIDataUtils.GetAvatarSpritePath(int.Parse(UserProfile.inst.UserAvatar));
		this.model.PlayerTag = UserProfile.inst.PlayerTag;
		this.model.VSPoint = UserProfile.inst.VSPoint;
		// Negative season points are shown as 0.
		this.model.SeasonVSPoint = ((UserProfile.inst.SeasonVSPoint < 0) ? 0 : UserProfile.inst.SeasonVSPoint);
		// The medal appears once VSPoint reaches the threshold, including when it is exactly
		// equal.
		if (this.model.VSPoint >= DataMgrSingleton<GameEtcCfgMgr>.Inst.TotalMedalVisiblePoint)
		{
			this.model.TotalMedalVisible = true;
		}
		else
		{
			this.model.TotalMedalVisible = false;
		}
		this.model.Level = UserProfile.inst.Level;
		// At or above max level, the bar shows the last level's requirement over itself, for
		// example "5000 / 5000".
		if (UserProfile.inst.Level >= DataMgrSingleton<ExpDataMgr>.Inst.MaxLevel)
		{
			this.model.ExpText = string.Concat(new object[]
			{
				DataMgrSingleton<ExpDataMgr>.Inst.GetLevelUpNeedExp(DataMgrSingleton<ExpDataMgr>.Inst.MaxLevel - 1),
				" / ",
				DataMgrSingleton<ExpDataMgr>.Inst.GetLevelUpNeedExp(DataMgrSingleton<ExpDataMgr>.Inst.MaxLevel - 1)
			});
		}
		else
		{
			// Below max level, the text shows experience earned within the current level over what
			// the level needs. Exp 1200, minimum 1000 and need 500 give "200 / 500".
			this.model.ExpText = string.Concat(new object[]
			{
				UserProfile.inst.Exp - DataMgrSingleton<ExpDataMgr>.Inst.GetMinExp(UserProfile.inst.Level),
				" / ",
				DataMgrSingleton<ExpDataMgr>.Inst.GetLevelUpNeedExp(UserProfile.inst.Level)
			});
		}
		this.model.ExpProgress = UserProfile.inst.ExpProgress;
		// Hired planes count toward the owned total.
		this.model.PlaneOwnedCount = Singleton<PlaneRecordMgr>.inst.OwnerPlanes.Count + Singleton<PlaneRecordMgr>.inst.HirePlanes.Count;
		this.model.StarCount = CareerRecordMgr.Inst.GetTotalStar() + "/" + DataMgrSingleton<CareerTaskMgr>.Inst.GetMaxStarWholeCareer();
		this.model.PVPWinCount = UserProfile.inst.PVP1WinCount + UserProfile.inst.PVP2WinCount;
		this.model.PVPCount = UserProfile.inst.PVP1Count + UserProfile.inst.PVP2Count;
		this.model.CareerFlyTime = TimeFormatter.ConvertToTime(UserProfile.inst.CareerFlyTime);
		this.model.PVPFlyTime = TimeFormatter.ConvertToTime(UserProfile.inst.PVPFlyTime);
		// An empty slot only clears the name; the nature icon keeps its previous value.
		if (!string.IsNullOrEmpty(Singleton<PlaneRecordMgr>.inst.Plane1))
		{
			this.model.Plane1 = LocalizeUtils.GetPlaneName(Singleton<PlaneRecordMgr>.inst.Plane1);
			PlaneParameter planeParameter = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(Singleton<PlaneRecordMgr>.inst.Plane1);
			this.model.Plane1Nat = UIDataUtils.GetPlaneNatureIcon(planeParameter.Nature);
		}
		else
		{
			this.model.Plane1 = string.Empty;
		}
		if (!string.IsNullOrEmpty(Singleton<PlaneRecordMgr>.inst.Plane2))
		{
			this.model.Plane2 = LocalizeUtils.GetPlaneName(Singleton<PlaneRecordMgr>.inst.Plane2);
			PlaneParameter planeParameter2 = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(Singleton<PlaneRecordMgr>.inst.Plane2);
			this.model.Plane2Nat = UIDataUtils.GetPlaneNatureIcon(planeParameter2.Nature);
		}
		else
		{
			this.model.Plane2 = string.Empty;
		}
		if (!string.IsNullOrEmpty(Singleton<PlaneRecordMgr>.inst.Plane3))
		{
			this.model.Plane3 = LocalizeUtils.GetPlaneName(Singleton<PlaneRecordMgr>.inst.Plane3);
			PlaneParameter planeParameter3 = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(Singleton<PlaneRecordMgr>.inst.Plane3);
			this.model.Plane3Nat = UIDataUtils.GetPlaneNatureIcon(planeParameter3.Nature);
		}
		else
		{
			this.model.Plane3 = string.Empty;
		}
		// Textures are requested for all three slots, including empty ones.
		this.model.PlaneTexture1 = UIDataUtils.GetPlaneTexture(Singleton<PlaneRecordMgr>.inst.Plane1);
		this.model.PlaneTexture2 = UIDataUtils.GetPlaneTexture(Singleton<PlaneRecordMgr>.inst.Plane2);
		this.model.PlaneTexture3 = UIDataUtils.GetPlaneTexture(Singleton<PlaneRecordMgr>.inst.Plane3);
		this.model.IsInTeam = Singleton<TeamManager>.inst.IsInTeam;
		// Outside a team, TeamAvatar and TeamName keep whatever they held before.
		if (this.model.IsInTeam)
		{
			this.model.TeamAvatar = Singleton<TeamManager>.inst.TeamAvatar;
			this.model.TeamName = Singleton<TeamManager>.inst.TeamName;
		}
		// Refreshes reputation at once instead of waiting for the next timer tick.
		this.UpdateReputation();
	}
}
