// Stand-in for Unity's UnityEngine.Application: paths under one data folder, platform facts, quit, levels and log listeners.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();

        static string s_DataFolder;
        static LogCallback s_LegacyLogCallback;

        // The folder that the paths lie under; the host may set it (default ./GameData under the current directory).
        public static string DataFolder
        {
            get { return s_DataFolder ?? (s_DataFolder = Path.Combine(Directory.GetCurrentDirectory(), "GameData")); }
            set { s_DataFolder = value; }
        }
        static string Folder(string name)
        {
            string p = Path.Combine(DataFolder, name);
            Directory.CreateDirectory(p);
            return p;
        }
        public static string dataPath { get { return Folder("Data"); } }
        public static string persistentDataPath { get { return Folder("Persistent"); } }
        public static string streamingAssetsPath { get { return Folder(Path.Combine("Data", "StreamingAssets")); } }
        public static string temporaryCachePath { get { return Folder("Cache"); } }

        /// <summary>
        /// Always LinuxPlayer here, whatever system the host runs on; Unity reports the platform
        /// the player really runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        // The program runs as it was built; nothing here alters it afterwards.
        public static bool genuine { get { return true; } }
        public static string unityVersion { get { return "2018.4.0f1"; } }
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.game.app";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        /// <summary>
        /// Nothing in this stub ever raises this event, while Unity raises it when the device
        /// reports low memory.
        /// </summary>
        public static event LowMemoryCallback lowMemory;

        [Obsolete] public static void RegisterLogCallback(LogCallback handler) { s_LegacyLogCallback = handler; }
        internal static void CallLogCallbacks(string condition, string stackTrace, LogType type)
        {
            s_LegacyLogCallback?.Invoke(condition, stackTrace, type);
        }

        // Ends the run: scripts get OnApplicationQuit, PlayerPrefs are saved and EngineLoop.QuitRequested is set for the host.
        public static void Quit()
        {
            if (EngineLoop.QuitRequested) return;
            EngineLoop.QuitRequested = true;
            EngineLoop.SendAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // No browser here: the address is only logged.
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        [Obsolete] public static bool isLoadingLevel { get { return false; } }
        [Obsolete] public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        [Obsolete] public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        [Obsolete] public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish,
        Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
}
