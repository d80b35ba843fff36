/*
 * Adds ScrollRect extension methods that tween the scroll position with DOTween so a chosen item
 * comes into view. Move2TargetPosition works from the offset between a target RectTransform and
 * the viewport. MoveTargetToViewportInLoopList derives the item position from its index and a
 * fixed item size. Both stop current scroll inertia first and clamp the end position to the 0–1
 * normalized range.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class ScrollRectExtend
{


    /// <summary>
    /// 移动到指定目标
    /// </summary>
    /// <param name="offset">偏移量</param>
    public static ScrollRect Move2TargetPosition(this ScrollRect scroll, RectTransform target, float SmoothTime = 0.5f, bool moveIfView = false,Vector2 offset = default(Vector2),Ease ease = Ease.Linear)
    {
        scroll.StopMovement();
        var Viewport = scroll.viewport;
        var Content = scroll.content;
        var Canvas = scroll.transform as RectTransform;
        // Returns without moving when the target already lies fully inside the viewport, unless
        // moveIfView is set.
        if (!moveIfView && VelviVo.PageHepler.ContainRectFully(Viewport, target)) {
            return scroll;
        } 
        var V3_Target = Canvas.GetWorldPointInWidget(target.GetWidgetWorldPoint());
        var V3_Viewport = Canvas.GetWorldPointInWidget(Viewport.GetWidgetWorldPoint());
        // Both points go through the same conversion, so their difference is the displacement from
        // target to viewport in one space; offset is then added.
        var V3_Sub = V3_Viewport - V3_Target;
        var V2_Target = (Vector2)V3_Sub + offset;
        // The reciprocal of the scrollable range turns that displacement into a normalized change,
        // e.g. content 1000 wide in a 400 viewport gives a 600 range, so 150 units become 0.25.
        var bgSize = new Vector2(1 / (Content.Width() - Viewport.Width()), 1 / (Content.Height() - Viewport.Height()));
        var V2_Mov = Vector2.Scale(V2_Target, bgSize);
        V2_Mov = scroll.normalizedPosition - V2_Mov;
        //clampZone
        V2_Mov.x = Mathf.Clamp01(V2_Mov.x);
        V2_Mov.y = Mathf.Clamp01(V2_Mov.y);
        scroll.DONormalizedPos(V2_Mov, SmoothTime).SetEase(ease).SetAutoKill();
        return scroll;
    }

    /// <summary>
    /// 循环列表定位指定训话到视口位置
    /// </summary>
    /// <param name="scroll">滚动体</param>
    /// <param name="targetIndex">目标下标</param>
    /// <param name="childSize">目标宽高</param>
    /// <param name="padding">内间距</param>
    /// <param name="smoothTime">定位时间</param>
    /// <param name="moveIfView">可视是否继续移动</param>
    public static void MoveTargetToViewportInLoopList(this ScrollRect scroll, int targetIndex, Vector2 childSize, Vector2 padding, float smoothTime, bool moveIfView=false, Ease ease = Ease.Linear)
    {
        if (targetIndex < 0)
        {
            return;
        }
        scroll.StopMovement();         
        Vector2 viewportSize = scroll.viewport.rect.size;
        Vector2 contentSize = scroll.content.rect.size;
        Vector2 expandSize = contentSize - viewportSize;
        float targetPosFactor = 0;
        float normalizedPositionFactor = 1;


        // Only single-axis scroll rects are handled; one scrolling on both axes, or on neither, is
        // left where it is.
        if (scroll.horizontal && scroll.vertical) {
            return;
        }

        if (scroll.horizontal)
        {                
            float targetPos = targetIndex * childSize.x + padding.x;
            
            // Taking at least zero keeps the range non-negative when the content is
            // shorter than the viewport.
            float expandY = Mathf.Max(expandSize.x, 0);
            
            float currentPos = scroll.horizontalNormalizedPosition * expandY;
            
            // Dividing by at least 1 keeps the factor finite when the content fits; e.g. index 5,
            // item width 100 and padding 10 give 510, and a 1500 range gives 0.34.
            targetPosFactor = targetPos / Mathf.Max(expandY, 1);


            // The move is skipped when the target is within one viewport width of the current
            // position, unless moveIfView is set.
            if (!moveIfView && Mathf.Abs(targetPos - currentPos) < viewportSize.x)
            {
                return;
            }

            targetPosFactor = Mathf.Clamp01(targetPosFactor);               

            scroll.DOHorizontalNormalizedPos(targetPosFactor, smoothTime).SetEase(ease).SetAutoKill();               

        }
        else if (scroll.vertical)
        {
            float targetPos = targetIndex * childSize.y + padding.y;

            float expandY = Mathf.Max(expandSize.y, 0);
            
            // Vertical normalized position 1 is the top, so distances from the top use 1 minus it;
            // e.g. target 510 in a 1500 range gives (1500 − 510) / 1500 = 0.66.
            float currentPos = (1 - scroll.verticalNormalizedPosition) * expandY;
            
            normalizedPositionFactor = (expandY - targetPos) / Mathf.Max(expandY, 1);

            if (!moveIfView && Mathf.Abs(targetPos - currentPos) < viewportSize.y)
            {
                return;
            }

            normalizedPositionFactor = Mathf.Clamp01(normalizedPositionFactor);

            scroll.DOVerticalNormalizedPos(normalizedPositionFactor, smoothTime).SetEase(ease).SetAutoKill();

        }
    }

}
