// Stand-in for DOTween's Sequence: runs the tweens appended to it one after another.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();
        readonly List<float> starts = new List<float>();

        internal Sequence() : base(null, 0, Ease.Linear)
        {
        }

        /// <summary>Adds the tween at the end of the sequence; from now on the sequence drives it.</summary>
        public Sequence Append(Tween t)
        {
            t.owner = this;
            parts.Add(t);
            starts.Add(duration);
            duration += t.duration;
            return this;
        }

        internal override void Render(float time, bool atEnd)
        {
            if (!atEnd && duration > 0)
            {
                time = duration * EaseCurve.Evaluate(ease, time / duration);
            }
            for (int i = 0; i < parts.Count; i++)
            {
                Tween part = parts[i];
                if (!active)
                {
                    return;
                }
                if (!part.active || part.isComplete || time < starts[i])
                {
                    continue;
                }
                part.Goto(atEnd ? part.duration : time - starts[i]);
            }
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            foreach (Tween part in parts)
            {
                part.Deactivate();
            }
        }
    }
}
