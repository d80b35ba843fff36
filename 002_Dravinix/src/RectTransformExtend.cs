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
}
