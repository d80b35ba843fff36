/// <summary>
/// Team sides with explicit values: Blue is 0 and the default, Red is 1 and NULL is 2.
/// </summary>
public enum Camps
{
    Blue = 0,
    Red = 1,
    NULL = 2
}
