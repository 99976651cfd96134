// Stand-in for Unity's physics, kept plain: rigidbodies integrate velocity and gravity each fixed step;
// colliders only hold their settings, since no contact is computed (the host sends the trigger and collision messages).
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic))
			{
				if (rb.useGravity) rb.velocity += gravity * dt;
				Vector3 move = rb.velocity * dt;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) move.x = 0f;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) move.y = 0f;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) move.z = 0f;
				rb.transform.position += move;
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (dt / mass); break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
	}

	public class Collider : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Only the object's position and scale are used here. Unity's bounds enclose the box as it
		/// is rotated in world space.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}
	public class SphereCollider : Collider { }
	public class MeshCollider : Collider { }

	public class CharacterController : Collider
	{
		// No ground is computed: the move follows the given speed and gravity, as far as a plain stand-in can.
		public bool SimpleMove(Vector3 speed)
		{
			// Unity's SimpleMove ignores the y of speed, adds gravity and returns whether the
			// controller is grounded. This one moves by the whole speed, adds no gravity and
			// always returns true.
			transform.position += speed * Time.deltaTime;
			return true;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 impulse;
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
	}
}
