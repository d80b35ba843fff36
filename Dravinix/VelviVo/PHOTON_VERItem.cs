/*
 * Drives one ranked versus mode card. CellBinding fills the bound text, lock, reward and mark
 * state, and records the mode that later clicks act on. Click passes through the lock,
 * plane-readiness and reputation checks, then snapshots the profile and starts matchmaking. Its
 * continuation opens the matching page on success or the disconnect page on failure.
 */
using UIBinding;
using UnityEngine;
using Photon;
using UIMark;
using System.Threading.Tasks;

namespace VelviVo
{
	using Dravinix;
	public class PHOTON_VERItem : ItemContext
	{
		#region 属性

		#region _RewardActive
		private readonly UIBinding.BoolProperty _privateRewardActiveProperty = new UIBinding.BoolProperty();
		public bool RewardActive
		{
			get
			{
				return _privateRewardActiveProperty.GetValue();
			}
			set
			{
				_privateRewardActiveProperty.SetValue (value, false);
			}
		}
		#endregion
		#region _LockActive
		private readonly UIBinding.BoolProperty _privateLockActiveProperty = new UIBinding.BoolProperty();
		public bool LockActive
		{
			get
			{
				return _privateLockActiveProperty.GetValue();
			}
			set
			{
				_privateLockActiveProperty.SetValue (value, false);
			}
		}
		#endregion
		#region _LockInfo
		private readonly UIBinding.Property< string > _privateLockInfoProperty = new UIBinding.Property< string >();
		public string LockInfo
		{
			get
			{
				return _privateLockInfoProperty.GetValue();
			}
			set
			{
				_privateLockInfoProperty.SetValue (value, false);
			}
		}
		#endregion
		#region _RewardNum
		private readonly UIBinding.Property< string > _privateRewardNumProperty = new UIBinding.Property< string >();
		public string RewardNum
		{
			get
			{
				return _privateRewardNumProperty.GetValue();
			}
			set
			{
				_privateRewardNumProperty.SetValue (value, false);
			}
		}
		#endregion
		#region _ChangeBg
		private readonly UIBinding.Property< string > _privateChangeBgProperty = new UIBinding.Property< string >();
		public string ChangeBg
		{
			get
			{
				return _privateChangeBgProperty.GetValue();
			}
			set
			{
				_privateChangeBgProperty.SetValue (value, false);
			}
		}
		#endregion
		#region _ActiveName
		private readonly UIBinding.Property< string > _privateActiveNameProperty = new UIBinding.Property< string >();
		public string ActiveName
		{
			get
			{
				return _privateActiveNameProperty.GetValue();
			}
			set
			{
				_privateActiveNameProperty.SetValue (value, false);
			}
		}
		#endregion
		#region _ActiveInfo
		private readonly UIBinding.Property< string > _privateActiveInfoProperty = new UIBinding.Property< string >();
		public string ActiveInfo
		{
			get
			{
				return _privateActiveInfoProperty.GetValue();
			}
			set
			{
				_privateActiveInfoProperty.SetValue (value, false);
			}
		}
		#endregion
		#region _MarkVisible
		private readonly UIBinding.BoolProperty _privateMarkVisibleProperty = new UIBinding.BoolProperty();
		public bool MarkVisible
		{
			get
			{
				return _privateMarkVisibleProperty.GetValue();
			}
			set
			{
				_privateMarkVisibleProperty.SetValue (value, false);
			}
		}
		#endregion

		#region _HasNewPlane
		private readonly UIBinding.BoolProperty _privateHasNewPlaneProperty = new UIBinding.BoolProperty();
		public bool HasNewPlane
		{
			get
			{
				return _privateHasNewPlaneProperty.GetValue();
			}
			set
			{
				_privateHasNewPlaneProperty.SetValue (value, false);
			}
		}
		#endregion

		#endregion
		#region 方法

