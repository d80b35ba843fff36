/*
 * An overlay page that can close itself and, when shown, can switch a sprite animation on or off.
 */
using UnityEngine;
using System.Collections;

public class MaskPage : BasePage
{
    public UISpriteAnimation anim;
    public UISprite animSprite;
    public void ClickClose()
    {
        Hide();
    }

    bool Circle
    {
        set { anim.enabled = value; animSprite.enabled = value; }
    }

    public override void OnCreate(Hashtable data)
    {

    }

    public override void OnBringIn(Hashtable data)
    {
        // Without the "circle" key, the animation keeps its previous state; the value must be a
        // boxed bool or the cast throws.
        if (data.ContainsKey("circle"))
        {
            Circle = (bool)data["circle"];
        }
    }
}
