/*
 * Drives an enemy along a NavMesh toward a tagged target and launches missiles when it is close
 * enough. Awake turns the enum choice into the tag. Start finds the target and its CubeEnemyFinder
 * child and starts two repeating timers: every 2 s the path is refreshed to the child's position,
 * and every 5 s a missile is fired if the target is in range. ApplyDamage destroys the object and
 * notifies the GameController, depending on its tag and target choice.
 */
using UnityEngine;
using UnityEngine.AI;

namespace RalneNia
{
	public class BBEnemyController : MonoBehaviour
	{

		#region Public Properties


		public ToAttakTargetTag toAttakTargetTag;


		public enum ToAttakTargetTag
		{
			enemy,
			Player
		}

		public string enemyTargetTag = "enemyTarget";

		public GameObject missilePrefab;
		public Transform missileLaunchingPoint;
		public GameObject explosionOnDestroy;

		public float distanceToShoot = 300f;

		#endregion

		#region Private Properties

		private NavMeshAgent navMesh;

		private GameObject currentTargetShoot;
		private GameObject currentTargetMove;

		#endregion


		#region Monobihaviour

		void Awake ()
		{
			// Overwrites the inspector value of enemyTargetTag, so the tag is always "enemy" or
			// "Player", taken from the enum.
			enemyTargetTag = toAttakTargetTag.ToString ();
		}


		void Start ()
		{
			navMesh = GetComponent<NavMeshAgent> ();

			currentTargetShoot = GameObject.FindGameObjectWithTag (enemyTargetTag);
			// Both lookups expect an object with the tag to exist and to have a child named
			// CubeEnemyFinder; otherwise Start throws and no timers start.
			currentTargetMove = GameObject.FindGameObjectWithTag (enemyTargetTag).transform.Find ("CubeEnemyFinder").gameObject;
		

			navMesh.destination = currentTargetMove.transform.position;

			InvokeRepeating ("missileLauncher", 5f, 5f); //lunch missiles every 5s
			InvokeRepeating ("checkForEnemyTarget", 2f, 2f); // recheck for new player, every 2s 

		}



		void missileLauncher ()
		{
			// Once the target is destroyed there is nothing to aim at.
			if (!currentTargetMove) {
				return;
			}

			// Range is measured to the finder child, but the missile aims at the tagged object
			// itself.
			float distance = Vector3.Distance (currentTargetMove.transform.position, transform.position);


			if (distance < distanceToShoot) {
			
				Vector3 direction = (currentTargetShoot.transform.position - transform.position);
				Quaternion targetRotation = Quaternion.LookRotation (direction);

				// This is one Slerp step per launch: with deltaTime 0.02 the body turns 0.2 of the
				// way, while the missile uses the full targetRotation.
				RotateTowards (currentTargetShoot.transform);

				Debug.Log ("distance ###SHOOT###: " + distance);

				GameObject newMissile = Instantiate (missilePrefab, missileLaunchingPoint.position, targetRotation);
				newMissile.name = "missileFrom_" + gameObject.name;

			}

		}


		void checkForEnemyTarget ()
		{
			// The check for currentTargetMove stops the path update once the target is destroyed.
			if(currentTargetMove){
				navMesh.SetDestination (currentTargetMove.transform.position);

			}

		}


		void Update ()
		{	

		}

		#endregion




		#region Private Methods

		/// <summary>
		/// Returns the tagged object nearest to this one, or null when none has the tag; the &lt;=
		/// comparison lets a later object win a tie.
		/// </summary>
		private GameObject GetClosestObject (string _tag)
		{
			GameObject[] taggedObjects = GameObject.FindGameObjectsWithTag (_tag);

			GameObject closestObject = null;
			foreach (GameObject potentialTargeet in taggedObjects) {
				if (!closestObject) {
					closestObject = potentialTargeet;
				}
				
			
				if (Vector3.Distance (transform.position, potentialTargeet.transform.position) <= Vector3.Distance (transform.position, closestObject.transform.position)) {
					closestObject = potentialTargeet;
				}
			}
		
		
			return closestObject;
		}


		void ApplyDamage (float damage)
		{
			Debug.Log ("BBEnemyController ApplyDamage --> ###ApplyDamage### : " + damage + " : " + gameObject.name);

			// Any damage amount destroys the object; the amount is only logged. An object not
			// tagged enemy is destroyed only when it targets enemy, since the enum has just two
			// values.
			if (gameObject.tag == "enemy") {
				Instantiate (explosionOnDestroy, transform.position, Quaternion.identity);
			
				GameObject.FindGameObjectWithTag ("GameController").SendMessage ("gotEnemyDie", gameObject.name, SendMessageOptions.DontRequireReceiver);

				Destroy (gameObject);

			} else {
			
			
				if (toAttakTargetTag != ToAttakTargetTag.Player) {
					Debug.Log ("BBDestructibleTargetController --> ###ApplyDamage### : " + damage);
					Instantiate (explosionOnDestroy, transform.position, Quaternion.identity);

					GameObject.FindGameObjectWithTag ("GameController").SendMessage ("gotEnemyDie", gameObject.name, SendMessageOptions.DontRequireReceiver);

					Destroy (gameObject);
				}
			}
		

		}


		void RotateTowards (Transform target)
		{
			Vector3 direction = (target.position - transform.position).normalized;
			Quaternion lookRotation = Quaternion.LookRotation (direction);
			transform.rotation = Quaternion.Slerp (transform.rotation, lookRotation, Time.deltaTime * 10);
		}

		#endregion

	}
}
