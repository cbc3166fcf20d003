// Stand-in for DOTween's Ease enum and its easing equations (Robert Penner's formulas; Back overshoot
// 1.70158, Elastic amplitude 1 and period 0.3; Unset means DOTween's default, OutQuad).
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce
    }

    internal static class EaseFunctions
    {
        const double Overshoot = 1.70158;
        const double Period = 0.3;
        const double HalfPi = Math.PI / 2;
        const double TwoPi = Math.PI * 2;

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
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Math.Cos(t * HalfPi);
                case Ease.OutSine: return Math.Sin(t * HalfPi);
                case Ease.InOutSine: return -0.5 * (Math.Cos(Math.PI * t) - 1);
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.InOutQuad:
                    t *= 2;
                    if (t < 1) return 0.5 * t * t;
                    t -= 1;
                    return -0.5 * (t * (t - 2) - 1);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                case Ease.InOutCubic:
                    t *= 2;
                    if (t < 1) return 0.5 * t * t * t;
                    t -= 2;
                    return 0.5 * (t * t * t + 2);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: t -= 1; return -(t * t * t * t - 1);
                case Ease.InOutQuart:
                    t *= 2;
                    if (t < 1) return 0.5 * t * t * t * t;
                    t -= 2;
                    return -0.5 * (t * t * t * t - 2);
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: t -= 1; return t * t * t * t * t + 1;
                case Ease.InOutQuint:
                    t *= 2;
                    if (t < 1) return 0.5 * t * t * t * t * t;
                    t -= 2;
                    return 0.5 * (t * t * t * t * t + 2);
                case Ease.InExpo: return t == 0 ? 0 : Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t == 1 ? 1 : 1 - Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t == 0) return 0;
                    if (t == 1) return 1;
                    t *= 2;
                    if (t < 1) return 0.5 * Math.Pow(2, 10 * (t - 1));
                    return 0.5 * (2 - Math.Pow(2, -10 * (t - 1)));
                case Ease.InCirc: return -(Math.Sqrt(1 - t * t) - 1);
                case Ease.OutCirc: t -= 1; return Math.Sqrt(1 - t * t);
                case Ease.InOutCirc:
                    t *= 2;
                    if (t < 1) return -0.5 * (Math.Sqrt(1 - t * t) - 1);
                    t -= 2;
                    return 0.5 * (Math.Sqrt(1 - t * t) + 1);
                case Ease.InElastic:
                    {
                        if (t == 0 || t == 1) return t;
                        double s = Period / 4;
                        t -= 1;
                        return -(Math.Pow(2, 10 * t) * Math.Sin((t - s) * TwoPi / Period));
                    }
                case Ease.OutElastic:
                    {
                        if (t == 0 || t == 1) return t;
                        double s = Period / 4;
                        return Math.Pow(2, -10 * t) * Math.Sin((t - s) * TwoPi / Period) + 1;
                    }
                case Ease.InOutElastic:
                    {
                        if (t == 0 || t == 1) return t;
                        double p = Period * 1.5;
                        double s = p / 4;
                        t = t * 2 - 1;
                        if (t < 0) return -0.5 * (Math.Pow(2, 10 * t) * Math.Sin((t - s) * TwoPi / p));
                        return Math.Pow(2, -10 * t) * Math.Sin((t - s) * TwoPi / p) * 0.5 + 1;
                    }
                case Ease.InBack: return t * t * ((Overshoot + 1) * t - Overshoot);
                case Ease.OutBack: t -= 1; return t * t * ((Overshoot + 1) * t + Overshoot) + 1;
                case Ease.InOutBack:
                    {
                        double s = Overshoot * 1.525;
                        t *= 2;
                        if (t < 1) return 0.5 * (t * t * ((s + 1) * t - s));
                        t -= 2;
                        return 0.5 * (t * t * ((s + 1) * t + s) + 2);
                    }
                case Ease.InBounce: return 1 - OutBounce(1 - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce:
                    if (t < 0.5) return 0.5 * (1 - OutBounce(1 - t * 2));
                    return 0.5 * OutBounce(t * 2 - 1) + 0.5;
                default: return t;
            }
        }

        static double OutBounce(double t)
        {
            if (t < 1 / 2.75) return 7.5625 * t * t;
            if (t < 2 / 2.75) { t -= 1.5 / 2.75; return 7.5625 * t * t + 0.75; }
            if (t < 2.5 / 2.75) { t -= 2.25 / 2.75; return 7.5625 * t * t + 0.9375; }
            t -= 2.625 / 2.75;
            return 7.5625 * t * t + 0.984375;
        }
    }
}
