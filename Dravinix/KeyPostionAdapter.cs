using Dravinix;
using UnityEngine;

/// <summary>
/// A HUD button the player may move: takes the position and size saved under its name.
/// </summary>
public class KeyPostionAdapter : MonoBehaviour
{
    public void ApplySettings()
    {
        Vector3 pos = Vector3.zero;
        float scale = 1;
        ProfileMgr.LocalSettings.GetSingleKeyPosition(name, ref pos, ref scale);
        RectTransform rt = GetComponent<RectTransform>();
        rt.anchoredPosition = pos;
        rt.localScale = new Vector3(scale, scale, scale);
    }
}
