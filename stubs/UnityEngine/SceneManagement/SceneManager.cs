// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: loads the scenes that EngineLoop.RegisterScene gave, at the next frame.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly List<SceneData> s_Loaded = new List<SceneData>();
        static SceneData s_Active, s_Building;
        internal static readonly SceneData DontDestroyScene = new SceneData { m_Name = "DontDestroyOnLoad", m_BuildIndex = -1, m_Loaded = true };
        // Loads and unloads asked for, done at the start of the next frame.
        static readonly List<(string name, LoadSceneMode mode, SceneData unload, AsyncOperation op)> s_Pending = new List<(string, LoadSceneMode, SceneData, AsyncOperation)>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        // The scene new objects go to (a scene being built first).
        internal static SceneData ActiveData
        {
            get { return s_Building ?? s_Active ?? (s_Active = Add(new SceneData { m_Name = "", m_BuildIndex = -1, m_Loaded = true })); }
        }

        static SceneData Add(SceneData d) { s_Loaded.Add(d); return d; }

        public static Scene GetActiveScene() { return new Scene(ActiveData); }
        public static Scene GetSceneByName(string name) { return new Scene(s_Loaded.Find(d => d.m_Name == name)); }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded || !s_Loaded.Contains(scene.m_Data)) return false;
            s_Active = scene.m_Data;
            return true;
        }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(EngineLoop.SceneName(sceneBuildIndex), LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(EngineLoop.SceneName(sceneBuildIndex), LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (EngineLoop.SceneBuilder(sceneName) == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            s_Pending.Add((sceneName, mode, null, op));
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // The last loaded scene can be unloaded here, whereas Unity refuses to unload the only
            // loaded scene.
            if (!scene.isLoaded) return null;
            AsyncOperation op = new AsyncOperation();
            s_Pending.Add((null, LoadSceneMode.Single, scene.m_Data, op));
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }

        // Called by EngineLoop at the start of each frame.
        internal static void ProcessPending()
        {
            while (s_Pending.Count > 0)
            {
                var p = s_Pending[0];
                s_Pending.RemoveAt(0);
                if (p.unload != null) Unload(p.unload);
                else Load(p.name, p.mode);
                // Every queued load or unload finishes in this one call, so each operation
                // completes at the first frame after the request, whereas Unity's asynchronous
                // loads may span several frames.
                p.op.Complete();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single) foreach (SceneData d in s_Loaded.ToArray()) Unload(d);
            SceneData scene = Add(new SceneData { m_Name = name, m_BuildIndex = EngineLoop.SceneIndex(name) });
            if (mode == LoadSceneMode.Single || s_Active == null) s_Active = scene;
            s_Building = scene;
            try { EngineLoop.SceneBuilder(name)(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { s_Building = null; }
            scene.m_Loaded = true;
            if (mode == LoadSceneMode.Single) EngineLoop.s_LevelLoadTime = Time.time;
            try { sceneLoaded?.Invoke(new Scene(scene), mode); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void Unload(SceneData d)
        {
            foreach (GameObject go in new Scene(d).GetRootGameObjects()) go.DestroyNow();
            d.m_Loaded = false;
            s_Loaded.Remove(d);
            if (s_Active == d) s_Active = s_Loaded.Count > 0 ? s_Loaded[0] : null;
            try { if (d.m_Name != "") sceneUnloaded?.Invoke(new Scene(d)); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
