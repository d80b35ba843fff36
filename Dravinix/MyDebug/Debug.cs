/*
 * Forwards messages to UnityEngine.Debug only when logLevel is no greater than the method's own
 * level, so a higher logLevel silences the lower kinds. The colored variants wrap the message in
 * rich-text color tags and then pass through Log, so they obey the Log level. DrawLine always
 * forwards.
 */
using System;
using UnityEngine;

namespace MyDebug
{
    /// <summary>
    /// The game's log: passes messages on to UnityEngine.Debug while logLevel lets their kind through.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Compared with &lt;= in every method. LogException uses the Error level, so exceptions
        /// and errors are silenced together.
        /// </summary>
        public static LogLevel logLevel = LogLevel.Log;

        public static bool isDebugBuild
        {
            get { return UnityEngine.Debug.isDebugBuild; }
        }

        public static void Log(object message)
        {
            if (logLevel <= LogLevel.Log) UnityEngine.Debug.Log(message);
        }

        public static void LogRed(object message)
        {
            Log("<color=red>" + message + "</color>");
        }

        public static void LogYellow(object message)
        {
            Log("<color=yellow>" + message + "</color>");
        }

        public static void LogWarning(object message)
        {
            if (logLevel <= LogLevel.Warning) UnityEngine.Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            if (logLevel <= LogLevel.Error) UnityEngine.Debug.LogError(message);
        }

        public static void LogException(Exception exception)
        {
            if (logLevel <= LogLevel.Error) UnityEngine.Debug.LogException(exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
            UnityEngine.Debug.DrawLine(start, end, color);
        }
    }
}
