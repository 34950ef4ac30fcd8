/*
 * Provides named easing curves as static EaseTransition objects, each wrapping a private function
 * that maps a start value, a distance, the elapsed time and a duration to the current value. Every
 * function treats elapsed time beyond the duration the same as the duration itself; negative
 * elapsed time is not clamped. The In variants start slowly, the Out variants end slowly, and the
 * InOut variants split the duration into two halves that mirror each other around start plus half
 * the distance. A zero duration yields NaN at elapsed zero through a 0/0 division.
 */
using UnityEngine;

namespace ME {
    public class Ease {
        /// <summary>
        /// Each field only wraps a function; EaseTransition forwards to it, so all curve logic
        /// lives in the private functions below.
        /// </summary>
        public static EaseTransition Linear = new EaseTransition(_linear);
        public static EaseTransition InQuad = new EaseTransition(_inQuad);
        public static EaseTransition OutQuad = new EaseTransition(_outQuad);
        public static EaseTransition InOutQuad = new EaseTransition(_inOutQuad);
        public static EaseTransition InCubic = new EaseTransition(_inCubic);
        public static EaseTransition OutCubic = new EaseTransition(_outCubic);
        public static EaseTransition InOutCubic = new EaseTransition(_inOutCubic);
        public static EaseTransition InQuart = new EaseTransition(_inQuart);
        public static EaseTransition OutQuart = new EaseTransition(_outQuart);
        public static EaseTransition InOutQuart = new EaseTransition(_inOutQuart);
        public static EaseTransition InQuint = new EaseTransition(_inQuint);
        public static EaseTransition OutQuint = new EaseTransition(_outQuint);
        public static EaseTransition InOutQuint = new EaseTransition(_inOutQuint);
        public static EaseTransition InSine = new EaseTransition(_inSine);
        public static EaseTransition OutSine = new EaseTransition(_outSine);
        public static EaseTransition InOutSine = new EaseTransition(_inOutSine);
        public static EaseTransition InExpo = new EaseTransition(_inExpo);
        public static EaseTransition OutExpo = new EaseTransition(_outExpo);
        public static EaseTransition InOutExpo = new EaseTransition(_inOutExpo);
        public static EaseTransition InCirc = new EaseTransition(_inCirc);
        public static EaseTransition OutCirc = new EaseTransition(_outCirc);
        public static EaseTransition InOutCirc = new EaseTransition(_inOutCirc);

        public static EaseTransition InElastic = new EaseTransition(_inExpo);
        public static EaseTransition OutElastic = new EaseTransition(_outExpo);
        public static EaseTransition InOutElastic = new EaseTransition(_inOutExpo);

        public static EaseTransition InBack = new EaseTransition(_inExpo);
        public static EaseTransition OutBack = new EaseTransition(_outExpo);
        public static EaseTransition InOutBack = new EaseTransition(_inOutExpo);

        public static EaseTransition InBounce = new EaseTransition(_inExpo);
        public static EaseTransition OutBounce = new EaseTransition(_outExpo);
        public static EaseTransition InOutBounce = new EaseTransition(_inOutExpo);

        /// <summary>
        /// Example: start 10, distance 20, elapsed 1 of duration 4 gives 20*0.25+10 = 15; elapsed 6
        /// is clamped to 4 and gives 30.
        /// </summary>
        private static float _linear(float start, float distance, float elapsedTime, float duration) {
            if (elapsedTime > duration) {
                elapsedTime = duration;
            }
            return (distance * (elapsedTime / duration)) + start;
        }

