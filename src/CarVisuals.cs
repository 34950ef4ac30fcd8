using UnityEngine;

/// <summary>
/// Parts of the player car that the race and the garage switch.
/// </summary>
public class CarVisuals : MonoBehaviour
{
	public Transform MeshFL;
	public Transform MeshFR;
	public Transform MeshRL;
	public Transform MeshRR;
	public GameObject backFlares;
	public GameObject backReflectionFlares;
	public GameObject lightBeam;
	public GameObject lightPoint;
	public Renderer bobyMesh;
	public Collider[] ignoredColliders;

	/// <summary>
	/// Shows the body and the four wheels; the headlights are on only at night.
	/// </summary>
	public void setupVisuals()
	{
		foreach (var mesh in new[] { MeshFL, MeshFR, MeshRL, MeshRR })
			if (mesh != null)
				mesh.gameObject.SetActive(true);
		if (bobyMesh != null)
			bobyMesh.enabled = true;

		var env = GamePlayManager.instance != null ? GamePlayManager.instance.environment : GamePlayManager.EnvironmentSitation.SUN_DRY;
		bool night = env == GamePlayManager.EnvironmentSitation.NIGHT_DRY || env == GamePlayManager.EnvironmentSitation.NIGHT_RAIN;
		if (lightBeam != null)
			lightBeam.SetActive(night);
		if (lightPoint != null)
			lightPoint.SetActive(night);
	}
}
