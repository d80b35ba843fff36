// Stand-in for NGUI's UIPanel: the draw depth and clip region of its widgets, the region shifted by the clip offset as the panel scrolls.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
    public int depth;

    // Asks for the panel's draw calls to be rebuilt; the stand-in draws nothing, so there is nothing to rebuild.
    public void SetDirty() { }

    // Centre (x, y) and size (z, w) of the clip region in the panel's space.
    public Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }
}
