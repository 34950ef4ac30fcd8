using UnityEngine;

namespace ObreDor.MELegacy
{
  /// <summary>
  /// Transition depending on a Curve
  /// <see><a href="http://docs.unity3d.com/ScriptReference/AnimationCurve.html"/></see>
  /// </summary>
  public class CurveTransition : Tweener.ITransition
  {
    private AnimationCurve _curve;

    /// <summary>
    /// Transition depending on a Curve
    /// <see><a href="http://docs.unity3d.com/ScriptReference/AnimationCurve.html"/></see>
    /// <param name="curve">AnimationCurve which you can setup in the Unity Editor</param>
    /// </summary>
    public CurveTransition (AnimationCurve curve)
    {
      _curve = curve;
    }

    /// <summary>
    /// Maps elapsedTime/duration onto the curve up to its last key's time. With the last key at 2
    /// and half the duration elapsed, it evaluates at 1. An empty curve is evaluated at 0.
    /// </summary>
    public float interpolate (float start, float distance, float elapsedTime, float duration)
    {
      float curveEnd = 0f;
      if (_curve.length > 0)
          curveEnd = _curve.keys [_curve.length-1].time;

      float range = _curve.Evaluate (curveEnd * elapsedTime / duration);

      // A curve value of 1 lands on start + distance.
      return start + (range * distance);
    }
  }
}
