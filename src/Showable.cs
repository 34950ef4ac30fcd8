/*
 * Slides a panel with DOTween between two marker positions, the local positions of showGO and
 * hideGO. Each Show or Hide kills the running tween before starting a new one, so the latest call
 * wins, and sets showed right away rather than when the move finishes. With disableOnHide, the
 * object is activated before showing and deactivated when a hide tween completes, at Start if it
 * begins hidden, or at once by HideImmediate. SetState and Switch choose Show or Hide from a flag
 * or from the current state.
 */
using UnityEngine;
using DG.Tweening;

public class Showable : MonoBehaviour 
{
	public bool showed = true;
	public Ease easeType = Ease.InOutSine;
	public float time = 0.3f;
	public GameObject showGO;
	public GameObject hideGO;
    public float hideDelay = 0f;
    public float showDelay = 0f;
    public bool disableOnHide = false;
    public bool horizontal = true;
    public bool vertical = true;
    public bool realTime = false;
    
    private Tweener tw;
    
    [ContextMenu("Show")]
	public virtual void Show() 
	{
		if (tw != null)
			tw.Kill();
		
		if (disableOnHide)
		    gameObject.SetActive(true);
		
        // When both flags are true, all axes move; horizontal alone moves x only; any other
        // combination, including both false, moves y only.
        if (vertical && horizontal)
		    tw = transform.DOLocalMove(showGO.transform.localPosition, time).SetEase(easeType).SetDelay(showDelay).SetUpdate(realTime);
        else if (horizontal)
		    tw = transform.DOLocalMoveX(showGO.transform.localPosition.x, time).SetEase(easeType).SetDelay(showDelay).SetUpdate(realTime);
        else
            tw = transform.DOLocalMoveY(showGO.transform.localPosition.y, time).SetEase(easeType).SetDelay(showDelay).SetUpdate(realTime);
        showed = true;
	}
    
    /// <summary>
    /// Works like Show() but takes the duration and easing from the caller; this overload does not
    /// apply realTime.
    /// </summary>
    public virtual void Show(float _time, Ease _easing) 
	{
		if (tw != null)
			tw.Kill();
		
		if (disableOnHide)
		    gameObject.SetActive(true);
		
		if (vertical && horizontal)
		    tw = transform.DOLocalMove(showGO.transform.localPosition, _time).SetEase(_easing).SetDelay(showDelay);
        else if (horizontal)
            tw = transform.DOLocalMoveX(showGO.transform.localPosition.x, _time).SetEase(_easing).SetDelay(showDelay);
        else
            tw = transform.DOLocalMoveY(showGO.transform.localPosition.y, _time).SetEase(_easing).SetDelay(showDelay);
        showed = true;
	}
    
    public virtual void Hide(float _time, Ease _easing) 
	{
		if (tw != null)
			tw.Kill();
		
		// OnHide runs only if the tween completes; a Show that arrives first kills it, so the
		// object stays active.
		if (vertical && horizontal)
		    tw = transform.DOLocalMove(hideGO.transform.localPosition, _time).SetEase(_easing).SetDelay(hideDelay).OnComplete(OnHide);
        else if (horizontal)
            tw = transform.DOLocalMoveX(hideGO.transform.localPosition.x, _time).SetEase(_easing).SetDelay(hideDelay).OnComplete(OnHide);
        else
            tw = transform.DOLocalMoveY(hideGO.transform.localPosition.y, _time).SetEase(_easing).SetDelay(hideDelay).OnComplete(OnHide);
        showed = false;
	}
    
    [ContextMenu("Hide")]
	public virtual void Hide() 
	{
		if (tw != null)
			tw.Kill();
		
		if (vertical && horizontal)
		    tw = transform.DOLocalMove(hideGO.transform.localPosition, time).SetEase(easeType).SetDelay(hideDelay).OnComplete(OnHide).SetUpdate(realTime);
        else if (horizontal)
            tw = transform.DOLocalMoveX(hideGO.transform.localPosition.x, time).SetEase(easeType).SetDelay(hideDelay).OnComplete(OnHide).SetUpdate(realTime);
        else
            tw = transform.DOLocalMoveY(hideGO.transform.localPosition.y, time).SetEase(easeType).SetDelay(hideDelay).OnComplete(OnHide).SetUpdate(realTime);
        showed = false;
	}
    
    private void OnHide()
    {
        if (disableOnHide)
            gameObject.SetActive(false);
    }
	
	/// <summary>
	/// Jumps straight to the hidden position without a tween; with disableOnHide, the object is
	/// deactivated before it moves.
	/// </summary>
	public virtual void HideImmediate() 
	{
		if (tw != null)
			tw.Kill();
		
		if (disableOnHide)
		    gameObject.SetActive(false);
		
		
		if (vertical && horizontal)
            transform.localPosition = hideGO.transform.localPosition;
        else if (horizontal)
            transform.localPosition = new Vector3(hideGO.transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        else
            transform.localPosition = new Vector3(transform.localPosition.x, hideGO.transform.localPosition.y, transform.localPosition.z);
        showed = false;
	}

	// Use this for initialization
	void Start () 
	{
		// Lets a panel set up with showed false start inactive when disableOnHide is set.
		if (disableOnHide && !showed)
		    gameObject.SetActive(false);
	}
	
	public void SetState(bool newState) 
	{
	    if (newState)
	        Show();
	    else
	        Hide();
	}
	
	public void Switch() 
	{
	    if (showed)
	        Hide();
	    else
	        Show();
	}
}
