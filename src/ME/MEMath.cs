/*
 * Models boxes with a center, size and rotation, and tests whether two of them overlap by
 * projecting both boxes' corners onto the three local axes of each box. Intersects runs the test
 * from the other box's axes and then from this box's axes, and both must pass. Each box caches its
 * eight corners in points. GetProjection reads that cache, so GetPoints must run on both boxes
 * before any projection. HitInfo records the result for each axis and the point on the tested box
 * nearest the other box's center, while Intersects_values reports the gap along each axis instead.
 */
using UnityEngine;

namespace ME
{
	/// <summary>
	/// Orthogonal 3D Bounds class.
	/// </summary>
	public class MEMath
	{
		/// <summary>
		/// Orthogonal 3D Bounds class. 
		/// Shows intersections by X/Y/Z independently.
		/// </summary>
		public class Bounds
		{
			/// <summary>
			/// Written by Intersects_INTERNAL. The out overload of Intersects hands back the copy
			/// from whichever box ran the test last.
			/// </summary>
			private HitInfo hitInfo;
			public Vector3 center;

			private Vector3 _size;
			private Quaternion _rotation;
			private Vector3 _eulerAngles;
			private Vector3 _extents;
			/// <summary>
			/// Corner cache shared by GetPoints and GetProjection. Calling GetProjection before
			/// GetPoints has filled it throws NullReferenceException in the foreach.
			/// </summary>
			private Vector3[] points;
			
			public Bounds()
			{
			}
			
			/// <summary>
			/// Initializes a new instance of the <see cref="ME.MEMath.Bounds"/> class.
			/// </summary>
			/// <param name="center">Center position.</param>
			/// <param name="size">Box Size.</param>
			/// <param name="rotation">Box Rotation.</param>
			public Bounds(Vector3 center, Vector3 size, Quaternion rotation)
			{
				this.center = center;
				// Going through the size property also sets extents to half the size.
				this.size = size;
				this.rotation = rotation;
				eulerAngles = rotation.eulerAngles;
			}
			
			/// <summary>
			/// Initializes a new instance of the <see cref="ME.MEMath.Bounds"/> class.
			/// </summary>
			/// <param name="center">Center position.</param>
			/// <param name="size">Box Size.</param>
			/// <param name="eulerAngles">Box Euler angles.</param>
			public Bounds(Vector3 center, Vector3 size, Vector3 eulerAngles)
			{
				this.center = center;
				this.size = size;
				rotation = Quaternion.Euler(eulerAngles);
				this.eulerAngles = eulerAngles;
				extents = this.size/2;
			}
			
			public Vector3 size
			{
				set
				{
					_size = value;
					extents = size * 0.5F;
				}
				get { return _size; }
			}
			
			public Quaternion rotation
			{
				set
				{
					_rotation = value;
					// Keeps both forms of the rotation in step. Unity returns euler angles in the
					// 0 to 360 range, so Euler(-90,0,0) reads back as (270,0,0).
					_eulerAngles = rotation.eulerAngles;
				}
				get { return _rotation; }
			}
			
			public Vector3 eulerAngles
			{
				set
				{
					_eulerAngles = value;
					_rotation = Quaternion.Euler(eulerAngles);
				}
				get { return _eulerAngles; }
			}
			
			public Vector3 extents
			{
				get
				{
					return _extents;
				}
				private set
				{
					_extents = value;
				}
			}
			
			public void Rotate(Quaternion rotation)
			{
				// Post-multiplying applies the new rotation in the box's local frame, after its
				// current orientation.
				this.rotation *= rotation;
				eulerAngles = this.rotation.eulerAngles;
			}
			
			public void Rotate(Vector3 eulerAngles)
			{
				// The angles add component by component, so (0,90,0) rotated by (0,10,0) gives
				// (0,100,0).
				this.eulerAngles += eulerAngles;
				rotation = Quaternion.Euler(this.eulerAngles);
			}
			
