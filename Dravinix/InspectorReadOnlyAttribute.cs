using System;

/// <summary>
/// Editor marker: shows a field in the inspector without letting it be edited. No effect at run time.
/// </summary>
public class InspectorReadOnlyAttribute : Attribute
{
    public InspectorReadOnlyAttribute(InspectorDiplayMode mode = default(InspectorDiplayMode))
    {
    }
}