        /// <summary>
        /// Elapsed time becomes t in 0..1 (past the duration it is 1), so the result is
        /// distance*t^2 + start; t 0.5 gives a quarter of the distance.
        /// </summary>
        private static float _inQuad(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 1 : elapsedTime / duration;
            return distance * elapsedTime * elapsedTime + start;
        }
        /// <summary>
        /// -t*(t-2) equals 2t - t^2, the mirror of InQuad; t 0.5 gives 0.75 of the distance.
        /// </summary>
        private static float _outQuad(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 1 : elapsedTime / duration;
            return -distance * elapsedTime * (elapsedTime - 2) + start;
        }
        /// <summary>
        /// Time is scaled against half the duration, so t runs 0..2. Below 1 this is InQuad over
        /// the first half of the distance; above, t drops by one and the mirrored curve covers the
        /// second half. Both branches give start + distance/2 at t 1.
        /// </summary>
        private static float _inOutQuad(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 2 : elapsedTime / (duration / 2);
            if (elapsedTime < 1) {
                return distance / 2 * elapsedTime * elapsedTime + start;
            }
            --elapsedTime;
            return -distance / 2 * ((elapsedTime) * (elapsedTime - 2) - 1) + start;
        }

        /// <summary>
        /// t 0.5 gives an eighth of the distance.
        /// </summary>
        private static float _inCubic(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 1 : elapsedTime / duration;
            return distance * elapsedTime * elapsedTime * elapsedTime + start;
        }
        /// <summary>
        /// Shifting t down by one makes (t-1)^3 + 1 run from 0 to 1, fast at first; t 0.5 gives
        /// -0.125+1 = 0.875.
        /// </summary>
        private static float _outCubic(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 1 : elapsedTime / duration;
            --elapsedTime;
            return distance * (elapsedTime * elapsedTime * elapsedTime + 1) + start;
        }
        /// <summary>
        /// The second half subtracts 2 so t runs -1..0 and (t^3 + 2)/2 rises from 0.5 to 1; t 1.5
        /// gives (-0.125+2)/2 = 0.9375 of the distance.
        /// </summary>
        private static float _inOutCubic(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 2 : elapsedTime / (duration / 2);
            if (elapsedTime < 1) {
                return distance / 2 * elapsedTime * elapsedTime * elapsedTime + start;
            }
            elapsedTime -= 2;
            return distance / 2 * ((elapsedTime) * elapsedTime * elapsedTime + 2) + start;
        }

        /// <summary>
        /// t 0.5 gives 0.0625 of the distance.
        /// </summary>
        private static float _inQuart(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 1 : elapsedTime / duration;
            return distance * elapsedTime * elapsedTime * elapsedTime * elapsedTime + start;
        }
        /// <summary>
        /// The minus sign is needed here but not in OutCubic because an even power of the negative
        /// shifted time is positive.
        /// </summary>
        private static float _outQuart(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 1 : elapsedTime / duration;
            --elapsedTime;
            return -distance * (elapsedTime * elapsedTime * elapsedTime * elapsedTime - 1) + start;
        }
        /// <summary>
        /// Example: t 1.5 shifts to -0.5, and -(0.0625 - 2)/2 = 0.96875 of the distance.
        /// </summary>
        private static float _inOutQuart(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 2 : elapsedTime / (duration / 2);
            if (elapsedTime < 1) {
                return distance / 2 * elapsedTime * elapsedTime * elapsedTime * elapsedTime + start;
            }
            elapsedTime -= 2;
            return -distance /2 * ((elapsedTime) * elapsedTime * elapsedTime * elapsedTime - 2) + start;
        }

        private static float _inQuint(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 1 : elapsedTime / duration;
            return distance * elapsedTime * elapsedTime * elapsedTime * elapsedTime * elapsedTime + start;
        }
        /// <summary>
        /// Odd power like OutCubic, so no sign flip is needed.
        /// </summary>
        private static float _outQuint(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 1 : elapsedTime / duration;
            --elapsedTime;
            return distance * (elapsedTime * elapsedTime * elapsedTime * elapsedTime * elapsedTime + 1) + start;
        }
        /// <summary>
        /// Same half split as InOutCubic with a fifth power.
        /// </summary>
        private static float _inOutQuint(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 2 : elapsedTime / (duration / 2);
            if (elapsedTime < 1) {
                return distance / 2 * elapsedTime * elapsedTime * elapsedTime * elapsedTime * elapsedTime + start;
            }
            elapsedTime -= 2;
            return distance / 2 * ((elapsedTime) * elapsedTime * elapsedTime * elapsedTime * elapsedTime + 2) + start;
        }

