/*
 * Sets up the app at startup: loads the About asset, quits when Utility.Genuine is false, forces
 * quality level 6, fullscreen and landscape-only autorotation, and logs low-memory warnings. The
 * screen size read in Awake is the base for later resolution scaling, and Update keeps a running
 * frame-rate average.
 */
using IAP;
using Common;
using GameFramework;
using UnityEngine;

//  第一个执行的脚本
[DefaultExecutionOrder(int.MinValue)]
public class AppSettings : MonoBehaviour
{
    public static bool AppQuit;
    private int _screenWidth;
    private int _screenHeight;

    public static About About;

    // 由于TalkingData的SDK不开源，需要计算FPS
    private float _timeleft; // Left time for current interval

    public float UpdateInterval = 0.5f;

    private float _accum; // FPS accumulated over the interval

    private float _fps;

    private int _frames; // Frames drawn over the interval

    // Use this for initialization
    private void Awake()
    {
        About = Resources.Load<About>("About");

        if (!Utility.Genuine)
            Application.Quit();

        QualitySettings.SetQualityLevel(6);
        Debug.LogFormat("Quality : {0}", QualitySettings.names[QualitySettings.GetQualityLevel()]);

        // Captured once here, so every SetResolution(float) call scales from the startup size, not
        // from the last applied size.
        _screenWidth = Screen.width;
        _screenHeight = Screen.height;
        useGUILayout = false;
        Screen.fullScreen = true;

        AutoRotateScreen();

        Application.backgroundLoadingPriority = ThreadPriority.High;
        Application.lowMemory += ApplicationOnLowMemory;
    }

    private void OnDestroy()
    {
        Application.lowMemory -= ApplicationOnLowMemory;
    }

    public static void AutoRotateScreen()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer) return;

        // Only the two landscape orientations stay allowed; iPhone players return early and keep
        // their own settings.
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
    }

    public static void LockRotateScreen()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer) return;

        // All four flags off turns autorotation off entirely until AutoRotateScreen is called
        // again.
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
    }

    public void SetSleepTimeout(int sleepTimeout)
    {
        Screen.sleepTimeout = sleepTimeout;
    }

    public void SetResolution(float scale)
    {
        // Clamped to 0.5–1, then applied to the startup size: 1920x1080 at 0.75 gives 1440x810,
        // and 0.3 is raised to 0.5, giving 960x540.
        scale = Mathf.Clamp(scale, 0.5f, 1);
        SetResolution(Mathf.RoundToInt(_screenWidth * scale), Mathf.RoundToInt(_screenHeight * scale), true);
    }

    private void SetResolution(int width, int height, bool fullscreen)
    {
        StartCoroutine(Utility.SetResolution(width, height, fullscreen));
    }

    private void ApplicationOnLowMemory()
    {
        Debug.LogWarning("ApplicationOnLowMemory");
    }


    private void OnApplicationQuit()
    {
        AppQuit = true;
    }

    private void Update()
    {
        _timeleft -= Time.deltaTime;
        // Adds this frame's rate scaled by timeScale; 30 frames of 1/60 s at timeScale 1 sum to
        // 1800, so _fps becomes 60. Since _timeleft starts at 0, the first frame closes an
        // interval alone.
        _accum += Time.timeScale / Time.deltaTime;
        ++_frames;

        // Interval ended - start new interval
        if (_timeleft <= 0.0)
        {
            _fps = _accum / _frames;

            _timeleft = UpdateInterval;
            _accum = 0.0f;
            _frames = 0;
        }
    }
}
