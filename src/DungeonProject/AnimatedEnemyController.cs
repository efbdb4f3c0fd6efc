/*
 * A zombie of the dungeon. It walks, or crawls (slower), straight to the player; within reach it
 * attacks him at a steady pace, each attack taking the level's zombie damage off the player's life,
 * and the attack that ends it tells the GameController (gotPlayerDie). A hit (ApplyDamage, from the
 * player's weapon) takes the level's player damage off the zombie's life; with none left the zombie
 * is no longer an "enemy", tells the GameController (gotEnemyDie) and goes after a while.
 */
using UnityEngine;

namespace DungeonProject
{
	public class AnimatedEnemyController : MonoBehaviour
	{
		public enum WalkMode
		{
			walk,
			crawl
		}

		public WalkMode walkMode = WalkMode.walk;
		public float walkSpeed = 1.5f;
		public float crawlSpeed = 0.5f;
		public float attackDistance = 1.5f;
		public float timeBetweenAttacks = 1f;
		public float life = 100f;
		public float destroyAfterDeath = 3f;

		// The player's life, worn down by all the zombies of the level. A level's zombies are made
		// when the scene builds it, so it starts full with them.
		public static float playerLife;
		public static float playerTotalLife = 100f;

		Transform player;
		float nextAttackTime;
		bool dead;

		void Awake ()
		{
			playerLife = playerTotalLife;
		}

		void Update ()
		{
			if (dead || playerLife <= 0) {
				return;
			}
			// the player shows when the level starts
			if (!player) {
				GameObject go = GameObject.FindGameObjectWithTag ("Player");
				if (!go) {
					return;
				}
				player = go.transform;
			}

			Vector3 target = new Vector3 (player.position.x, transform.position.y, player.position.z);
			transform.LookAt (target);
			if (Vector3.Distance (transform.position, target) > attackDistance) {
				float speed = walkMode == WalkMode.crawl ? crawlSpeed : walkSpeed;
				transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
			} else if (Time.time >= nextAttackTime) {
				nextAttackTime = Time.time + timeBetweenAttacks;
				playerLife -= BBStaticData.zombiDamageToApply;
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
			life -= BBStaticData.playerDamageToApply;
			if (life <= 0) {
				dead = true;
				gameObject.tag = "Untagged";
				GameObject.FindGameObjectWithTag ("GameController").SendMessage ("gotEnemyDie", gameObject.name);
				Destroy (gameObject, destroyAfterDeath);
			}
		}
	}
}
