// Stand-in for DOTween's DOTween class: creates tweens and runs every live tween once per engine frame.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // Tweens that run on their own (tweens nested in a sequence are driven by it instead).
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            EngineHost.AfterUpdate += Update;
            EngineHost.OnReset += Clear;
        }

        /// <summary>Tweens a value from startValue to endValue, passing each step to setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(null, () => startValue, x => setter(x), TweenMath.Lerp, endValue, duration));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        internal static int KillTarget(object target)
        {
            int killed = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && t.owner == null && ReferenceEquals(t.target, target))
                {
                    t.Deactivate();
                    killed++;
                }
            }
            return killed;
        }

        // Tweens added while this runs (from callbacks) start on the next frame.
        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.owner != null || t.isComplete)
                {
                    continue;
                }
                float dt = t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
                t.Goto(t.elapsed + dt);
            }
            tweens.RemoveAll(t => !t.active || t.owner != null);
        }

        static void Clear()
        {
            foreach (Tween t in tweens)
            {
                t.active = false;
            }
            tweens.Clear();
        }
    }
}
