/*
 * On Start, tweens this object to the target's world position as it is at that moment.
 */
using UnityEngine;
using DG.Tweening;

public class MoveTo : MonoBehaviour {

	public Transform to;
	public float duration;
	public Ease easing;
	// Use this for initialization
	void Start () 
	{
		transform.DOMove(to.position, duration).SetEase(easing);
	}
}
