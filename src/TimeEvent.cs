/*
 * Raises onComplete after delay plus duration by tweening a dummy float. Disabling the object
 * kills the tween, so the event does not fire.
 */
using UnityEngine;
using DG.Tweening;

public class TimeEvent : MonoBehaviour {


	private float dummy = 0;
	public bool onStart = true;
	public float delay = 0;
	public bool realTime = false;
	public float duration = 1f; 
	public UnityEngine.Events.UnityEvent onComplete;

	private Tweener tw;

	void Start () 
	{
		if(onStart) StartTimer();	
	}

	public void StartTimer () 
	{
		// The target value 10 is never read, so only the timing matters. A true realTime ignores
		// Time.timeScale.
		tw = DOTween.To(()=>dummy, x=> dummy = x, 10, duration).SetDelay(delay).SetUpdate(realTime).OnComplete(Complete);
	}

	public void Complete()
	{
		onComplete.Invoke();
	}

	void OnDisable()
	{
		if(tw != null)
			tw.Kill(false);
	}

}
