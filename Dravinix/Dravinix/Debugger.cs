/*
 * Wraps UnityEngine.Debug with a process-wide bit mask that decides which of log, warning, error
 * and exception output is written, starting with errors only. Text messages pass through
 * SplitLongMessage, which on Android cuts them into 900-character pieces, each logged as its own
 * entry; other platforms get the message whole. The Forever methods ignore the mask, while the EO_
 * methods skip both mask and splitting and are only called where the UNITY_EDITOR symbol is
 * defined.
 */
namespace Dravinix
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using UnityEngine;
    using Debug = UnityEngine.Debug;

    public static class Debugger
    {
        /// <summary>
        /// Each level is a separate bit so levels combine with |: LOGLEVEL_WARNING | LOGLEVEL_ERROR
        /// is 6 and enables both.
        /// </summary>
        public const int LOGLEVEL_LOG = 1 << 0;
        public const int LOGLEVEL_WARNING = 1 << 1;
        public const int LOGLEVEL_ERROR = 1 << 2;
        public const int LOGLEVEL_EXCEPTION = 1 << 3;

        public const int LOGLEVEL_ALL = (LOGLEVEL_LOG | LOGLEVEL_WARNING | LOGLEVEL_ERROR | LOGLEVEL_EXCEPTION);
        public const int LOGLEVEL_NONE = 0;

        /// <summary>
        /// Current mask shared by the whole process; each filtered method tests its own bit with
        /// &amp;.
        /// </summary>
        private static int LogLevel;

        static Debugger()
        {
            // Errors only by default: plain logs, warnings and LogException output stay silent
            // until SetLogLevel widens the mask.
            SetLogLevel(LOGLEVEL_ERROR);
        }

        public static void SetLogLevel(int logLevel)
        {
            // Replaces the whole mask rather than adding bits; LOGLEVEL_NONE silences the filtered
            // methods but not the Forever or EO_ ones.
            LogLevel = logLevel;
        }

        /// <summary>
        /// Always writes, regardless of LogLevel, still split on Android.
        /// </summary>
        public static void LogForever(object message)
        {
            var segments = SplitLongMessage(message);
            foreach (string s in segments)
            {
                Debug.Log(s);
            }
        }

        public static void LogFormatForever(string format, params object[] args)
        {
            var message = string.Format(format, args);
            var segments = SplitLongMessage(message);
            foreach (string s in segments)
            {
                Debug.Log(s);
            }
        }

        public static void Log(object message)
        {
            if (0 != (LogLevel & LOGLEVEL_LOG))
            {
                var segments = SplitLongMessage(message);
                foreach (string s in segments)
                {
                    Debug.Log(s);
                }
            }
        }

        public static void LogFormat(string format, params object[] args)
        {
            if (0 != (LogLevel & LOGLEVEL_LOG))
            {
                // Formatting happens only inside the level check, so a disabled level skips the
                // string.Format cost; mismatched placeholders still throw FormatException when
                // enabled.
                var message = string.Format(format, args);
                var segments = SplitLongMessage(message);
                foreach (string s in segments)
                {
                    Debug.Log(s);
                }
            }
        }

        public static void LogWarning(object message)
        {
            if (0 != (LogLevel & LOGLEVEL_WARNING))
            {
                var segments = SplitLongMessage(message);
                foreach (string s in segments)
                {
                    Debug.LogWarning(s);
                }
            }
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            if (0 != (LogLevel & LOGLEVEL_WARNING))
            {
                var message = string.Format(format, args);
                var segments = SplitLongMessage(message);
                foreach (string s in segments)
                {
                    Debug.LogWarning(s);
                }
            }
        }

        public static void LogError(object message)
        {
            if (0 != (LogLevel & LOGLEVEL_ERROR))
            {
                var segments = SplitLongMessage(message);
                foreach (string s in segments)
                {
                    Debug.LogError(s);
                }
            }
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            if (0 != (LogLevel & LOGLEVEL_ERROR))
            {
                var message = string.Format(format, args);
                var segments = SplitLongMessage(message);
                foreach (string s in segments)
                {
                    Debug.LogError(s);
                }
            }
        }

        public static void LogException(Exception exception)
        {
            if (0 != (LogLevel & LOGLEVEL_EXCEPTION))
            {
                // The exception object is passed whole, not split, so Unity keeps its stack trace
                // in the entry.
                Debug.LogException(exception);
            }
        }

        private static IEnumerable<string> SplitLongMessage(object msg)
        {
            var str = msg.ToString();
            if (Application.platform == RuntimePlatform.Android)
            {
                // Example: 1900 characters give count 2 and three pieces covering 0–899, 900–1799
                // and 1800–1899, the last one shorter.
                int length = str.Length;
                const int MaxLength = 900;
                int count = length / MaxLength;
                string[] results = new string[count + 1];
                for (int i = 0; i < results.Length; ++i)
                {
                    var startIdx = i * MaxLength;
                    if (startIdx + MaxLength > length)
                        results[i] = str.Substring(startIdx);
                    else
                        results[i] = str.Substring(startIdx, MaxLength);
                }

                return results;
            }
            else
            {
                return new string[] {str};
            }
        }

        /// <summary>
        /// Calls to this method, including evaluation of their arguments, are dropped wherever
        /// UNITY_EDITOR is not defined.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public static void EO_Log(object msg)
        {
            Debug.Log(msg);
        }

        [Conditional("UNITY_EDITOR")]
        public static void EO_Log(object msg, UnityEngine.Object context)
        {
            Debug.Log(msg, context);
        }

        [Conditional("UNITY_EDITOR")]
        public static void EO_LogFormat(string format, params object[] args)
        {
            Debug.Log(string.Format(format, args));
        }

        [Conditional("UNITY_EDITOR")]
        public static void EO_LogWarning(object msg)
        {
            Debug.LogWarning(msg);
        }

        [Conditional("UNITY_EDITOR")]
        public static void EO_LogWarningFormat(string format, params object[] args)
        {
            Debug.LogWarning(string.Format(format, args));
        }

        [Conditional("UNITY_EDITOR")]
        public static void EO_LogError(object msg)
        {
            Debug.LogError(msg);
        }

        [Conditional("UNITY_EDITOR")]
        public static void EO_LogErrorFormat(string format, params object[] args)
        {
            Debug.LogError(string.Format(format, args));
        }

        [Conditional("UNITY_EDITOR")]
        public static void EO_LogException(Exception e)
        {
            Debug.LogException(e);
        }
    }
}
