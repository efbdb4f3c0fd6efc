/*
 * Destroys the helicopter after a hard collision. Impacts faster than collisionFactor, except from
 * missile-tagged colliders, spawn explosion effects once and remove the object 4.5 seconds later.
 */
using UnityEngine;

namespace RalneNia
{
    public class BBHeliDamageControl : MonoBehaviour
	{
	
		public float collisionFactor = 1;
		public GameObject selfExplosion;
		public GameObject explSound;

		[HideInInspector]
		public float multiplayerLife = 100;
		public float singlePlayerLife = 100;

		// trying to avoid multiple explosions

		bool desroying;

		public GameObject PlayerUiPrefab;

		// Use this for initialization
		void Start ()
		{
			desroying = false; 
		}
	
		void OnCollisionEnter (Collision collision)
		{
			
			Debug.Log ("GOT COLLISION ON PLAYER : " + collision.collider.name + " : " + collision.collider.tag);

			if (collision.collider.tag == "missile") {
				return;
			}
		

			// Destroy is delayed, so later collisions still arrive; this flag stops them from
			// spawning more effects.
			if (desroying) {
				return;
			}
		

			// relative velocity magnitude is the force

			Debug.Log ("collision : " + collision.relativeVelocity.magnitude);

			// With collisionFactor 1, a 0.8 impact is ignored while a 1.5 impact starts
			// destruction.
			if (collision.relativeVelocity.magnitude > collisionFactor) {
				desroying = true;
				gameObject.SendMessage ("changeCameraBeforeDIE", SendMessageOptions.DontRequireReceiver);
				// get collision point
				ContactPoint contact = collision.contacts [0];
				// instantiating explosion
				if (explSound != null) {
					Instantiate (explSound, transform.position, 	Quaternion.identity);
				}
				if (selfExplosion != null) {
					// Placed two units along the first contact's normal from the contact point.
					Instantiate (selfExplosion, contact.point + contact.normal * 2, Quaternion.identity);
				}
				// destroy the heli
				Destroy (gameObject, 4.5f);
			} // end collision magnitude


		}

	}
}
