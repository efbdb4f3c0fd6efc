/*
 * Refills fuel to 100 when a collider whose root is tagged Player enters this trigger.
 */
using UnityEngine;

namespace RalneNia
{
    public class BBGetFuelTrigger : MonoBehaviour
	{
		void OnTriggerEnter (Collider other)
		{
			if (other.transform.root.gameObject.tag == "Player") {
				other.transform.root.gameObject.GetComponent<BBHelicopterScript> ().fuel = 100;
			}
		}
	}
}
