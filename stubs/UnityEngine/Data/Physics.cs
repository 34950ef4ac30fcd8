// Stand-in for Unity's engine: Rigidbody, colliders, joints, Collision, Physics. Plain data holders: nothing is simulated but
// joints, whose bodies follow their connected bodies.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public Vector3 centerOfMass;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;

		public Rigidbody attachedRigidbody { get { return gameObject == null ? null : gameObject.GetComponentInParent<Rigidbody>(); } }
		// The collider's local box (centre, size) in world space.
		public Bounds bounds { get { var b = LocalBounds; return Mesh.TransformBounds(b, transform.localToWorldMatrix); } }
		internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2f); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
		internal override Bounds LocalBounds
		{
			get { var s = Vector3.one * radius * 2f; s[direction] = Math.Max(height, radius * 2f); return new Bounds(center, s); }
		}
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float mass = 20f;
		internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2f); } }
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public Vector3 axis = Vector3.right;

		// The physics step for each joint on an active object with a connected body.
		internal static void FollowAll()
		{
			foreach (var go in Host.objects)
				if (go.activeInHierarchy)
					foreach (var c in go.components)
					{
						var joint = c as Joint;
						if (joint != null && joint.connectedBody != null)
							joint.Follow();
					}
		}

		// The body yaws about the joint's axis to the connected body's heading, then moves so that its anchor lies
		// on the connected body: it turns about the anchor.
		void Follow()
		{
			var up = transform.TransformDirection(axis).normalized;
			var from = transform.forward - Vector3.Dot(transform.forward, up) * up;
			var to = connectedBody.transform.forward - Vector3.Dot(connectedBody.transform.forward, up) * up;
			float angle = (float)Math.Atan2(Vector3.Dot(Vector3.Cross(from, to), up), Vector3.Dot(from, to)) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.AngleAxis(angle, up) * transform.rotation;
			transform.position += connectedBody.position - transform.TransformPoint(anchor);
		}
	}

	public class HingeJoint : Joint
	{
		public float angle;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider otherCollider;
	}

	// Made by the host when it reports a contact: other is the collider that was hit.
	public class Collision
	{
		public Collision(Collider other, Vector3 relativeVelocity)
		{
			collider = other;
			this.relativeVelocity = relativeVelocity;
			var p = other == null ? Vector3.zero : other.transform.position;
			contacts = new[] { new ContactPoint { point = p, normal = relativeVelocity.sqrMagnitude > 0f ? -relativeVelocity.normalized : Vector3.up, otherCollider = other } };
		}
		public Collider collider { get; private set; }
		public Vector3 relativeVelocity { get; private set; }
		public ContactPoint[] contacts { get; private set; }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public const int DefaultRaycastLayers = -5;
		static Physics() { Host.Resetting += () => { gravity = new Vector3(0f, -9.81f, 0f); }; }

		// No physics world: casts hit nothing.
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { hitInfo = new RaycastHit(); return false; }
	}
}
