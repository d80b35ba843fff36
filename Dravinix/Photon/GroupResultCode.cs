namespace Photon.LoadBalancing.MasterServer.Group
{
    /// <summary>
    /// Result codes of the group requests.
    /// </summary>
    public static class GroupResultCode
    {
        /// <summary>
        /// The request never reached the server: no connection, or it could not be sent.
        /// </summary>
        public const int NotSent = -1;
        public const int Ok = 0;
        public const int GroupNotExist = 1;
        public const int GroupIsFull = 2;
        public const int GroupIsMatching = 3;
        /// <summary>
        /// This client is in a group already, so it makes or joins no other.
        /// </summary>
        public const int AlreadyInGroup = 255;
    }
}
