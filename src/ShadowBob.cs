/*
 * Keeps a shadow on the ground under its parent: each frame it is pinned to world height yCoord +
 * offset, faced downward along the parent's heading, and faded as its unpinned height grows.
 */
using UnityEngine;

public class ShadowBob : MonoBehaviourExt {
	public float yCoord;
	public float offset = 0.1f;
	private Vector3 earth;
	public bool forward = true;
	private Vector3 initialPos;
	private Color color;

	void Start () {
		initialPos = transform.localPosition;
		color = Color.black;
	}

	void Update () {
		transform.localPosition = initialPos;
		earth = transform.position;
		float floatH = earth.y;
		earth.y = yCoord+offset;
		transform.position = earth;
		if(forward){
			transform.rotation = Quaternion.LookRotation(-Vector3.up, transform.parent.forward); 
		} else {
			transform.rotation = Quaternion.LookRotation(-Vector3.up, -transform.parent.forward); 
		}
		if(floatH > 0.1f){
			// Height 1.5 gives alpha 0.5, and at height 3 alpha reaches zero.
			color.a = 1 - floatH / 3;
		} else {
			color.a = 1;
		}

		if(renderer != null){
			renderer.material.color = color;
		}
	}
}
