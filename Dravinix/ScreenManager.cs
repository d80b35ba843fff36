/*
 * Saves the screen size once in Start and scales from that saved size, so repeated scale calls do
 * not build on each other.
 */
using UnityEngine;

public class ScreenManager : MonoSingleton<ScreenManager> {

    public int ScreenWidth { private set; get; }

    public int ScreenHeigh { private set; get; }

    void Start()
    {
        ScreenWidth = Screen.width;
        ScreenHeigh = Screen.height;
    }

    public void ScaleScreenSize(float scale)
    {
        // With a saved size of 1920x1080 and a scale of 0.5, this asks for 960x540 in fullscreen.
        int screenW = Mathf.RoundToInt(ScreenWidth * scale);
        int screenH = Mathf.RoundToInt(ScreenHeigh * scale);
        Screen.SetResolution(screenW, screenH, true);
    }

    public override void Release()
    {

    }
}
