/*
 * Fills four padding values from a table of named insets. SafeArea uses the entry for the given
 * key only when IsIPhoneX matches the current screen and the key exists. Otherwise it writes the
 * "Default" entry, so the ref values are overwritten in every case.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CanvasPaddingHelper {
    public static void SafeArea(ref int top, ref int bottom, ref int left, ref int right, string key = "Default")
    {
        if (IsIPhoneX() && areaData.ContainsKey(key))
        {
            SetDate(ref top, ref bottom, ref left, ref right, key);
        }
        else
        {
            SetDate(ref top, ref bottom, ref left, ref right);
        }
    }

    /// <summary>
    /// 是否是iphoneX机型，根据不同机型需要调整
    /// </summary>
    /// <returns></returns>
    public static bool IsIPhoneX()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Only these exact width and height pairs, in this orientation, return true; the same
            // sizes with width and height swapped give false.
            return (Screen.width == 2688 && Screen.height == 1242) || (Screen.width == 2436 && Screen.height == 1125);
        }
        else
        {
            return false;
        }
    }

    #region SafeArea少许逻辑
    private static Dictionary<string, Vector4> areaData = new Dictionary<string, Vector4>()
    {
        {"Default", new Vector4(0f, 0f, 0f, 0f)},
        {"Main", new Vector4(85f, 85f, 0f, 38f)},
        {"Avatar", new Vector4(85f, 0f, 0f, 0f)},
        {"Currency", new Vector4(0f, 85f, 0f, 0f)},
        {"Score", new Vector4(85f, 0f, 0f, 0f)},
        {"Network", new Vector4(85f, 0f, 0f, 0f)},
        {"MiniMap", new Vector4(0f, 85f, 0f, 0f)},
        {"Status", new Vector4(0f, 0f, 0f, 28f)},
        {"BackBtn", new Vector4(0f, 0f, 0f, 28f)},
    };

    /// <summary>
    /// Vector4 components map as x to left, y to right, z to top, w to bottom, so "Main"
    /// (85,85,0,38) gives left 85, right 85, top 0, bottom 38.
    /// </summary>
    private static void SetDate(ref int top, ref int bottom, ref int left, ref int right, string key = "Default")
    {
        left = Mathf.FloorToInt(areaData[key][0]);
        right = Mathf.FloorToInt(areaData[key][1]);
        top = Mathf.FloorToInt(areaData[key][2]);
        bottom = Mathf.FloorToInt(areaData[key][3]);
    }
    #endregion
}