			public bool Contains(Vector3 point)
			{
				// Brings the point into the box's own frame, where the box is axis-aligned around
				// the origin. Faces count as inside. For a box of size (2,2,2) at the origin,
				// (1,0,0) is inside and (1.1,0,0) is not.
				Quaternion inv_q = Quaternion.Inverse(rotation);
				Vector3 v = inv_q * (point-center);
				
				if (v.x <= extents.x)
				if (v.y <= extents.y)
				if (v.z <= extents.z)
				if (v.x >= -extents.x)
				if (v.y >= -extents.y)
				if (v.z >= -extents.z)
					return true;
					
				return false;
			}
			
			public Vector3[] GetPoints()
			{
				if (points == null)
					points = new Vector3[8];
				
				// Indices 0 to 3 are the corners with +y and 4 to 7 the corners with -y. Indices 0
				// and 6 are opposite corners. The same array is returned every time, so a later
				// call overwrites what earlier callers received.
				points[0] = center + rotation * (extents);
				points[1] = center + rotation * (new Vector3(extents.x, extents.y, -extents.z));
				points[2] = center + rotation * (new Vector3(-extents.x, extents.y, -extents.z));
				points[3] = center + rotation * (new Vector3(-extents.x, extents.y, extents.z));
				points[4] = center + rotation * (new Vector3(extents.x, -extents.y, extents.z));
				points[5] = center + rotation * (new Vector3(extents.x, -extents.y, -extents.z));
				points[6] = center + rotation * (-extents);
				points[7] = center + rotation * (new Vector3(-extents.x, -extents.y, extents.z));
				
				return points;
			}
			
			float GetVector3SideLength(ref Vector3 v)
			{
				// After Scale by an axis, this component sum equals the dot product of the corner
				// with that axis.
				return v.x + v.y + v.z;
			}
			
			public void GetProjection(Vector3 axis, Quaternion rotation, out float min, out float max, Color color)
			{
				// These starting values let the first corner set both min and max. The result is
				// the interval of the corners' dot products with axis.
				min = float.MaxValue;
				max = float.MinValue;
				
				Vector3 rv;
				float d;
				
				foreach (Vector3 p in points)
				{	
				    rv = p;
				    rv.Scale(axis);
				    d = GetVector3SideLength(ref rv);
				
				    if (d < min)
				        min = d;
				
				    if (d > max)
				        max = d;
				}
			}
			
			bool ProjectionIntersects(Vector3 axis, Bounds other, Color color)
			{
				float amin=0, bmin=0, amax=0, bmax=0;
				
				GetProjection(axis, rotation, out amin, out amax, color);
				other.GetProjection(axis, rotation, out bmin, out bmax, color);
				
			    // Disjoint intervals mean this axis separates the boxes. Intervals whose ends are
			    // exactly equal still count as touching.
			    if (amax < bmin || amin > bmax)
			    {
			        return false; // НЕ касаются.
			    }
				
				return true;
			}
			
			float ProjectionIntersectsValue(Vector3 axis, Bounds other, Color color, bool needDebug = false)
			{
				float amin=0, bmin=0, amax=0, bmax=0;
				
				GetProjection(axis, rotation, out amin, out amax, color);
				other.GetProjection(axis, rotation, out bmin, out bmax, color);
				
			    if (amax < bmin || amin > bmax)
			    {
					// Returns the gap between the intervals. For a in [0,1] and b in [3,4], r1 = 2
					// and r2 = 4, so the result is 2. Overlapping intervals return -1 instead.
					float r1 = Mathf.Abs(bmin - amax);
					float r2 = Mathf.Abs(amin - bmax);
					
			        return Mathf.Min(r1, r2); // НЕ касаются. расстояние между краями
			    }
				
				return -1;
			}
			
			public Vector3 GetNearestPoint(Vector3 toPoint)
			{
				Vector3 pointRelative;
				
				// Clamps the point in the box's local frame and then maps it back to world space.
				// With extents (1,1,1) and no rotation, (3,0.5,0) becomes (1,0.5,0).
				Quaternion bFrameRotToWorld = Quaternion.Inverse(rotation);
				pointRelative = bFrameRotToWorld*(toPoint-center);
				
				pointRelative.x = Mathf.Clamp(pointRelative.x, -extents.x, extents.x);
				pointRelative.y = Mathf.Clamp(pointRelative.y, -extents.y, extents.y);
				pointRelative.z = Mathf.Clamp(pointRelative.z, -extents.z, extents.z);
				
				return (rotation*pointRelative+center);
			}
			
