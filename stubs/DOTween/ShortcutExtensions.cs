// This project's replacement for DOTween (namespace DG.Tweening): own code written from the calls the game
// makes, not DOTween's. The DO... shortcuts on Transform and RectTransform; each tweens from the value
// at creation to endValue over duration seconds.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static Vector3 Lerp3(Vector3 a, Vector3 b, float t) =>
            new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);

        private static float Lerp1(float a, float b, float t) => a + (b - a) * t;

        private static Tweener Start<T>(ValueTweener<T> t)
        {
            DOTweenRunner.Add(t);
            return t;
        }

        /// <summary>Tweens localScale.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Start(new ValueTweener<Vector3>(target, target.localScale, endValue, duration,
                v => target.localScale = v, Lerp3));
        }

        /// <summary>Tweens the world position's z.</summary>
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            return Start(new ValueTweener<float>(target, target.position.z, endValue, duration,
                z => { Vector3 p = target.position; target.position = new Vector3(p.x, p.y, z); }, Lerp1));
        }

        /// <summary>Tweens the world rotation, as Euler angles, to endValue (the one mode, FastBeyond360).</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return Start(new ValueTweener<Vector3>(target, target.eulerAngles, endValue, duration,
                v => target.rotation = Quaternion.Euler(v.x, v.y, v.z), Lerp3));
        }

        /// <summary>Tweens anchoredPosition3D.</summary>
        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
        {
            return Start(new ValueTweener<Vector3>(target, target.anchoredPosition3D, endValue, duration,
                v => target.anchoredPosition3D = v, Lerp3));
        }

        /// <summary>Tweens anchoredPosition.y.</summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return Start(new ValueTweener<float>(target, target.anchoredPosition.y, endValue, duration,
                y => { Vector2 p = target.anchoredPosition; target.anchoredPosition = new Vector2(p.x, y); }, Lerp1));
        }
    }
}
