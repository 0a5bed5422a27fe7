// Stand-in for DOTween (a small working replacement, written from the game's calls): a tween
// interpolates from the current value, taken when it starts after its delay, to the end value
// over its duration, on the stand-in's clock, with the eases, loops, ids and callbacks the game
// uses. A hidden "[DOTween]" object runs the tweens each frame, as the library does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    /// <summary>
    /// Only these eases exist in this stub, while the library also has others such as InCubic,
    /// InOutCubic and the Expo, Circ and Flash families; Evaluate treats any value it does not list
    /// as linear.
    /// </summary>
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, OutCubic,
        InBack, OutBack, InOutBack, InBounce, OutBounce, OutElastic
    }

    /// <summary>
    /// LoopType lacks the library's Incremental, and RotateMode has only Fast, where the library
    /// also has FastBeyond360 and the axis-add modes.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }

    /// <summary>
    /// Unlike the library's Tween, this one has no Pause, Play, Restart, Goto or autoKill setting,
    /// and a tween is always killed once it completes or is completed.
    /// </summary>
    public abstract class Tween
    {
        internal object id, target;
        internal float duration, delay, elapsed, overshoot = 1.70158f;
        internal int loops = 1, completedLoops;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative, independentUpdate, started, killed;
        internal TweenCallback onPlay, onUpdate, onComplete;

        public bool IsActive() { return !killed; }
        public void Kill(bool complete = false) { if (complete) Complete(); else killed = true; }

        /// <summary>Sends the tween to its end value, calls OnComplete and kills it.</summary>
        public void Complete()
        {
            if (killed) return;
            if (!started) Begin();
            // A tween with infinite loops (-1) is sent to its end value and killed here, whereas
            // the library leaves a tween with infinite loops running when told to complete.
            bool backAtStart = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
            Apply(backAtStart ? 0f : 1f);
            killed = true;
            if (onComplete != null) onComplete();
        }

        void Begin()
        {
            started = true;
            Startup();
            if (onPlay != null) onPlay();
        }

        /// <summary>Moves the tween on by dt seconds; false once it is over.</summary>
        internal bool Step(float dt)
        {
            if (killed) return false;
            if (target is UnityEngine.Object && (UnityEngine.Object)target == null) { killed = true; return false; }
            if (!started)
            {
                delay -= dt;
                if (delay > 0f) return true;
                dt = -delay;
                Begin();
                if (killed) return false;
            }
            elapsed += dt;
            while (elapsed >= duration)
            {
                completedLoops++;
                if (loops >= 0 && completedLoops >= Math.Max(loops, 1))
                {
                    Complete();
                    return false;
                }
                elapsed = duration > 0f ? elapsed - duration : 0f;
                if (duration <= 0f) break;
            }
            float t = duration > 0f ? elapsed / duration : 1f;
            bool backward = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
            Apply(Eases.Evaluate(ease, backward ? 1f - t : t, overshoot));
            if (onUpdate != null) onUpdate();
            return !killed;
        }

        internal abstract void Startup();
        /// <summary>Sets the value at eased position p (0 start, 1 end).</summary>
        internal abstract void Apply(float p);
    }

    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;
        internal Tweener(Action startup, Action<float> apply) { this.startup = startup; this.apply = apply; }
        public Tweener SetUpdate(bool isIndependentUpdate) { return TweenSettingsExtensions.SetUpdate(this, isIndependentUpdate); }
        public Tweener OnPlay(TweenCallback action) { return TweenSettingsExtensions.OnPlay(this, action); }
        public Tweener OnComplete(TweenCallback action) { return TweenSettingsExtensions.OnComplete(this, action); }
        internal override void Startup() { startup(); }
        internal override void Apply(float p) { apply(p); }
    }

    public static class DOTween
    {
        static readonly List<Tween> sTweens = new List<Tween>();
        static DOTweenComponent sComponent;

        internal static T Add<T>(T tween, float duration, object target) where T : Tween
        {
            tween.duration = duration;
            tween.target = target;
            if (sComponent == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                sComponent = go.AddComponent<DOTweenComponent>();
            }
            sTweens.Add(tween);
            return tween;
        }

        internal static void Update(float scaled, float unscaled)
        {
            foreach (Tween t in sTweens.ToArray())
            {
                bool alive;
                // A tween whose object has gone (MissingReferenceException) is killed with a
                // warning; any other exception, the game's callbacks' included, kills the tween and
                // is reported as a message's is.
                try { alive = t.Step(t.independentUpdate ? unscaled : scaled); }
                catch (Exception e)
                {
                    t.killed = true; alive = false;
                    if (e is MissingReferenceException) Debug.LogWarning("DOTween: a tween's target is gone, the tween is killed: " + e.Message);
                    else UnityStandIn.Report(e);
                }
                if (!alive) sTweens.Remove(t);
            }
            sTweens.RemoveAll(t => t.killed);
        }

        internal static void Clear() { sTweens.Clear(); sComponent = null; }

        /// <summary>A tween from the getter's value to endValue; Vector3, Vector2, Color, float and int tween each component.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, null, (a, b, p) => a + (b - a) * p, (a, b) => a + b);
        }
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, null, (a, b, p) => (int)Math.Round(a + (b - a) * p), (a, b) => a + b);
        }
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, null, Vector3.LerpUnclamped, (a, b) => a + b);
        }
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, null, Color.LerpUnclamped, (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
        }
        /// <summary>Tweens only the alpha of a colour.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Make(() => getter().a, a => { Color c = getter(); c.a = a; setter(c); }, endValue, duration, null, (a, b, p) => a + (b - a) * p, (a, b) => a + b);
        }

        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, object target,
                                        Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            T start = default(T), end = endValue;
            Tweener tween = null;
            tween = new Tweener(
                () => { start = getter(); end = tween.isRelative ? add(start, endValue) : endValue; },
                p => setter(lerp(start, end, p)));
            return Add(tween, duration, target);
        }

        /// <summary>Kills the tweens whose id or target is targetOrId; with complete, sends them to their end first.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in sTweens.ToArray())
            {
                if (t.killed || targetOrId == null || !(Equals(t.id, targetOrId) || Equals(t.target, targetOrId))) continue;
                t.Kill(complete);
                n++;
            }
            sTweens.RemoveAll(t => t.killed);
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            int n = 0;
            foreach (Tween t in sTweens.ToArray()) { if (!t.killed) { t.Kill(complete); n++; } }
            sTweens.Clear();
            return n;
        }
    }

    /// <summary>Runs every tween once a frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime); }
        void OnDestroy() { DOTween.Clear(); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.overshoot = overshoot; return t; }
        /// <summary>
        /// The loop count changes even on a tween that has already started, whereas the library
        /// ignores SetLoops once the tween has begun.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>With true the tween runs on unscaled time, so Time.timeScale does not slow it.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    /// <summary>Standard easing curves: p runs from 0 to 1.</summary>
    static class Eases
    {
        public static float Evaluate(Ease ease, float p, float s)
        {
            const float HalfPi = (float)(Math.PI / 2);
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InSine: return 1f - (float)Math.Cos(p * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(p * HalfPi);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * p) - 1f);
                case Ease.InQuad: return p * p;
                case Ease.Unset:
                case Ease.OutQuad: return -p * (p - 2f);
                case Ease.InOutQuad: return p < 0.5f ? 2f * p * p : -1f + (4f - 2f * p) * p;
                case Ease.OutCubic: { float q = p - 1f; return q * q * q + 1f; }
                case Ease.InBack: return p * p * ((s + 1f) * p - s);
                case Ease.OutBack: { float q = p - 1f; return q * q * ((s + 1f) * q + s) + 1f; }
                case Ease.InOutBack:
                    {
                        float s2 = s * 1.525f;
                        if (p < 0.5f) { float q = 2f * p; return 0.5f * (q * q * ((s2 + 1f) * q - s2)); }
                        float r = 2f * p - 2f; return 0.5f * (r * r * ((s2 + 1f) * r + s2) + 2f);
                    }
                case Ease.InBounce: return 1f - OutBounce(1f - p);
                case Ease.OutBounce: return OutBounce(p);
                case Ease.OutElastic: return OutElastic(p);
                default: return p;
            }
        }

        static float OutBounce(float p)
        {
            if (p < 1f / 2.75f) return 7.5625f * p * p;
            if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
            if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
            p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
        }

        static float OutElastic(float p)
        {
            if (p <= 0f || p >= 1f) return p <= 0f ? 0f : 1f;
            return (float)(Math.Pow(2, -10 * p) * Math.Sin((p - 0.075) * (2 * Math.PI) / 0.3) + 1);
        }
    }
}

// Namespaces the game imports; a namespace is seen from another assembly through a type in it.
namespace DG.Tweening.Core { sealed class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Options { sealed class NamespaceMarker { } }
