// Stand-in for DOTween (DG.Tweening): Ease values and their easing curves.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        /// <summary>
        /// Only a few of DOTween's Ease values are present; DOTween also has InQuad, InCubic,
        /// elastic, back and others.
        /// </summary>
        Unset, Linear, InSine, OutSine, InOutSine, OutQuad, InOutQuad, OutCubic, OutExpo, OutBounce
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
                case Ease.OutQuad: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10 * t);
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                case Ease.Unset: return Out(t, 2);
                default: return t;
            }
        }

        static float In(float t, int p) { return (float)Math.Pow(t, p); }
        static float Out(float t, int p) { return 1f - (float)Math.Pow(1 - t, p); }
        static float InOut(float t, int p) { return t < 0.5f ? 0.5f * In(2 * t, p) : 1f - 0.5f * (float)Math.Pow(2 - 2 * t, p); }
    }
}
