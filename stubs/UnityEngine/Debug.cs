// Stand-in for Unity's UnityEngine.Debug: writes log lines to the console and hands them to Application's log listeners.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always true in this stub, unlike Unity, which gives false in a non-development player
        /// build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Write(LogType.Log, message); }
        /// <summary>
        /// The context object is dropped, here and in the other context overloads, unlike Unity,
        /// which uses it to highlight that object when the Console entry is selected.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }

        // Lines are drawn in the scene view only: nothing to draw here.
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message is Exception e ? e.GetType().Name + ": " + e.Message : message.ToString();
            string stack = message is Exception ex ? ex.StackTrace ?? "" : "";
            string line = type == LogType.Log || type == LogType.Exception ? text : type + ": " + text;
            if (type == LogType.Log || type == LogType.Warning) Console.Out.WriteLine(line);
            else Console.Error.WriteLine(stack.Length > 0 ? line + "\n" + stack : line);
            Application.CallLogCallbacks(text, stack, type);
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
}
