// Part of the stand-in for the Unity engine (this project's own code, not Unity's): UnityEngine.Debug and
// LogType. Messages are printed to the console as plain text (errors prefixed "Error: ", warnings
// "Warning: ") and raised on Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, Text(message), null); }
        public static void LogWarning(object message) { Write(LogType.Warning, Text(message), null); }
        public static void LogError(object message) { Write(LogType.Error, Text(message), null); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "");
        }

        /// <summary>An error whose stack trace is known (an exception thrown by a message method).</summary>
        internal static void LogErrorWithTrace(string message, string stackTrace)
        {
            Write(LogType.Error, message, stackTrace);
        }

        static string Text(object message)
        {
            if (message == null) return "Null";
            if (message is Object o && Object.IsNull(o)) return "null";
            return message.ToString();
        }

        static void Write(LogType type, string message, string stackTrace)
        {
            string prefix = type == LogType.Error || type == LogType.Exception || type == LogType.Assert ? "Error: "
                : type == LogType.Warning ? "Warning: " : "";
            string line = prefix + message;
            if (!string.IsNullOrEmpty(stackTrace) && (type == LogType.Error || type == LogType.Exception))
                line += Environment.NewLine + stackTrace;
            Console.Out.WriteLine(line);
            if (Application.HasLogListeners)
            {
                if (stackTrace == null) stackTrace = new System.Diagnostics.StackTrace(2, true).ToString();
                Application.RaiseLog(message, stackTrace, type);
            }
        }
    }
}
