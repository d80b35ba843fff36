/*
 * Carries a text message body and an extra string. The constructor stores both as given, without
 * any checks.
 */
namespace RongCloud
{
    /// <summary>
    /// 文本消息。
    /// </summary>
    public class RCTextMessage : RCMessageContent
    {
        public RCTextMessage(string content, string extra)
        {
            this.content = content;
            this.extra = extra;
        }
        public string content { get; set; }
        public string extra { get; set; }
    }
}
