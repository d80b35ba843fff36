// Stand-in for LeanCloud's AVClient: only the region setting of its configuration is used.
namespace LeanCloud
{
    public static class AVClient
    {
        public struct Configuration
        {
            public enum AVRegion { Public_East_China }
        }
    }
}
