// Stand-in for NGUI's UISprite: a widget drawing a named sprite of an atlas, optionally filled in part.
public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    public float fillAmount = 1f;

    // Takes the sprite's own size from the atlas.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (atlas == null) return;
        UISpriteData data = atlas.spriteList.Find(s => s.name == spriteName);
        if (data == null) return;
        width = data.width;
        height = data.height;
    }
}
