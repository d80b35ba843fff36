using UnityEngine;

/// <summary>
/// Marks a button, and what lies under it, as one a tap on which does or does not close the open
/// bubble.
/// </summary>
public class BubbleFlag : MonoBehaviour
{
    public bool hideOnClickMe = true;
}
