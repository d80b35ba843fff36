
/*
 * Edits the current team's avatar, description, type and join requirement through bound UI
 * properties. OnBringIn copies the saved values from ProfileMgr.TeamProfile, turning the stored
 * type into TeamTypeIndex and the stored requirement into TeamRequireIndex, then derives the
 * displayed TeamType and TeamRequire from those indices. The tap handlers step the indices with
 * wraparound and derive the display again, and OnRefresh takes an avatar passed in through Param.
 * While the page is shown, each description edit is run through InputFilter. OnTapConfirm sends an
 * EditTeam request only when a value differs from the saved profile.
 */
namespace VelviVo
{
	using Dravinix;
	public class Team_EditPage : AbstractPage
	{
		private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
		public UIBinding.Property<string> TitleProperty
		{
			get { return this._privateTitleProperty != null ? this._privateTitleProperty : null; }
		}
		public string Title
		{
			get { return this.TitleProperty != null ? this.TitleProperty.GetValue() : null; }
			set { this.TitleProperty.SetValue(value, false); }
		}

		private readonly UIBinding.Property<string> _privateTeamDescProperty = new UIBinding.Property<string>();
		public UIBinding.Property<string> TeamDescProperty
		{
			get { return this._privateTeamDescProperty != null ? this._privateTeamDescProperty : null; }
		}
		public string TeamDesc
		{
			get { return this.TeamDescProperty != null ? this.TeamDescProperty.GetValue() : null; }
			set { this.TeamDescProperty.SetValue(value, false); }
		}

		private readonly UIBinding.Property<string> _privateTeamAvatarProperty = new UIBinding.Property<string>();
		public UIBinding.Property<string> TeamAvatarProperty
		{
			get { return this._privateTeamAvatarProperty != null ? this._privateTeamAvatarProperty : null; }
		}
		public string TeamAvatar
		{
			get { return this.TeamAvatarProperty != null ? this.TeamAvatarProperty.GetValue() : null; }
			set { this.TeamAvatarProperty.SetValue(value, false); }
		}

		private readonly UIBinding.Property<string> _privateTeamNameProperty = new UIBinding.Property<string>();
		public UIBinding.Property<string> TeamNameProperty
		{
			get { return this._privateTeamNameProperty != null ? this._privateTeamNameProperty : null; }
		}
		public string TeamName
		{
			get { return this.TeamNameProperty != null ? this.TeamNameProperty.GetValue() : null; }
			set { this.TeamNameProperty.SetValue(value, false); }
		}

		private readonly UIBinding.IntProperty _privateTeamRequireProperty = new UIBinding.IntProperty();
		public UIBinding.IntProperty TeamRequireProperty
		{
			get { return this._privateTeamRequireProperty != null ? this._privateTeamRequireProperty : null; }
		}
		public int TeamRequire
		{
			get { return this.TeamRequireProperty != null ? this.TeamRequireProperty.GetValue() : 0; }
			set { this.TeamRequireProperty.SetValue(value, false); }
		}

		private readonly UIBinding.Property<string> _privateTeamTypeProperty = new UIBinding.Property<string>();
		public UIBinding.Property<string> TeamTypeProperty
		{
			get { return this._privateTeamTypeProperty != null ? this._privateTeamTypeProperty : null; }
		}
		public string TeamType
		{
			get { return this.TeamTypeProperty != null ? this.TeamTypeProperty.GetValue() : null; }
			set { this.TeamTypeProperty.SetValue(value, false); }
		}


		/// <summary>
		/// param[0] must be a boxed int, which is added to the index as a step. The index wraps
		/// over 0 to _typeLimit inclusive: from 0, a step of -1 gives -1, which becomes 2, and from
		/// 2, a step of +1 gives 3, which becomes 0. An empty array changes nothing.
		/// </summary>
		public void OnTapType(object[] param)
		{
			if (param.Length > 0)
			{
				int changeIndex = (int)param[0];
				this.TeamTypeIndex = this.TeamTypeIndex + changeIndex;
				if (this.TeamTypeIndex < 0)
				{
					this.TeamTypeIndex = _typeLimit;
				}
				if (this.TeamTypeIndex > _typeLimit)
				{
					this.TeamTypeIndex = 0;
				}
				
				this.UpdateTeamType();
			}
		}

		/// <summary>
		/// Wraps the same way as OnTapType, over 0 to _requireLimit, so from 1000 a step of +1
		/// lands on 0. UpdateTeamRequire runs even when param is empty, and then it only derives
		/// TeamRequire again from the unchanged index.
		/// </summary>
		public void OnTapRequire(object[] param)
		{
			if (param.Length > 0)
			{
				int changeIndex = (int)param[0];
				this.TeamRequireIndex = this.TeamRequireIndex + changeIndex;
				if (this.TeamRequireIndex < 0)
				{
					this.TeamRequireIndex = _requireLimit;
				}
				if (this.TeamRequireIndex > _requireLimit)
				{
					this.TeamRequireIndex = 0;
				}
				
				this.UpdateTeamType();
			}
			
			this.UpdateTeamRequire();
		}

