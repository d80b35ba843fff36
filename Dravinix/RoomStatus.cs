/// <summary>
/// Room states valued 0 to 2, where Waiting is the default and Over is last.
/// </summary>
public enum RoomStatus
{
    Waiting,
    Matching,
    Over
}
