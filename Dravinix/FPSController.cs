/*
 * Caps the frame rate at 30 or 60 fps, with vSync on every second or every frame.
 */
using UnityEngine;

public static class FPSController{

    public static void SetFPS30()
    {
        Application.targetFrameRate = 30;
        QualitySettings.vSyncCount = 2;
    }

    public static void SetFPS60()
    {
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 1;
    }

}
