/// <summary>
/// Names of pages looked up through PageMgr.
/// </summary>
public static class PageNames
{
    public const string MainPage = "MainPage";
    public const string LuckyChestPage = "LuckyChestPage";
    public const string PlaneCardPage = "PlaneCardPage";
}
