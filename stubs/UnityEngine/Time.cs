// Part of the stand-in for the Unity engine (this project's own code, not Unity's): UnityEngine.Time.
// The clock advances only when the host runs a frame (EngineHost.Frame(dt)); scaled time follows timeScale.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;           // scaled time at the start of this frame
        internal static double s_UnscaledTime;
        internal static double s_FixedTime;
        internal static float s_DeltaTime;
        static float s_UnscaledDeltaTime;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;
        static float s_TimeScale = 1f;
        static readonly float s_FixedDeltaTime = 0.02f;

        /// <summary>Scaled seconds since the last frame (fixedDeltaTime inside FixedUpdate).</summary>
        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
        /// <summary>Scaled seconds since the start (the fixed-step time inside FixedUpdate).</summary>
        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }

        /// <summary>Seconds since the last frame, whatever timeScale is.</summary>
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }

        public static float fixedDeltaTime { get { return s_FixedDeltaTime; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set
            {
                if (value < 0f || float.IsNaN(value))
                {
                    Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
                    return;
                }
                s_TimeScale = value;
            }
        }

        public static int frameCount { get { return s_FrameCount; } }

        internal static void BeginFrame(float dt)
        {
            if (dt < 0f || float.IsNaN(dt)) dt = 0f;
            s_FrameCount++;
            s_UnscaledDeltaTime = dt;
            s_DeltaTime = dt * s_TimeScale;
            s_Time += s_DeltaTime;
            s_UnscaledTime += dt;
        }

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_FixedTime = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_FrameCount = 0;
            s_InFixedStep = false;
            s_TimeScale = 1f;
        }
    }
}
