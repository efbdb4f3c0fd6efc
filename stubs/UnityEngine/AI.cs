// Stand-in for Unity's navigation: a NavMeshAgent moves straight toward its destination.
namespace UnityEngine.AI
{
	public struct NavMeshHit { public Vector3 position, normal; public float distance; public bool hit; }

	public class NavMeshAgent : Behaviour, IEngineTick
	{
		public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, baseOffset;
		public bool isStopped, updateRotation = true, autoBraking = true;
		public Vector3 velocity;
		Vector3 target;
		bool hasPath;

		public Vector3 destination { get { return target; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 p) { target = p; hasPath = true; return true; }
		public bool hasPathValue { get { return hasPath; } }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; } }
		public bool isOnNavMesh { get { return true; } }
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
		public void ResetPath() { hasPath = false; }
		// The navmesh is baked around the scene's colliders: one across the straight line (other than
		// the one at the target) cuts it short.
		public bool Raycast(Vector3 targetPosition, out NavMeshHit hit)
		{
			Vector3 from = transform.position, to = targetPosition - from;
			RaycastHit h;
			bool blocked = Physics.Raycast(from, to, out h, to.magnitude) && !h.collider.bounds.Contains(targetPosition);
			hit = new NavMeshHit { position = blocked ? h.point : targetPosition, distance = blocked ? h.distance : to.magnitude, hit = blocked };
			return blocked;
		}
		public bool Warp(Vector3 p) { transform.position = p; return true; }

		// Moves toward the destination each frame, as the engine's navigation would.
		void IEngineTick.Tick()
		{
			if (!hasPath || isStopped) { velocity = Vector3.zero; return; }
			Vector3 pos = transform.position, to = target - pos;
			if (to.magnitude <= Mathf.Max(stoppingDistance, 0.01f)) { velocity = Vector3.zero; return; }
			Vector3 step = Vector3.MoveTowards(pos, target, speed * Time.deltaTime);
			velocity = (step - pos) / Mathf.Max(Time.deltaTime, 1e-6f);
			if (updateRotation && new Vector3(to.x, 0, to.z).sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
			transform.position = step;
		}
	}
}
