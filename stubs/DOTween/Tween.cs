// Stand-in for DOTween's Tween and Tweener: a small working replacement (Vector3 values only).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only three eases exist here, while DOTween offers many more.
    /// </summary>
    public enum Ease { Linear, OutExpo, InOutBack }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        const float Eps = 1e-4f;

        internal UnityEngine.Object target;
        internal bool hasTarget;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        /// <summary>
        /// Tweens default to Linear here, while DOTween's default ease is OutQuad unless its
        /// settings change it.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;
        internal float createdAt;
        internal bool started, complete, killed;
        float elapsed;

        // Reads the start values; runs once, when the delay is over.
        internal abstract void Startup();

        // Sets the target to the value at eased progress t (0 start, 1 end).
        internal abstract void Apply(float t);

        internal bool IsActive
        {
            get { return !complete && !killed && !(hasTarget && target == null); }
        }

        internal void Tick(float dt)
        {
            if (hasTarget && target == null)
            {
                killed = true;
                return;
            }
            elapsed += dt;
            if (elapsed < delay - Eps)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            float t = elapsed - delay;
            // A loops value of -1 makes this bound negative, so such a tween completes on its
            // first tick; in DOTween, -1 loops forever.
            if (t >= duration * loops - Eps)
            {
                Complete();
                return;
            }
            int loop = (int)(t / duration);
            float p = t / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                p = 1 - p;
            }
            Apply(Evaluate(ease, p));
        }

        // Jumps to the end of the last loop and calls OnComplete; does nothing once complete or killed.
        internal void Complete()
        {
            if (!IsActive)
            {
                killed = true;
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            complete = true;
            Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
            if (onComplete != null)
            {
                onComplete();
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutExpo:
                    return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutBack:
                    const float s = 1.70158f * 1.525f;
                    t *= 2;
                    if (t < 1)
                    {
                        return 0.5f * t * t * ((s + 1) * t - s);
                    }
                    t -= 2;
                    return 0.5f * (t * t * ((s + 1) * t + s) + 2);
                default:
                    return t;
            }
        }
    }

    public class Tweener : Tween
    {
        internal DOGetter<Vector3> getter;
        internal DOSetter<Vector3> setter;
        internal Vector3 startValue;
        internal Vector3 endValue;
        internal bool hasFrom;
        internal Action onStartup;            // adjusts the values once the start is known
        internal Func<float, Vector3> curve;  // replaces the straight lerp (shake, path)

        internal Tweener(UnityEngine.Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            hasTarget = !ReferenceEquals(target, null);
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            TweenRunner.Add(this);
        }

        internal override void Startup()
        {
            if (!hasFrom)
            {
                startValue = getter();
            }
            if (onStartup != null)
            {
                onStartup();
            }
        }

        internal override void Apply(float t)
        {
            setter(curve != null ? curve(t) : Vector3.LerpUnclamped(startValue, endValue, t));
        }

        internal void SetFrom(Vector3 value, bool setImmediately, bool isRelative)
        {
            startValue = isRelative ? endValue + value : value;
            hasFrom = true;
            if (setImmediately && IsActive)
            {
                setter(startValue);
            }
        }
    }
}
