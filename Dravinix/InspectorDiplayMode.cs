/// <summary>
/// When and how the inspector attributes show their member.
/// </summary>
public enum InspectorDiplayMode
{
    DisplayInPlayMode,
    OnlyReadInEditorInPlay,
    Overlap,
    ReadOnly,
    RoleSelection,
}
