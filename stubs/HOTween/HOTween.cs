// Stand-in for HOTween (a small working replacement, written from the game's calls): HOTween.To
// tweens named properties of a target from their current values to the end values (or by them,
// when relative), on the stand-in clock; Kill and Complete act on a target's tweens.
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType { Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseOutBack, EaseOutBounce }

    public delegate void TweenDelegate();

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal readonly List<bool> relative = new List<bool>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float delay;
        internal TweenDelegate onComplete;

        public TweenParms Prop(string propertyName, object endValue) { return Prop(propertyName, endValue, false); }
        public TweenParms Prop(string propertyName, object endValue, bool isRelative)
        {
            props.Add(new KeyValuePair<string, object>(propertyName, endValue));
            relative.Add(isRelative);
            return this;
        }
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
        public TweenParms OnComplete(TweenDelegate callback) { onComplete = callback; return this; }
    }

    /// <summary>What HOTween.To returns: the tweens of one call.</summary>
    public class Tweener
    {
        internal readonly object target;
        internal readonly List<Tween> tweens = new List<Tween>();
        internal Tweener(object target) { this.target = target; }
    }

    public static class HOTween
    {
        static readonly List<Tweener> sTweeners = new List<Tweener>();

        public static Tweener To(object target, float duration, string propertyName, object endValue)
        {
            return To(target, duration, new TweenParms().Prop(propertyName, endValue));
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            sTweeners.RemoveAll(t => t.tweens.TrueForAll(x => !x.IsActive()));
            Tweener tweener = new Tweener(target);
            for (int i = 0; i < parms.props.Count; i++)
            {
                // Only properties are looked up here; HOTween also tweens public fields, but a
                // field name here gives a null PropertyInfo.
                PropertyInfo p = target.GetType().GetProperty(parms.props[i].Key);
                Tween tween = Make(target, p, parms.props[i].Value, duration);
                tween.SetRelative(parms.relative[i]).SetDelay(parms.delay).SetEase(ToEase(parms.ease));
                if (i == 0 && parms.onComplete != null) tween.OnComplete(() => parms.onComplete());
                tweener.tweens.Add(tween);
            }
            sTweeners.Add(tweener);
            return tweener;
        }

        static Tween Make(object target, PropertyInfo p, object end, float duration)
        {
            if (end is Vector3 && p.PropertyType == typeof(Quaternion))
                return DOTween.To(() => ((Quaternion)p.GetValue(target)).eulerAngles, v => p.SetValue(target, Quaternion.Euler(v)), (Vector3)end, duration);
            if (end is Vector3)
                return DOTween.To(() => (Vector3)p.GetValue(target), v => p.SetValue(target, v), (Vector3)end, duration);
            if (end is Quaternion)
            {
                Vector3 endEuler = ((Quaternion)end).eulerAngles;
                return DOTween.To(() => ((Quaternion)p.GetValue(target)).eulerAngles, v => p.SetValue(target, Quaternion.Euler(v)), endEuler, duration);
            }
            if (end is Color)
                return DOTween.To(() => (Color)p.GetValue(target), v => p.SetValue(target, v), (Color)end, duration);
            return DOTween.To(() => Convert.ToSingle(p.GetValue(target)), v => p.SetValue(target, v), Convert.ToSingle(end), duration);
        }

        static Ease ToEase(EaseType e)
        {
            switch (e)
            {
                case EaseType.Linear: return Ease.Linear;
                case EaseType.EaseInSine: return Ease.InSine;
                case EaseType.EaseOutSine: return Ease.OutSine;
                case EaseType.EaseInOutSine: return Ease.InOutSine;
                case EaseType.EaseInQuad: return Ease.InQuad;
                case EaseType.EaseInOutQuad: return Ease.InOutQuad;
                case EaseType.EaseOutBack: return Ease.OutBack;
                case EaseType.EaseOutBounce: return Ease.OutBounce;
                default: return Ease.OutQuad;
            }
        }

        /// <summary>Stops the target's tweens where they are.</summary>
        public static int Kill(object target) { return Each(target, t => t.Kill()); }
        /// <summary>Sends the target's tweens to their end values.</summary>
        public static int Complete(object target) { return Each(target, t => t.Complete()); }

        static int Each(object target, Action<Tween> act)
        {
            int n = 0;
            foreach (Tweener tw in sTweeners.ToArray())
            {
                if (!Equals(tw.target, target)) continue;
                foreach (Tween t in tw.tweens) if (t.IsActive()) { act(t); n++; }
                sTweeners.Remove(tw);
            }
            return n;
        }
    }
}

// A namespace the game imports; it is seen from another assembly through a type in it.
namespace Holoville.HOTween.Core { sealed class NamespaceMarker { } }
