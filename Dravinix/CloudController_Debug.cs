/// <summary>
/// Cloud update setting of the quality levels: how many frames apart the clouds are refreshed.
/// </summary>
public static class CloudController_Debug
{
    public static int OptimizeFrame { get; private set; }

    public static void SetOptimizeFrame(int frames)
    {
        OptimizeFrame = frames;
    }
}
