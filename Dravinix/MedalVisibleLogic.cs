/*
 * A binding that sizes a sprite from a bool: true gives the narrow width and false the full width.
 */
using EZData;
using UnityEngine;

public class MedalVisibleLogic : BooleanBinding
{
    public UISprite sprite;
    public float fullWidth = 935f;
    public float noFullWidth = 435f;

    protected override void ApplyNewValue(bool newValue)
    {
        if (newValue)
        {
            // Widths are rounded up, so 435.2 becomes 436.
            sprite.width = Mathf.CeilToInt(noFullWidth);
        }
        else
        {
            sprite.width = Mathf.CeilToInt(fullWidth);
        }
    }
}
