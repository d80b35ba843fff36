// Stand-in for Unity's UnityEngine.Screen: a fixed-size landscape screen (SetResolution changes the size).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        /// <summary>
        /// dpi is always 160 here, whereas Unity reports the display's value, or 0 when it is
        /// unknown.
        /// </summary>
        public static float dpi { get { return 160f; } }
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class SleepTimeout
    {
        public const int SystemSetting = -2;
    }

    /// <summary>
    /// Resolution carries no fields here, whereas Unity's has a width, a height and a refresh rate.
    /// </summary>
    public struct Resolution { }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
}
