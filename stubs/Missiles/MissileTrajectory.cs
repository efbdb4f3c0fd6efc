// Stand-in for the missile script of the helicopter kit (MissileTrajectory), on the missile prefabs
// of the helicopter game: the missile flies straight ahead (kept on its launch plane in a 2D game)
// and goes after autodestroySec. On a hit (the player's `touch`) it explodes, hands its damage to
// what it hit (ApplyDamage, upwards) and, when that belongs to the player, tells the GameController
// (playerGotHit with the collider's name), since the player's damage control ignores missiles.
using UnityEngine;

public class MissileTrajectory : MonoBehaviour
{
	public float speed = 60f;
	public float autodestroySec = 5f;
	public bool is2DGame;
	public float damage = 10f;
	public GameObject explosion;

	float startZ;
	bool exploded;

	void Start()
	{
		startZ = transform.position.z;
		Destroy(gameObject, autodestroySec);
	}

	void Update()
	{
		Vector3 p = transform.position + transform.forward * speed * Time.deltaTime;
		if (is2DGame) p.z = startZ;
		transform.position = p;
	}

	void OnTriggerEnter(Collider other) { Hit(other); }
	void OnCollisionEnter(Collision collision) { Hit(collision.collider); }

	void Hit(Collider other)
	{
		if (exploded || other == null) return;
		exploded = true;
		if (explosion != null) Instantiate(explosion, transform.position, Quaternion.identity);
		other.gameObject.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		GameObject controller = GameObject.FindGameObjectWithTag("GameController");
		if (other.transform.root.gameObject.tag == "Player" && controller != null)
			controller.SendMessage("playerGotHit", other.name, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
