// Stand-in for Unity's physics (not the engine): colliders and bodies keep state, queries hit nothing, and the host sends trigger and collision messages.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		/// <summary>
		/// Always reports no hit, and both overloads leave any hit info at its default, unlike
		/// Unity, which tests the ray against the scene's colliders.
		/// </summary>
		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) { hitInfo = default; return false; }
		/// <summary>
		/// Always gives an empty array, unlike Unity, which returns the colliders touching the
		/// sphere.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) { return new Collider[0]; }
	}

	public struct RaycastHit { public Vector3 point { get; set; } }

	public struct ContactPoint
	{
		public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
		public Vector3 point { get; }
		public Vector3 normal { get; }
	}

	// What OnCollisionEnter gets: the host builds it from the other object's collider.
	public class Collision
	{
		public Collision(Collider collider, Vector3 relativeVelocity, params ContactPoint[] contacts) { this.collider = collider; this.relativeVelocity = relativeVelocity; this.contacts = contacts ?? new ContactPoint[0]; }
		public Collider collider { get; }
		public Vector3 relativeVelocity { get; }
		public ContactPoint[] contacts { get; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
		public GameObject gameObject { get { return transform.gameObject; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1;
		public float angularDrag { get; set; } = 0.05f;
		public bool isKinematic { get; set; }
		public Vector3 centerOfMass { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// Sets the transform at once, whereas Unity moves the body during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p) { position = p; }
		public void MoveRotation(Quaternion r) { rotation = r; }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) force /= mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) force *= Time.fixedDeltaTime;
			// The velocity changes at the moment of the call, whereas Unity applies an added force
			// in the next physics step.
			velocity += force;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
	}

	public struct WheelFrictionCurve { public float stiffness { get; set; } }

	public class WheelCollider : Collider
	{
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
		public float steerAngle { get; set; }
		// No simulation touches the ground: the host sets this (stand-in).
		public bool isGrounded { get; set; }
		public WheelFrictionCurve forwardFriction { get; set; } = new WheelFrictionCurve { stiffness = 1 };
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		// Whether the world point lies in the collider's shape (z is ignored, as in 2D physics).
		public bool OverlapPoint(Vector2 point)
		{
			if (!isActiveAndEnabled) return false;
			Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
			return Contains(new Vector2(local.x, local.y) - offset);
		}
		internal virtual bool Contains(Vector2 local) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override bool Contains(Vector2 p) { return Mathf.Abs(p.x) <= size.x / 2 && Mathf.Abs(p.y) <= size.y / 2; }
	}
}
