/*
 * Holds a car's body material, its visuals and its first-person camera. It can also replace all
 * four wheel disks with copies of a prefab. SwapDisk copies the parent, the local transform and
 * the layer from the old disk, then destroys the old one. The returned transform is written back
 * into CarVisuals so the stored references stay current.
 */
using UnityEngine;

public class CarResources : MonoBehaviour
{
	public Material bodyMaterial;
	public CarVisuals carVisuals;
	public Camera FirstViewCam;

	public void UpdateDisks(Transform prefab) {
		carVisuals.MeshFL = SwapDisk(carVisuals.MeshFL, prefab);
		carVisuals.MeshFR = SwapDisk(carVisuals.MeshFR, prefab);
		carVisuals.MeshRL = SwapDisk(carVisuals.MeshRL, prefab);
		carVisuals.MeshRR = SwapDisk(carVisuals.MeshRR, prefab);
	}

	Transform SwapDisk(Transform oldDisk, Transform prefab) {
		Transform disk = Instantiate(prefab) as Transform;
		disk.parent = oldDisk.parent;
		disk.localPosition = oldDisk.localPosition;
		disk.localRotation = oldDisk.localRotation;
		disk.localScale = oldDisk.localScale;
		disk.gameObject.layer = oldDisk.gameObject.layer;
		
		Destroy( oldDisk.gameObject );
		return disk;
	}
}