		/// <summary>
		/// Set only in CellBinding, so CellBinding must run before Click or SelectPlane.
		/// </summary>
		Dravinix.GameMode mMode;
		public void SelectPlane()
		{
			if (HasNewPlane)
			{	
				HasNewPlane=false;
			}
			// Opens plane selection scoped to this card's mode.
			PageMgr.ShowPopPage("SelectPlanePage", PageParam.Hash(new object[]
			{
				"Mode",mMode
			}));
		}
		public override void Click()
		{
			if(LockActive)
			{
				// The 4v4 level is shown because CellBinding only ever sets LockActive for the 4v4
				// mode.
				string limitInfo = LanguageManager.GetValue ("LevelLimite",GameFuncMgr.Pvp4LimitLev);
				MonoSingleton< TipsMar >.Inst.Create(limitInfo,TipsType.Common);
				return;
			}
			if(MarkVisible)
			{
				MarkVisible=false;
			}
			// Records that this mode's mark was clicked, so CellBinding hides it next time; quick
			// match has no mark key.
			switch(mMode)
			{
			case GameMode.PHOTON_VER_1V1:
				MarkManager.Inst.SetMarkClicked("RankMode", "1v1");
				break;
			case GameMode.PHOTON_VER_2V2:
				MarkManager.Inst.SetMarkClicked("RankMode", "2v2");
				break;
			case GameMode.PHOTON_VER_4V4:
				MarkManager.Inst.SetMarkClicked("RankMode", "4v4");
				break;
			}


			// If the player's planes are not ready, plane selection opens instead of matching.
			if(!ProfileMgr.PlaneProfile.ReadyForVersusMode())
			{
				SelectPlane();
				return;
			}
			if(!ProfileMgr.ReputationProfile.CanBattle())
			{
				MonoSingleton< TipsMar >.Inst.Create("PvpMatchFailedTip",TipsType.Common);
				return;
			}
			// Takes the profile snapshot only after every check has passed, right before
			// matchmaking starts.
			Singleton< UserProfile >.Inst.TakeSnapshot();
			switch(mMode)
			{
			case Dravinix.GameMode.PHOTON_VER_1V1:
			case Dravinix.GameMode.PHOTON_VER_2V2:
			case Dravinix.GameMode.PHOTON_VER_4V4:
				// The continuation runs on the synchronization context captured here, so the page
				// calls run there rather than on a worker thread. The matching page is opened only
				// if it is not already active, which avoids a second copy.
				PhotonHelper.GroupAutoMatch(mMode, 1, null, 0, true).ContinueWith(t=>
					{
						if(!t.Result.Success)
						{
							PageHepler.ShowDisconnectPage();
						}
						else if (!PageMgr.IsPageActice ("PopPage_MatchingPage"))
						{
							PageMgr.ShowPopPage ("PopPage_MatchingPage", PageParam.Hash (new object[]
								{ "AutoStart", true }));
						}
					}, TaskScheduler.FromCurrentSynchronizationContext());
				break;
			// Quick match uses its own call but handles the result the same way.
			case Dravinix.GameMode.PHOTON_VER_QuickMatch:
				PhotonHelper.GroupQuikMatch ().ContinueWith (t =>
					{
						if(!t.Result.Success)
						{
							PageHepler.ShowDisconnectPage();
						}
						else if (!PageMgr.IsPageActice ("PopPage_MatchingPage"))
						{
							PageMgr.ShowPopPage ("PopPage_MatchingPage", PageParam.Hash (new object[]
								{ "AutoStart", true }));
						}
					}, TaskScheduler.FromCurrentSynchronizationContext());
				break;
			}
		}

		void HidePage()
		{
			PageMgr.Hide("PHOTON_VERPage");
		}
		public void CellBinding(Dravinix.GameMode mode)
		{
			mMode = mode;
			float rwdAdd = CfgDataCollection.GetMiscCfgData().QuickMatchRwdAdd;
			// A config value of 0.15 becomes "+15%". It is visible only on the quick-match card,
			// through RewardActive.
			RewardNum = string.Format("+{0}%",rwdAdd*100f);
			RewardActive = mode==Dravinix.GameMode.PHOTON_VER_QuickMatch ;
			ChangeBg = UIDataUtils.GetGameModeBKG(mode);
			ActiveName = LocalizeUtils.GetGameModeName(mode);
			// The localized mode description gets the mode's game time, formatted with unit style
			// t3, as its first placeholder.
			ActiveInfo = string.Format(LocalizeUtils.GetGameModeInfo(mode), TimeFormatter.FormatTime (CfgDataCollection.GetGameModeTimeCfgData ().GetGameTime (mode), 
				TimeFormatter.TimeUnitType.t3));
			// Only 4v4 can be locked; every other mode is explicitly unlocked, so a reused item
			// never keeps an old lock.
			if(mode==Dravinix.GameMode.PHOTON_VER_4V4)
			{
				LockActive=!GameFuncMgr.IsPvp4Unlocked;
				LockInfo = LanguageManager.GetValue 
					("LevelLimite",GameFuncMgr.Pvp4LimitLev);
			}
			else
			{
				LockActive=false;
			}
			// The new-mode mark shows until it has been clicked. For 4v4 it also needs the mode
			// unlocked, and quick match never shows one.
			switch(mode)
			{
			case Dravinix.GameMode.PHOTON_VER_1V1:
				MarkVisible = !MarkManager.Inst.CheckIfMarkClicked("RankMode", "1v1");
				break;
			case Dravinix.GameMode.PHOTON_VER_2V2:
				MarkVisible = !MarkManager.Inst.CheckIfMarkClicked("RankMode", "2v2");
				break;
			case Dravinix.GameMode.PHOTON_VER_4V4:
				MarkVisible = 	GameFuncMgr.IsPvp4Unlocked &&!MarkManager.Inst.CheckIfMarkClicked("RankMode", "4v4");
				break;
			default:
				MarkVisible = false;
				break;
			}
			HasNewPlane = MarkManager.Inst.HasNewCanChoosePlane(PlaneCategory.None);
		}

		#endregion
	}
}
