/*
 * Describes one list entry by its centre Position and its ItemSize in content coordinates, whether
 * or not a real view exists. Visibility is decided by comparing these bounds with FakeMgr's cached
 * viewport edges. TransformPosition moves the attached view, if there is one, to the stored slot.
 */
namespace VelviVo
{
    using System;
    using UnityEngine;

    [Serializable]
    public abstract class FakeItem
    {

        public Vector2 ItemSize;

        public Vector2 Position;

        /// <summary>
        /// Margin added above and below the item when deciding whether its view should exist, so
        /// views are attached before they scroll into sight.
        /// </summary>
        public float Offset = 400;

        public int Index;

        protected readonly FakeMgr FakeMgr;

        protected abstract RectTransform AttachedTrans { get; }

        public FakeItem(FakeMgr fakeMgr)
        {
            this.FakeMgr = fakeMgr;
        }

        public Vector2 TransformPosition
        {
            set
            {
                if (this.AttachedTrans != null)
                {
                    // Converts the stored centre into the pivot-relative local position Unity
                    // uses: with pivot (0.5, 1) and height 170, the view is placed 85 above the
                    // centre, at its top edge.
                    this.AttachedTrans.localPosition = value + Vector2.Scale(this.AttachedTrans.pivot - new Vector2(0.5f, 0.5f), this.ItemSize);
                }
            }
        }
        
        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public bool NeedVisible
        {
            // True when the item's span, widened by Offset, overlaps the viewport. An item with
            // Top -1000 still counts when the viewport bottom is at -700, since -1000 + 400 = -600
            // lies above it.
            get
            {
                if (this.TopOffset < FakeMgr.BottomPointInView)
                {
                    return false;
                }
                if (this.BottomOffset > FakeMgr.TopPointInView)
                {
                    return false;
                }
                return true;
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public bool VisibleInViewPort
        {
            get
            {
                if (this.Top < FakeMgr.BottomPointInView)
                {
                    return false;
                }
                if (this.Bottom > FakeMgr.TopPointInView)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Both checks are strict, so an item lying exactly on a viewport edge is not fully
        /// visible.
        /// </summary>
        public bool FullVisibleInViewPort
        {
            get
            {
                if (this.Bottom > FakeMgr.BottomPointInView && this.Top < FakeMgr.TopPointInView)
                {
                    return true;
                }
                return false;
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float Top
        {
            get
            {
                return this.Position.y + this.ItemSize.y / 2;
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float Bottom
        {
            get
            {
                return this.Position.y - this.ItemSize.y / 2;
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float TopOffset
        {
            get
            {
                return this.Top + this.Offset;
            }
        }
        
        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float BottomOffset
        {
            get
            {
                return this.Bottom - this.Offset;
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float VerticalNormalizedPos
        {
            get
            {
                // Maps the centre to its fraction of content height measured from the bottom, and
                // Mathf.Lerp clamps the ratio to 0..1. With content bottom -1000 and height 1000,
                // a centre at -250 gives 0.75.
                return Mathf.Lerp(0, 1, (this.Position.y - this.FakeMgr.BottomPointInContent) / this.FakeMgr.OffsetInContent);
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float TopVerticalNormalizedPos
        {
            get
            {
                return Mathf.Lerp(0, 1, (this.Top - this.FakeMgr.BottomPointInContent) / this.FakeMgr.OffsetInContent);
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float BottomVerticalNormalizedPos
        {
            get
            {
                return Mathf.Lerp(0, 1, (this.Bottom - this.FakeMgr.BottomPointInContent) / this.FakeMgr.OffsetInContent);
            }
        }
    }
}
