using UnityEngine;

/// <summary>
/// Relative car speed: 1 is normal, 1.1 and up is overspeed. The car gains speed up to maxSpeed on
/// its own and loses it down to minSpeed while brake is held.
/// </summary>
public class CarControl : MonoBehaviour
{
	public float currentSpeed = 1f;
	public float maxSpeed = 1.5f;
	public float minSpeed = 0.5f;
	public float acceleration = 0.1f;
	public float braking = 0.5f;
	public bool brake;

	public float jumpStrength = 0.1f;
	public WheelCollider[] leftWheels;
	public WheelCollider[] rightWheels;

	public void Drive(float dt)
	{
		if (brake)
			currentSpeed = Mathf.Max(minSpeed, currentSpeed - braking * dt);
		else
			currentSpeed = Mathf.Min(maxSpeed, currentSpeed + acceleration * dt);
	}
}
