using UnityEngine;

/// <summary>
/// Keeps the camera distance behind and height above its target, looking at it. Only the offset
/// is eased, so a fast car is not left behind; currentVelocity is the camera's own speed, which the
/// game-over drift reads.
/// </summary>
public class CamSmoothFollow : MonoBehaviour
{
	public static CamSmoothFollow instance;

	public Transform target;
	public Vector3 currentVelocity;
	public float distance = Constants.Default.cameraNearDistance;
	public float height = Constants.Default.cameraNearHeight;
	public float lookAhead = 0f;
	public float lookHeight = 1f;
	public float smooth = 5f;

	Vector3 offset;
	bool placed;

	void Awake()
	{
		instance = this;
	}

	void LateUpdate()
	{
		float dt = Time.deltaTime;
		if (target == null || dt <= 0)
		{
			placed = false;
			return;
		}

		Vector3 wanted = -target.forward * distance + Vector3.up * height;
		offset = placed ? offset + (wanted - offset) * Mathf.Clamp01(smooth * dt) : wanted;
		Vector3 position = target.position + offset;
		currentVelocity = placed ? (position - transform.position) / dt : Vector3.zero;
		placed = true;
		transform.position = position;
		transform.LookAt(target.position + target.forward * lookAhead + Vector3.up * lookHeight);
	}
}
