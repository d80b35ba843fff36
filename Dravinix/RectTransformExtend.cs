using UnityEngine;

public static class RectTransformExtend
{
    /// <summary>
    /// Screen point of a widget on an overlay canvas.
    /// </summary>
    public static Vector2 GetWidgetWorldPoint(this RectTransform rectTransform)
    {
        return RectTransformUtility.WorldToScreenPoint(null, rectTransform.position);
    }

    /// <summary>
    /// A world point in the widget's local space.
    /// </summary>
    public static Vector3 GetWorldPointInWidget(this RectTransform rectTransform, Vector3 worldPoint)
    {
        return rectTransform.InverseTransformPoint(worldPoint);
    }

    public static float Width(this RectTransform rectTransform)
    {
        return rectTransform.rect.width;
    }

    public static float Height(this RectTransform rectTransform)
    {
        return rectTransform.rect.height;
    }

    /// <summary>
    /// Sets the edges of a stretched rect against its parent, as the inspector's Left, Right, Top
    /// and Bottom.
    /// </summary>
    public static void Set(this RectTransform rectTransform, float left, float right, float top, float bottom)
    {
        rectTransform.offsetMin = new Vector2(left, bottom);
        rectTransform.offsetMax = new Vector2(-right, -top);
    }
}
