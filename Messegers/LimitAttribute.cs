using System;

/// <summary>
/// Editor marker: the inspector keeps the number at or above min. No effect at run time.
/// </summary>
public class LimitAttribute : Attribute
{
    public LimitAttribute(float min)
    {
    }
}
