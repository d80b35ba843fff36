/*
 * Draws a marquee of light strips along the four sides of a UI Image. ModifyMesh copies the quad
 * into four strips and places each on one side. A DOTween loop built in Awake moves the horizontal
 * strips and then the vertical ones by tweening xRange and yRange toward 1, marking the vertices
 * dirty so the mesh is rebuilt. Alpha and length tweens fire alongside each move. Odd strip
 * indices use the x settings, even ones the y settings, and even strips are turned by swapping
 * coordinates.
 */
namespace Waiting.UGUI.Effects
{
    using DG.Tweening;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    [AddComponentMenu("UI/Effects/MarqueeLight")]
    public class MarqueeLight : UIBaseEffect
    {

        [Header("x方向移动时间")]
        public float xMoveTime = 3f;
        [Header("y方向移动时间")]
        public float yMoveTime = 1f;
        [Header("x轴alpha移动时间")]
        public float xAlphaTime = 0.2f;
        [Header("y轴alpha移动时间")]
        public float yAlphaTime = 0.2f;

        /// <summary>
        /// Fraction of the free length a strip has travelled; strips 1 and 3 use xRange and strips
        /// 0 and 2 use yRange, each pair mirrored in sign.
        /// </summary>
        [Range(0,1)]
        [Header("不为0则表示开始的相对位置")]
        public float xRange;
        [Range(0, 1)]
        public float yRange;

        //xRange开始的相对位置
        //yRange开始的相对位置
        //x轴开始，y轴结束

        [Header("Alpha的初始值")]
        [Range(0, 255)]
        public int xAlpha;
        [Range(0, 255)]
        public int yAlpha;

        //改变长度
        //xWidth width比例
        //yHeight
        [Header("不为0则表示Width比例最小值")]
        [Range(0, 1)]
        public float xWidth;
        [Range(0, 1)]
        [Header("不为0则表示Height比例最小值")]
        public float yHeight;

        [Header("x方向长度曲线")]
        public AnimationCurve xWidthCurve= new AnimationCurve();
        [Header("y方向长度曲线")]
        public AnimationCurve yWidthCurve = new AnimationCurve();


        Tweener xMoveTween, yMoveTween;
        Tweener xAlphaTween, yAlphaTween;
        Tweener xAlphaHideTween, yAlphaHideTween;
        Tweener xWidthTween, yHeightTween;

        [SerializeField]
        private Vector2 m_x_size = new Vector2(10, 10);
        [SerializeField]
        private Vector2 m_y_size = new Vector2(10, 10);

        /// <summary>
        /// The getter scales the stored size by ScaleFactor but the setter stores the raw value, so
        /// setting (10,10) with a ScaleFactor of 2 reads back as (20,20).
        /// </summary>
        public Vector2 xSize
        {
            get{ return m_x_size * ScaleFactor; }
            set
            {
                m_x_size = value;
            }
        }

        public Vector2 ySize
        {
            get
            {
                return m_y_size * ScaleFactor;
            }
            set
            {
                m_y_size = value;
            }
        }

        public override Vector2 RectCenter
        {
            get
            {
                return Vector2.zero;
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;

            // Room for four copies is reserved up front, since each ApplyNewVerte call with add
            // set appends a copy of its range.
            var verts = ListPool<UIVertex>.Get();
            vh.GetUIVertexStream(verts);

            var neededCpacity = verts.Count * 4;
            if (verts.Capacity < neededCpacity)
                verts.Capacity = neededCpacity;

            // With N source vertices, the first call appends N unmodified copies and moves the
            // originals to strip 0. The second works on those copies at N..2N and appends another
            // N, the third works on 2N..3N, and the last, without add, works on 3N..4N, so each
            // strip starts from the source quad.
            var start = 0;
            var end = verts.Count;
            ApplyNewVerte(verts, start, end, 0, true);


            start = end;
            end = verts.Count;
            ApplyNewVerte(verts, start, end, 1, true);


            start = end;
            end = verts.Count;
            ApplyNewVerte(verts, start, end, 2, true);

            start = end;
            end = verts.Count;
            ApplyNewVerte(verts, start, end, 3);
            
            // If ApplyNewVerte returned early, no copies were added and the original stream is
            // written back unchanged.
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);

            ListPool<UIVertex>.Recycle(verts);
        }

