namespace VelviVo
{
    using LeanCloud.Realtime;
    using System;
    using UnityEngine;

    /// <summary>
    /// Placeholder of one chat message: where it sits, how large it and its text are, and on which
    /// side it shows.
    /// </summary>
    [Serializable]
    public class FakeChatItem : FakeItem
    {
        public MessageItem MessageItem;

        public ChatAlignment ChatAlignment;

        public Vector2 TextSize;

        public AVIMTypedMessage Message;

        public FakeChatItem(FakeChatMgr fakeMgr) : base(fakeMgr)
        {
        }

        public void SetUp(Vector2 position, ChatAlignment chatAlignment, Vector2 itemSize, Vector2 textSize, int index, AVIMTypedMessage message)
        {
            this.Position = position;
            this.ChatAlignment = chatAlignment;
            this.ItemSize = itemSize;
            this.TextSize = textSize;
            this.Index = index;
            this.Message = message;
        }

        protected override RectTransform AttachedTrans
        {
            get
            {
                return this.MessageItem != null ? this.MessageItem.RectTransform : null;
            }
        }
    }
}
