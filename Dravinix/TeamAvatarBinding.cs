/*
 * Splits a bound text value into back and front team sprite names, then optionally resizes both
 * sprites to their native size times a scale factor.
 */
using UnityEngine;

public class TeamAvatarBinding : EZData.TextBinding
{

    public UISprite sprite_F;

    public UISprite sprite_B;

    public bool makePixelPerfect = true;
    public float scale = 1f;
    protected override void ApplyNewValue(string newValue)
    {
        // Nothing changes unless both sprites are assigned and the value is non-empty.
        if (sprite_F != null && sprite_B != null && !string.IsNullOrEmpty(newValue))
        {
            // A three-character value pads its first digit for the back sprite, so "512" gives
            // Team_B_05 and Team_F_12. Longer values split their first four characters two and
            // two. One- or two-character values make Substring throw.
            if (newValue.Length == 3)
            {
                sprite_B.spriteName = "Team_B_0" + newValue.Substring(0, 1);
                sprite_F.spriteName = "Team_F_" + newValue.Substring(1, 2);
            }
            else
            {
                sprite_B.spriteName = "Team_B_" + newValue.Substring(0, 2);
                sprite_F.spriteName = "Team_F_" + newValue.Substring(2, 2);
            }

            if (makePixelPerfect)
            {
                sprite_F.MakePixelPerfect();
                // The scale multiplies the native size just set, so width 64 at scale 1.5 becomes
                // 96.
                sprite_F.width = Mathf.RoundToInt (sprite_F.width * scale);
                sprite_F.height = Mathf.RoundToInt (sprite_F.height * scale);
                sprite_B.MakePixelPerfect();
                sprite_B.width = Mathf.RoundToInt (sprite_B.width * scale);
                sprite_B.height = Mathf.RoundToInt (sprite_B.height * scale);
            }
        }
    }
}
