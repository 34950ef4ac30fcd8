/*
 * Extension helpers that set layers across a hierarchy, destroy all children, and reparent an
 * object while resetting its local transform to the parent's origin, no rotation and unit scale.
 */
using UnityEngine;

public static class GameObjectExt
{
	public static void SetLayers(this GameObject parent, int layer)
	{
		// GetComponentsInChildren with true also returns the parent itself and inactive
		// descendants, so the whole hierarchy gets the layer.
		foreach(Transform trans in parent.transform.GetComponentsInChildren<Transform>(true))
		{
			trans.gameObject.SetLayer(layer);
		}
	}

	public static void SetLayer(this GameObject go, int layer)
	{
		go.layer = layer;
	}

	public static void SetLayer(this GameObject go, string name)
	{
		go.layer = LayerMask.NameToLayer(name);
	}

	public static void RemoveChildren(this Transform transform)
	{
		// Runs backward over child indices, and Destroy only takes effect at the end of the frame,
		// so childCount still counts these children right afterwards.
		for (int i = transform.childCount - 1; i >= 0; --i)
		{
			Object.Destroy(transform.GetChild(i).gameObject);
		}
	}

	public static void SetParentAndReset(this GameObject go, GameObject parent)
	{
		// A null parent leaves the object untouched, and only the object itself takes the parent's
		// layer, not its children.
		if (parent != null)
		{
			Transform trans = go.transform;
			trans.SetParent(parent.transform);
			trans.localPosition = Vector3.zero;
			trans.localRotation = Quaternion.identity;
			trans.localScale = Vector3.one;
			go.layer = parent.layer;
		}
	}

	public static void SetParent(this GameObject go, GameObject parent)
	{
		SetParentAndReset(go, parent);
	}
	#region MonoBehaviour Extensions
	public static void SetParentAndReset(this MonoBehaviour mb, Transform parent, MonoBehaviourExt.ParentType parentType = MonoBehaviourExt.ParentType.Default)
	{
		mb.transform.parent = parent;
		// Default always resets all three; otherwise each set No* flag skips that reset.
		if (parentType == MonoBehaviourExt.ParentType.Default || (parentType & MonoBehaviourExt.ParentType.NoPosition) == 0)
			mb.transform.localPosition = Vector3.zero;
		if (parentType == MonoBehaviourExt.ParentType.Default || (parentType & MonoBehaviourExt.ParentType.NoRotation) == 0)
			mb.transform.localRotation = Quaternion.identity;
		if (parentType == MonoBehaviourExt.ParentType.Default || (parentType & MonoBehaviourExt.ParentType.NoScale) == 0)
			mb.transform.localScale = Vector3.one;
	}
	#endregion
}
