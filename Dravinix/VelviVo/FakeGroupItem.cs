/*
 * Holds the layout record for one group row: a fixed 1000 by 170 size, its centre slot, its index,
 * the DisplayGroup to show, and the pooled GroupItem view attached while the row is near the
 * viewport.
 */
namespace VelviVo
{
    using static Photon.PhotonPlugin;
    using System;
    using UnityEngine;

    [Serializable]
    public class FakeGroupItem : FakeItem
    {
        public GroupItem GroupItem;

        public DisplayGroup DisplayGroup;

        public FakeGroupItem(FakeGroupMgr fakeMgr) : base(fakeMgr)
        {
            this.ItemSize = new Vector2(1000f, 170f);
        }

        public void SetUp(Vector2 position, int index, DisplayGroup displayGroup)
        {
            this.DisplayGroup = displayGroup;

            this.Position = position;
            this.Index = index;
            
        }

        /// <summary>
        /// Null when no view is attached, which makes TransformPosition a no-op.
        /// </summary>
        protected override RectTransform AttachedTrans
        {
            get
            {
                return this.GroupItem != null ? this.GroupItem.RectTransform : null;
            }
        }

        private GroupItem AttachedGroupItem
        {
            get
            {
                return this.GroupItem != null ? this.GroupItem : null;
            }
        }
    }
}
