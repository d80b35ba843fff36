// Stand-in for NGUI's NGUIMath: widget bounds and the spring step of scrolling panels.
using UnityEngine;

public static class NGUIMath
{
    // World-space bounds of the active widgets under trans.
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        return Enclose(trans, null);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return Enclose(trans, trans);
    }

    // Bounds of the active widgets under content, in the space of relativeTo.
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        return Enclose(content, relativeTo);
    }

    static Bounds Enclose(Transform content, Transform space)
    {
        UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
        bool any = false;
        Bounds b = new Bounds(space == null ? content.position : Vector3.zero, Vector3.zero);
        foreach (UIWidget w in widgets)
        {
            if (!w.enabled) continue;
            for (int i = 0; i < 4; i++)
            {
                Vector3 p = w.transform.TransformPoint(new Vector3((i % 2 - 0.5f) * w.width, (i / 2 - 0.5f) * w.height, 0));
                if (space != null) p = space.InverseTransformPoint(p);
                if (any) b.Encapsulate(p);
                else { b = new Bounds(p, Vector3.zero); any = true; }
            }
        }
        return b;
    }

    // Moves from towards to as a spring of this strength would in deltaTime.
    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        float step = Mathf.Clamp01(0.001f * strength);
        return Vector3.Lerp(from, to, 1f - Mathf.Pow(1f - step, Mathf.Min(deltaTime, 1f) * 1000f));
    }
}
