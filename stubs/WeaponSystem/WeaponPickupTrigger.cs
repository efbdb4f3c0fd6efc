// Stand-in for the weapon system's trigger on a weapon lying on the ground: when the player steps
// on it, the player's WeaponPickUp is told (AssignWeapon) which weapon it can pick up.
using UnityEngine;

public class WeaponPickupTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player")) other.SendMessage("AssignWeapon", gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
