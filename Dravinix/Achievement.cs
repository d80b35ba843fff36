/// <summary>
/// Value record tying a string id and an unlock type to integer condition and reward values.
/// </summary>
public struct Achievement
{
    public string id;
    public AchievementUnlockType type;
    public int condition;
    public int reward;
}
