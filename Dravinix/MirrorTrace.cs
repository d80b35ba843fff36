/// <summary>
/// The flight of a missile that another client simulates; MissileTrace keeps one beside its
/// LocalTrace.
/// </summary>
public class MirrorTrace
{
}
