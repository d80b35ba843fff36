using UnityEngine;

public static class NguiUtilsExtend
{
    /// <summary>
    /// Scrolls the view so that child is inside it.
    /// </summary>
    public static void RestrictWithinView_Scroll(UIScrollView scrollView, Transform child)
    {
        if (scrollView == null || child == null)
        {
            return;
        }
        var panel = scrollView.panel;
        Vector3 offset = -panel.cachedTransform.InverseTransformPoint(child.position);
        if (!scrollView.canMoveHorizontally) offset.x = panel.cachedTransform.localPosition.x;
        if (!scrollView.canMoveVertically) offset.y = panel.cachedTransform.localPosition.y;
        SpringPanel.Begin(panel.cachedGameObject, offset, 8f);
    }
}
