/*
 * Raises the onClick event set in the Inspector when an OnClick message reaches this object.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventOnClick : MonoBehaviour {

	public UnityEvent onClick;

	private void OnClick()
	{
		onClick.Invoke();
	}
}
