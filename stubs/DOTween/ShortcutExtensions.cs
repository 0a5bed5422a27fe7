// Stand-in for DOTween's shortcut extensions on Transform (a small working replacement): each
// tweens one of the transform's properties, with the transform as the tween's target.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener V3(Transform t, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration)
        {
            return DOTween.Make(get, set, end, duration, t, Vector3.LerpUnclamped, (a, b) => a + b);
        }
        static Tweener F(Transform t, DOGetter<float> get, DOSetter<float> set, float end, float duration)
        {
            return DOTween.Make(get, set, end, duration, t, (a, b, p) => a + (b - a) * p, (a, b) => a + b);
        }

        /// <summary>
        /// The snapping flag is ignored in this stub, here and in the other move shortcuts; in
        /// DOTween, true rounds each tweened value to a whole number.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return V3(t, () => t.position, v => t.position = v, endValue, duration);
        }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return F(t, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, endValue, duration);
        }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return V3(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        }
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return F(t, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration);
        }
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return F(t, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; }, endValue, duration);
        }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return V3(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }
        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Fast mode turns each angle the short way round.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration, mode);
        }
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, mode);
        }
        /// <summary>
        /// Only Fast mode is handled separately here, and any other mode lerps the raw Euler angles
        /// from start to end, whereas DOTween's WorldAxisAdd and LocalAxisAdd modes add endValue to
        /// the current rotation.
        /// </summary>
        static Tweener Rotate(Transform t, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 endValue, float duration, RotateMode mode)
        {
            Func<Vector3, Vector3, float, Vector3> lerp = (a, b, p) =>
            {
                if (mode == RotateMode.Fast) b = new Vector3(a.x + Shortest(b.x - a.x), a.y + Shortest(b.y - a.y), a.z + Shortest(b.z - a.z));
                return Vector3.LerpUnclamped(a, b, p);
            };
            return DOTween.Make(get, set, endValue, duration, t, lerp, (a, b) => a + b);
        }
        static float Shortest(float d) { d %= 360f; if (d > 180f) d -= 360f; if (d < -180f) d += 360f; return d; }

        public static Tweener DORotateQuaternion(this Transform t, Quaternion endValue, float duration)
        {
            return DOTween.Make(() => t.rotation, q => t.rotation = q, endValue, duration, t, Quaternion.Slerp, (a, b) => a * b);
        }

        /// <summary>Shakes the scale around its value with a strength that fades to nothing, then leaves it as it was.</summary>
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Vector3 origin = Vector3.zero;
            bool ready = false;
            Vector3[] offsets = new Vector3[Math.Max(vibrato, 1)];
            return DOTween.Make(() => t.localScale, v => t.localScale = v, Vector3.zero, duration, t, (a, b, p) =>
            {
                if (!ready)
                {
                    ready = true;
                    origin = a;
                    for (int i = 0; i < offsets.Length; i++)
                    {
                        float angle = UnityEngine.Random.Range(-randomness, randomness) * Mathf.Deg2Rad;
                        float s = fadeOut ? strength * (1f - (float)i / offsets.Length) : strength;
                        offsets[i] = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * s;
                    }
                }
                if (p >= 1f) return origin;
                return origin + offsets[Math.Min((int)(p * offsets.Length), offsets.Length - 1)];
            }, (a, b) => a).SetEase(Ease.Linear);
        }

        public static Tweener DOColor(this Material m, Color endValue, float duration)
        {
            return DOTween.Make(() => m.color, c => m.color = c, endValue, duration, m, Color.LerpUnclamped, (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
        }

        /// <summary>Kills the tweens whose target is this transform.</summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
    }
}
