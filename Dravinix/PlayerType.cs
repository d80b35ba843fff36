/// <summary>
/// Player relation kinds with implicit values, where NULL is 0, so an unset value reads as NULL.
/// </summary>
public enum PlayerType
{
    NULL,
    Enemy,
    Friend
}
