/*
 * Shows one team as an entry in a list by keeping its shown values in bindable UI properties.
 * Update copies a TeamProfile into those values and also keeps the team's id and the profile
 * object itself. Click reads that kept state: the player's own team opens its page from the local
 * profile, and any other team is first requested from the server, loaded into the kept profile
 * object, and then passed on to the base click. Click therefore depends on Update having run for
 * the entry.
 */
#pragma warning disable 1591
namespace VelviVo
{
    using GameFramework;
    using LitJson;
    using System.Threading.Tasks;
    using UIBinding;
    using UnityEngine;
    using UnityEngine.UI;
    using Dravinix;
    using XLua;

    [Hotfix]
    public class TeamItem : ItemContext
    {
        /// <summary>
        /// Each bound value is created once in the constructor and never replaced, so any view
        /// bound to it keeps the same object for the whole life of the entry.
        /// </summary>
        private readonly UIBinding.Property<string> _privateTeamNameProperty;
        private readonly UIBinding.Property<string> _privateBgIconProperty;
        private readonly UIBinding.Property<string> _privateTeamAvatarProperty;
        private readonly UIBinding.Property<string> _privateTeamTypeProperty;
        private readonly UIBinding.Property<string> _privateTeamMemberValueProperty;
        private readonly UIBinding.IntProperty _privateHonorValueProperty;
        /// <summary>
        /// Set only by Update and read by Click to decide between the player's own team and any
        /// other team.
        /// </summary>
        private int _teamId;
        /// <summary>
        /// The same object that the caller passed to Update, not a copy, so loading the server
        /// reply into it also changes the caller's data.
        /// </summary>
        private TeamProfile _teamProfile;
        private readonly UIBinding.BoolProperty _privateVisibleProperty;

        /// <summary>
        /// Gives bindings the property object itself, while TeamName below reads and writes only
        /// its current value.
        /// </summary>
        public UIBinding.Property<string> TeamNameProperty
        {
            get
            {
                
                return this._privateTeamNameProperty;
            }
        }

        public string TeamName
        {
            get
            {
                
                return this.TeamNameProperty.GetValue();
            }
            set
            {
                
                this.TeamNameProperty.SetValue(value, false);
            }
        }

        public UIBinding.Property<string> BgIconProperty
        {
            get
            {
                
                return this._privateBgIconProperty;
            }
        }

        public string BgIcon
        {
            get
            {
                
                return this.BgIconProperty.GetValue();
            }
            set
            {
                
                this.BgIconProperty.SetValue(value, false);
            }
        }

        public UIBinding.Property<string> TeamAvatarProperty
        {
            get
            {
                
                return this._privateTeamAvatarProperty;
            }
        }

        public string TeamAvatar
        {
            get
            {
                
                return this.TeamAvatarProperty.GetValue();
            }
            set
            {
                
                this.TeamAvatarProperty.SetValue(value, false);
            }
        }

        public UIBinding.Property<string> TeamTypeProperty
        {
            get
            {
                
                return this._privateTeamTypeProperty;
            }
        }

        public string TeamType
        {
            get
            {
                
                return this.TeamTypeProperty.GetValue();
            }
            set
            {
                
                this.TeamTypeProperty.SetValue(value, false);
            }
        }

        public UIBinding.Property<string> TeamMemberValueProperty
        {
            get
            {
                
                return this._privateTeamMemberValueProperty;
            }
        }

        public string TeamMemberValue
        {
            get
            {
                
                return this.TeamMemberValueProperty.GetValue();
            }
            set
            {
                
                this.TeamMemberValueProperty.SetValue(value, false);
            }
        }

        public UIBinding.IntProperty HonorValueProperty
        {
            get
            {
                
                return this._privateHonorValueProperty;
            }
        }

        /// <summary>
        /// Reads and writes the private field directly, which is the same object that
        /// HonorValueProperty returns.
        /// </summary>
        public int HonorValue
        {
            get
            {
                
                return this._privateHonorValueProperty.GetValue();
            }
            set
            {
                
                this._privateHonorValueProperty.SetValue(value, false);
            }
        }
        /// <summary>
        /// Tapping the player's own team opens it straight from the local profile; any other team
        /// is fetched from the server first.
        /// </summary>
        public override void Click()
        {
            
            // The id comes from the last Update call; before any Update it is 0.
            if (this._teamId == Singleton<UserProfile>.Inst.TeamId)
            {
                // The page gets the profile from ProfileMgr rather than the kept _teamProfile, so
                // the player's own team shows the locally held data without a request.
                PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash(new object[]
                {
                "TeamProfile",
                ProfileMgr.TeamProfile,
                "IsRankPage",
                false
                }), null, null);
            }
            else
            {
                // Only the stored id is sent, so the reply decides what is shown, not the values
                // copied in Update.
                Task<JsonRPCResult> task = Client.Request("GetTeamInfo", new object[]
                {
                 this._teamId
                });
                // The base click runs only when GetTeamInfo succeeds, so a failed request leaves
                // the tap without effect here; the team's page shows the team as the reply has it.
                AsyncJsonRPC.OnRequestSuccess(task, delegate(JsonRPCResult response)
                {
                    // Overwrites the kept profile before the base click runs, so the click works
                    // with the fresh server data.
                    this._teamProfile.LoadTeam(response, -1L);
                    base.Click();
                });
            }
        }

        /// <summary>
        /// Fills every bound field from one profile and then makes the entry visible, so a reused
        /// list entry shows no stale values.
        /// </summary>
        public void Update(TeamProfile teamProfile)
        {
            
            // teamProfile must not be null, because its fields are read with no check.
            this._teamId = teamProfile.id;
            this._teamProfile = teamProfile;
            this.TeamName = teamProfile.TeamName;
            this.TeamAvatar = teamProfile.TeamAvatar;
            // The team type is converted to an int and turned into display text, so the entry
            // shows a localized label and not the raw value.
            this.TeamType = LocalizeUtils.GetTeamType((int)teamProfile.TeamType);
            // Shown as members over capacity, for example 12 and 30 give "12/30".
            this.TeamMemberValue = teamProfile.TeamMemberCount + "/" + teamProfile.TeamCount;
            // Goes through the int-typed HonorValue setter, while every other shown value in this
            // method is a string.
            this.HonorValue = teamProfile.TotalHonorValue;
            // The background depends on the entry's place in the list, so it has to be set again
            // whenever an entry is reused at another index.
            this.BgIcon = UIDataUtils.GetListItemBgIcon(base.PositionIndex, false);
            // Set last, after every other value is filled, so the entry does not appear with only
            // part of its data.
            this.Visible = true;
        }

        public UIBinding.BoolProperty VisibleProperty
        {
            get
            {
                
                return this._privateVisibleProperty;
            }
        }

        public bool Visible
        {
            get
            {
                
                return this.VisibleProperty.GetValue();
            }
            set
            {
                
                this.VisibleProperty.SetValue(value, false);
            }
        }
        /// <summary>
        /// Creates all seven bound values; until Update runs they hold their default values and the
        /// entry is not marked visible.
        /// </summary>
        public TeamItem()
        {
            this._privateTeamNameProperty = new UIBinding.Property<string>();
            this._privateBgIconProperty = new UIBinding.Property<string>();
            this._privateTeamAvatarProperty = new UIBinding.Property<string>();
            this._privateTeamTypeProperty = new UIBinding.Property<string>();
            this._privateTeamMemberValueProperty = new UIBinding.Property<string>();
            this._privateHonorValueProperty = new UIBinding.IntProperty();
            this._privateVisibleProperty = new UIBinding.BoolProperty();
        }
    }
}
