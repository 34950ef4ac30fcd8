// Stand-in for DOTween (DG.Tweening): Ease values and their easing curves.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash
    }

    public static class EaseCalc
    {
        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return In(t, 2);
                case Ease.OutQuad: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc: return t < 0.5f ? 0.5f * Evaluate(Ease.InCirc, 2 * t) : 0.5f + 0.5f * Evaluate(Ease.OutCirc, 2 * t - 1);
                case Ease.InElastic: return 1f - Evaluate(Ease.OutElastic, 1 - t);
                case Ease.OutElastic: return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
                case Ease.InOutElastic: return t < 0.5f ? 0.5f * Evaluate(Ease.InElastic, 2 * t) : 0.5f + 0.5f * Evaluate(Ease.OutElastic, 2 * t - 1);
                case Ease.InBack: return t * t * (2.70158f * t - 1.70158f);
                case Ease.OutBack: return 1f - Evaluate(Ease.InBack, 1 - t);
                case Ease.InOutBack: return t < 0.5f ? 0.5f * Evaluate(Ease.InBack, 2 * t) : 0.5f + 0.5f * Evaluate(Ease.OutBack, 2 * t - 1);
                case Ease.InBounce: return 1f - Evaluate(Ease.OutBounce, 1 - t);
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                case Ease.InOutBounce: return t < 0.5f ? 0.5f * Evaluate(Ease.InBounce, 2 * t) : 0.5f + 0.5f * Evaluate(Ease.OutBounce, 2 * t - 1);
                case Ease.Unset: return Out(t, 2);
                default: return t;
            }
        }

        static float In(float t, int p) { return (float)Math.Pow(t, p); }
        static float Out(float t, int p) { return 1f - (float)Math.Pow(1 - t, p); }
        static float InOut(float t, int p) { return t < 0.5f ? 0.5f * In(2 * t, p) : 1f - 0.5f * (float)Math.Pow(2 - 2 * t, p); }
    }
}
