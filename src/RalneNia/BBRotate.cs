using UnityEngine;

namespace RalneNia
{
    public class BBRotate : MonoBehaviour
	{
	
		public bool useRot;
		public Vector3 rot = Vector3.zero;
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
			if (useRot) {
				// rot is applied per frame, not scaled by time, so spin speed follows the frame
				// rate; the default spins 30 degrees per second.
				transform.Rotate (rot * 10);
			} else {
				transform.Rotate (0, 0, Time.deltaTime * 30);
			}
		}
	}
}
