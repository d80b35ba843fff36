// Stand-in for NGUI's UIScrollView: content scrolled inside its panel and kept within the panel's clip region.
// Compiled with the game beside SpringPanel, through which it springs.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }

    public Movement movement = Movement.Horizontal;
    UIPanel mPanel;

    public UIPanel panel { get { return mPanel != null ? mPanel : (mPanel = GetComponent<UIPanel>()); } }

    // True while a touch drags the content; the stand-in receives no drags.
    public bool isDragging { get { return false; } }

    public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    // Moves the content back inside the clip region along the directions it scrolls (content smaller than the view keeps to its left and top edges).
    public bool RestrictWithinBounds(bool instant, bool horizontal = true, bool vertical = true)
    {
        if (panel == null) return false;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
        Vector4 clip = panel.finalClipRegion;
        Vector3 offset = Vector3.zero;
        if (horizontal && canMoveHorizontally) offset.x = Constrain(b.min.x, b.max.x, clip.x - clip.z / 2, clip.x + clip.z / 2, true);
        if (vertical && canMoveVertically) offset.y = Constrain(b.min.y, b.max.y, clip.y - clip.w / 2, clip.y + clip.w / 2, false);
        if (offset.sqrMagnitude < 0.1f) return false;
        if (instant)
        {
            transform.localPosition += offset;
            panel.clipOffset -= new Vector2(offset.x, offset.y);
        }
        else SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
        return true;
    }

    static float Constrain(float min, float max, float viewMin, float viewMax, bool alignMin)
    {
        if (max - min < viewMax - viewMin) return alignMin ? viewMin - min : viewMax - max;
        if (min > viewMin) return viewMin - min;
        if (max < viewMax) return viewMax - max;
        return 0;
    }
}
