using System;

/// <summary>
/// Names the page that a mode belongs to.
/// </summary>
public class AbstractModeAttribute : Attribute
{
    public AbstractModeAttribute(Type pageType)
    {
    }
}
