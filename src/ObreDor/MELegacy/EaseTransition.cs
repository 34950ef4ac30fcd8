using System;
using UnityEngine;

namespace ObreDor.MELegacy
{
  /// <summary>
  /// Transition depending of an Easing function. You can set these functions as static actions centraly to
  /// your value generator.
  /// 
  /// <para>Example:</para>
  /// public static Action<float, float, float, float> Func_Linear = linear;
  /// protected static float linear (t,b,c,d) { return c*t/d + b; }
  /// 
  /// or
  /// 
  /// public static Action<float, float, float, float> Func_Linear (t,b,c,d) { return c*t/d + b; };
  /// </summary>
  public class EaseTransition : Tweener.ITransition
  {
    /// <summary>
    /// Called with arguments in the order start, distance, elapsedTime, duration, exactly as
    /// interpolate receives them.
    /// </summary>
    private Func<float, float, float, float, float> _func;

    /// <summary>
    /// Transition depending of an Easing function which you can set using a static action.
    /// <code>
    /// public static Action<float, float, float, float> Func_Linear = linear;
    /// protected static float linear (t,b,c,d) { return c*t/d + b; }
    /// </code>
    /// or
    /// <code>
    /// public static Action<float, float, float, float> Func_Linear (t,b,c,d) { return c*t/d + b; };
    /// </code>
    /// <param name="func">Easing Function</param>
    public EaseTransition (Func<float, float, float, float, float> func)
    {
      _func = func;
    }

    /// <summary>
    /// Returns whatever the function yields. elapsedTime is not clamped here, so any bounds are up
    /// to the function.
    /// </summary>
    public float interpolate (float start, float distance, float elapsedTime, float duration)
    {
      return _func.Invoke (start, distance, elapsedTime, duration);
    }
  }
}
