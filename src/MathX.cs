/*
 * Static numeric helpers for two-decimal truncation, ratios and percentages, circle and grid
 * placement, quad-grid triangle indices, and a rotated box struct. The box tests points in its
 * local space and checks whether a front corner crossed a plane between two frames.
 */
using System;
using System.Linq;
using UnityEngine;

public static class MathX
{
	public static float RoundBy2(float value)
  {
    // Truncates toward zero rather than rounding: 1.239 gives 1.23 and -1.239 gives -1.23.
    return (int)(value * 100.0f) / 100.0f;
  }

  public static Vector2 RoundBy2(Vector2 v)
  {
    return new Vector2(RoundBy2(v.x), RoundBy2(v.y));
  }

  public static Vector3 RoundBy2(Vector3 v)
  {
    return new Vector3(RoundBy2(v.x), RoundBy2(v.y), RoundBy2(v.z));
  }

  public static Vector4 RoundBy2(Vector4 v)
  {
    return new Vector4(RoundBy2(v.x), RoundBy2(v.y), RoundBy2(v.z), RoundBy2(v.w));
  }

  public static Quaternion RoundBy2(Quaternion v)
  {
    return new Quaternion(RoundBy2(v.x), RoundBy2(v.y), RoundBy2(v.z), RoundBy2(v.w));
  }

  public static float GetPerc(int current, int max)
  {
    return GetPerc((float)current, (float)max);
  }

  public static float GetPerc(float current, float max)
  {
    // A zero max returns 0 instead of dividing; 3 of 4 gives 0.75, a fraction and not a
    // percentage.
    if (max == 0) return 0;

    return current / max;
  }

  public static float GetPercentFrom(float percent, float value)
  {
    return value * percent;
  }

  public static int GetPercentFrom(float percent, int value)
  {
      // Floors, so 0.25 of 7 gives 1 (1.75 floored).
      return Mathf.FloorToInt(value * percent);
  }

  public static int GetPercentFrom(int percent, int value)
  {
      return GetPercentFrom(percent/100f, value);
  }

  //Service//

  public static Vector2 ArrangeByCircle(int iteration, int count, float angle, float radius, float startAngle = 0)
    {
        // Angle is the total sweep in degrees, split evenly over count items, and item i sits i
        // steps past startAngle. Sin on x and cos on y put zero on +y. For example, angle 360,
        // count 4, iteration 1 and radius 2 give (2, 0).
        angle *= Mathf.Deg2Rad;
        startAngle *= Mathf.Deg2Rad;

        var pos = Vector2.zero;
        pos.x = Mathf.Sin((angle / count) * iteration + startAngle) * radius;
        pos.y = Mathf.Cos((angle / count) * iteration + startAngle) * radius;

        return pos;
    }

  public static Vector2 ByGrid(Vector2 value, Vector2 grid)
  {
    // Rounds each component up to the next multiple of the grid step: 7 on grid 5 gives 10, and -7
    // gives -5.
    return new Vector2(Mathf.Ceil(value.x/grid.x)*grid.x, Mathf.Ceil(value.y/grid.y)*grid.y);
  }

  public static void GenerateTriangles(int width, int height, out int[] triangles)
  {
    // Expects four vertices per cell with a row stride of width*4 vertices, and writes two
    // triangles (six indices) per cell; a width or height of 1 gives an empty array.
    triangles = new int[(width-1)*(height-1)*6];

    int c = -1;

    for(int h=0; h<(height-1); h++)
    {
      for(int w=0; w<(width-1); w++)
      {
        // For example, width 3, h 1 and w 1 give 1*12+4 = 16, so the triangles are 16,17,18 and
        // 17,19,18.
        int firstVertex=(h*(width*4))+(w*4);

        triangles[++c] = firstVertex;
        triangles[++c] = firstVertex+1;
        triangles[++c] = firstVertex+2;
        triangles[++c] = firstVertex+1;
        triangles[++c] = firstVertex+3;
        triangles[++c] = firstVertex+2;
      }
    }
  }