        public void ApplyNewVerte(List<UIVertex> verts, int start, int end, int index, bool add = false)
        {
            // Needs at least one two-triangle quad (6 vertices) and an Image graphic; ImageOffset
            // is indexed from start, one entry per vertex of the range.
            if (null == verts || verts.Count < 6 || !IsActive() || !(this.graphic is Image))
                return;
            int neededCpacity;

            UIVertex vt;

            neededCpacity = verts.Count + end - start;
            if (verts.Capacity < neededCpacity)
                verts.Capacity = neededCpacity;


            var xOffset = 0f;
            var yOffset = 0f;
            for (int i = start; i < end; i++)
            {
                vt = verts[i];
                if (add)
                {
                    // The copy is taken before this vertex is changed, so the next call gets the
                    // original geometry.
                    verts.Add(vt);
                }
                var position = vt.position;
                Vector2 rectSize, effectSzie;

                // effectSzie keeps the full strip size while rectSize.x is shrunk by xWidth or
                // yHeight, the values driven by the length tweens.
                if (index % 2 == 1)
                {
                    rectSize = xSize;
                    effectSzie = rectSize;
                    rectSize.x = rectSize.x * xWidth;
                }
                else
                {
                    rectSize = ySize;
                    effectSzie = rectSize;
                    rectSize.x = rectSize.x * yHeight;
                }

                switch (index)
                {
                    case 0:
                        vt.color.a = (byte)Mathf.Clamp(yAlpha, 0, 255);
                        xOffset = 0;
                        yOffset = (yRange) * (Height - effectSzie.x - rectSize.x);
                        break;
                    case 1:
                        vt.color.a = (byte)Mathf.Clamp(xAlpha, 0, 255);
                        // With Width 200, an x strip size of 10 and xWidth 0.5, xRange 0.5 gives
                        // 0.5 * (200 - 10 - 5) = 92.5; strip 3 takes the negated value.
                        xOffset = (xRange) * (Width - effectSzie.x - rectSize.x);
                        yOffset = 0;
                        break;
                    case 2:
                        vt.color.a = (byte)Mathf.Clamp(yAlpha, 0, 255);
                        yOffset = (-(yRange)) * (Height - effectSzie.x - rectSize.x);
                        xOffset = 0;
                        break;
                    case 3:
                        vt.color.a = (byte)Mathf.Clamp(xAlpha, 0, 255);
                        xOffset = (-(xRange)) * (Width - effectSzie.x - rectSize.x);
                        yOffset = 0;
                        break;
                    default:
                        break;
                }
                position.x = RectCenter.x + ImageOffset[i - start][0] * rectSize.x;
                position.y = RectCenter.y + ImageOffset[i - start][1] * rectSize.y;
                position = RectTransform.worldToLocalMatrix * position;
                // Even strips swap x and y so the strip and its shrunk length run vertically.
                if (index % 2 == 0)
                {
                    var temp = position.x;
                    position.x = position.y;
                    position.y = temp;
                }
                position += new Vector3(RectCorners[index][0] + xOffset, RectCorners[index][1] + yOffset, 0);
                vt.position = position;
                verts[i] = vt;
            }
        }

