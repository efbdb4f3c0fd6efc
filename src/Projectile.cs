using UnityEngine;

// Spawn an explosion when hitting a surface
// This script should be applied to a projectile
[RequireComponent (typeof (Rigidbody))]
public class Projectile : MonoBehaviour 
{
	public GameObject		explosion;			// particle prefab to spawn
	public float			destroyDelay 	= 0;
	public float			timeOut 		= 3;
	public GameObject[] 	objectsToDestroy;
	ContactPoint			contact;
	Quaternion 				rotation;
	
	public bool				_DetachChildren		= false;
	[HideInInspector]
	public bool 			isRemote 		= false;

	// Kill the projectile on awake after x seconds
	void Start () 
	{
		// A positive destroyDelay replaces timeOut and also keeps impacts from exploding early.
		if(destroyDelay > 0)
			Invoke ("Kill", destroyDelay);
		else
			Invoke ("Kill", timeOut);
	}
	
	// Rotate the object so things look nice
	void FixedUpdate () 
	{
		// Points the rocket along its flight path each physics step.
		transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity);
	}
	
	// Explode on impact
	void OnCollisionEnter (Collision collision) 
	{

		// Colliders whose name contains "enemy" get a flat 101 on impact, in addition to the
		// explosion damage.
		if (collision.collider.name.Contains ("enemy")) {
			collision.collider.gameObject.SendMessage ("ApplyDamage", 101, SendMessageOptions.DontRequireReceiver);
		}
		if (collision.collider.tag == "Player") {
			Debug.Log ("MISSILE OnCollisionEnter : "+collision.collider.name);
			collision.collider.gameObject.SendMessage ("playerDamage", 26, SendMessageOptions.DontRequireReceiver);
		}
		contact = collision.contacts[0];
		// The explosion is spawned aligned to the surface that was hit.
		rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		
		// With a delay set, hitting something does not detonate the rocket; it explodes on the
		// timer where it then is.
		if(destroyDelay > 0)
			return;
		
		Kill();
	}
	
	// Spawn explosion, detach trail emitter if needed and then kill it
	void Kill () 
	{
		Instantiate (explosion, transform.position, rotation);

		ParticleEmitter emitter = GetComponentInChildren<ParticleEmitter>();
		if(emitter)
			emitter.emit = false;

		// Detach and destroy children
		if(_DetachChildren)
			transform.DetachChildren();
		// Destroy takes effect at the end of the frame, so the loop below still runs.
		Destroy (gameObject);
		
		if(objectsToDestroy.Length > 0)
			for(int i=0; i < objectsToDestroy.Length; i++)
				Destroy(objectsToDestroy[i]);
	}
}