  #region struct Bounds

  /// <summary>
  /// Oriented box made of a center and size plus a rotation; extents is half of size and is
  /// computed only in the constructors.
  /// </summary>
  public struct Bounds
  {
    public Vector3 center, size;

    private Quaternion _rotation;
    private Vector3 _eulerAngles, _extents;

    public Quaternion rotation { get{return _rotation;} private set{_rotation = value;} }
    public Vector3 eulerAngles { get{return _eulerAngles;} private set{_eulerAngles = value;} }
    public Vector3 extents { get{return _extents;} private set{_extents = value;} }

    public Bounds(Vector3 center, Vector3 size, Quaternion rotation)
    {
      this.center = center;
      this.size = size;

      _rotation = rotation;
      _eulerAngles = rotation.eulerAngles;

      _extents = this.size/2.0f;
    }

    public Bounds(Vector3 center, Vector3 size, Vector3 eulerAngles)
    {
      this.center = center;
      this.size = size;

      _rotation = Quaternion.Euler(eulerAngles);
      _eulerAngles = eulerAngles;

      _extents = this.size/2.0f;
    }

    public void Rotate(Quaternion newRotation)
    {
      // Multiplies the new rotation on the right, so it applies in the box's local frame, then
      // refreshes the Euler copy.
      rotation *= newRotation;
      eulerAngles = rotation.eulerAngles;
    }

    public void Rotate(Vector3 eulerAngles)
    {
      this.eulerAngles += eulerAngles;
      rotation = Quaternion.Euler(this.eulerAngles);
    }

    public bool Contains(Vector3 point)
		{
			// Moves the point into the box's local frame and tests each axis against the extents;
			// points on a face count as inside.
			Quaternion inverceRotation = Quaternion.Inverse(rotation);
			Vector3 p = inverceRotation * (point - center);

			return p.x <= extents.x && p.y <= extents.y && p.z <= extents.z && 
						p.x >= -extents.x && p.y >= -extents.y && p.z >= -extents.z;
		}

		public bool Contains(Bounds bounds)
		{
			// Reports overlap only when one of the twelve sample points of either box lies inside
			// the other.
			Vector3[] points = GetPoints();

			if(points.Any(bounds.Contains))
				return true;

			points = bounds.GetPoints();

			return points.Any(this.Contains);
		}

		public bool Contains(Bounds bounds, Bounds prevBounds)
		{
			return Contains(bounds);
		}

    public Vector3[] GetPoints()
    {
      // Eight corners plus four mid-height points on the vertical edges, built locally and then
      // rotated and offset into world space.
      Vector3[] points = new Vector3[12];

      points[0] = -extents;
      points[1] = new Vector3(extents.x, -extents.y, extents.z);
      points[2] = new Vector3(-extents.x, -extents.y, extents.z);
      points[3] = new Vector3(extents.x, -extents.y, -extents.z);

      points[4] = extents;
      points[5] = new Vector3(-extents.x, extents.y, -extents.z);
      points[6] = new Vector3(-extents.x, extents.y, extents.z);
      points[7] = new Vector3(extents.x, extents.y, -extents.z);

      points[8] = new Vector3(extents.x, 0, extents.z);
      points[9] = new Vector3(-extents.x, 0, -extents.z);
      points[10] = new Vector3(-extents.x, 0, extents.z);
      points[11] = new Vector3(extents.x, 0, -extents.z);

      for(int i=0; i<12; i++)
      {
				points[i] = center + (rotation*points[i]);
      }

      return points;
    }

    public Vector3 GetForwardPoint(Vector3 side)
    {
      // Front-face center (local +z) shifted by side; the Right and Left helpers pass plus or
      // minus extents.x to reach the front corners.
      Vector3 pos = new Vector3(0, 0, extents.z) + side;
      return center + (rotation * pos);
    }

