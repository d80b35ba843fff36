/*
 * Lays out a list of groups as FakeGroupItem records with fixed-height slots. Each record is shown
 * through a GroupItem view, taken from a single pool, only while it is near the viewport.
 * AddFakeItem computes the slot and grows the content. It then attaches or releases the view
 * through UpdateMsg and positions it. RemoveRedundantItem releases the views of records past a
 * given index.
 */
namespace VelviVo
{
    using static Photon.PhotonPlugin;
    using System.Collections.Generic;
    using UnityEngine;

    public class FakeGroupMgr : FakeMgr
    {
        /// <summary>
        /// Prefab cloned when the pool is empty.
        /// </summary>
        public GroupItem GroupItem;

        /// <summary>
        /// Pool of detached views; views enter it on release and leave it in GetMsgItem.
        /// </summary>
        public Stack<GroupItem> AvaliableItems;

        public FakeGroupMgr()
        {
            this.AvaliableItems = new Stack<GroupItem>();
        }

        protected override void UpdateMsg(FakeItem fakeItem)
        {
            var fakeGroupItem = fakeItem as FakeGroupItem;
            if (fakeGroupItem != null)
            {
                if (fakeGroupItem.NeedVisible)
                {
                    if (fakeGroupItem.GroupItem == null)
                    {
                        fakeGroupItem.GroupItem = this.GetMsgItem();
                    }
                    // Each visible pass re-applies the DisplayGroup, so a reused record shows its
                    // latest data.
                    if (fakeGroupItem.GroupItem != null)
                    {
                        fakeGroupItem.GroupItem.SetUp(fakeGroupItem.DisplayGroup);
                    }
                }
                else
                {
                    if (fakeGroupItem.GroupItem != null)
                    {
                        fakeGroupItem.GroupItem.Visible = false;
                        this.RecyclingMsgItem(fakeGroupItem.GroupItem);
                        fakeGroupItem.GroupItem = null;
                    }
                }
            }
        }

        private void RecyclingMsgItem(GroupItem groupItem)
        {
            this.AvaliableItems.Push(groupItem);
        }

        public void AddFakeItem(int i, DisplayGroup displayGroup)
        {
            var fakeItem = this.GetFakeItem(i);

            float posY = this.RectOffset.top;

            // Sums the first Length records rather than the first i, so the slot is right when
            // rows are added in order with i equal to Length. For example, with top 10, Space 15
            // and two earlier rows of 170, the row's top edge is 380.
            for (int j = 0; j < this.Length; j++)
            {
                posY += this.FakeItems[j].ItemSize.y;
                posY += this.Space;
            }
            // Centre of the slot: with a top edge of 380, the stored y is -(380 + 85) = -465.
            fakeItem.SetUp(new Vector2(0, -(posY + fakeItem.ItemSize.y / 2)), i, displayGroup);

            posY += fakeItem.ItemSize.y;
            posY += this.RectOffset.bottom;
            this.Length = i + 1;

            this.ContentRect.sizeDelta = new Vector2(this.ContentRect.sizeDelta.x, posY);
            this.UpdateMsg(fakeItem);

            fakeItem.TransformPosition = fakeItem.Position;
        }

        private FakeGroupItem GetFakeItem(int i)
        {
            if (this.FakeItems.Count > i)
            {
                return this.FakeItems[i] as FakeGroupItem;
            }

            var fakeItem = new FakeGroupItem(this);
            this.FakeItems.Add(fakeItem);

            return fakeItem;
        }

        private GroupItem GetMsgItem()
        {
            // An empty pool instantiates the prefab under this transform, and the clone is parked
            // far left until it is positioned.
            var item = this.AvaliableItems.Count == 0 ? Instantiate(this.GroupItem, this.transform) : this.AvaliableItems.Pop();
            item.transform.localPosition = Vector3.left * 5000;  //拿出来以后的默认位置
            return item;
        }

        public override void RemoveRedundantItem(int index)
        {
            for (; index < this.FakeItems.Count; index++)
            {
                var fakeItem = this.FakeItems[index] as FakeGroupItem;

                if (fakeItem == null)
                {
                    continue;
                }
                if (fakeItem.GroupItem != null)
                {
                    this.RecyclingMsgItem(fakeItem.GroupItem);
                    fakeItem.GroupItem.Visible = false;
                    fakeItem.GroupItem = null;
                }
            }
        }
    }
}
