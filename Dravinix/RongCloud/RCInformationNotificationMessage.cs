/*
 * Holds a notification's message text and an extra string. The constructor sets both, and public
 * setters can change them later.
 */
namespace RongCloud
{
    /// <summary>
    /// 通知消息。
    /// </summary>
    public class RCInformationNotificationMessage : RCMessageContent
    {
        public RCInformationNotificationMessage(string message, string extra)
        {
            this.message = message;
            this.extra = extra;
        }
        public string message { get; set; }
        public string extra { get; set; }
    }
}
