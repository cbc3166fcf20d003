// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions / ShortcutExtensions46): the
// DO... methods the game calls on Transform, RectTransform, Graphic (Text, Image) and SpriteRenderer, and DOKill.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Tweens localScale to endValue.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var t = new ValueTweener<Vector3>(() => target.localScale, x => target.localScale = x, endValue, duration, Vector3.LerpUnclamped);
            t.target = target;
            DOTween.Add(t);
            return t;
        }

        /// <summary>Shakes localPosition around where it is when the shake starts, ending back there.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            var t = new ShakeTweener(() => target.localPosition, x => target.localPosition = x, duration, strength, vibrato, randomness, snapping, fadeOut);
            t.target = target;
            DOTween.Add(t);
            return t;
        }

        /// <summary>Tweens the sprite renderer's color to endValue.</summary>
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            var t = new ValueTweener<Color>(() => target.color, x => target.color = x, endValue, duration, LerpColor);
            t.target = target;
            DOTween.Add(t);
            return t;
        }

        /// <summary>Kills the tweens whose target is this component (completing them first if asked). Returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.KillByTarget(target, complete);
        }

        internal static Color LerpColor(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public static class ShortcutExtensions46
    {
        /// <summary>Tweens anchoredPosition to endValue.</summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            var t = new ValueTweener<Vector2>(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration, Vector2.LerpUnclamped);
            t.target = target;
            DOTween.Add(t);
            return t;
        }

        /// <summary>Tweens anchoredPosition.x to endValue; y is left as it is each frame.</summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            var t = new ValueTweener<float>(() => target.anchoredPosition.x,
                x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, Mathf.LerpUnclamped);
            t.target = target;
            DOTween.Add(t);
            return t;
        }

        /// <summary>Tweens anchoredPosition.y to endValue; x is left as it is each frame.</summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            var t = new ValueTweener<float>(() => target.anchoredPosition.y,
                y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration, Mathf.LerpUnclamped);
            t.target = target;
            DOTween.Add(t);
            return t;
        }

        /// <summary>Tweens the graphic's color alpha to endValue (Text, Image...).</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            var t = new ValueTweener<float>(() => target.color.a, a =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, a);
            }, endValue, duration, Mathf.LerpUnclamped);
            t.target = target;
            DOTween.Add(t);
            return t;
        }
    }
}
