// Stand-in for Unity's UnityEngine.Time: frame time, advanced by EngineLoop by a fixed step each frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static int captureFramerate { get; set; }
        public static float timeSinceLevelLoad { get { return time - EngineLoop.s_LevelLoadTime; } }
        // Simulated: real time runs at the fixed frame step too, so runs and tests repeat exactly.
        public static float realtimeSinceStartup { get { return unscaledTime; } }
    }
}
