/*
 * Holds one player row's display data as bindable properties: the background, alias, avatar, team
 * name and avatar, and medal count. Each property reads and writes its own private binding field.
 * Friend_Apply fills these rows one at a time from PlayerFriendInfo records and reuses rows by
 * index.
 */
namespace VelviVo
{
    /// <summary>
    /// One friend of the friend list.
    /// </summary>
    public class FriendContext : UIBinding.ItemContext
    {
        /// <summary>
        /// A plain field, not a binding, so changing it updates nothing in the view; Friend_Apply
        /// stores the player's id here.
        /// </summary>
        public int playerId;

        /// <summary>
        /// Friend_Apply sets this from the row index through UIDataUtils.GetListItemBgIcon.
        /// </summary>
        private readonly UIBinding.Property<string> _privateBgIconProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateAliasProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateAvatarProperty = new UIBinding.Property<string>();
        /// <summary>
        /// Friend_Apply sets this to true only when the player's TeamId is above zero.
        /// </summary>
        private readonly UIBinding.BoolProperty _privateHasTeamProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Property<string> _privateTeamNameProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateTeamAvatarProperty = new UIBinding.Property<string>();
        private readonly UIBinding.IntProperty _privateMedalProperty = new UIBinding.IntProperty();

        public string BgIcon
        {
            get { return _privateBgIconProperty.GetValue(); }
            set { _privateBgIconProperty.SetValue(value, false); }
        }

        public string Alias
        {
            get { return _privateAliasProperty.GetValue(); }
            set { _privateAliasProperty.SetValue(value, false); }
        }

        public string Avatar
        {
            get { return _privateAvatarProperty.GetValue(); }
            set { _privateAvatarProperty.SetValue(value, false); }
        }

        public bool HasTeam
        {
            get { return _privateHasTeamProperty.GetValue(); }
            set { _privateHasTeamProperty.SetValue(value, false); }
        }

        public string TeamName
        {
            get { return _privateTeamNameProperty.GetValue(); }
            set { _privateTeamNameProperty.SetValue(value, false); }
        }

        public string TeamAvatar
        {
            get { return _privateTeamAvatarProperty.GetValue(); }
            set { _privateTeamAvatarProperty.SetValue(value, false); }
        }

        public int Medal
        {
            get { return _privateMedalProperty.GetValue(); }
            set { _privateMedalProperty.SetValue(value, false); }
        }
    }
}
