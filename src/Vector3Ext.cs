using UnityEngine;

public static class Vector3Ext
{
	public static Vector3 RotateAround(this Vector3 v, Vector3 pivot, float angle)
	{
		// Rotates by angle degrees about the world Y axis through pivot.
		Quaternion rotation = Quaternion.AngleAxis( angle, Vector3.up );
		
		return ( rotation * (v - pivot) + pivot );  
	}
}
