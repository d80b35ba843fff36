/*
 * Holds one entry of the chat friend list: name and avatar for display, plus flags for unread
 * messages, selection and visibility. Each flag and text reads and writes its own private binding
 * field. The user id and conversation id are plain fields that the view never sees.
 */
namespace VelviVo
{
    /// <summary>
    /// One friend of the chat's friend list, with whether unread messages wait.
    /// </summary>
    public class FriendListItem : UIBinding.ItemContext
    {
        /// <summary>
        /// These two identify the entry and are not bindings, so assigning them does not refresh
        /// the view.
        /// </summary>
        public int mUserId;
        public string convId;

        private readonly UIBinding.Property<string> _privateNameProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateAvatarIconProperty = new UIBinding.Property<string>();
        private readonly UIBinding.BoolProperty _privateHasUnreadMsgProperty = new UIBinding.BoolProperty();
        /// <summary>
        /// Selection is stored per entry, so keeping a single selected entry is left to whatever
        /// code sets these flags.
        /// </summary>
        private readonly UIBinding.BoolProperty _privateIsSelectedProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.BoolProperty _privateVisibleProperty = new UIBinding.BoolProperty();

        public string Name
        {
            get { return _privateNameProperty.GetValue(); }
            set { _privateNameProperty.SetValue(value, false); }
        }

        public string AvatarIcon
        {
            get { return _privateAvatarIconProperty.GetValue(); }
            set { _privateAvatarIconProperty.SetValue(value, false); }
        }

        public bool HasUnreadMsg
        {
            get { return _privateHasUnreadMsgProperty.GetValue(); }
            set { _privateHasUnreadMsgProperty.SetValue(value, false); }
        }

        public bool IsSelected
        {
            get { return _privateIsSelectedProperty.GetValue(); }
            set { _privateIsSelectedProperty.SetValue(value, false); }
        }

        public bool Visible
        {
            get { return _privateVisibleProperty.GetValue(); }
            set { _privateVisibleProperty.SetValue(value, false); }
        }
    }
}
