// Stand-in for DOTween's chained settings and controls (DG.Tweening.TweenSettingsExtensions /
// TweenExtensions): SetEase, SetDelay, SetLoops, SetAutoKill, OnComplete and Play, each returning the tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && !t.isSequenced) t.easeType = ease;
            return t;
        }

        /// <summary>Waits this many seconds before starting (once, not before each loop).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.isSequenced) t.delay = delay;
            return t;
        }

        /// <summary>Plays the tween loops times (-1: forever); Yoyo plays every second cycle backwards.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t == null || t.isSequenced) return t;
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>With autoKill the tween is killed when it completes; without, it stays and can be restarted.</summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (t != null && !t.isSequenced) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Plays a paused tween; a playing or completed one is left as it is.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && !t.isKilled && !t.isComplete) t.isPlaying = true;
            return t;
        }
    }
}
