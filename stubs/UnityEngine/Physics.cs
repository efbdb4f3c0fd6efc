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
	}
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; }
	public class MeshCollider : Collider { public bool convex; }

	public class Collider2D : Behaviour { public bool isTrigger; }
	public class BoxCollider2D : Collider2D { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;
	}

	public class Collision
	{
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
		internal static void Step() { }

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
				self.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
				self.SendMessage("OnCollisionEnter", new Collision { collider = c }, SendMessageOptions.DontRequireReceiver);
			}
			Collider2D c2 = other.GetComponent<Collider2D>();
			if (c2 != null) {
				self.SendMessage("OnTriggerEnter2D", c2, SendMessageOptions.DontRequireReceiver);
				self.SendMessage("OnCollisionEnter2D", new Collision2D { collider = c2 }, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
