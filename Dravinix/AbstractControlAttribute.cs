using System;

/// <summary>
/// Names the mode that a page shows.
/// </summary>
public class AbstractControlAttribute : Attribute
{
    public AbstractControlAttribute(Type modeType)
    {
    }
}
