// Stand-in for the shooter kit's PrefabShooter: with auto fire on, it shoots its bullet prefab
// forward once every firing pause.
using UnityEngine;

public class PrefabShooter : MonoBehaviour
{
	public GameObject m_bulletPrefab;
	public float m_firingPause = 1f;
	public float m_bulletSpeed = 30f;
	public bool m_autoFire;
	public ParticleSystem shootParticle;
	// Set for the player's own soldiers; the bullets themselves tell friend from foe.
	public bool isPlayerStaff;
	float nextShot;

	void Update()
	{
		if (m_autoFire && m_bulletPrefab && Time.time >= nextShot) Shoot();
	}

	void Shoot()
	{
		nextShot = Time.time + m_firingPause;
		GameObject bullet = (GameObject)Instantiate(m_bulletPrefab, transform.position + transform.forward, transform.rotation);
		Rigidbody body = bullet.GetComponent<Rigidbody>();
		if (body) body.velocity = transform.forward * m_bulletSpeed;
		if (shootParticle) shootParticle.Play();
	}
}
