/*
 * Fires missiles from a stationary turret at the Player-tagged object every
 * missileLaunchRateSeconds while it is within distanceToShoot of the launch point. Once the target
 * is lost, it is looked up again on each launch. ApplyDamage destroys turrets tagged enemy.
 */
using UnityEngine;

namespace RalneNia
{
	public class BBEnemyTurretControl : MonoBehaviour
	{
		#region Public Properties

		public GameObject missilePrefab;
		public Transform missileLaunchingPoint;
		public GameObject target;
		public Transform turret;

		public GameObject explosionOnDestroy;

		public string playerTargetTag = "Player";

		public float distanceToShoot = 300f;

		public float missileLaunchRateSeconds = 10f;

		#endregion

		#region Monobihaviour

		void Start ()
		{
		
			target = GameObject.FindGameObjectWithTag (playerTargetTag);
			
			InvokeRepeating ("missileLauncher", missileLaunchRateSeconds, missileLaunchRateSeconds); //lunch missiles every missileLaunchRateSeconds
		
		}

		void Update ()
		{
		
		}

		void missileLauncher ()
		{
			// A destroyed target tests false, so a newly spawned Player object is picked up here;
			// with none present, this launch is skipped.
			if (!target) {
				target = GameObject.FindGameObjectWithTag (playerTargetTag);
				if (!target) {
					return;
				}
			}

			float distance = Vector3.Distance (target.transform.position, missileLaunchingPoint.transform.position);

			Debug.Log ("distance : " + distance);
		
			if (distance < distanceToShoot) {

				Vector3 direction = (target.transform.position - missileLaunchingPoint.transform.position);
				Quaternion targetRotation = Quaternion.LookRotation (direction);
				
				RotateTowards (target.transform);
				
				Debug.Log ("distance ###SHOOT###: " + distance);
				
				GameObject newMissile = Instantiate (missilePrefab, missileLaunchingPoint.position, targetRotation);
				newMissile.name = "missileFrom_" + gameObject.name;
				
			}
			
		}


		void RotateTowards (Transform _target)
		{
			// LookAt turns this whole object at once, not the turret field.
			transform.LookAt(_target);
		}


		void ApplyDamage (float damage)
		{
			Debug.Log ("BBEnemyController ApplyDamage --> ###ApplyDamage### : " + damage + " : " + gameObject.name);
			
			// Only an object tagged enemy reacts; with any other tag the damage is ignored.
			if (gameObject.tag == "enemy") {
				Instantiate (explosionOnDestroy, transform.position, Quaternion.identity);
				
				GameObject.FindGameObjectWithTag ("GameController").SendMessage ("gotEnemyDie", gameObject.name, SendMessageOptions.DontRequireReceiver);

				Destroy (gameObject);
				
			}
			
			
		}

		#endregion
	}
}
