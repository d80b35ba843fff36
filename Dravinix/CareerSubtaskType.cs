/// <summary>
/// Goals of a career mission; config names them.
/// </summary>
public enum CareerSubtaskType
{
    None,
    Victory,
    HpLimit,
    KillNum,
    TimeLimit,
    HitRate,
    Rank,
}
