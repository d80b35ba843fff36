// Stand-in for NGUI's UIAnchor: keeps its object at a side of the screen as seen by the UI camera.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Side side = Side.Center;

    void Update()
    {
        Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
        if (cam == null) return;
        float x = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? 0f : side == Side.TopRight || side == Side.Right || side == Side.BottomRight ? 1f : 0.5f;
        float y = side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? 1f : side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? 0f : 0.5f;
        Vector3 p = cam.ViewportToWorldPoint(new Vector3(x, y, 0f));
        transform.position = new Vector3(p.x, p.y, transform.position.z);
    }
}
