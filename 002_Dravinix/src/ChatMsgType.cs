/// <summary>
/// Chat channels.
/// </summary>
public enum ChatMsgType
{
    world,
    team,
    group,
}
