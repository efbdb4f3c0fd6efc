/*
 * The helicopter's bomb launcher: BBHelicopterScript opens it above 2 units of altitude and closes
 * it below, as it does the machine gun and the missiles.
 */
using UnityEngine;

namespace RalneNia
{
	public class BBBombLauncher : MonoBehaviour
	{
		public bool canShoot = false;
	}
}
