// Part of the stand-in for the Unity engine (this project's own code, not Unity's): touch input, fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        /// <summary>Screen pixels, origin at the bottom left.</summary>
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Input state as the host reports it: the host sets touches (SetTouch / ClearTouches) before a
    /// frame; scripts read them during the frame.
    /// </summary>
    public static class Input
    {
        private static readonly List<Touch> s_Touches = new List<Touch>();
        private static bool s_MultiTouch = true;

        /// <summary>When false, only the first touch is reported.</summary>
        public static bool multiTouchEnabled
        {
            get { return s_MultiTouch; }
            set { s_MultiTouch = value; }
        }

        public static int touchCount
        {
            get { return s_MultiTouch ? s_Touches.Count : (s_Touches.Count > 0 ? 1 : 0); }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount)
                throw new System.ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }

        // ---- host side ----

        /// <summary>
        /// Host: reports the finger's state for the coming frame (replacing any earlier report of the
        /// same finger). The touch stays reported until ClearTouches or another SetTouch.
        /// </summary>
        public static void SetTouch(TouchPhase phase, Vector2 position, int fingerId = 0)
        {
            Touch t = new Touch();
            t.fingerId = fingerId;
            t.position = position;
            t.phase = phase;
            for (int i = 0; i < s_Touches.Count; i++)
            {
                if (s_Touches[i].fingerId == fingerId)
                {
                    s_Touches[i] = t;
                    return;
                }
            }
            s_Touches.Add(t);
        }

        /// <summary>Host: no finger on the screen.</summary>
        public static void ClearTouches()
        {
            s_Touches.Clear();
        }

        /// <summary>Host: resets all input (touches, multiTouchEnabled back to true).</summary>
        public static void ResetAll()
        {
            ClearTouches();
            s_MultiTouch = true;
        }
    }
}
