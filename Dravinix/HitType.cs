/// <summary>
/// How a unit was hit, sent with its damage.
/// </summary>
public enum HitType : byte
{
    MeleeAttackAura,
}
