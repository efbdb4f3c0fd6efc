/*
 * Flies an object after the object tagged TargetTag and fires missiles along its heading. Update
 * picks one of three moves each frame, spins the rotors of enemy helicopters, and stops when the
 * target is gone. A timer launches a missile every 10 s when the target is within distanceToShoot.
 */
using UnityEngine;

namespace RalneNia
{
	public class BBFollowTarget : MonoBehaviour
	{
		#region Public Properties

		public float rotationSpeed = 10f;
		public float moveSpeed = 20f;
		public float maxDistance = 60f;

		public string TargetTag;
		private Transform currentTarget;

		public bool wantHitTheTarget;

		public GameObject main_Rotor_GameObject;
		public GameObject tail_Rotor_GameObject;

		public bool isEnemyHeli;

		private float rotor_Rotation;

		private float tail_Rotor_Rotation;

		public GameObject missilePrefab;
		public Transform missileLaunchingPoint;
		public GameObject explosionOnDestroy;

		public float distanceToShoot = 150f;
		#endregion

		#region Monobihaviour

		void Start ()
		{
			// Throws if nothing has TargetTag, and then no timers are started.
			currentTarget = GameObject.FindGameObjectWithTag (TargetTag).transform;
			InvokeRepeating ("missileLauncher", 10f, 10f); //lunch missiles every 10s
			Invoke ("startMove", 30f);

		}

		void Update ()
		{
			if (!currentTarget) {
			
				return;
			}

			// With wantHitTheTarget set, the object flies straight ahead without steering. Beyond
			// maxDistance it turns toward the target and advances; within it, it only turns, and
			// climbs or descends at half speed along its own up axis toward the target's height.
			if (wantHitTheTarget) {
				transform.position += transform.forward * moveSpeed * Time.deltaTime;
			} else if (Vector3.Distance (currentTarget.position, transform.position) > maxDistance) {
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (currentTarget.position - transform.position), rotationSpeed * Time.deltaTime);
				transform.position += transform.forward * moveSpeed * Time.deltaTime;
			
			} else {
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (currentTarget.position - transform.position), rotationSpeed * Time.deltaTime);
			
				if (transform.position.y < currentTarget.position.y) {
					transform.position += transform.up * (moveSpeed / 2f) * Time.deltaTime;
				} else if (transform.position.y > currentTarget.position.y) {
					transform.position -= transform.up * (moveSpeed / 2f) * Time.deltaTime;
				}
			
			}


			if (isEnemyHeli) {
				// The rotor angles grow by 500 and 250 degrees per second and are applied relative
				// to the body's rotation, so the rotors follow the body.
				main_Rotor_GameObject.transform.rotation = transform.rotation * Quaternion.Euler (-90, rotor_Rotation, 0);
				rotor_Rotation += 500f * Time.deltaTime;
			
				
				tail_Rotor_GameObject.transform.rotation = transform.rotation * Quaternion.Euler (tail_Rotor_Rotation, 0, 0);
				tail_Rotor_Rotation += 250f * Time.deltaTime;
			}


		}

		#endregion


		#region Private Methods

		void missileLauncher ()
		{
			if (!currentTarget) {
				return;
			}

			float distance = Vector3.Distance (currentTarget.transform.position, transform.position);

			if (distance < distanceToShoot) {
			
				Debug.Log ("distance ###SHOOT###: " + distance);

				// The missile takes the body's rotation, so it flies where the object is facing,
				// not straight at the target.
				GameObject newMissile = Instantiate (missilePrefab, missileLaunchingPoint.position, transform.rotation);
				newMissile.name = "missileFrom_" + gameObject.name;

			}

		}

		/// <summary>
		/// Any damage, whatever the amount, destroys the object and tells the GameController.
		/// </summary>
		void ApplyDamage (float damage)
		{
			Debug.Log ("BBDestructibleTargetController --> ###ApplyDamage### : " + damage);
			Instantiate (explosionOnDestroy, transform.position, Quaternion.identity);
			
			GameObject.FindGameObjectWithTag ("GameController").SendMessage ("gotEnemyDie", gameObject.name, SendMessageOptions.DontRequireReceiver);
			
			Destroy (gameObject);

		}

		#endregion

	}
}
