/*
 * Editor gizmo check that draws a sphere where two assigned colliders intersect, if they do.
 */
using UnityEngine;

public class BoundsTest : MonoBehaviour
{
  public ME.MECollider col1, col2;

  public void OnDrawGizmos()
    {
        ME.MEMath.Bounds.HitInfo hitInfo;
        if (this.col1.Intersects(this.col2, out hitInfo))
        {
            Gizmos.DrawSphere(hitInfo.collisionPoint, 1f);
        }
    }
}
