/*
 * Tweens this object's local position to a fixed vector after a delay and raises onComplete when
 * it arrives.
 */
using UnityEngine;
using DG.Tweening;

public class MoveToVector : MonoBehaviour {

	public float duration = 1f;
	public float delay;
	public Ease easing = Ease.Linear;
	public Vector3 to;
	public bool PlayOnStart = true; 
	public UnityEngine.Events.UnityEvent onComplete;
	// Use this for initialization
	void Start () 
	{
		if(PlayOnStart) Play();
	}

	public void Play()
	{
		// Each call starts a new tween from the object's current position.
		transform.DOLocalMove(to, duration).SetEase(easing).SetDelay(delay).OnComplete(Complete);
	}

	public void Complete()
	{
		if(onComplete != null)
			onComplete.Invoke();
	}
}