    public Vector3 GetForwardPointRight()
    {
      return GetForwardPoint(new Vector3(extents.x, 0, 0));
    }

    public Vector3 GetForwardPointLeft()
    {
      return GetForwardPoint(new Vector3(-extents.x, 0, 0));
    }

		public Vector3 GetBackPoint(Vector3 side)
		{
			Vector3 pos = new Vector3(0, 0, -extents.z) - side;
			return center + (rotation * pos);
		}

		public Vector3 GetBackPointRight()
		{
			return GetBackPoint(new Vector3(-extents.x, 0, 0));
		}

		public Vector3 GetBackPointLeft()
		{
			return GetBackPoint(new Vector3(extents.x, 0, 0));
		}

    public bool IsBack(Bounds current, Bounds before, bool debug = false)
    {
      Vector3 collisionPoint;
      bool fromRight;
      return IsBack(current, before, out fromRight, out collisionPoint, debug);
    }

    public bool IsBack(Bounds current, Bounds before, out Vector3 collisionPoint, bool debug = false)
    {
      bool fromRight;
      return IsBack(current, before, out fromRight, out collisionPoint, debug);
    }

    public bool IsBack(Bounds current, Bounds before, out bool fromRight, bool debug = false)
    {
      Vector3 collisionPoint;
      return IsBack(current, before, out fromRight, out collisionPoint, debug);
    }

    public bool IsBack(Bounds current, Bounds before, out bool fromRight, out Vector3 collisionPoint, bool debug = false)
    {
      fromRight = true;

      if(before.center.z > current.center.z)
      {
        fromRight = false;
      }

      // The plane has a world +x normal through this box's front-center point, so the normal
      // ignores this box's rotation.
      Plane plane = new Plane(new Vector3(1, 0, 0), GetForwardPoint(Vector3.zero));

      if(debug)
      {
        Gizmos.color = Color.green;

        Vector3 right = GetForwardPointRight();
        Vector3 left = GetForwardPointLeft();
        Vector3 middle = GetForwardPoint(Vector3.zero);

        Gizmos.DrawCube(middle, Vector3.one);
        Gizmos.DrawCube(right, Vector3.one);
        Gizmos.DrawCube(left, Vector3.one);
      }

      // The side chosen by fromRight is tried first and then the other, so collisionPoint comes
      // from the first hit, or from the second try if neither hits.
      if(CheckBack(fromRight, plane, current, before, out collisionPoint, debug)) return true;
      if(CheckBack(!fromRight, plane, current, before, out collisionPoint, debug)) return true;

      return false;
    }

    private bool CheckBack(bool fromRight, Plane plane, Bounds current, Bounds before, out Vector3 collisionPoint, bool debug = false)
    {
      // Traces one front corner of the moving box from its previous position to its current one;
      // fromRight picks the left corner.
      Vector3 beforePoint = fromRight ? before.GetForwardPointLeft() : before.GetForwardPointRight();
      Vector3 currentPoint = fromRight ? current.GetForwardPointLeft() : current.GetForwardPointRight();

      Ray ray = new Ray(beforePoint, (currentPoint - beforePoint));
      float distance = Vector3.Distance(beforePoint, currentPoint);

      if(debug)
      {
        Gizmos.color = fromRight ? Color.red : Color.blue;
        Gizmos.DrawLine(beforePoint, currentPoint);
      }
      
      collisionPoint = beforePoint;

		float rayDistance;
		if(plane.Raycast(ray, out rayDistance))
		{
			collisionPoint = ray.GetPoint(rayDistance);

		  // A hit counts only within the distance moved: on a 3-unit move, a hit 2 units along
		  // returns true, while a hit 4 units along returns false, yet collisionPoint still holds
		  // that farther point.
		  if(rayDistance <= distance)
		  {
		    if(debug)
		    {
		      Gizmos.color = Color.yellow;
		      Gizmos.DrawSphere(collisionPoint, 1);
		    }

		    return true;
		  }
		}

    return false;
    }
  }

  #endregion
}
