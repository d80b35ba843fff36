/*
 * Extends the inherited brief player info with two timestamps, a common-friend count and a convId
 * string.
 */
namespace Dravinix {
    using UnityEngine;

    /// <summary>
    /// A小屋中的好友信息
    /// </summary>
    public class PlayerFriendInfo : PlayerBriefInfo
    {
        public double timestamp;
        public int commonFriendCount;
        public string convId;
        public double lastLoginTime;
    }
}
