// Stand-in for NGUI's UIPanel: the clip region of its widgets, shifted by the clip offset as the panel scrolls.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;

    // Centre (x, y) and size (z, w) of the clip region in the panel's space.
    public Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }
}
