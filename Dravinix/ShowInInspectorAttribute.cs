using System;

/// <summary>
/// Editor marker: shows a non-serialized member in the inspector under a label and colour. It has no
/// effect at run time.
/// </summary>
public class ShowInInspectorAttribute : Attribute
{
    public ShowInInspectorAttribute(string name = "", AttributeColor color = default(AttributeColor), bool readOnly = false)
    {
    }

    public ShowInInspectorAttribute(AttributeColor color)
    {
    }
}
