// Stand-in for NGUI's UIRoot: the root of a UI, whose height in virtual pixels sets the UI's scale.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    public int activeHeight { get { return manualHeight; } }

    // Virtual pixels per screen pixel for the UI that holds go.
    public static float GetPixelSizeAdjustment(GameObject go)
    {
        UIRoot root = go != null ? go.GetComponentInParent<UIRoot>() : null;
        return root != null ? (float)root.activeHeight / Mathf.Max(1, Screen.height) : 1f;
    }
}