			bool Intersects_INTERNAL(Bounds other, bool withHitInfo = true)
			{
				// Both caches are refreshed because the projections read other.points as well as
				// this box's own corners.
				points = GetPoints();
				other.points = other.GetPoints();
				
				// The box's local X, Y and Z axes expressed as world directions. These are the
				// candidate separating axes.
				Vector3 nxt = rotation * new Vector3(1,0,0);
				Vector3 nyt = rotation * new Vector3(0,1,0);
				Vector3 nzt = rotation * new Vector3(0,0,1);
				
				hitInfo.xIntersection = ProjectionIntersects(nxt, other, Color.red);
				hitInfo.yIntersection = ProjectionIntersects(nyt, other, Color.green);
				hitInfo.zIntersection = ProjectionIntersects(nzt, other, Color.blue);
				
				// The collision point is set before the early return, so it is recorded even when
				// there is no overlap.
				if (withHitInfo)
					hitInfo.collisionPoint = GetNearestPoint(other.center);
				
				if (!hitInfo.xIntersection || !hitInfo.yIntersection || !hitInfo.zIntersection)
					return false;
				
				return true;
			}
			
			/// <summary>
			/// Check if this box intersects with other box.
			/// </summary>
			/// <param name="other">Target <see cref="ME.MEMath.Bounds"/>.</param>
			public bool Intersects(Bounds other)
			{
				// Checks the other box's three axes and then this box's three axes. Six axes in
				// total are tested.
				bool i1 = other.Intersects_INTERNAL(this, false);
				
				if (!i1)
					return false;
				
				return Intersects_INTERNAL(other, false);
			}
			
			public Vector3 Intersects_values(Bounds other)
			{
				// The two results are measured along different axes: v1 along the other box's axes
				// and v2 along this box's. Taking the max per component keeps a positive gap over
				// -1, so a component is -1 only when both boxes overlap along that index.
				Vector3 v1 = other.Intersects_VALUES(this);
				Vector3 v2 = Intersects_VALUES(other);
				Vector3 max = Vector3.zero;
				
				max.x = Mathf.Max(v1.x, v2.x);
				max.y = Mathf.Max(v1.y, v2.y);
				max.z = Mathf.Max(v1.z, v2.z);
				
				return max;
			}
			
			/// <summary>
			/// Check if this box intersects with other box. Returning <see cref="ME.MEMath.Bounds.HitInfo"/> in out object.
			/// </summary>
			/// <param name="other">Target <see cref="ME.MEMath.Bounds"/>.</param>
			/// <param name="hitInfo">Out object with <see cref="ME.MEMath.Bounds.HitInfo"/>.</param>
			public bool Intersects(Bounds other, out HitInfo hitInfo)
			{
				this.hitInfo = new HitInfo();
				
				bool i1 = other.Intersects_INTERNAL(this, true);
				hitInfo = other.GetHitInfo();
				if (!i1)
					return false;
				
				bool i2 = Intersects_INTERNAL(other, true);
				hitInfo = GetHitInfo();
				return i2;
			}
			
			/// <summary>
			/// Returns current <see cref="ME.MEMath.Bounds.HitInfo"/>
			/// </summary>
			public HitInfo GetHitInfo()
			{
				return hitInfo;
			}
			
			private Vector3 Intersects_VALUES(Bounds other)
			{
				points = GetPoints();
				other.points = other.GetPoints();
				
				Vector3 nxt = rotation * new Vector3(1,0,0);
				Vector3 nyt = rotation * new Vector3(0,1,0);
				Vector3 nzt = rotation * new Vector3(0,0,1);
				Vector3 value = Vector3.zero;
				
				value.x = ProjectionIntersectsValue(nxt, other, Color.red, false);
				value.y = ProjectionIntersectsValue(nyt, other, Color.green, false);
				value.z = ProjectionIntersectsValue(nzt, other, Color.blue, false);
				
				return value;
			}
			
			/// <summary>
			/// <see cref="ME.MEMath.Bounds"/> hit info.
			/// </summary>
			public struct HitInfo
			{
				public bool xIntersection;
				public bool yIntersection;
				public bool zIntersection;
				
				public Vector3 collisionPoint;
			}
		}
	}
}
