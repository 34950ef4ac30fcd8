using UnityEngine;

/// <summary>
/// Drives the player car along the road while isActive: CarControl sets the relative speed, the car
/// heads for lookAtPoint (moved by the steering controls) and moves forward, the race is told the
/// speed through SetDistance and carDistance (metres along the road) grows, which traffic follows.
/// </summary>
public class PlayerControl : MonoBehaviourExt
{
	public static PlayerControl instance;

	/// <summary>
	/// Race distance is in km (MissionData.distanceKm) and grows by speed × 0.1 per second
	/// (SetDistance), so relative speed 1 is 0.1 km/s: 100 metres per second.
	/// </summary>
	public const float METRES_PER_SPEED = Constants.Default.DISTANCE_MULTIPLIER * 1000f;

	public bool isActive;
	public float carDistance;
	public float rigidbodySpeed;
	public Transform lookAtPoint;
	public Transform softTrackDirection;
	public ME.MECollider mecollider;
	public CarControl control;
	public float steerSpeed = 3f;
	public float trackSmooth = 2f;

	Vector3 trackForward;

	void Awake()
	{
		instance = this;
		if (control == null)
			control = GetComponent<CarControl>();
		if (control == null)
			control = gameObject.AddComponent<CarControl>();
		if (mecollider == null)
			mecollider = GetComponentInChildren<ME.MECollider>();
		trackForward = transform.forward;
		if (softTrackDirection == null)
			softTrackDirection = NewPoint("softTrackDirection", Vector3.zero);
		if (lookAtPoint == null)
			lookAtPoint = NewPoint("lookAtPoint", new Vector3(0, 0, 5f));
	}

	Transform NewPoint(string pointName, Vector3 localPosition)
	{
		var point = new GameObject(pointName).transform;
		point.parent = transform;
		point.localPosition = localPosition;
		point.localRotation = Quaternion.identity;
		return point;
	}

	void Update()
	{
		if (!isActive)
			return;
		float dt = Time.deltaTime;
		control.Drive(dt);
		if (GamePlayManager.instance != null)
			GamePlayManager.instance.SetDistance(control.currentSpeed);

		// The track direction eases toward the next road tile's heading; it is kept in world space
		// so the car's own turns do not move it.
		var loader = InstancePool.Get<RoadTileLoader>();
		if (loader != null && loader.nextTile != null)
			trackForward += (loader.nextTile.transform.forward - trackForward) * Mathf.Clamp01(trackSmooth * dt);
		trackForward.y = 0;
		if (trackForward.sqrMagnitude > 0.0001f)
			softTrackDirection.rotation = Quaternion.LookRotation(trackForward.normalized, Vector3.up);

		Vector3 toPoint = lookAtPoint.position - transform.position;
		toPoint.y = 0;
		if (toPoint.sqrMagnitude > 0.01f)
		{
			Vector3 heading = transform.forward + (toPoint.normalized - transform.forward) * Mathf.Clamp01(steerSpeed * dt);
			heading.y = 0;
			if (heading.sqrMagnitude > 0.0001f)
				transform.rotation = Quaternion.LookRotation(heading.normalized, Vector3.up);
		}

		float speed = control.currentSpeed * METRES_PER_SPEED;
		Vector3 velocity = transform.forward * speed;
		transform.position += velocity * dt;
		if (rigidbody != null)
			rigidbody.velocity = velocity;
		rigidbodySpeed = speed;
		carDistance += speed * dt;
	}
}
