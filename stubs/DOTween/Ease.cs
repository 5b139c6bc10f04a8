// Stand-in for DOTween's Ease, RotateMode and TweenCallback, with the ease curves.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack
    }

    public enum RotateMode
    {
        Fast
    }

    public delegate void TweenCallback();

    internal static class EaseCurve
    {
        const float BackOvershoot = 1.70158f;

        /// <summary>Eased progress for time t in [0, 1]; 0 at 0 and 1 at 1.</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutQuad:
                    return t * (2 - t);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((BackOvershoot + 1) * t + BackOvershoot) + 1;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ease));
            }
        }
    }
}
