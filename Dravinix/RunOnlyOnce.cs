/// <summary>
/// 应用程序启动后仅执行一次的内容
/// </summary>
public static class RunOnlyOnce
{
    /// <summary>
    /// 新推送的飞机
    /// </summary>
    public static bool NewPushPlane = false;
    /// <summary>
    /// A static value that lasts for the whole app session and is not reset.
    /// </summary>
    public static bool ShopTipShow = true;
}
