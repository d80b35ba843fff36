/*
 * Shows a player's chat message in a UI item. SetUp takes a message with item and text sizes
 * worked out by the caller, applies both sizes, sets the text, and fills the header, avatars and
 * VIP flag only when the message is a ChatMessage. The avatar and VIP values sit in UI binding
 * properties that the public properties read and write.
 */
using LeanCloud.Realtime;
using UnityEngine;

namespace VelviVo
{
    /// <summary>
    /// A player's chat message: the sender's avatar, team and name over the text, sized to the
    /// measured text.
    /// </summary>
    public class ChatMessageItem : MessageItem
    {
        public ChatHeaderInfoLayout Layout;

        public RectTransform ItemRect;

        public RectTransform TextRect;

        private readonly UIBinding.Property<string> _privateUserAvatarProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateTeamAvatarProperty = new UIBinding.Property<string>();
        private readonly UIBinding.BoolProperty _privateIsVipProperty = new UIBinding.BoolProperty();

        public string UserAvatar
        {
            get { return _privateUserAvatarProperty.GetValue(); }
            set { _privateUserAvatarProperty.SetValue(value, false); }
        }

        public string TeamAvatar
        {
            get { return _privateTeamAvatarProperty.GetValue(); }
            set { _privateTeamAvatarProperty.SetValue(value, false); }
        }

        public bool IsVip
        {
            get { return _privateIsVipProperty.GetValue(); }
            set { _privateIsVipProperty.SetValue(value, false); }
        }

        public override void SetUp(AVIMTypedMessage msg, Vector2 itemSize, Vector2 textSize)
        {
            base.SetUp(msg, itemSize, textSize);
            // Nothing is measured here; the item and text rects take exactly the sizes passed in.
            ItemRect.sizeDelta = itemSize;
            TextRect.sizeDelta = textSize;
            Message = msg.TextContent;
            // Any other typed message gets only the base setup, sizes and text, so the header,
            // avatars and VIP flag keep whatever values the item already had.
            var chat = msg as ChatMessage;
            if (chat != null)
            {
                Layout.Set(chat.SenderTeamName, chat.SenderAlias, chat.ServerTimestamp);
                UserAvatar = chat.SenderAvatar;
                TeamAvatar = chat.SenderTeamAvatar;
                IsVip = chat.IsVip;
            }
        }
    }
}
