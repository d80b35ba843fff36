/*
 * Scrolls an NGUI scroll view until a child is in view, springing the view toward the child's
 * negated position in view space and leaving locked axes where they are.
 */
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
        Transform view = scrollView.transform;
        // A child at (0, -400) in view space gives a target of (0, 400).
        Vector3 offset = -view.InverseTransformPoint(child.position);
        // A locked axis keeps its current local position, so it does not move.
        if (!scrollView.canMoveHorizontally) offset.x = view.localPosition.x;
        if (!scrollView.canMoveVertically) offset.y = view.localPosition.y;
        SpringPanel.Begin(scrollView.gameObject, offset, 13f);
    }
}
