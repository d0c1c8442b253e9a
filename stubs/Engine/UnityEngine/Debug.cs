// Stand-in for the Unity engine's Debug: every line goes to EngineHost.Log and the console
// (warnings, errors and exceptions with a tag in front). Also UnityException and LogType.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here, while Unity gives true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception);
        }

        /// <summary>
        /// Draws nothing here, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            switch (type)
            {
                case LogType.Warning:
                    text = "[Warning] " + text;
                    break;
                case LogType.Error:
                    text = "[Error] " + text;
                    break;
                case LogType.Exception:
                    text = "[Exception] " + text;
                    break;
            }
            EngineHost.AddLog(text);
        }
    }
}
