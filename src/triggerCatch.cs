/*
 * Logs a warning naming any collider that enters this trigger.
 */
using UnityEngine;

public class triggerCatch : MonoBehaviour {

	void Start () {
	}

	void OnTriggerEnter(Collider other)
	{
		Debug.LogWarning("trig! " + other.gameObject.name);
	}
}
