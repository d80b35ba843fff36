/*
 * Switches the screen between a locked orientation and landscape-only auto rotation. The class
 * carries XLua's Hotfix attribute, so its methods can be patched from Lua.
 */
using MyDebug;
using UnityEngine;
using XLua;

[Hotfix]
public class ScreenAutoRotateManager : MonoSingleton<ScreenAutoRotateManager>
{

    public void FixedScreenOrientation()
    {
        // Reads the current orientation first, then turns off every auto-rotate flag and assigns
        // the orientation back, which pins the screen where it is.
        ScreenOrientation temp = Screen.orientation;
        MyDebug.Debug.Log("orientation : " + temp);
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.orientation = temp;
    }

    public void AutoRotateScreenOrientation()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;

    }

    public override void Release()
    {
    }
}
