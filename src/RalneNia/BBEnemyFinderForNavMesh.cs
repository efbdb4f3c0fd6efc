/*
 * Pins the object's height at 1 every frame, keeping its x and z.
 */
using UnityEngine;

namespace RalneNia
{
	public class BBEnemyFinderForNavMesh : MonoBehaviour
	{
		void Start ()
		{
		
		}
		void Update ()
		{
			transform.position = new Vector3 (transform.position.x, 1f, transform.position.z);
		
		}
	}

}
