/*
 * Fetches a chat message item for the left or right side from the base class's per-side available
 * items and template, then caps its alias and team-name widths with this component's two width
 * settings.
 */
namespace VelviVo
{
    using LeanCloud.Realtime;
    using UnityEngine;

    public class FriendFakerChatMgr : WorldFakeChatMgr
    {
        public float MaxTeamNameWidth = 280f;
        public float MaxUserAliasWidth = 280f;

        protected override MessageItem GetMsgItem(ChatAlignment alignment)
        {
            ChatMessageItem item = null;
            switch (alignment)
            {
                case ChatAlignment.Left:
                    item = base.GetMsgItem<ChatMessageItem>(base.LeftAvaliableItems, base.LeftMessageItem);
                    break;

                case ChatAlignment.Right:
                    item = base.GetMsgItem<ChatMessageItem>(base.RightAvaliableItems, base.RightMessageItem);
                    break;

                // Any other alignment leaves item null, so null is returned and no widths are
                // applied.
                default:
                    break;
            }
            if (item != null)
            {
                item.Layout.MaxUserAliasWidth = this.MaxUserAliasWidth;
                item.Layout.MaxTeamNameWidth = this.MaxTeamNameWidth;
            }
            return item;
        }
    }
}
