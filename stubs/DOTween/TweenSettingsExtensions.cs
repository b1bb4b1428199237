// Stand-in for DOTween's chained tween settings (SetEase, SetDelay, SetLoops, OnComplete, From, Play, WaitForCompletion).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        // Runs once, after the last loop.
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // Tweens run on their own; Play only returns the tween.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        // On a one-value tween (DOMoveX/Y, DOFade) the value is that one; on a Vector3 tween every axis gets it.
        public static T From<T>(this T t, float fromValue, bool setImmediately = true, bool isRelative = false) where T : Tweener
        {
            return t.From(new Vector3(fromValue, fromValue, fromValue), setImmediately, isRelative);
        }

        // The tween starts at fromValue (end + fromValue if relative) and runs to its end value.
        public static T From<T>(this T t, Vector3 fromValue, bool setImmediately = true, bool isRelative = false) where T : Tweener
        {
            t.SetFrom(fromValue, setImmediately, isRelative);
            return t;
        }

        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenWait(t);
        }
    }
}
