/*
 * Counts secondsLeft down linearly to zero with a DOTween tween and raises timeOut when it gets
 * there. ElapsedTime is time minus secondsLeft, so with time 60 and 45 left it is 15.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class RaceTime
{
    public float time;
    public float secondsLeft;
    public event Action timeOut;

    public float ElapsedTime { get { return time - secondsLeft; } }
    Tweener tw;

    public RaceTime(float _time)
    {
        secondsLeft = _time;
        time = _time;
    }

    public void StartTimer()
    {    
		if ( tw != null )
			tw.Kill();

        // The tween starts from the current secondsLeft and always lasts time seconds.
        tw = DOTween.To(() => secondsLeft, x => secondsLeft = x, 0, time)
                   .SetEase(Ease.Linear)
                   .OnComplete(OnComplete);
        
    }

    public void KillTimer()
	{ 
		// Killing the tween leaves secondsLeft at the value where it stopped.
		if ( tw != null )
			tw.Kill();
	}
	
    /// <summary>
    /// Kills any running tween first, as StartTimer() does, so only one tween writes secondsLeft.
    /// </summary>
    public void StartTimer(float _time)
    { 
		if ( tw != null )
			tw.Kill();
			
        tw = DOTween.To(() => secondsLeft, x => secondsLeft = x, 0, _time)
                   .SetEase(Ease.Linear)
                   .OnComplete(OnComplete);
    }

    public void OnComplete()
    {
        timeOut.CallCallback();
    }

}
