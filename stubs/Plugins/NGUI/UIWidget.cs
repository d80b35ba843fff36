// Stand-in for NGUI's UIWidget: a UI element with colour, alpha and size (pivot at its centre).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha { get { return color.a; } set { color.a = value; } }

    public bool isVisible { get { return enabled && gameObject.activeInHierarchy && color.a > 0.001f; } }

    // Snaps the position to whole pixels.
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }
}