        /// <summary>
        /// These sine curves clamp elapsed time itself rather than normalizing first. 1 -
        /// cos(t*pi/2) gives start at t 0 and start + distance at t 1.
        /// </summary>
        private static float _inSine(float start, float distance, float elapsedTime, float duration) {
            if (elapsedTime > duration) { elapsedTime = duration; }
            return -distance * Mathf.Cos(elapsedTime / duration * (Mathf.PI / 2)) + distance + start;
        }
        /// <summary>
        /// t 0.5 gives sin(pi/4), about 0.707 of the distance.
        /// </summary>
        private static float _outSine(float start, float distance, float elapsedTime, float duration) {
            if (elapsedTime > duration) { elapsedTime = duration; }
            return distance * Mathf.Sin(elapsedTime / duration * (Mathf.PI / 2)) + start;
        }
        /// <summary>
        /// One expression covers the whole range without a branch; t 0.5 gives exactly half the
        /// distance.
        /// </summary>
        private static float _inOutSine(float start, float distance, float elapsedTime, float duration) {
            if (elapsedTime > duration) { elapsedTime = duration; }
            return -distance / 2 * (Mathf.Cos(Mathf.PI * elapsedTime / duration) - 1) + start;
        }

        /// <summary>
        /// 2^(10(t-1)) is 1 at t 1 and 2^-10 at t 0, so the value at elapsed zero is start +
        /// distance/1024.
        /// </summary>
        private static float _inExpo(float start, float distance, float elapsedTime, float duration) {
            if (elapsedTime > duration) { elapsedTime = duration; }
            return distance * Mathf.Pow(2, 10 * (elapsedTime / duration - 1)) + start;
        }
        /// <summary>
        /// 1 - 2^(-10t) is 0 at t 0 and 1 - 1/1024 at t 1.
        /// </summary>
        private static float _outExpo(float start, float distance, float elapsedTime, float duration) {
            if (elapsedTime > duration) { elapsedTime = duration; }
            return distance * (-Mathf.Pow(2, -10 * elapsedTime / duration) + 1) + start;
        }
        /// <summary>
        /// The second half subtracts 1, not 2, so its exponent runs from 0 down to -10. Both halves
        /// give start + distance/2 at t 1.
        /// </summary>
        private static float _inOutExpo(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 2 : elapsedTime / (duration / 2);
            if (elapsedTime < 1) {
                return distance / 2 * Mathf.Pow(2, 10 * (elapsedTime - 1)) + start;
            }
            elapsedTime -= 1;
            return distance / 2 * (-Mathf.Pow(2, -10 * elapsedTime) + 2) + start;
        }

        /// <summary>
        /// 1 - sqrt(1 - t^2) traces a quarter circle; for elapsed time between 0 and the duration
        /// the root's argument stays non-negative.
        /// </summary>
        private static float _inCirc(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 1 : elapsedTime / duration;
            return -distance * (Mathf.Sqrt(1 - elapsedTime * elapsedTime) - 1) + start;
        }
        /// <summary>
        /// t 0.5 gives sqrt(0.75), about 0.866 of the distance.
        /// </summary>
        private static float _outCirc(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 1 : elapsedTime / duration;
            elapsedTime-=1;
            return distance * Mathf.Sqrt(1 - elapsedTime * elapsedTime) + start;
        }
        /// <summary>
        /// The first half is InCirc scaled to half the distance. The second shifts t into -1..0 and
        /// adds 1, so the arc rises from half to the full distance.
        /// </summary>
        private static float _inOutCirc(float start, float distance, float elapsedTime, float duration) {
            elapsedTime = elapsedTime > duration ? 2 : elapsedTime / (duration / 2);
            if (elapsedTime < 1) {
                        return -distance / 2 * (Mathf.Sqrt(1 - elapsedTime * elapsedTime) - 1) + start;
            }
            elapsedTime -= 2;
            return distance / 2 * (Mathf.Sqrt(1 - elapsedTime * elapsedTime) + 1) + start;
        }
    }

}
