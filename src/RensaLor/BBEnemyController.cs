/*
 * A soldier of the new FPS levels, off until its BBEnemyControllerRoot arms it. It stands, crouches
 * or lies (lower, and slower on the move), and either walks toward the player until he is in its
 * weapon's reach or holds its place. In reach it fires at its weapon's pace, each shot taking the
 * level's enemy damage (GarviLiaStaticData.bulletDamageEnemyToPlayer) off the player's life; the shot
 * that ends it tells the GameController (gotPlayerDie). A hit (ApplyDamage, from the player's weapon)
 * takes the level's player damage (GarviLiaStaticData.bulletDamagePlayerToEnemy) off the soldier's
 * life; with none left it is no longer an "enemy", tells the GameController (gotEnemyDie) and goes.
 */
using UnityEngine;
using GarviLia;

namespace RensaLor
{
	public class BBEnemyController : MonoBehaviour
	{
		public enum MainAction
		{
			Stand,
			Crouch,
			Prone
		}

		public enum MoveAction
		{
			Walk,
			Idle
		}

		public MainAction mainAction = MainAction.Stand;
		public MoveAction moveAction = MoveAction.Idle;
		public float shootDistance = 30f;
		public float shootPause = 1f;
		public float walkSpeed = 1.5f;
		public float life = 100f;

		// body height and share of the walk speed, a stance: standing, crouched, lying
		static readonly float[] stanceHeight = { 1f, 0.6f, 0.25f };
		static readonly float[] stanceSpeed = { 1f, 0.5f, 0.2f };

		// The player's life, worn down by all the soldiers of the level; the level's soldiers are
		// made together when it starts, so it starts full with them.
		public static float playerLife;
		public static float playerTotalLife = 100f;

		Transform player;
		float nextShotTime;
		bool dead;

		void Awake ()
		{
			playerLife = playerTotalLife;
		}

		void Start ()
		{
			transform.localScale = new Vector3 (1f, stanceHeight [(int)mainAction], 1f);
			nextShotTime = Time.time + shootPause;
		}

		void Update ()
		{
			if (dead || playerLife <= 0) {
				return;
			}
			if (!player) {
				GameObject go = GameObject.FindGameObjectWithTag ("Player");
				if (!go) {
					return;
				}
				player = go.transform;
			}

			Vector3 target = new Vector3 (player.position.x, transform.position.y, player.position.z);
			transform.LookAt (target);
			float distance = Vector3.Distance (transform.position, target);
			if (distance > shootDistance) {
				if (moveAction == MoveAction.Walk) {
					transform.position = Vector3.MoveTowards (transform.position, target, walkSpeed * stanceSpeed [(int)mainAction] * Time.deltaTime);
				}
			} else if (Time.time >= nextShotTime) {
				nextShotTime = Time.time + shootPause;
				playerLife -= GarviLiaStaticData.bulletDamageEnemyToPlayer;
				if (playerLife <= 0) {
					GameObject.FindGameObjectWithTag ("GameController").SendMessage ("gotPlayerDie");
				}
			}
		}

		void ApplyDamage (float damage)
		{
			if (dead) {
				return;
			}
			life -= GarviLiaStaticData.bulletDamagePlayerToEnemy;
			if (life <= 0) {
				dead = true;
				gameObject.tag = "Untagged";
				GameObject.FindGameObjectWithTag ("GameController").SendMessage ("gotEnemyDie", gameObject);
				Destroy (gameObject);
			}
		}
	}
}
