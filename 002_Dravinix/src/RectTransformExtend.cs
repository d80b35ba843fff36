using UnityEngine;

public static class RectTransformExtend
{
    /// <summary>
    /// Screen point of a widget on an overlay canvas.
    /// </summary>
    public static Vector2 GetWidgetWorldPoint(RectTransform rectTransform)
    {
        return RectTransformUtility.WorldToScreenPoint(null, rectTransform.position);
    }
}
