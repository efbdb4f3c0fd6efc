// Stand-in for Unity's physics: colliders hold their values, no contact is detected; the player's
// `touch` command delivers the trigger and collision messages between two objects.
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool enabledFlag = true;
		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>
		/// Ignores center and rotation, and a MeshCollider gets a unit box. Unity's bounds wraps
		/// the rotated, offset shape.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, Size)); } }
		internal virtual Vector3 Size { get { return Vector3.one; } }
		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Bounds b = bounds; Vector3 a = b.min, c = b.max;
			return new Vector3(Mathf.Clamp(p.x, a.x, c.x), Mathf.Clamp(p.y, a.y, c.y), Mathf.Clamp(p.z, a.z, c.z));
		}
	}
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; internal override Vector3 Size { get { return size; } } }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; internal override Vector3 Size { get { return Vector3.one * radius * 2; } } }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; internal override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } } }
	public class MeshCollider : Collider { public bool convex; }

	public class Collider2D : Behaviour { public bool isTrigger; }
	public class BoxCollider2D : Collider2D { }

	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	// Adds the forces it is given to its velocity and moves by it each fixed step (no gravity, no contacts).
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			float dt = Time.fixedDeltaTime;
			velocity += mode == ForceMode.Force ? f / mass * dt : mode == ForceMode.Acceleration ? f * dt : mode == ForceMode.Impulse ? f / mass : f;
		}
		public void AddRelativeForce(Vector3 f) { AddForce(transform.rotation * f); }
		public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.rotation * f, mode); }
		public void AddTorque(Vector3 t) { angularVelocity += t / mass * Time.fixedDeltaTime; }
		public void AddRelativeTorque(Vector3 t) { AddTorque(transform.rotation * t); }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }

		internal void Step()
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			transform.position += velocity * dt;
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation && angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.Euler(angularVelocity * Mathf.Rad2Deg * dt) * transform.rotation;
		}
	}
	public class Rigidbody2D : Component { public Vector2 velocity; public float gravityScale = 1f; public bool isKinematic; }
	/// <summary>
	/// isGrounded is always true, and Move shifts the transform with no collision and returns
	/// nothing. Unity's Move stops at colliders and returns CollisionFlags.
	/// </summary>
	public class CharacterController : Collider { public bool isGrounded { get { return true; } } public void Move(Vector3 d) { transform.position += d; } }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }

	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
		public Collider collider;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Vector3 relativeVelocity;
	}
	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static void Step()
		{
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>()) r.Step();
		}

		static System.Collections.Generic.IEnumerable<Collider> Active() { return Object.FindObjectsOfType<Collider>().Where(c => c.enabled); }

		// Tests the ray against each active collider's box (slab test).
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, Mathf.Infinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			direction = direction.normalized;
			foreach (Collider c in Active()) {
				Bounds b = c.bounds;
				// As in Unity, a collider the ray starts inside is not hit.
				if (b.Contains(origin)) continue;
				float tmin = 0, tmax = best;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					if (Mathf.Abs(direction[i]) < 1e-8f) { if (origin[i] < b.min[i] || origin[i] > b.max[i]) miss = true; continue; }
					float t1 = (b.min[i] - origin[i]) / direction[i], t2 = (b.max[i] - origin[i]) / direction[i];
					tmin = Mathf.Max(tmin, Mathf.Min(t1, t2)); tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
					if (tmin > tmax) miss = true;
				}
				if (miss || tmin >= best) continue;
				best = tmin; found = true;
				// The normal is just the reversed ray direction. Unity gives the normal of the
				// struck surface.
				hit = new RaycastHit { collider = c, distance = tmin, point = origin + direction * tmin, normal = -direction };
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			// Tests against the bounds box rather than the collider's own shape, as Unity does.
			return Active().Where(c => Vector3.Distance(c.ClosestPointOnBounds(position), position) <= radius).ToArray();
		}

		/// <summary>The player's `touch`: each object gets the enter messages for the other.</summary>
		public static void Touch(GameObject a, GameObject b)
		{
			Meet(a, b);
			Meet(b, a);
		}

		static void Meet(GameObject self, GameObject other)
		{
			if (!self || !other) return;
			Collider c = other.GetComponent<Collider>();
			if (c != null) {
				// Both trigger and collision messages go out, whatever isTrigger says and with no
				// Rigidbody needed. Unity sends one kind or the other and requires a Rigidbody.
				self.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
				// one contact, on the other's surface nearest to this object
				Vector3 p = c.ClosestPointOnBounds(self.transform.position);
				ContactPoint contact = new ContactPoint { point = p, normal = (self.transform.position - p).normalized, thisCollider = self.GetComponent<Collider>(), otherCollider = c };
				self.SendMessage("OnCollisionEnter", new Collision { collider = c, contacts = new[] { contact } }, SendMessageOptions.DontRequireReceiver);
			}
			Collider2D c2 = other.GetComponent<Collider2D>();
			if (c2 != null) {
				self.SendMessage("OnTriggerEnter2D", c2, SendMessageOptions.DontRequireReceiver);
				self.SendMessage("OnCollisionEnter2D", new Collision2D { collider = c2 }, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
