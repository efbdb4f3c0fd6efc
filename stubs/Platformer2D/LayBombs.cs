// Stand-in for the 2D platformer sample's LayBombs: the number of bombs the player carries.
using UnityEngine;

public class LayBombs : MonoBehaviour
{
	public int bombCount;
}
