using UnityEngine;

/// <summary>
/// Road reflection camera; WetRoadManaget switches it off when the road is too wet to reflect.
/// </summary>
public class ReflectionFx : MonoBehaviour
{
	public bool isActive = true;

	void LateUpdate()
	{
		var reflectionCamera = GetComponent<Camera>();
		if (reflectionCamera != null)
			reflectionCamera.enabled = isActive;
	}
}
