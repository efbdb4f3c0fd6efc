// Stand-in for the survival shooter tutorial's PlayerHealth: the player's health (the enemy managers
// stop spawning once it is gone).
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
	public int currentHealth = 100;
}
