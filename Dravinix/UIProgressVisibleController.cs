/*
 * Turns this object's UIWidget on or off each frame from a progress bar: on while the bar is not
 * full, or with invert only while it is full.
 */
using UnityEngine;

/// <summary>
/// 响应值的变化
/// </summary>
public class UIProgressVisibleController : MonoBehaviour
{
    public bool invert;
    public UIProgressBar progressBar;

    private UIWidget widget;

    void Awake()
    {
        widget = GetComponent<UIWidget>();
    }
    void Update()
    {
        if (progressBar != null)
        {
            if (!invert)
            {
                // Full means within 0.01 of 1, so 0.995 counts as full.
                widget.enabled = Mathf.Abs(1 - progressBar.value) > 0.01f;
            }
            else
            {
                widget.enabled = Mathf.Abs(1 - progressBar.value) < 0.01f;
            }
        }
    }
}
