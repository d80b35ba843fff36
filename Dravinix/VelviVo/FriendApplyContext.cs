namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// One friend request of another player: accepting (1) or refusing (2) goes to the server,
    /// whose answer brings the new lists.
    /// </summary>
    public class FriendApplyContext : FriendContext
    {
        public void OnTapAccept()
        {
            ProfileMgr.FriendSysProfile.HandleFriendApply(playerId, 1);
        }

        public void OnTapRefuse()
        {
            ProfileMgr.FriendSysProfile.HandleFriendApply(playerId, 2);
        }
    }
}
