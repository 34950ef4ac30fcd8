/*
 * Deactivates this object's parent when DisableGameObjectEvent is called.
 */
using UnityEngine;

public class disableParentTransform : MonoBehaviour {
	public void DisableGameObjectEvent() {
		transform.parent.gameObject.SetActive (false);
	}
}
