/*
 * Rotates the object every frame by axis, in degrees per second.
 */
using UnityEngine;

public class RotateSimple : MonoBehaviour {
	public Vector3 axis;

	void Update() {
		transform.Rotate(axis * Time.deltaTime);
	}

}
