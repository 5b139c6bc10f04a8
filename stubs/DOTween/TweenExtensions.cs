// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions: settings, callbacks and queries on a tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>True runs the tween on unscaled time, so Time.timeScale doesn't slow or stop it.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        /// <summary>False keeps the tween alive (active) after it completes.</summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween for good; complete first sets its end values and calls OnComplete. A null or dead tween is left alone.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
            {
                return;
            }
            if (complete && !t.isComplete)
            {
                t.Goto(t.duration);
            }
            t.Deactivate();
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        /// <summary>True while the tween is alive and not yet complete.</summary>
        public static bool IsPlaying(this Tween t)
        {
            return t.active && !t.isComplete;
        }

        public static bool IsComplete(this Tween t)
        {
            return t.isComplete;
        }

        public static int CompletedLoops(this Tween t)
        {
            return t.completedLoops;
        }
    }
}
