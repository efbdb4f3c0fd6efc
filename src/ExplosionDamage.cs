/*
 * Applies explosion damage once when spawned. Every collider within explosionRadius gets
 * ApplyDamage scaled by distance, and a Player-tagged root gets a fixed playerDamage. The object
 * then destroys itself after a particle burst.
 */
using UnityEngine;
using System.Collections;

public class ExplosionDamage : MonoBehaviour 
{

	public float			explosionRadius 	= 5.0f;
	public float			explosionPower 		= 10.0f;
	public float			explosionDamage 	= 100.0f;
	public float			explosionTimeout 	= 2.0f;
	private GameObject 		player1;
	[HideInInspector]
	public bool 			isRemote 			= false;

	IEnumerator Start () 
	{
		Vector3 explosionPosition 			= transform.position;
		Collider[] colliders 				= Physics.OverlapSphere (explosionPosition, explosionRadius);

		foreach (Collider hit in colliders) 
		{
			Vector3 closestPoint 				= hit.ClosestPointOnBounds (explosionPosition);
			float distance 						= Vector3.Distance(closestPoint, explosionPosition);
			
			// Damage falls off linearly from the nearest bounds point. With radius 5 and damage
			// 100, a collider 2 units away gets (1 − 0.4) × 100 = 60, and one 5 or more units away
			// gets 0.
			float hurtFactor 					= 1.0f - Mathf.Clamp01(distance / explosionRadius);
			
			hurtFactor 							*= explosionDamage;
			
			if(!isRemote){
				hit.SendMessageUpwards("ApplyDamage", hurtFactor, SendMessageOptions.DontRequireReceiver);	
			}
		}

		GameObject hitRoot = null;
		// Stops at the first collider whose root is tagged Player. That root gets 25 once,
		// whatever its distance and even when isRemote is set.
		for (int f = 0; f <= colliders.Length - 1; f++) {
			hitRoot = colliders[f].transform.root.gameObject;
			Debug.Log ("----------------------------------explosionPosition-- : "+hitRoot.name);
			if (hitRoot.tag == "Player") {
				break;
			}
		}
		if (hitRoot != null && hitRoot.tag == "Player") {
			hitRoot.SendMessage ("playerDamage", 25, SendMessageOptions.DontRequireReceiver);
		}

		if(GetComponent<ParticleEmitter>()){
			GetComponent<ParticleEmitter>().emit = true;
			// Emits particles for 0.5 s; the destroy timer below starts only after this wait.
			yield return new WaitForSeconds(0.5f);
			GetComponent<ParticleEmitter>().emit = false;
		}
		Destroy (gameObject, explosionTimeout);
	}
}
