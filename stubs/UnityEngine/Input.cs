// Part of the stand-in for the Unity engine (this project's own code, not Unity's): touch and mouse input, fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        /// <summary>Screen pixels, origin at the bottom left.</summary>
        public Vector2 position { get; set; }
        /// <summary>Change of position since the previous report of this finger.</summary>
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    /// <summary>
    /// Input state as the host reports it: the host sets touches (SetTouch / ClearTouches) and the
    /// mouse (SetMouse) before a frame; scripts read them during the frame.
    /// </summary>
    public static class Input
    {
        private static readonly List<Touch> s_Touches = new List<Touch>();
        private static readonly Dictionary<int, Vector2> s_LastPositions = new Dictionary<int, Vector2>();
        private static bool s_MultiTouch = true;
        private static Vector3 s_MousePosition;
        private static readonly bool[] s_MouseButtons = new bool[3];

        /// <summary>When false, only the first touch is reported.</summary>
        public static bool multiTouchEnabled
        {
            get { return s_MultiTouch; }
            set { s_MultiTouch = value; }
        }

        public static bool touchSupported { get { return true; } }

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

        public static Touch[] touches
        {
            get
            {
                Touch[] a = new Touch[touchCount];
                for (int i = 0; i < a.Length; i++)
                    a[i] = s_Touches[i];
                return a;
            }
        }

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < s_MouseButtons.Length && s_MouseButtons[button];
        }

        // ---- host side ----

        /// <summary>
        /// Host: reports the finger's state for the coming frame (replacing any earlier report of the
        /// same finger). deltaPosition is measured from the finger's previous reported position
        /// (zero for Began). The touch stays reported until ClearTouches or another SetTouch.
        /// </summary>
        public static void SetTouch(TouchPhase phase, Vector2 position, int fingerId = 0)
        {
            Vector2 last;
            Vector2 delta = Vector2.zero;
            if (phase != TouchPhase.Began && s_LastPositions.TryGetValue(fingerId, out last))
                delta = position - last;
            s_LastPositions[fingerId] = position;
            if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
                s_LastPositions.Remove(fingerId);

            Touch t = new Touch();
            t.fingerId = fingerId;
            t.position = position;
            t.deltaPosition = delta;
            t.phase = phase;
            t.tapCount = 1;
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
            s_LastPositions.Clear();
        }

        /// <summary>Host: the mouse position (pixels, origin bottom left) and whether button 0 is held.</summary>
        public static void SetMouse(Vector3 position, bool leftButtonDown)
        {
            s_MousePosition = position;
            s_MouseButtons[0] = leftButtonDown;
        }

        /// <summary>Host: resets all input (touches, mouse, multiTouchEnabled back to true).</summary>
        public static void ResetAll()
        {
            ClearTouches();
            s_MultiTouch = true;
            s_MousePosition = Vector3.zero;
            for (int i = 0; i < s_MouseButtons.Length; i++)
                s_MouseButtons[i] = false;
        }
    }
}
