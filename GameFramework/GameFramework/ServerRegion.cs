namespace GameFramework
{
    /// <summary>
    /// The game server a build talks to. Mainland and ServerRegion_Chinese are other names of the
    /// China server (CN), Global of the international one (EN).
    /// </summary>
    public enum ServerRegion
    {
        CN,
        EN,
        GCN,
        Development,
        Production,
        Mainland = CN,
        ServerRegion_Chinese = CN,
        Global = EN,
    }
}
