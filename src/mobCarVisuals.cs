using UnityEngine;

/// <summary>
/// Lights and reflection of a traffic car, switched by MobCar.
/// </summary>
public class mobCarVisuals : MonoBehaviour
{
	public GameObject[] backFlares;
	public GameObject[] backFlaresReflections;
	public GameObject[] frontFlares;
	public GameObject[] frontFlaresReflections;
	public GameObject lightBeam;
	public GameObject reflectionLOD;
}
