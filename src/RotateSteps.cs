/*
 * Turns the object in fixed jumps of axis × angle degrees each time more than delay seconds pass,
 * for example 22.5° every 0.2 s with the default values.
 */
using UnityEngine;

public class RotateSteps : MonoBehaviour {

    public Vector3 axis;
    public float angle = 22.5f;
    public float delay = 0.2f;
    float timer = 0;

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > delay)
        {
            timer = 0;
            transform.Rotate(axis * angle);
        }
	}
}
