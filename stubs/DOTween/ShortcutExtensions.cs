// Stand-in for DOTween's ShortcutExtensions: tweens on a Transform, and killing a component's tweens.
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves the world position; snapping rounds every value to whole numbers.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            VectorOptions options = new VectorOptions { snapping = snapping };
            return DOTween.Add(new ValueTweener<Vector3>(target, () => target.position, x => target.position = Snap(x, options),
                TweenMath.Lerp, endValue, duration));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<Vector3>(target, () => target.localPosition, x => target.localPosition = x,
                TweenMath.Lerp, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<Vector3>(target, () => target.localScale, x => target.localScale = x,
                TweenMath.Lerp, endValue, duration));
        }

        /// <summary>Turns the world rotation to the given Euler angles, each axis the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return DOTween.Add(new ValueTweener<Vector3>(target, () => target.eulerAngles, x => target.rotation = Quaternion.Euler(x),
                TweenMath.LerpAngles, endValue, duration));
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<Quaternion>(target, () => target.rotation, x => target.rotation = x,
                TweenMath.Slerp, endValue, duration));
        }

        /// <summary>Turns the transform so its forward axis points at towards (as seen when the tween starts), world up kept up.</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            return DOTween.Add(new LookAtTweener(target, towards, duration));
        }

        /// <summary>Shakes the local position at random within strength, fading out, and returns it to where it started.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato)
        {
            return DOTween.Add(new ShakeTweener(target, duration, strength, vibrato));
        }

        /// <summary>Kills every running tween whose target is this component; returns how many.</summary>
        public static int DOKill(this Component target)
        {
            return DOTween.KillTarget(target);
        }

        static Vector3 Snap(Vector3 v, VectorOptions options)
        {
            return options.snapping ? new Vector3(System.MathF.Round(v.x), System.MathF.Round(v.y), System.MathF.Round(v.z)) : v;
        }
    }

    internal sealed class LookAtTweener : Tweener
    {
        readonly Transform transform;
        readonly Vector3 towards;
        Quaternion start;
        Quaternion end;

        internal LookAtTweener(Transform target, Vector3 towards, float duration) : base(target, duration, Ease.OutQuad)
        {
            transform = target;
            this.towards = towards;
        }

        internal override void Startup()
        {
            start = transform.rotation;
            Vector3 p = transform.position;
            end = TweenMath.LookRotation(new Vector3(towards.x - p.x, towards.y - p.y, towards.z - p.z), start);
        }

        internal override void Apply(float t, bool atEnd)
        {
            transform.rotation = atEnd ? end : TweenMath.Slerp(start, end, t);
        }
    }

    internal sealed class ShakeTweener : Tweener
    {
        readonly Transform transform;
        readonly Vector3 strength;
        readonly int vibrato;
        Vector3 start;
        Vector3[] offsets;

        internal ShakeTweener(Transform target, float duration, Vector3 strength, int vibrato) : base(target, duration, Ease.Linear)
        {
            transform = target;
            this.strength = strength;
            this.vibrato = vibrato;
        }

        // vibrato shakes a second, at least two; each one a random offset within strength, smaller as the
        // shake goes on, and the last offset zero.
        internal override void Startup()
        {
            start = transform.localPosition;
            int n = System.Math.Max(2, (int)(vibrato * duration));
            offsets = new Vector3[n + 1];
            offsets[0] = Vector3.zero;
            for (int i = 1; i < n; i++)
            {
                float fade = 1 - (float)i / n;
                offsets[i] = new Vector3(strength.x * fade * Random.Range(-1f, 1f), strength.y * fade * Random.Range(-1f, 1f),
                    strength.z * fade * Random.Range(-1f, 1f));
            }
            offsets[n] = Vector3.zero;
        }

        internal override void Apply(float t, bool atEnd)
        {
            if (atEnd)
            {
                transform.localPosition = start;
                return;
            }
            int n = offsets.Length - 1;
            float segment = t * n;
            int i = System.Math.Min((int)segment, n - 1);
            Vector3 offset = TweenMath.Lerp(offsets[i], offsets[i + 1], segment - i);
            transform.localPosition = new Vector3(start.x + offset.x, start.y + offset.y, start.z + offset.z);
        }
    }
}
