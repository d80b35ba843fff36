/// <summary>
/// ObbLoaded starts false and becomes true one frame into running the DownloadOBB coroutine.
/// </summary>
public static class ObbManager
{
    static ObbManager()
    {
        ObbLoaded = false;
    }

    public static bool ObbLoaded { get; private set; }

    public static System.Collections.IEnumerator DownloadOBB()
    {
        yield return null; // 保证本段流程会在Start执行后执行

        ObbLoaded = true;
    }
}
