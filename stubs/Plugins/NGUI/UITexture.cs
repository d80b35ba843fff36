// Stand-in for NGUI's UITexture: a widget drawing a texture, optionally filled in part.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public float fillAmount = 1f;

    // Takes the texture's own size.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mainTexture == null) return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}
