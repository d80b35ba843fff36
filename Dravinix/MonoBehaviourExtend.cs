/*
 * Adds inspector context-menu items that lock a component against editing through hideFlags and
 * unlock it again.
 */
using UnityEngine;

public class MonoBehaviourExtend : MonoBehaviour
{
    [ContextMenu("Lock")]
    public void Lock()
    {
        hideFlags = HideFlags.NotEditable;
    }

    [ContextMenu("Unlock")]
    public void UnLock()
    {
        hideFlags = HideFlags.None;
    }
}
