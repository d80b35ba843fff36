// Stand-in for NGUI's UICamera: the event camera of a UI; the last one enabled is the current one.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public delegate void OnScreenResize();

    public static UICamera current;
    public static OnScreenResize onScreenResize;

    public static Camera currentCamera { get { return current != null ? current.GetComponent<Camera>() : null; } }

    public static void TriggerOnScreenResize()
    {
        if (onScreenResize != null) onScreenResize();
    }

    void OnEnable() { current = this; }

    void OnDisable() { if (current == this) current = null; }
}
