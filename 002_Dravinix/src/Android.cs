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
}
