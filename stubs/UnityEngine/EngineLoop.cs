// Stand-in for Unity's player loop (no counterpart in Unity's API): the host program and tests drive frames with it.
//   EngineLoop.RegisterScene(string name, Action build)  - a scene by name (build index = order of registration);
//                                                          build() creates its objects; SceneManager.LoadScene(name) runs it.
//   EngineLoop.FrameStep                                 - seconds one frame advances Time by (default 1/30).
//   EngineLoop.RunFrame() / RunFrames(int n)             - one frame: pending scene loads, finished web requests, work posted to
//                                                          the main thread's context, Start, FixedUpdate, trigger contacts, Update,
//                                                          Invoke, coroutines, LateUpdate,
//                                                          end of frame, Destroy.
//   EngineLoop.QuitRequested                             - set once Application.Quit() was called.
//   EngineLoop.Acceleration / EngineLoop.Touches         - the device's tilt and the fingers on its screen, as the host gives
//                                                          them (what Input reads).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<(MonoBehaviour mb, string method, float due, float rate)> s_Invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float due)> s_Destroys = new List<(Object, float)>();
        static readonly List<Func<bool>> s_Polls = new List<Func<bool>>();
        static readonly UnitySynchronizationContext s_Context = new UnitySynchronizationContext();
        static bool s_InFrame, s_Initialized;
        static float s_FixedAcc;
        internal static float s_LevelLoadTime;

        public static float FrameStep { get; set; } = 1f / 30f;
        public static bool QuitRequested { get; internal set; }
        public static Vector3 Acceleration { get; set; }
        public static Touch[] Touches { get; set; } = new Touch[0];

        public static void RegisterScene(string name, Action build)
        {
            s_Scenes.RemoveAll(s => s.name == name);
            s_Scenes.Add((name, build));
        }
        internal static Action SceneBuilder(string name) { return s_Scenes.Find(s => s.name == name).build; }
        internal static int SceneIndex(string name) { return s_Scenes.FindIndex(s => s.name == name); }
        internal static string SceneName(int index) { return index >= 0 && index < s_Scenes.Count ? s_Scenes[index].name : "#" + index; }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }

        public static void RunFrame()
        {
            s_InFrame = true;
            s_Context.Install();
            try
            {
                if (!s_Initialized) RunInitializers(RuntimeInitializeLoadType.BeforeSceneLoad);
                SceneManager.ProcessPending();
                foreach (Func<bool> p in s_Polls.ToArray()) if (p()) s_Polls.Remove(p);
                s_Context.Execute();
                if (!s_Initialized) { s_Initialized = true; RunInitializers(RuntimeInitializeLoadType.AfterSceneLoad); }
                float step = FrameStep, dt = step * Time.timeScale, fdt = Time.fixedDeltaTime;
                Time.unscaledDeltaTime = step;
                Time.unscaledTime += step;
                Time.time += dt;
                Time.frameCount++;
                s_FixedAcc += dt;
                while (fdt > 0f && s_FixedAcc >= fdt)
                {
                    s_FixedAcc -= fdt;
                    Time.deltaTime = fdt;
                    Each("FixedUpdate");
                }
                Physics.Simulate();
                Time.deltaTime = dt;
                Each("Update");
                RunInvokes();
                Coroutines(Coroutine.Phase.Update);
                Flush();
                Each("LateUpdate");
                Flush();
                Coroutines(Coroutine.Phase.EndOfFrame);
                Flush();
            }
            finally { s_InFrame = false; }
        }

        // Scripts in execution order (DefaultExecutionOrder, then the order they were added).
        internal static void Register(MonoBehaviour mb)
        {
            DefaultExecutionOrder o = (DefaultExecutionOrder)Attribute.GetCustomAttribute(mb.GetType(), typeof(DefaultExecutionOrder));
            mb.m_Order = o?.order ?? 0;
            // An awaited task goes on on the thread pool here, and may add a script there.
            lock (s_Behaviours) s_Behaviours.Insert(s_Behaviours.FindLastIndex(b => b.m_Order <= mb.m_Order) + 1, mb);
        }
        internal static void Unregister(MonoBehaviour mb)
        {
            lock (s_Behaviours) s_Behaviours.Remove(mb);
            s_Invokes.RemoveAll(v => v.mb == mb);
        }

        static MonoBehaviour[] Behaviours() { lock (s_Behaviours) return s_Behaviours.ToArray(); }

        static void Each(string message)
        {
            MonoBehaviour[] all = Behaviours();
            foreach (MonoBehaviour mb in all)
                if (mb.m_ActiveAndEnabled && !mb.m_Started) { mb.m_Started = true; Messages.Send(mb, "Start"); }
            foreach (MonoBehaviour mb in all)
                if (mb.m_ActiveAndEnabled && mb.m_Started) Messages.Send(mb, message);
        }

        // Sends a message to every live script (OnApplicationQuit, OnApplicationPause ...).
        internal static void SendAll(string message, object arg = null)
        {
            foreach (MonoBehaviour mb in Behaviours()) if (!mb.m_Destroyed) Messages.Send(mb, message, arg, arg != null);
        }

        static void Coroutines(Coroutine.Phase phase)
        {
            foreach (MonoBehaviour mb in Behaviours())
                foreach (Coroutine c in mb.m_Coroutines.ToArray()) c.Step(phase);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            s_Invokes.Add((mb, method, Time.time + time, rate));
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { s_Invokes.RemoveAll(v => v.mb == mb && (method == null || v.method == method)); }
        internal static bool IsInvoking(MonoBehaviour mb, string method) { return s_Invokes.Exists(v => v.mb == mb && (method == null || v.method == method)); }

        static void RunInvokes()
        {
            foreach (var v in s_Invokes.ToArray())
            {
                if (v.due > Time.time || !s_Invokes.Remove(v)) continue;
                if (v.rate > 0f) s_Invokes.Add((v.mb, v.method, v.due + v.rate, v.rate));
                if (!Messages.Send(v.mb, v.method)) Debug.LogError("Trying to Invoke method: " + v.mb.GetType().Name + "." + v.method + " couldn't be called.");
            }
        }

        // A check run at the start of each frame until it returns true (web requests finishing).
        internal static void AddPoll(Func<bool> poll) { s_Polls.Add(poll); }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t <= 0f && !s_InFrame) obj.DestroyNow();
            else s_Destroys.Add((obj, Time.time + t));
        }

        static void Flush()
        {
            foreach (var d in s_Destroys.ToArray())
                if (d.due <= Time.time && s_Destroys.Remove(d)) d.obj.DestroyNow();
        }

        // Static methods marked [RuntimeInitializeOnLoadMethod] in the loaded assemblies.
        static void RunInitializers(RuntimeInitializeLoadType when)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic || a.GetName().Name.StartsWith("System") || a.GetName().Name.StartsWith("Microsoft")) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                foreach (Type t in types)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        RuntimeInitializeOnLoadMethodAttribute r = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (r == null || r.loadType != when) continue;
                        try { m.Invoke(null, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                    }
            }
        }
    }
}
