/*
 * Team page for a member of their own team, extending Team_TeamPage with leave, upgrade, edit and
 * join-request actions. OnBringIn sets which admin controls are visible from the team profile and
 * the configured maximum team size read in OnCreate. While the page is enabled, a
 * TeamProfileUpdate message runs OnRefresh, which repeats the bring-in setup once it has finished.
 * Leaving and upgrading both go through a ConfirmPage before sending a server request.
 */
using DG.Tweening;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;

    public class Team_MyPage : Team_TeamPage
    {
		private readonly BoolProperty _privateEditVisibleProperty = new BoolProperty ();

		private readonly BoolProperty _privateUpgradeVisibleProperty = new BoolProperty ();

		private readonly BoolProperty _privateRequestVisibleProperty = new BoolProperty ();

		/// <summary>
		/// Set in OnTapUpgrade and read later inside the confirm callback, so the callback uses
		/// whatever cost is stored when the player confirms.
		/// </summary>
		private ResCost _upgradeCost;

		private int _maxTeamCount;

        public bool EditVisible
        {
            get
            {
                return this._privateEditVisibleProperty.GetValue();
            }
            set
            {
                this._privateEditVisibleProperty.SetValue(value, false);
            }
        }

        public bool UpgradeVisible
        {
            get
            {
                return this._privateUpgradeVisibleProperty.GetValue();
            }
            set
            {
                this._privateUpgradeVisibleProperty.SetValue(value, false);
            }
        }

        public bool RequestVisible
        {
            get
            {
                return this._privateRequestVisibleProperty.GetValue();
            }
            set
            {
                this._privateRequestVisibleProperty.SetValue(value, false);
            }
        }



        public void OnTapLeave()
        {
			var isNewbie=ProfileMgr.TeamEtcProfile.IsNewbie();

			// The config value defaults to 8. Newbies have it scaled by 60 and others by 3600, so
			// a value of 8 for a non-newbie gives 28800.
			var cdTime = CfgDataCollection.GetMiscCfgData (true).Get (isNewbie ? "NewbieLeaveTeam" : "LeaveTeam", 8);
			cdTime *= isNewbie ? 60 : 3600;
			string time = TimeFormatter.FormatTime (cdTime, TimeFormatter.TimeUnitType.t1);
			UIDataUtils.GetColorText (ref time, "tintBlue");

			var msg = LanguageManager.GetValue ("ConfirmLeftTeam",time,string.Empty);
			ConfirmPage.Show (LanguageManager.GetValue ("LeftTeam"), msg, LanguageManager.GetValue ("Cancel"), null,
			                 LanguageManager.GetValue ("Ok"), () => {
				// Only after the server confirms the leave are the queued team messages cleared.
				Client.Request("LeftTeam").OnRequestSuccess((result)=>{
					MonoSingleton<MessageHandler>.Inst.TeamMessageHandler.Clear();
				});
			}, pageParam: null);
        }

        public void OnTapInfo()
        {
			PageMgr.ShowPopPage ("PopPage_InfoWithPoints", PageParam.Hash (
				"title", LanguageManager.GetValue ("Introduction"), "msg", LanguageManager.GetValue ("TeamHonorIntro")));
        }

        public void OnTapGift()
        {
            PageMgr.ShowPopPage("Team_GiftPage");
        }

        public void OnTapRequest()
        {
            PageMgr.ShowPopPage("Team_JoinRequestPage");
        }

        public void OnTapUpgrade()
        {
			// Team size grows in steps of 10, e.g. TeamCount 10 targets 20.
			var upgradeTeamCount = ProfileMgr.TeamProfile.TeamCount + 10;

			// 在范围内才能升级
			if (upgradeTeamCount <= _maxTeamCount) {
				// Only targets 20 and 30 load a cost, each from its own misc config key.
				switch (upgradeTeamCount) {
					case 20:
						_upgradeCost = new ResCost (CfgDataCollection.GetMiscCfgData (true).Get<string> ("UpgradeTeamTo20Cost"));
						break;
					case 30:
						_upgradeCost = new ResCost (CfgDataCollection.GetMiscCfgData (true).Get<string> ("UpgradeTeamTo30Cost"));
						break;
				}
			
				ConfirmPage.Show (LanguageManager.GetValue ("UpgradeTeamScaleTitle"),
					LanguageManager.GetValue ("UpgradeTeamScaleConfirm", _upgradeCost.CostValue,
						_upgradeCost.CostType.GetResDetails (), upgradeTeamCount),
					LanguageManager.GetValue ("Cancel"), null,
					LanguageManager.GetValue ("Ok"), () => {
						// Checks resources when the player confirms, not when the dialog opens. If
						// they are short, the missing amount is shown as diamonds. Otherwise the
						// scale request is sent, and on success the player sees the tip, the page
						// reopens, and the cost is reported to analytics.
						if (!_upgradeCost.IsResEnough ()) {
							PageMgr.ShowPopPage ("PopPage_NeedMoreMoney", PageParam.Hash (
								"missingResId", "diamond",
								"missingResAmt", _upgradeCost.CostValue,
								"handle", null,
								"failHandle", null));
						} else {
							Client.Request ("UpdateTeamScale", upgradeTeamCount).OnRequestSuccess ((result) => {
								MonoSingleton<TipsMar>.Inst.Create (LanguageManager.GetValue ("TeamExpanded", upgradeTeamCount));
								PageMgr.ShowBasePage ("Team_MyPage", PageParam.Hash ("TeamProfile", ProfileMgr.TeamProfile));

								GA.GameAnalysis.GA_UpgradeTeam (_upgradeCost);
							});
						}
					},
					pageParam: PageParam.Hash ("pageName",
						"Team_UpgradePage", "UpgradeCost", _upgradeCost));
			}
        }

        public void OnTapEdit()
        {
            PageMgr.ShowPopPage("Team_EditPage");
        }

        public override void OnCreate()
        {
            base.OnCreate();

			// Defaults to 0 when the key is absent. OnTapUpgrade and OnBringIn compare against
			// this value.
			_maxTeamCount = CfgDataCollection.GetMiscCfgData (true).Get<int> ("MaxTeamMembers", 0);

			Title = LanguageManager.GetValue ("MyTeam");
        }

        public override void OnRefresh()
        {
			// Skips refreshes that arrive before the first bring-in has completed.
			if(IsFinishedBringIn)
				OnBringIn ();
        }

        public override void OnBringIn()
        {
            base.OnBringIn();

			// Edit and request controls are only for members who can edit the team. Upgrade also
			// needs the current size to be below the configured maximum.
			bool isAdmin = ProfileMgr.TeamProfile.CanEditTeam (Singleton<UserProfile>.Inst.id);

			EditVisible = isAdmin;
			RequestVisible = isAdmin;


			if (EditVisible) {
				UpgradeVisible = ProfileMgr.TeamProfile.TeamCount < _maxTeamCount;
			} else {
				UpgradeVisible = false;
			}
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The add here and the remove in OnDisable must stay paired, so a disabled page does
            // not keep receiving refreshes.
            Messenger.AddListener("TeamProfileUpdate", OnRefresh);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            Messenger.RemoveListener("TeamProfileUpdate", OnRefresh);
        }

        protected override void OnUserProfileUpdate()
        {
			Debug.Log ("OnUserProfileUpdate : " + Singleton<UserProfile>.Inst.InTeam);

			// When the user is no longer in a team, for example after leaving, the page switches
			// to the team search page.
			if (!Singleton<UserProfile>.Inst.InTeam) {
				PageMgr.ShowBasePage ("Team_SearchPage", null);
			}
        }

        public override void OnTapReturn()
        {
            Hide();
			// Returns to the rank page when this page was opened from there, and to the main page
			// otherwise.
			PageMgr.ShowBasePage (IsFromRankPage ? "RankPage" : "MainPage");
        }
    }
}
