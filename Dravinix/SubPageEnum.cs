/// <summary>
/// Tab numbers of RoomListAndChatPage, passed as its "SubPage".
/// </summary>
public enum SubPageEnum
{
    Team = 2,
}
