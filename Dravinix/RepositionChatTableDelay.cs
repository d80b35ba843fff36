/*
 * Each time it is enabled, repositions the assigned table after 0.1 seconds, or skips it if no
 * table is set.
 */
using UnityEngine;

public class RepositionChatTableDelay : MonoBehaviour
{
    public UITableExtend uiTable;

    void OnEnable()
    {
        this.Invoke("Refresh", 0.1f);
    }

    void Refresh()
    {
        if(this.uiTable != null)
        {
            this.uiTable.Reposition();
        }
    }
}