		/// <summary>
		/// Taps change these indices and confirm compares them; TeamType and TeamRequire are only
		/// their displayed forms.
		/// </summary>
		protected int TeamTypeIndex = 0;
		private int _typeLimit = 2;
		protected int TeamRequireIndex = 0;
		private int _requireLimit = 1000;
		protected readonly string DefaultAvatar = "0101";
		protected void UpdateTeamType()
		{
			this.TeamType = Dravinix.LocalizeUtils.GetTeamType(this.TeamTypeIndex);
		}

		protected void UpdateTeamRequire()
		{
			// The index counts hundreds. OnBringIn divides the saved value by 100 with integer
			// division, so a saved 750 gives index 7 and shows 700 here.
			this.TeamRequire = this.TeamRequireIndex * 100;
		}

		public override void OnCreate()
		{
			this.Title = LanguageManager.GetValue("EditTeamTitle");
		}

		public override void OnBringIn()
		{
			this.TeamName = ProfileMgr.TeamProfile.TeamName;
			this.TeamDesc = ProfileMgr.TeamProfile.TeamDesc;
			this.TeamAvatar = ProfileMgr.TeamProfile.TeamAvatar;
			this.TeamTypeIndex = (int)ProfileMgr.TeamProfile.TeamType;
			this.TeamRequireIndex = ProfileMgr.TeamProfile.TeamRequire / 100;
			// The handler is added on each bring-in and removed in OnDismiss, so description
			// filtering only runs while the page is shown.
			_privateTeamDescProperty.OnChange += TeamDescPropertyOnChange;

			this.UpdateTeamType();
			this.UpdateTeamRequire();
		}

		public override void OnDismiss()
		{
			base.OnDismiss();
			_privateTeamDescProperty.OnChange -= TeamDescPropertyOnChange;
		}

        /// <summary>
        /// Calls flagged forcechange return at once, and the filtered text is written back with
        /// that flag set, so the write-back is not filtered again as a fresh edit.
        /// </summary>
        private void TeamDescPropertyOnChange(bool forcechange)
        {
			if (forcechange)
				return;

			_privateTeamDescProperty.SetValue(InputFilter.Filter(TeamDesc, 0), true);
        }

        public override void OnRefresh()
		{
			// A value passed back by the avatar page takes priority; with no such value the avatar
			// falls back to the team's saved one, or to DefaultAvatar with no team (the create page).
			if (this.Param.ContainsKey("TeamAvatar"))
			{
				this.TeamAvatar = (string)this.Param["TeamAvatar"];
			}
			else
			{
				this.TeamAvatar = Singleton<UserProfile>.Inst.InTeam ? ProfileMgr.TeamProfile.TeamAvatar : this.DefaultAvatar;
			}

			// An empty saved name leaves TeamName as it is.
			if (!string.IsNullOrEmpty(ProfileMgr.TeamProfile.TeamName))
			{
				this.TeamName = ProfileMgr.TeamProfile.TeamName;
			}
		}

		public void OnTapEditAvatar()
		{
			// The TeamAvatar key is the same one OnRefresh reads from Param.
			PageMgr.ShowPopPage("Team_AvatarPage", PageParam.Hash("TeamAvatar", this.TeamAvatar, "FromPage", this.PageName));
		}

		private void OnTapRename()
		{
			PageMgr.ShowPopPage("Team_RenamePage", PageParam.Hash("TeamName", this.TeamName, "IsBackTeam", true));
		}

		private void OnTapConfirm()
		{
			// TeamName is neither compared nor sent here. When nothing differs, no request is made
			// and the page just hides.
			if (this.TeamDesc != ProfileMgr.TeamProfile.TeamDesc || this.TeamAvatar != ProfileMgr.TeamProfile.TeamAvatar || this.TeamTypeIndex != (int)ProfileMgr.TeamProfile.TeamType || this.TeamRequire != ProfileMgr.TeamProfile.TeamRequire)
			{
                // A filtered word in the description returns before Hide, so the page stays open
                // with the warning and nothing is sent.
                if (FilterWordManager.Contain(TeamDesc))
                {
                    TipsMar.Inst.Create("TeamDescContainFilterWord",TipsType.Warning);
                    return;
                }
                // Hide below runs as soon as the request is issued, without waiting for it;
                // Team_MyPage is shown only if the request succeeds.
                AsyncJsonRPC.OnRequestSuccess(Client.Request("EditTeam", this.TeamAvatar, this.TeamTypeIndex, this.TeamRequire, this.TeamDesc), (result) =>
				{
					PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash("TeamProfile", ProfileMgr.TeamProfile));
				});
			}

			this.Hide();
		}

		public void OnTapClose()
		{
			this.Hide();
		}
	}
}
