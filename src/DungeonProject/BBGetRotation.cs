/*
 * The rotation a dungeon piece takes when the level is built: the builder instantiates each piece
 * unrotated on its plane, then turns it to rot.
 */
using UnityEngine;

namespace DungeonProject
{
	public class BBGetRotation : MonoBehaviour
	{
		public Quaternion rot = Quaternion.identity;
	}
}
