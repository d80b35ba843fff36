/*
 * Base for a virtualised list placed on the scrolled content RectTransform. It keeps FakeItem
 * records for all entries and lets subclasses attach real views only to those near the viewport.
 * Viewport and content corners are cached in content-local space. Whenever the content transform
 * moves, the cache is refreshed and UpdateMsg runs for each counted record, and every frame each
 * counted record's view is moved back to its slot. Length, not FakeItems.Count, bounds all of
 * this, so records past Length are kept for reuse.
 */
namespace VelviVo
{
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class FakeMgr : MonoBehaviour
    {
        private RectTransform _rect;

        /// <summary>
        /// Lazily fetches and caches this object's RectTransform.
        /// </summary>
        public RectTransform ContentRect
        {
            get
            {
                if (_rect == null)
                {
                    this._rect = GetComponent<RectTransform>();
                }
                return this._rect;
            }
        }

        /// <summary>
        /// 可视区域specialCanvas
        /// </summary>
        public RectTransform ViewPortRectTrans;

        /// <summary>
        /// 可视区域四个角的世界坐标
        /// </summary>
        private readonly Vector3[] _viewWorldCorners = new Vector3[4];

        /// <summary>
        /// 可视区域在content中的四个角坐标
        /// </summary>
        private readonly Vector3[] _viewCornersInContent = new Vector3[4];

        /// <summary>
        /// content四个角坐标世界坐标
        /// </summary>
        private readonly Vector3[] _contnetWorldCorners = new Vector3[4];

        /// <summary>
        /// # content四个角坐标自身坐标
        /// </summary>
        private readonly Vector3[] _cornersInContent = new Vector3[4];

        /// <summary>
        /// Vertical gap added after each item when subclasses sum up slot positions.
        /// </summary>
        public float Space = 15;

        public RectOffset RectOffset;

        public List<FakeItem> FakeItems = new List<FakeItem>();

        /// <summary>
        /// Number of records currently in use; loops here index FakeItems up to it, so it must not
        /// exceed FakeItems.Count.
        /// </summary>
        public int Length;

        private void Start()
        {
            this.UpdateCorners();
        }

        private void UpdateCorners()
        {
            if (this.ViewPortRectTrans != null)
            {
                // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, which is
                // why the helpers below read index 0 as bottom and index 1 as top.
                this.ViewPortRectTrans.GetWorldCorners(this._viewWorldCorners);
                for (int i = 0; i < this._viewWorldCorners.Length; i++)
                {
                    // With the viewport expressed in content-local space, scrolling changes these
                    // values while item positions stay fixed.
                    this._viewCornersInContent[i] = this.transform.InverseTransformPoint(this._viewWorldCorners[i]);
                }
            }

            if (this.ContentRect != null)
            {
                this.ContentRect.GetWorldCorners(this._contnetWorldCorners);
                for (int i = 0; i < this._contnetWorldCorners.Length; i++)
                {
                    this._cornersInContent[i] = this.transform.InverseTransformPoint(this._contnetWorldCorners[i]);
                }
            }
        }

        private void Update()
        {
            // Unity does not clear hasChanged on its own, so it is reset here; otherwise the
            // refresh would run every frame.
            if (this.transform.hasChanged)
            {
                this.UpdateCorners();
                this.UpdateMsgs();
                this.transform.hasChanged = false;
            }

            // Runs after the refresh so that views attached in this frame are placed in the same
            // frame.
            for (int i = 0; i < this.Length; i ++)
            {
                var item = this.FakeItems[i];
                item.TransformPosition = item.Position;
            }
        }

        #region adjust items

        
        private void UpdateMsgs()
        {
            for (int i = 0; i < this.Length; i++)
            {
                var fakeItem = this.FakeItems[i];
                this.UpdateMsg(fakeItem);
            }
        }

        protected abstract void UpdateMsg(FakeItem fakeItem);

        #endregion

        #region Hepler

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float TopPointInContent
        {
            get
            {
                return this._cornersInContent[1].y;
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float BottomPointInContent
        {
            get
            {
                return this._cornersInContent[0].y;
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float TopPointInView
        {
            get
            {
                return this._viewCornersInContent[1].y;
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float BottomPointInView
        {
            get
            {
                return this._viewCornersInContent[0].y;
            }
        }

        public float OffsetInContent
        {
            get
            {
                // Content height in its own space; the normalized positions in FakeItem divide by
                // it.
                return this._cornersInContent[1].y - this._cornersInContent[0].y;
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float TopWorldPointInView
        {
            get
            {
                return this._viewWorldCorners[1].y;
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public float BottomWorldPointInView
        {
            get
            {
                return this._viewWorldCorners[0].y;
            }
        }

        [ShowInInspectorAttribute("", AttributeColor.Purple, false)]
        public bool LastItemVisibleInView
        {
            get
            {
                // An empty list counts as having its last item visible.
                return this.Length == 0 || this.FakeItems[this.Length - 1].VisibleInViewPort;
            }
        }

        public void Init()
        {
           // Resets only the count; records and their views remain until AddFakeItem overwrites
           // them or RemoveRedundantItem releases the views.
           this.Length = 0;
        }

        #endregion

        #region Remove Items

        public abstract void RemoveRedundantItem(int index);

        #endregion

    }
}
