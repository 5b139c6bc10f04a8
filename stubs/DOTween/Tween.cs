// Stand-in for DOTween's Tween and Tweener: a timed change that ends on its end value, then calls OnComplete.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        // Finishing within this much of the duration counts as finished (sums of frame steps in float).
        const double EndSlack = 1e-6;

        /// <summary>False once the tween is killed.</summary>
        public bool active { get; internal set; } = true;

        /// <summary>True once the tween has started (read its start values).</summary>
        public bool playedOnce { get; internal set; }

        /// <summary>Time reached within the tween, 0 to its duration.</summary>
        public float position { get; internal set; }

        internal float duration;
        internal double elapsed;
        internal bool isComplete;
        internal int completedLoops;
        internal bool autoKill = true;
        internal bool isIndependentUpdate;
        internal Ease ease;
        internal object target;
        internal Sequence owner;
        internal TweenCallback onComplete;

        internal Tween(object target, float duration, Ease ease)
        {
            this.target = target;
            this.duration = duration;
            this.ease = ease;
        }

        /// <summary>Reads the start values; called when the tween starts.</summary>
        internal virtual void Startup()
        {
        }

        /// <summary>Sets the target as it is at this time of the tween.</summary>
        internal abstract void Render(float time, bool atEnd);

        /// <summary>Moves the tween to the given time, starting it first and completing it at its end.</summary>
        internal void Goto(double time)
        {
            if (target is UnityEngine.Object o && o == null)
            {
                Deactivate();
                return;
            }
            if (!playedOnce)
            {
                playedOnce = true;
                Startup();
            }
            bool atEnd = time >= duration - EndSlack;
            elapsed = atEnd ? duration : time;
            position = (float)elapsed;
            Render(position, atEnd);
            if (atEnd && active)
            {
                isComplete = true;
                completedLoops++;
                // As DOTween's safe mode: a failing callback is logged and the tween still ends.
                try
                {
                    onComplete?.Invoke();
                }
                catch (Exception e)
                {
                    UnityEngine.EngineHost.LogException(e);
                }
                if (autoKill && owner == null)
                {
                    Deactivate();
                }
            }
        }

        internal virtual void Deactivate()
        {
            active = false;
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(object target, float duration, Ease ease) : base(target, duration, ease)
        {
        }

        internal sealed override void Render(float time, bool atEnd)
        {
            float t = duration > 0 ? time / duration : 1;
            Apply(EaseCurve.Evaluate(ease, t), atEnd);
        }

        /// <summary>Sets the value for eased progress t (which may overshoot 1); atEnd sets the end value.</summary>
        internal abstract void Apply(float t, bool atEnd);
    }

    /// <summary>Tweens a value read from getter at the start to endValue, writing each step through setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T endValue;
        T startValue;

        internal ValueTweener(object target, Func<T> getter, Action<T> setter, Func<T, T, float, T> lerp, T endValue, float duration)
            : base(target, duration, Ease.OutQuad)
        {
            this.getter = getter;
            this.setter = setter;
            this.lerp = lerp;
            this.endValue = endValue;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void Apply(float t, bool atEnd)
        {
            setter(atEnd ? endValue : lerp(startValue, endValue, t));
        }
    }
}
