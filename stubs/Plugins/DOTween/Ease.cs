// Stand-in for DOTween's Ease enum and the easing equations the game uses (Robert Penner's formulas; Back
// overshoot 1.70158; OutQuad is DOTween's default).
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack,
        InOutBack
    }

    internal static class EaseFunctions
    {
        const double Overshoot = 1.70158;

        /// <summary>The eased fraction for a time fraction t in 0..1.</summary>
        internal static float Evaluate(Ease ease, float time)
        {
            double t = time;
            if (t <= 0) t = 0;
            if (t >= 1) t = 1;
            return (float)Evaluate(ease, t);
        }

        static double Evaluate(Ease ease, double t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.OutBack: t -= 1; return t * t * ((Overshoot + 1) * t + Overshoot) + 1;
                case Ease.InOutBack:
                    {
                        double s = Overshoot * 1.525;
                        t *= 2;
                        if (t < 1) return 0.5 * (t * t * ((s + 1) * t - s));
                        t -= 2;
                        return 0.5 * (t * t * ((s + 1) * t + s) + 2);
                    }
                default: return t;
            }
        }
    }
}
