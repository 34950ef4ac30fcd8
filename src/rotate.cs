/*
 * Spins the object each frame by axis degrees per second.
 */
using UnityEngine;

public class rotate : MonoBehaviour {
	public Vector3 axis;


	void Start () {
	}

	void LateUpdate () {
		transform.Rotate(axis * Time.deltaTime);
	}
}
