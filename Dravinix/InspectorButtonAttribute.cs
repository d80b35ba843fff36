using System;

/// <summary>
/// Editor marker: puts a button in the inspector that calls the method. No effect at run time.
/// </summary>
public class InspectorButtonAttribute : Attribute
{
    public InspectorButtonAttribute(InspectorDiplayMode mode = default(InspectorDiplayMode), string name = "")
    {
    }

    public InspectorButtonAttribute(string name)
    {
    }
}
