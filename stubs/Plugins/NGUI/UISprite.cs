// Stand-in for NGUI's UISprite: a widget drawing a named sprite of an atlas, optionally filled in part.
public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    public float fillAmount = 1f;
}
