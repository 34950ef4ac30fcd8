/*
 * Draws a rotated gizmo cube by swapping in a rotation matrix and then restoring the old one.
 */
using UnityEngine;

public static class GizmosExt
{
    public static void DrawCube(Vector3 position, Vector3 size, Quaternion rotation, bool wired = false)
    {
        Matrix4x4 defaultMatrix = Gizmos.matrix;

        Matrix4x4 m = Matrix4x4.TRS(position, rotation, Vector3.one);

        Gizmos.matrix = m;

        if (!wired) Gizmos.DrawCube(Vector3.zero, size);
        else Gizmos.DrawWireCube(Vector3.zero, size);

        // Restoring keeps later gizmo draws unrotated.
        Gizmos.matrix = defaultMatrix;
    }
}
