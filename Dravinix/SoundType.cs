/// <summary>
/// Sound kinds valued 0 to 5, where fire is 0 and the default.
/// </summary>
public enum SoundType
{
    fire,
    die,
    expl,
    bomb,
    come,
    build
}
