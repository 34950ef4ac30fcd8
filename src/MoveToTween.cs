/*
 * Tweens the object's local position to a fixed target and back. playOnce records the start
 * position and, when a mask is set, enables the image and mask during the move. stop then either
 * replays after cycleTime or restores the start position and disables them.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MoveToTween : MonoBehaviour 
{
	public Vector3 to;
	public float time = 0.4f;
	public float delay;
	public Ease easing = Ease.Linear;
	public bool playOnStart = false;
	
	public float cycleTime = -1;
	public Mask maskToEnable;
	
	private Vector3 initialPos;
	private Image img;
	private Tweener tw;
	
	void Start()
	{
		img = GetComponent<Image>();
		
		if (playOnStart)
			playOnce();
	}
	
	/// <summary>
	/// A repeat call kills the running tween and snaps back first, so initialPos is captured only
	/// on the first call, never mid-tween.
	/// </summary>
	public void playOnce()
	{
		if (tw != null)
		{
			tw.Kill();
			transform.localPosition = initialPos;
		}
		else
			initialPos = transform.localPosition;

		if (maskToEnable != null)
		{
			img.enabled = true;
			maskToEnable.enabled = true;
		}
		tw = transform.DOLocalMove(to, time).SetDelay(delay).SetEase(easing).OnComplete(stop);
	}
	
	public void stop()
	{
		if (cycleTime > 0)
		{
			delay = cycleTime;
			playOnce();
		}
		else
		{
			if (maskToEnable != null)
			{
				img.enabled = false;
				maskToEnable.enabled = false;
			}
			transform.localPosition = initialPos;	
		}
	}
}
