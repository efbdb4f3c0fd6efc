/*
 * Collects a bomb when a Player touches it; on its first ground contact it instead plays the
 * landing animation and is freed to fall under physics.
 */
using UnityEngine;

public class BombPickup : MonoBehaviour 
{
	public AudioClip pickupClip;
	Animator anim;
	bool landed;

	void Awake () 
	{
		anim = transform.root.GetComponent<Animator>();
	}

	void OnTriggerEnter2D (Collider2D other) 
	{
		if(other.tag == "Player"){
			AudioSource.PlayClipAtPoint (pickupClip, transform.position);
			// The Player object must carry a LayBombs component.
			other.GetComponent<LayBombs>().bombCount++;
			Destroy (transform.root.gameObject);
		}
		else if(other.tag == "ground" && !landed)
		{
			anim.SetTrigger ("Land");
			// Detaching from the parent lets the new Rigidbody2D move the bomb on its own; landed
			// stops this from running a second time.
			transform.parent = null;
			gameObject.AddComponent<Rigidbody2D>();
			landed = true;
		}
	}
}
