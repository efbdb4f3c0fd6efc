using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Drives an enemy tank or helicopter of the FPS play mode: it drives toward the player's control
/// point with its NavMeshAgent and fires its rocket at the player once every shootFrequence
/// seconds, until BBEnemyDamageControl reports its death.
/// </summary>
public class BBTankController : MonoBehaviour {

	public float shootFrequence = 10f;
	public NavMeshAgent navController;
	public GameObject bulletPrefab;
	public Transform firePoint;
	public float bulletSpeed = 20f;

	GameObject target;
	bool isDead;

	void Start ()
	{
		// The game controller sets the rate right after spawning, before the first Start.
		InvokeRepeating("shoot", shootFrequence, shootFrequence);
	}

	void Update ()
	{
		if (isDead)
			return;
		if (!target)
			target = GameObject.FindGameObjectWithTag("puntoControlloPlayer");
		if (target && navController.enabled)
			navController.SetDestination(target.transform.position);
	}

	void shoot ()
	{
		if (!target || !bulletPrefab)
			return;
		Transform from = firePoint ? firePoint : transform;
		Vector3 dir = (target.transform.position - from.position).normalized;
		GameObject bullet = Instantiate(bulletPrefab, from.position + dir, Quaternion.LookRotation(dir)) as GameObject;
		Rigidbody body = bullet.GetComponent<Rigidbody>();
		if (body)
			body.velocity = dir * bulletSpeed;
	}

	// Sent by BBEnemyDamageControl when its life runs out.
	void gotEnemyDIE ()
	{
		isDead = true;
		CancelInvoke("shoot");
		navController.enabled = false;
		Destroy(gameObject, 2f);
	}
}
