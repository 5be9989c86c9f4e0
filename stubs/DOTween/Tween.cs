// This project's replacement for DOTween (namespace DG.Tweening): own code written from the calls the game
// makes, not DOTween's. Tween types, settings, eases and the hidden runner that advances every live tween
// once per engine frame (in Update, by the scaled Time.deltaTime, or the unscaled one after SetUpdate(true)).
// Tweens auto-kill when complete, and "safe mode" kills silently a tween whose target was destroyed. The
// default ease is OutQuad.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad, InOutQuad,
    }

    public enum RotateMode
    {
        /// <summary>Each axis turns from the start angle to the end value as given (360 is a full turn).</summary>
        FastBeyond360,
    }

    /// <summary>A running tween. Created by the DO... shortcuts; configured by SetEase / SetLoops / SetUpdate.</summary>
    public abstract class Tween
    {
        internal Object target;            // safe mode: killed when this is destroyed (Unity null)
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;            // -1 = forever
        internal bool independentUpdate;   // advanced by unscaled time
        internal float elapsed;
        internal bool active = true;
        internal int createdFrame;         // not advanced on the frame it was created

        /// <summary>Applies the tween at eased progress (0 = start value, 1 = end value).</summary>
        internal abstract void Apply(float easedProgress);

        /// <summary>Advances by dt seconds; returns false once the tween is dead.</summary>
        internal bool Advance(float dt)
        {
            if (!active) return false;
            if (target == null) { active = false; return false; }     // safe mode
            try
            {
                elapsed += dt;
                if (duration <= 0f)
                {
                    Apply(EaseMath.Evaluate(ease, 1f));
                    active = false;
                    return false;
                }
                int loopIndex = (int)Math.Floor(elapsed / duration);
                if (loops >= 0 && loopIndex >= loops)
                {
                    Apply(EaseMath.Evaluate(ease, 1f));
                    active = false;                                      // auto-kill
                    return false;
                }
                if (loops < 0 && loopIndex >= 2)
                {
                    // Infinite: keep elapsed small.
                    int drop = loopIndex - loopIndex % 2;
                    elapsed -= drop * duration;
                    loopIndex -= drop;
                }
                float local = (elapsed - loopIndex * duration) / duration;
                if (local < 0f) local = 0f; else if (local > 1f) local = 1f;
                Apply(EaseMath.Evaluate(ease, local));
                return true;
            }
            catch (Exception e)
            {
                if (target != null)
                    Debug.LogWarning("DOTween stand-in: tween killed after an error: " + e.Message);
                active = false;
                return false;
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>Tweens one value of type T from its value at creation to an end value.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly T _start;
        private readonly T _end;
        private readonly Action<T> _setter;
        private readonly Func<T, T, float, T> _lerp;

        internal ValueTweener(Object target, T start, T end, float duration, Action<T> setter, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.duration = duration;
            _start = start;
            _end = end;
            _setter = setter;
            _lerp = lerp;
        }

        internal override void Apply(float easedProgress) => _setter(_lerp(_start, _end, easedProgress));
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        /// <summary>loops: -1 forever, 0 or 1 once, n times otherwise.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null) t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            return t;
        }

        /// <summary>isIndependentUpdate: the tween runs on unscaled time (it goes on while timeScale is 0).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.independentUpdate = isIndependentUpdate;
            return t;
        }
    }

    /// <summary>Standard easing curves on progress 0..1.</summary>
    internal static class EaseMath
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (-2f * t + 2f) * (-2f * t + 2f) / 2f;
                default: return t;
            }
        }
    }

    /// <summary>Hidden object that advances every live tween each frame (created on first use, DontDestroyOnLoad).</summary>
    internal sealed class DOTweenRunner : MonoBehaviour
    {
        private static DOTweenRunner s_Instance;
        private static readonly List<Tween> s_Tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (s_Instance == null)   // first use, or the runner was destroyed (e.g. a host reset)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<DOTweenRunner>();
            }
            t.createdFrame = Time.frameCount;
            s_Tweens.Add(t);
        }

        private void Update()
        {
            if (s_Instance != this) return;
            float dt = Time.deltaTime, udt = Time.unscaledDeltaTime;
            int frame = Time.frameCount;
            int count = s_Tweens.Count;           // tweens added during this pass wait for the next frame
            for (int i = 0; i < count; i++)
            {
                Tween t = s_Tweens[i];
                if (t.createdFrame == frame) continue;
                t.Advance(t.independentUpdate ? udt : dt);
            }
            s_Tweens.RemoveAll(t => !t.active || t.target == null);
        }
    }
}
