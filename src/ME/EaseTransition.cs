/*
 * Adapts curves to Tweener.ITransition in two ways: EaseTransition forwards interpolate to a
 * stored function such as those in Ease, and CurveTransition reads progress from a Unity
 * AnimationCurve stretched so the whole curve spans the duration.
 */
using UnityEngine;
using System;

namespace ME {
    public class EaseTransition : Tweener.ITransition {
        private Func<float, float, float, float, float> _func;

        public EaseTransition(Func<float, float, float, float, float> func) {
            _func = func;
        }

        public float interpolate(float start, float distance, float elapsedTime, float duration) {
            return _func(start, distance, elapsedTime, duration);
        }
    }

    public class CurveTransition : Tweener.ITransition {
        private AnimationCurve _curve;

        public CurveTransition(AnimationCurve curve) {
            _curve = curve;
        }

        public float interpolate(float start, float distance, float elapsedTime, float duration) {
            float time = 0;
            // The last key's time sets the curve's length; an empty curve leaves it 0, so every
            // call evaluates at time 0.
            if (_curve.length > 0) {
                time = _curve.keys[_curve.length - 1].time;
            }
            // Example: last key at 2, elapsed 1 of duration 4 evaluates at 0.5. The curve's value
            // scales distance, and elapsed time past the duration is not clamped.
            return start + _curve.Evaluate(time * elapsedTime / duration) * distance;
        }
    }
}
