// Stand-in for DOTween's tween shortcuts on Transform, SpriteRenderer and Component: a small working replacement.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.position, v =>
            {
                target.position = snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
            }, endValue, duration);
        }

        // One-value tweens keep their value in x.
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => new Vector3(target.position.x, 0, 0), v =>
            {
                Vector3 p = target.position;
                p.x = v.x;
                target.position = p;
            }, new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => new Vector3(target.position.y, 0, 0), v =>
            {
                Vector3 p = target.position;
                p.y = v.x;
                target.position = p;
            }, new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v,
                new Vector3(endValue, endValue, endValue), duration);
        }

        // Turns each angle the short way round.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Tweener t = new Tweener(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
            t.onStartup = () =>
            {
                Vector3 s = t.startValue;
                t.endValue = s + new Vector3(DeltaAngle(s.x, endValue.x), DeltaAngle(s.y, endValue.y), DeltaAngle(s.z, endValue.z));
            };
            return t;
        }

        // Swings the z angle `vibrato` times around the start, shrinking to nothing if fadeOut; ends at the start.
        // randomness is not used: the swing is a plain sine.
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            Tweener t = new Tweener(target, () => target.eulerAngles, v => target.eulerAngles = v, Vector3.zero, duration);
            t.onStartup = () => t.endValue = t.startValue;
            t.curve = p =>
            {
                if (p >= 1)
                {
                    return t.startValue;
                }
                float amount = strength * (fadeOut ? 1 - p : 1) * (float)Math.Sin(2 * Math.PI * vibrato * p);
                return t.startValue + new Vector3(0, 0, amount);
            };
            return t;
        }

        // Moves from the current position through the points in order, at an even speed over the whole length.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration)
        {
            Tweener t = new Tweener(target, () => target.position, v => target.position = v,
                path.Length > 0 ? path[path.Length - 1] : target.position, duration);
            t.curve = p =>
            {
                if (p >= 1 || path.Length == 0)
                {
                    return t.endValue;
                }
                Vector3 from = t.startValue;
                float length = 0;
                foreach (Vector3 point in path)
                {
                    length += Vector3.Distance(from, point);
                    from = point;
                }
                float d = p * length;
                from = t.startValue;
                foreach (Vector3 point in path)
                {
                    float segment = Vector3.Distance(from, point);
                    if (d < segment)
                    {
                        return Vector3.LerpUnclamped(from, point, d / segment);
                    }
                    d -= segment;
                    from = point;
                }
                return t.endValue;
            };
            return t;
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return new Tweener(target, () => new Vector3(target.color.a, 0, 0), v =>
            {
                Color c = target.color;
                c.a = v.x;
                target.color = c;
            }, new Vector3(endValue, 0, 0), duration);
        }

        // Stops the tweens whose target is this component; with complete, they jump to their end and call OnComplete.
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenRunner.KillTarget(target, complete);
        }

        public static int DOComplete(this Component target)
        {
            return TweenRunner.KillTarget(target, true);
        }

        static float DeltaAngle(float from, float to)
        {
            return ((to - from) % 360 + 540) % 360 - 180;
        }
    }
}
