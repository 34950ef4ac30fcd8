/*
 * Changes game speed for a tutorial step by tweening Time.timeScale to `to` on unscaled time, then
 * activates this object and raises onComplete. PlayRev deactivates the object and tweens the scale
 * back to 1.
 */
using UnityEngine;
using DG.Tweening;

public class TutorialStep : MonoBehaviour {

	public bool onStart = true;
	public float duration = 1f;
	public float from, to;
	public Ease easing = Ease.Linear;
	public float delay = 0;
	public UnityEngine.Events.UnityEvent onComplete;

	private Tweener tw;
	private Tweener rtw;

	void Start () 
	{
		if(!onStart)
			return;
		Play();
	}

	public void Play()
	{
		// SetUpdate(true) is needed because the tween changes the time scale that scaled tweens
		// depend on.
		tw = DOTween.To(()=>Time.timeScale, x=> Time.timeScale = x, to, duration).SetEase(easing).SetDelay(delay).SetUpdate(true).OnComplete(Complete);
	}

	public void PlayRev()
	{
		// Deactivating first runs OnDisable, which kills any running tween before the return tween
		// is created.
		gameObject.SetActive(false); 

		rtw = DOTween.To(()=>Time.timeScale, x=> Time.timeScale = x, 1f, duration).SetEase(easing).SetUpdate(true);
	}

	void Complete()
	{
		gameObject.SetActive(true); 
		if(onComplete != null)
			onComplete.Invoke();
	}

	void OnDisable()
	{
		if(tw != null)
			tw.Kill(false);

		if(rtw != null)
			rtw.Kill(false);
	}
}
