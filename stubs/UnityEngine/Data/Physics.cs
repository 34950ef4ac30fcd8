// Stand-in for Unity's engine: Rigidbody, colliders, joints, Collision. Plain data holders: nothing is simulated.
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
	}

	public class HingeJoint : Joint
	{
		public float angle;
	}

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
