using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UIComponent
{
    public abstract class UIRectTransform : UIBehaviour
    {
        /// <summary>
        /// 要查询的的对象节点
        /// </summary>
        [InspectorReadOnly] protected RectTransform m_RectTransform;

        /// <summary>
        /// 获取节点四个角相对于中心点的位置偏移
        /// </summary>
        protected readonly List<Vector2> CornersOffset = new List<Vector2>()
        {
            new Vector2(-1,-1),
            new Vector2(-1, 1),
            new Vector2(1, 1),
            new Vector2(1,-1),
        };
       
        /// <summary>
        /// These arrays are reused on every call, so callers must copy the results before the next
        /// query.
        /// </summary>
        protected Vector3[] wouldCorners = new Vector3[4];
        protected Vector2[] rectCorners = new Vector2[4];

        public RectTransform RectTransform
        {
            get
            {
                if (m_RectTransform == null)
                    m_RectTransform = transform as RectTransform;
                return m_RectTransform;
            }
        }

        /// <summary>
        /// 获取节点的宽
        /// </summary>
        public virtual float Width { get { return RectTransform.rect.width; } }
        /// <summary>
        /// 获取节点的高
        /// </summary>
        public virtual float Height { get { return RectTransform.rect.height; } }
        /// <summary>
        /// 获取节点的大小
        /// </summary>
        public virtual Vector2 RectSize { get { return RectTransform.rect.size; } }
        /// <summary>
        /// 获取节点的中心位置
        /// </summary>
        public Vector2 Position { get { return RectTransform.TransformPoint(RectTransform.rect.center); } }
        /// <summary>
        /// 获取节点的中心位置
        /// </summary>
        public virtual Vector2 RectCenter { get { return RectTransform.rect.center; } }
        /// <summary>
        /// 获取节点的变换点
        /// </summary>
        public Vector2 Poivt { get { return RectTransform.pivot; } }

        /// <summary>
        /// 获取节点的世界角坐标列表
        /// </summary>
        public virtual Vector3[] WouldCorners
        {
            get
            {
                for (var i = 0; i < wouldCorners.Length; i++)
                {
                    // Built from the local center with local Width and Height, then transformed to
                    // world space, so rotation and scale are applied. For example, a local center of
                    // (10,10) with size 4x2 and an identity transform gives a first corner of (8,9).
                    wouldCorners[i] = RectTransform.TransformPoint(RectCenter + new Vector2(CornersOffset[i][0] * Width / 2, CornersOffset[i][1] * Height / 2));
                }
                return wouldCorners;
            }
        }

        /// <summary>
        /// 获取节点的rect角坐标列表
        /// </summary>
        public virtual Vector2[] RectCorners
        {
            get
            {
                for (var i = 0; i < rectCorners.Length; i++)
                {
                    // Corners are first taken around the pivot, then shifted by (0.5 - pivot) *
                    // size on each axis. For example, with pivot (0,0) and size 100x50 on x, the
                    // shift is +50.
                    rectCorners[i] = new Vector2(CornersOffset[i][0] * Width / 2, CornersOffset[i][1] * Height / 2);
                    for (var j = 0; j < 2; j++)
                        rectCorners[i][j] += (0.5f - Poivt[j]) * RectSize[j];
                }

                return rectCorners;
            }
        }
    }
}
