using UnityEngine;

/// <summary>
/// Puts the race camera in the chosen view (Constants.Default.GameCameraSettings, saved as "camera")
/// once the intro flight ends: NEAR follows from behind with the near camera constants, INCAR sits
/// where the car's FirstViewCam is.
/// </summary>
public class GameCameraSettings : InstanceBehaviour
{
	public float inCarDistance = -0.2f;
	public float inCarHeight = 1.1f;
	public float inCarLookAhead = 10f;

	public override void Awake()
	{
		base.Awake();
		if (PlayerPrefs.HasKey("camera"))
			Constants.Default.GameCameraSettings = (Constants.CameraType)PlayerPrefs.GetInt("camera");
	}

	public void SetCameraOnIntroEnd()
	{
		var follow = CamSmoothFollow.instance;
		if (follow == null)
			return;
		follow.enabled = true;

		if (Constants.Default.GameCameraSettings == Constants.CameraType.INCAR)
		{
			follow.distance = inCarDistance;
			follow.height = inCarHeight;
			var resources = PlayerControl.instance != null ? PlayerControl.instance.GetComponent<CarResources>() : null;
			if (resources != null && resources.FirstViewCam != null)
			{
				Vector3 local = resources.FirstViewCam.transform.localPosition;
				follow.distance = -local.z;
				follow.height = local.y;
			}
			follow.lookAhead = inCarLookAhead;
			follow.lookHeight = follow.height;
		}
		else
		{
			follow.distance = Constants.Default.cameraNearDistance;
			follow.height = Constants.Default.cameraNearHeight;
			follow.lookAhead = 0f;
			follow.lookHeight = 1f;
		}
	}
}
