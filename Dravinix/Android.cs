using System;
using System.Globalization;

/// <summary>
/// Device facts the game asks the system for.
/// </summary>
public static class Android
{
    /// <summary>
    /// Two-letter code of the device's country, e.g. "TW".
    /// </summary>
    public static string GetCountry()
    {
        return RegionInfo.CurrentRegion.TwoLetterISORegionName;
    }

    /// <summary>
    /// The system's own dialog needs the device; with none here it is only logged, and no button
    /// is ever reported to onClick.
    /// </summary>
    public static void ShowDialog(string title, string message, string negative, string positive, bool cancelable, Action<int> onClick)
    {
        UnityEngine.Debug.Log("Android dialog: " + title + " - " + message);
    }
}
