/*
 * Keeps two pools of chat message items, one for each alignment, so that rows scrolled away are
 * reused rather than rebuilt. RecyclingMsgItem pushes a returned item onto the stack that matches
 * its alignment. GetMsgItem passes that stack, with the side's template item, to the base class's
 * generic GetMsgItem.
 */
using System.Collections.Generic;

namespace VelviVo
{
    /// <summary>
    /// Chat list of players' messages: the others' on the left, the player's own on the right,
    /// each side from its own pool.
    /// </summary>
    public class WorldFakeChatMgr : FakeChatMgr
    {
        public ChatMessageItem LeftMessageItem;

        public ChatMessageItem RightMessageItem;

        public Stack<ChatMessageItem> LeftAvaliableItems = new Stack<ChatMessageItem>();

        public Stack<ChatMessageItem> RightAvaliableItems = new Stack<ChatMessageItem>();

        protected override void RecyclingMsgItem(MessageItem messageItem)
        {
            // An item whose alignment is neither Left nor Right goes into no pool. The casts throw
            // if the item is not a ChatMessageItem.
            if (messageItem.ChatAlignment == ChatAlignment.Left)
            {
                LeftAvaliableItems.Push((ChatMessageItem)messageItem);
            }
            else if (messageItem.ChatAlignment == ChatAlignment.Right)
            {
                RightAvaliableItems.Push((ChatMessageItem)messageItem);
            }
        }

        protected override MessageItem GetMsgItem(ChatAlignment alignment)
        {
            switch (alignment)
            {
                case ChatAlignment.Left:
                    return GetMsgItem<ChatMessageItem>(LeftAvaliableItems, LeftMessageItem);
                case ChatAlignment.Right:
                    return GetMsgItem<ChatMessageItem>(RightAvaliableItems, RightMessageItem);
            }
            // Any alignment other than Left or Right gets null, so callers must handle a missing
            // item.
            return null;
        }
    }
}
