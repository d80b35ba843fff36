// Stand-in for NGUI's UITable: places its children in rows and columns sized by each child's widgets.
using UnityEngine;

public class UITable : UIWidgetContainer
{
    public int columns;
    public Vector2 padding = Vector2.zero;

    // Top to bottom, columns children per row (0: one column).
    public override void Reposition()
    {
        float x = 0, y = 0, rowHeight = 0;
        int col = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (hideInactive && !t.gameObject.activeSelf) continue;
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
            t.localPosition = new Vector3(x + padding.x - b.min.x, y - padding.y - b.max.y, t.localPosition.z);
            rowHeight = Mathf.Max(rowHeight, b.size.y + padding.y * 2);
            x += b.size.x + padding.x * 2;
            if (++col >= columns)
            {
                col = 0;
                x = 0;
                y -= rowHeight;
                rowHeight = 0;
            }
        }
    }
}
