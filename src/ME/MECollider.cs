/*
 * Box collision check: GetBounds builds an MEMath.Bounds from the transform plus optional center,
 * size and rotation offsets, and Intersects compares two such boxes. On each fixed step the object
 * in waitForObjectCollision is tested against this one, and eventOnObjectCollision fires on every
 * step they overlap. OnCollide forwards hits to OnCollision, and OnDrawGizmos draws the box in the
 * editor.
 */
using System;
using UnityEngine;

namespace ME
{
public class MECollider : MonoBehaviour
{
    public Action<MECollider, MEMath.Bounds.HitInfo> OnCollision;

    public MECollider waitForObjectCollision;

    public Action<MECollider> eventOnObjectCollision;

    // ADDITIVE CENTER
    // the additional center is transformed from local to world space
    public bool additionalCenterActive = false;
    public Vector3 center;

    // ADDITIVE SIZE
    // the additional size is multiplied by the local scale of the collider
    public bool additionalSizeActive = false;
    public Vector3 size;

    // ADDITIVE ROTATION
    public bool additionalRotationActive = false;
    public Vector3 rotation;

    /// <summary>
    /// One Bounds instance is reused: each GetBounds call overwrites it and returns the same
    /// object, so a held reference changes on the next call.
    /// </summary>
    MEMath.Bounds _bounds;

    public void Start ()
    {
        CalculateBounds_INTERNAL();
    }

    public void OnCollide (MECollider other, MEMath.Bounds.HitInfo hitInfo)
    {
        if (OnCollision != null)
            OnCollision (other, hitInfo);
    }

    public void FixedUpdate()
    {
        MEMath.Bounds.HitInfo hitInfo;
        if (waitForObjectCollision != null)
        {
            if (waitForObjectCollision.Intersects(this, out hitInfo))
            {
                if (eventOnObjectCollision != null)
                    eventOnObjectCollision(this);
            }
        }
    }

    public MEMath.Bounds GetBounds ()
    {
        if (_bounds == null)
            _bounds = new MEMath.Bounds();

        if (additionalCenterActive)
        {
            // With the offset on, center is a local point carried through position, rotation and
            // scale; otherwise the transform's pivot is used.
            _bounds.center = transform.localToWorldMatrix.MultiplyPoint3x4(center);
        }
        else
        {
            _bounds.center = transform.position;
        }

        if (additionalSizeActive)
        {
            // Size is the local scale, multiplied per axis by size when size is not all ones; for
            // example, scale (2,1,1) with size (1,3,1) gives (2,3,1).
            Vector3 newSize =
                transform.localScale;
            if (size != Vector3.one)
                newSize.Scale(size);
            _bounds.size = newSize;
        }
        else
        {
            _bounds.size = transform.localScale;
        }

        if (additionalRotationActive)
        {
            _bounds.eulerAngles = transform.eulerAngles + rotation;
        }
        else
        {
            _bounds.rotation = transform.rotation;
        }


        return _bounds;
    }

    void CalculateBounds_INTERNAL ()
    {
        // Setup the Bounds class
        _bounds = new MEMath.Bounds();
        _bounds = GetBounds();
    }

    public bool Intersects (MECollider other)
    {
        return GetBounds().Intersects(other.GetBounds());
    }

    public bool Intersects (MECollider other, out MEMath.Bounds.HitInfo hitInfo)
    {
        return GetBounds().Intersects(other.GetBounds(), out hitInfo);
    }

    public void OnDrawGizmos ()
    {
        Gizmos.color = Color.yellow;

        MEMath.Bounds bounds = GetBounds();

        // The gizmo matrix holds position and rotation only, because DrawWireCube draws the size.
        var matrix = Matrix4x4.TRS(bounds.center, bounds.rotation, Vector3.one);

        Gizmos.matrix = matrix;

        Gizmos.DrawWireCube(Vector3.zero, bounds.size);
    }
}
}
