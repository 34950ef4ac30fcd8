// Stand-in for Unity's engine: Rigidbody, colliders, joints, Collision. Plain data holders: nothing is simulated but joints,
// whose bodies follow their connected bodies.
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
	}

	public class Collider : Component
	{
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

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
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

	public class HingeJoint : Joint { }

	// Made by the host when it reports a contact: other is the collider that was hit.
	public class Collision
	{
		public Collision(Collider other, Vector3 relativeVelocity)
		{
			this.relativeVelocity = relativeVelocity;
		}
		public Vector3 relativeVelocity { get; private set; }
	}
}
