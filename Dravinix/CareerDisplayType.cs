/// <summary>
/// What a career mission shows under its title; config names it.
/// </summary>
public enum CareerDisplayType
{
    BossLv,
    Enemy,
    Time,
    Wave,
}
