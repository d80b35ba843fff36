/*
 * Holds the display data for one row of a player ranking list: rank, icons, avatar, level, user
 * name, helmet level and three flags. Each public property reads and writes its own private
 * property holder from UIBinding, so those holders keep the row's state and the properties only
 * wrap them. The plain playerId field is set apart from those holders and is read only by
 * OnTapAvatar, which opens a player bubble when the row belongs to someone other than the local
 * user.
 */
using UIBinding;

namespace VelviVo
{
    public class HelmetRankContext : ItemContext
    {
        /// <summary>
        /// Each backing holder is created with the object and never replaced, so a binding made to
        /// a holder stays valid for the object's whole life.
        /// </summary>
        private readonly IntProperty _privateRankProperty = new IntProperty();

        private readonly Property<string> _privateRankIconProperty = new Property<string>();

        private readonly Property<string> _privateBgIconProperty = new Property<string>();

        private readonly Property<string> _privateAvatarProperty = new Property<string>();

        private readonly IntProperty _privateLevelProperty = new IntProperty();

        private readonly Property<string> _privateUserNameProperty = new Property<string>();

        private readonly IntProperty _privateHelmetLevelProperty = new IntProperty();

        private readonly BoolProperty _privateGoldUnlockProperty = new BoolProperty();

        private readonly BoolProperty _privateIsMyProperty = new BoolProperty();

        private readonly BoolProperty _privateActiveProperty = new BoolProperty();

        /// <summary>
        /// This field has no property holder, so assigning it goes through no SetValue call. It
        /// starts at 0 until a caller sets it.
        /// </summary>
        public int playerId;

        public HelmetRankContext()
        {
        }

        public int Rank
        {
            get
            {
                return this._privateRankProperty.GetValue();
            }
            set
            {
                // Every setter passes false as the second argument of SetValue; keep new
                // properties consistent with this.
                this._privateRankProperty.SetValue(value, false);
            }
        }

        public string RankIcon
        {
            get
            {
                return this._privateRankIconProperty.GetValue();
            }
            set
            {
                this._privateRankIconProperty.SetValue(value, false);
            }
        }

        public string BgIcon
        {
            get
            {
                return this._privateBgIconProperty.GetValue();
            }
            set
            {
                this._privateBgIconProperty.SetValue(value, false);
            }
        }

        public string Avatar
        {
            get
            {
                return this._privateAvatarProperty.GetValue();
            }
            set
            {
                this._privateAvatarProperty.SetValue(value, false);
            }
        }

        public int Level
        {
            get
            {
                return this._privateLevelProperty.GetValue();
            }
            set
            {
                this._privateLevelProperty.SetValue(value, false);
            }
        }

        public string UserName
        {
            get
            {
                return this._privateUserNameProperty.GetValue();
            }
            set
            {
                this._privateUserNameProperty.SetValue(value, false);
            }
        }

        public int HelmetLevel
        {
            get
            {
                return this._privateHelmetLevelProperty.GetValue();
            }
            set
            {
                this._privateHelmetLevelProperty.SetValue(value, false);
            }
        }

        public bool GoldUnlock
        {
            get
            {
                return this._privateGoldUnlockProperty.GetValue();
            }
            set
            {
                this._privateGoldUnlockProperty.SetValue(value, false);
            }
        }

        public bool IsMy
        {
            get
            {
                return this._privateIsMyProperty.GetValue();
            }
            set
            {
                this._privateIsMyProperty.SetValue(value, false);
            }
        }

        public bool Active
        {
            get
            {
                return this._privateActiveProperty.GetValue();
            }
            set
            {
                this._privateActiveProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Handles a tap on this row's avatar and uses playerId and UserName, so both should be set
        /// before a tap.
        /// </summary>
        public void OnTapAvatar()
        {
            // Tapping the local user's own row returns here without opening anything.
            if (this.playerId == Singleton<UserProfile>.Inst.id)
            {
                return;
            }
            // PageParam.Hash receives alternating key and value items: playerId, then UserName
            // passed as userAlias, then showFriendBtn, which is always true here. The bubble is
            // shown with BubbleDirection.Right.
            MonoSingletonAC<BubbleManager>.Inst.Show("ViewPlayerBubble", BubbleDirection.Right, PageParam.Hash(new object[] { "playerId", this.playerId, "userAlias", this.UserName, "showFriendBtn", true }));
        }
    }
}