        public override Vector2[] RectCorners
        {
            get
            {
                // Rebuilds the shared array on each read. Each corner is half the width and height
                // along CornersOffset, minus the strip size (swapped for even strips to match
                // their turn). It is then moved by (0.5 - pivot) times the rect size per axis, so
                // a pivot of 0.5 adds nothing and 0 adds half the size.
                for (int index = 0; index < rectCorners.Length; index++)
                {
                    rectCorners[index] = RectCenter + 
                        new Vector2(CornersOffset[index][0] * Width / 2, CornersOffset[index][1] * Height / 2) -
                        (index % 2 == 1 ? 
                            new Vector2(CornersOffset[index][0] * xSize.x, CornersOffset[index][1] * xSize.y) :
                            new Vector2(CornersOffset[index][0] * ySize.y, CornersOffset[index][1] * ySize.x));
                    for (int i = 0; i < 2; i++)
                    {
                        rectCorners[index][i] += (0.5f - Poivt[i]) * RectSize[i];
                    }
                }
                return rectCorners;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            xMoveTween.Restart(true, -1);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            xMoveTween.Pause();
            yMoveTween.Pause();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Auto-kill is off on every tween, so each one is killed here explicitly.
            xMoveTween.Kill();
            yMoveTween.Kill();
            xAlphaTween.Kill();
            yAlphaTween.Kill();
            xAlphaHideTween.Kill();
            yAlphaHideTween.Kill();
            xWidthTween.Kill();
            yHeightTween.Kill();
        }

        protected override void Awake()
        {
            // Each update of a move marks the graphic's vertices dirty so ModifyMesh runs again
            // with the new range.
            xMoveTween = DOTween.To(() => xRange, (pNewValue) => xRange = pNewValue, 1, xMoveTime).SetAutoKill(false).SetEase(DG.Tweening.Ease.Linear).OnUpdate(() => { graphic.SetVerticesDirty(); }).Pause();
            yMoveTween = DOTween.To(() => yRange, (pNewValue) => yRange = pNewValue, 1, yMoveTime).SetAutoKill(false).SetEase(DG.Tweening.Ease.Linear).OnUpdate(() => { graphic.SetVerticesDirty(); }).Pause();
            // Hide tweens run 255 to 0 and show tweens run 0 to 255 on the same alpha field, with
            // InQuart over the alpha time.
            xAlphaHideTween = DOTween.To(() => xAlpha, (pNewValue) => xAlpha = pNewValue, 0, xAlphaTime).SetAutoKill(false).SetEase(Ease.InQuart).Pause().ChangeStartValue(255);
            yAlphaHideTween = DOTween.To(() => yAlpha, (pNewValue) => yAlpha = pNewValue, 0, yAlphaTime).SetAutoKill(false).SetEase(Ease.InQuart).Pause().ChangeStartValue(255);
            xAlphaTween = DOTween.To(() => xAlpha, (pNewValue) => xAlpha = pNewValue, 255, xAlphaTime).SetAutoKill(false).SetEase(Ease.InQuart).Pause().ChangeStartValue(0);
            yAlphaTween = DOTween.To(() => yAlpha, (pNewValue) => yAlpha = pNewValue, 255, yAlphaTime).SetAutoKill(false).SetEase(Ease.InQuart).Pause().ChangeStartValue(0);

            // Length tweens use the curve as their ease and share the move duration.
            xWidthTween = DOTween.To(() => xWidth, (pNewValue) => xWidth = pNewValue, 1, xMoveTime).SetAutoKill(false).SetEase(xWidthCurve).Pause();
            yHeightTween = DOTween.To(() => yHeight, (pNewValue) => yHeight = pNewValue, 1, yMoveTime).SetAutoKill(false).SetEase(yWidthCurve).Pause();

            xMoveTween.OnPlay(() => 
            {
                xWidthTween.Restart(true, -1);
                xAlphaTween.Restart(true, -1);
                // The fade-out is delayed so it ends with the move: with xMoveTime 3 and
                // xAlphaTime 0.2 it starts at 2.8 s.
                xAlphaHideTween.Restart(true, xMoveTime - xAlphaTime);
            });
            xMoveTween.OnComplete(() =>
            {
                // A horizontal pass starts the vertical pass 0.5 s later, and its completion
                // restarts the horizontal pass after 3 s, so the cycle repeats.
                yMoveTween.Restart(true,0.5f);
            });

            yMoveTween.OnPlay(() =>
            {
                yHeightTween.Restart(true, -1);
                yAlphaTween.Restart(true, -1);
                yAlphaHideTween.Restart(true, yMoveTime - yAlphaTime);
            });
            yMoveTween.OnComplete(() =>
            {
                xMoveTween.Restart(true, 3);
            });
            xMoveTween.Restart(true, -1);
        }
    }

}
