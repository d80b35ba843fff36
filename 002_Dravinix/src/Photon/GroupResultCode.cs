namespace Photon.LoadBalancing.MasterServer.Group
{
    /// <summary>
    /// Result codes of the group requests.
    /// </summary>
    public static class GroupResultCode
    {
        public const int Ok = 0;
        public const int GroupNotExist = 1;
        public const int GroupIsFull = 2;
        public const int GroupIsMatching = 3;
    }
}
