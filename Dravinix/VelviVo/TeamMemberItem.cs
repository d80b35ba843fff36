/*
 * Holds the bound display state for one member row on a team page. Update copies a TeamMember into
 * the bindable properties, and Click hands the stored member and the row's Position back to the
 * owning Team_TeamPage. Each public property reads and writes its own UIBinding property field, so
 * anything bound to those fields sees the values set here.
 */
using UnityEngine;
using UnityEngine.Serialization;
using XLua;

namespace VelviVo {
    using Dravinix;
    [Hotfix]
    public class TeamMemberItem : UIBinding.ItemContext {
        /// <summary>
        /// Owning page, kept only so Click can call back into it.
        /// </summary>
        private Team_TeamPage _page;
        public TeamMemberItem(Team_TeamPage page) {
            _page = page;
        }
        /// <summary>
        /// Backing binding fields, one per public property below. They are readonly, so each
        /// binding object stays the same and only its value changes.
        /// </summary>
        private readonly UIBinding.BoolProperty _privateVisibleProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Property<string> _privateUserAliasProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateBgIconProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateUserAvatarProperty = new UIBinding.Property<string>();
        private readonly UIBinding.IntProperty _privateLevelProperty = new UIBinding.IntProperty();
        private readonly UIBinding.IntProperty _privateRankProperty = new UIBinding.IntProperty();
        private readonly UIBinding.IntProperty _privateHonorValueProperty = new UIBinding.IntProperty();
        private readonly UIBinding.Property<string> _privateTeamTitleProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateOnlineStateProperty = new UIBinding.Property<string>();
        private readonly UIBinding.BoolProperty _privateIsMeProperty = new UIBinding.BoolProperty();
        public bool Visible {
            get {
                return _privateVisibleProperty.GetValue();
            }
            set {
                _privateVisibleProperty.SetValue(value, false);
            }
        }
        public string UserAlias {
            get {
                return _privateUserAliasProperty.GetValue();
            }
            set {
                _privateUserAliasProperty.SetValue(value, false);
            }
        }
        public string BgIcon {
            get {
                return _privateBgIconProperty.GetValue();
            }
            set {
                _privateBgIconProperty.SetValue(value, false);
            }
        }
        public string UserAvatar {
            get {
                return _privateUserAvatarProperty.GetValue();
            }
            set {
                _privateUserAvatarProperty.SetValue(value, false);
            }
        }
        public int Level {
            get {
                return _privateLevelProperty.GetValue();
            }
            set {
                _privateLevelProperty.SetValue(value, false);
            }
        }
        public int Rank {
            get {
                return _privateRankProperty.GetValue();
            }
            set {
                _privateRankProperty.SetValue(value, false);
            }
        }
        public int HonorValue {
            get {
                return _privateHonorValueProperty.GetValue();
            }
            set {
                _privateHonorValueProperty.SetValue(value, false);
            }
        }
        public string TeamTitle {
            get {
                return _privateTeamTitleProperty.GetValue();
            }
            set {
                _privateTeamTitleProperty.SetValue(value, false);
            }
        }
        public string OnlineState {
            get {
                return _privateOnlineStateProperty.GetValue();
            }
            set {
                _privateOnlineStateProperty.SetValue(value, false);
            }
        }
        public bool IsMe {
            get {
                return _privateIsMeProperty.GetValue();
            }
            set {
                _privateIsMeProperty.SetValue(value, false);
            }
        }
        /// <summary>
        /// Member from the last Update call. It stays null until Update runs, so a Click before
        /// that passes null to ShowBubble.
        /// </summary>
        private TeamMember _teamMember;
        /// <summary>
        /// Fills every row property from the member and from the rank the caller supplies. When the
        /// member's id equals the current user's profile id, the alias and avatar are overwritten
        /// with the local UserProfile values instead of the member's copies.
        /// </summary>
        public void Update(TeamMember teamMember, int rank) {
            _teamMember = teamMember;
            UserAlias = teamMember.UserAlias;
            UserAvatar = teamMember.UserAvatar;
            if (teamMember.id == Singleton<UserProfile>.Inst.id) {
                IsMe = true;
                UserAlias = Singleton<UserProfile>.Inst.UserAlias;
                UserAvatar = Singleton<UserProfile>.Inst.UserAvatar;
            }
            else {
                IsMe = false;
            }
            // Must run after IsMe is set, because the background icon depends on both the row's
            // PositionIndex and whether the row is the current user.
            BgIcon = UIDataUtils.GetListItemBgIcon(PositionIndex, IsMe);
            // The team title is cast to int for the localization lookup.
            TeamTitle = LocalizeUtils.GetTeamTitle((int) teamMember.TeamTitle);
            HonorValue = teamMember.HonorValue;
            Level = teamMember.Level;
            OnlineState = "TODO";
            Rank = rank;
            // Every Update makes the row visible, including a row that was hidden earlier.
            Visible = true;
        }
        private readonly UIBinding.Vector3Property _privatePositionProperty = new UIBinding.Vector3Property();
        public Vector3 Position {
            get {
                return _privatePositionProperty.GetValue();
            }
            set {
                _privatePositionProperty.SetValue(value, false);
            }
        }
        /// <summary>
        /// Passes the row's current Position and the member from the last Update to the page's
        /// ShowBubble.
        /// </summary>
        public override void Click() {
            _page.ShowBubble(Position, _teamMember);
        }
    }
}
