// Stand-in for the survival shooter tutorial's EnemyManager, as the toy war uses it: while enabled it
// spawns its enemy every spawnTime seconds at one of its spawn points, unless the player has no health
// left. enemyCounter counts the enemies it sent out; the game controller lowers it when one dies.
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
	public PlayerHealth playerHealth;
	public GameObject enemy;
	public float spawnTime = 3f;
	public Transform[] spawnPoints;
	public int enemyCounter;

	void OnEnable() { InvokeRepeating("Spawn", spawnTime, spawnTime); }
	void OnDisable() { CancelInvoke("Spawn"); }

	void Spawn()
	{
		if (playerHealth.currentHealth <= 0) return;
		Transform point = spawnPoints[Random.Range(0, spawnPoints.Length)];
		Instantiate(enemy, point.position, point.rotation);
		enemyCounter++;
	}
}
