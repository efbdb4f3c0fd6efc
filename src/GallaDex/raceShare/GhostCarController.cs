/*
 * On the ghost car prefab: the parts the race reaches on a ghost. The race itself moves a ghost,
 * one recorded sample a physics step; lightNightRace is switched on in a night race,
 * bodyCarMeshRend takes the ghost's colour (first place, the player's own run, the others), and
 * the front wheels are kept with a ghost loaded from local files.
 */
using UnityEngine;

namespace galladex.raceShare
{
	public class GhostCarController : MonoBehaviour
	{
		public GameObject lightNightRace;
		public MeshRenderer bodyCarMeshRend;
		public Transform frontSXWheel;
		public Transform frontDXWheel;
	}
}
