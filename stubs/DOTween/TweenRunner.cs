// Stand-in for DOTween's hidden updater: ticks every tween by Time.deltaTime from a "[DOTween]" object.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            // A tween first moves in the frame after the one it was made in.
            tween.createdAt = Time.time;
            tweens.Add(tween);
        }

        // Kills (or completes) every live tween whose target is the given object; returns how many.
        internal static int KillTarget(Object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (ReferenceEquals(tween.target, target) && tween.IsActive)
                {
                    count++;
                    if (complete)
                    {
                        tween.Complete();
                    }
                    else
                    {
                        tween.killed = true;
                    }
                }
            }
            return count;
        }

        void Update()
        {
            tweens.RemoveAll(t => !t.IsActive);
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.IsActive && tween.createdAt != Time.time)
                {
                    tween.Tick(Time.deltaTime);
                }
            }
        }
    }

    // Yield instruction of WaitForCompletion: waits while the tween is alive and not complete.
    internal class TweenWait : CustomYieldInstruction
    {
        readonly Tween tween;

        public TweenWait(Tween tween)
        {
            this.tween = tween;
        }

        public override bool keepWaiting
        {
            get { return tween.IsActive; }
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new Tweener(null, getter, setter, endValue, duration);
        }
    }
}
