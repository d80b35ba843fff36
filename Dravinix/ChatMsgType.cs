/// <summary>
/// Chat channels, by the names the chat messages carry.
/// </summary>
public static class ChatMsgType
{
    public const string world = "world";
    public const string team = "team";
    public const string group = "group";
}
