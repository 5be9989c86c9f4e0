// Part of the stand-in for the Unity engine (this project's own code, not Unity's): UnityEngine.Application.
// The data folders are set by the host or the tests; log messages are raised on logMessageReceived.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static string s_PersistentDataPath;
        static string s_StreamingAssetsPath;

        /// <summary>The writable save folder. Default: "PersistentData" under the working directory.</summary>
        public static string persistentDataPath
        {
            get { return s_PersistentDataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData"); }
            set { s_PersistentDataPath = value; }
        }

        /// <summary>Default: "StreamingAssets" next to the program.</summary>
        public static string streamingAssetsPath
        {
            get { return s_StreamingAssetsPath ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
            set { s_StreamingAssetsPath = value; }
        }

        public static event LogCallback logMessageReceived;

        internal static bool HasLogListeners { get { return logMessageReceived != null; } }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback cb = logMessageReceived;
            if (cb == null) return;
            try { cb(condition, stackTrace, type); }
            catch (Exception e) { Console.Out.WriteLine("Error: logMessageReceived handler threw " + e); }
        }
    }
}
