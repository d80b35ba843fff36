/*
 * Lays out a chat list as lightweight FakeChatItem records, each with a precomputed vertical slot.
 * It attaches a pooled MessageItem view only to records near the viewport. AddFakeItem places
 * record i below the first i records and grows the content height to fit. It then has UpdateMsg
 * attach, swap or release the view before moving it into its slot. Subclasses supply the
 * per-alignment pools through the abstract GetMsgItem and RecyclingMsgItem, which the generic
 * GetMsgItem helper can serve.
 */
namespace VelviVo
{
    using System.Collections.Generic;
    using UnityEngine;
    using LeanCloud.Realtime;

    public abstract class FakeChatMgr : FakeMgr
    {
        /// <summary>
        /// Holds the added message with the greatest ServerTimestamp; the first message fills it,
        /// and a later one with an equal timestamp does not replace it.
        /// </summary>
        private AVIMTypedMessage _lastMsg = null;

        protected abstract void RecyclingMsgItem(MessageItem messageItem);

        protected abstract MessageItem GetMsgItem(ChatAlignment alignment);

        /// <summary>
        /// Pops a pooled item when the stack has one, otherwise instantiates the prefab under this
        /// transform; the item stays parked until TransformPosition gives it its slot.
        /// </summary>
        public T GetMsgItem<T>(Stack<T> collection, T prefab) where T : MessageItem
        {
            var item = collection.Count == 0 ? Instantiate(prefab, this.transform) : collection.Pop();
            item.transform.localPosition = Vector3.left * 5000;  //拿出来以后的默认位置
            return item;
        }

        /// <summary>
        /// Releases the views of every record from index onward but keeps the records themselves,
        /// so GetFakeItem can reuse them by index later.
        /// </summary>
        public override void RemoveRedundantItem(int index)
        {
            for (; index < this.FakeItems.Count; index++)
            {
                var fakeItem = FakeItems[index] as FakeChatItem;
                if (fakeItem == null)
                {
                    continue;
                }
                if (fakeItem.MessageItem != null)
                {
                    this.RecyclingMsgItem(fakeItem.MessageItem);
                    fakeItem.MessageItem.Visible = false;
                    fakeItem.MessageItem = null;
                }
            }
        }

        /// <summary>
        /// Returns the existing record at i, or appends a new one; the new record lands at position
        /// Count, so callers must pass i equal to FakeItems.Count when growing the list.
        /// </summary>
        private FakeChatItem GetFakeItem(int i)
        {
            if (this.FakeItems.Count > i)
            {
                return this.FakeItems[i] as FakeChatItem;
            }

            var fakeItem = new FakeChatItem(this);
            this.FakeItems.Add(fakeItem);

            return fakeItem;
        }

        public void AddFakeItem(int i, ChatAlignment chatAlignment, Vector2 itemSize, Vector2 textSize, AVIMTypedMessage message)
        {
            var fakeItem = this.GetFakeItem(i);

            // Sums heights and spacing of the first i items to find this item's top edge;
            // e.g. top 10, two items of 100 with Space 15 gives 240.
            float posY = this.RectOffset.top;

            for (int j = 0; j < i; j++)
            {
                posY += this.FakeItems[j].ItemSize.y;
                posY += this.Space;
            }
            // The slot is stored as the item's centre, so half its height is added below the top
            // edge, and the sum is negated because content y decreases downward.
            fakeItem.SetUp(new Vector2(0, -(posY + itemSize.y / 2)), chatAlignment, itemSize, textSize, i,message);

            posY += itemSize.y;
            posY += this.RectOffset.bottom;
            // Length now counts only records up to i, so FakeMgr stops updating and positioning
            // later records even though FakeItems still holds them.
            this.Length = i + 1;

            this.ContentRect.sizeDelta = new Vector2(this.ContentRect.sizeDelta.x, posY);
            // The view is attached before positioning because TransformPosition does nothing while
            // the record has no view.
            this.UpdateMsg(fakeItem);

            if (_lastMsg == null)
            {
                _lastMsg = message;
            }
            if (_lastMsg != null )
            {
                if (message.ServerTimestamp > _lastMsg.ServerTimestamp)
                {
                    _lastMsg = message;
                }
            }

            fakeItem.TransformPosition = fakeItem.Position;
        }

        protected override void UpdateMsg(FakeItem fakeItem)
        {
            var fakeChatItem = fakeItem as FakeChatItem;
            if (fakeChatItem != null)
            {
                if (fakeChatItem.NeedVisible)
                {
                    // Views are alignment-specific, so a view whose alignment no longer matches is
                    // released here and a matching one is fetched just below.
                    if (fakeChatItem.MessageItem != null && fakeChatItem.ChatAlignment != fakeChatItem.MessageItem.ChatAlignment)
                    {
                        fakeChatItem.MessageItem.Visible = false;
                        RecyclingMsgItem(fakeChatItem.MessageItem);
                        fakeChatItem.MessageItem = null;
                    }
                    if (fakeChatItem.MessageItem == null)
                    {
                        fakeChatItem.MessageItem = this.GetMsgItem(fakeChatItem.ChatAlignment);
                    }
                    if (fakeChatItem.MessageItem != null)
                    {
                        fakeChatItem.MessageItem.SetUp(fakeChatItem.Message, fakeChatItem.ItemSize, fakeChatItem.TextSize);
                    }
                }
                else
                {
                    if (fakeChatItem.MessageItem != null)
                    {
                        fakeChatItem.MessageItem.Visible = false;
                        RecyclingMsgItem(fakeChatItem.MessageItem);
                        fakeChatItem.MessageItem = null;
                    }
                }
            }
        }
    }
}
