/*
 * Spins a hidden child transform about a fixed axis, at a rate that follows the player's car
 * speed. Every frame it sends the inverse of that rotation to each listed material as "_Rotation".
 */
using System.Collections.Generic;
using UnityEngine;

public class vectorSet : MonoBehaviour
{
	public static vectorSet instance;
    public List<Material> mats;

	public Vector3 vector = new Vector3(1, 0, 0);
	private float velocity = 100f;

    GameObject objUp;

	private CarControl control;

    void Start () {
        if (mats == null){
            mats = new List<Material>();
        }
		instance = this;
        objUp = new GameObject("v_indicator");
		objUp.transform.parent = transform;
		objUp.transform.localPosition = Vector3.zero;
		// Keeps the helper object out of the hierarchy and out of saved scenes.
		objUp.hideFlags = HideFlags.HideAndDontSave;
		// Normalized so that the turn rate depends only on velocity and currentSpeed.
		vector = vector.normalized;
		// PlayerControl.instance must already exist when Start runs.
		control = PlayerControl.instance.control;
    }

    void Update(){
		// Turns at 100 × currentSpeed degrees per second about the axis, so a speed of 2 gives 200
		// degrees per second.
		objUp.transform.Rotate(vector * velocity * control.currentSpeed * Time.deltaTime);
		Matrix4x4 matrixInverse = Matrix4x4.TRS(Vector3.zero, objUp.transform.rotation, new Vector3(1f, 1f, 1f)).inverse;

		foreach (Material mat in mats){
			mat.SetMatrix("_Rotation", matrixInverse);
		}            
	}
}
