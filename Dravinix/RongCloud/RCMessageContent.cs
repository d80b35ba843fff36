namespace RongCloud
{
    /// <summary>
    /// 消息。
    /// </summary>
    public abstract class RCMessageContent
    {
        /// <summary>
        /// Sets nothing, so senderUserInfo stays null until a caller assigns it.
        /// </summary>
        protected RCMessageContent()
        {
        }
        /// <summary>
        /// 发送方的 id 和头像。
        /// </summary>
        public RCUserInfo senderUserInfo { get; set; }
    }
}
