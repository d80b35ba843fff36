using UnityEngine;

/// <summary>
/// Size of the NGUI root in UI units, as LoadingRootManager gives it for the loading UI.
/// </summary>
public class UIRootManager : MonoSingleton<UIRootManager>
{
    /// <summary>
    /// Width the UI is laid out for.
    /// </summary>
    public const int DesignWidth = 1920;

    public UIRoot root;

    public int ActiveHeight
    {
        get
        {
            if (root == null)
            {
                root = FindObjectOfType<UIRoot>();
            }
            return root != null ? root.activeHeight : Screen.height;
        }
    }

    public int ActiveWidth
    {
        get { return Mathf.RoundToInt(ActiveHeight * (float)Screen.width / Screen.height); }
    }

    /// <summary>
    /// Root height that shows DesignWidth across a screen of the aspect (width / height).
    /// </summary>
    public static int CalcManualHeight(float aspect)
    {
        return Mathf.RoundToInt(DesignWidth / aspect);
    }
}
