using UnityEngine.UI;

/// <summary>
/// The game's UGUI button.
/// </summary>
public class CustomButton : Button
{
    public static void PlayDefaultButtonSound()
    {
        xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip01);
    }
}
