/// <summary>
/// Server regions with implicit values, where China is 0 and therefore the default.
/// </summary>
public enum CloudServerRegion
{
    China,
    American
}
