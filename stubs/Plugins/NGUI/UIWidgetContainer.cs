// Stand-in for NGUI's UIWidgetContainer: base of UIGrid and UITable, which lay out their children on Start and when repositionNow is set.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
    public bool hideInactive = true;
    public bool repositionNow;

    protected virtual void Start() { Reposition(); }

    protected virtual void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public abstract void Reposition();
}
