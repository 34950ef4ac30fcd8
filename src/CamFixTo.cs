using UnityEngine;

/// <summary>
/// The camera pose the intro's custom step flies to (AnimateCameraTo.setCameraPositionCustom).
/// </summary>
public class CamFixTo : MonoBehaviourExt
{
	public static CamFixTo instance;

	void Awake()
	{
		instance = this;
	}
}
