/*
 * Drives the ghost race's player car from the input axes while canMove is set: "Vertical" moves it
 * along its forward direction, "Horizontal" turns it. The race lets it move when the results panel
 * is hidden and stops it at the finish. nightLights are switched on in a night race; cameraOnCar is
 * the camera the change-camera button swaps with the external one.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace galladex.raceShare
{
	public class CarUserControl : MonoBehaviour
	{
		public GameObject nightLights;
		public bool canMove = false;
		public Camera cameraOnCar;
		// metres a second at full throttle, degrees a second at full steering
		public float maxSpeed = 30f;
		public float turnSpeed = 60f;

		Rigidbody carBody;

		void Awake()
		{
			carBody = GetComponent<Rigidbody>();
		}

		void FixedUpdate()
		{
			if (!canMove) {
				return;
			}
			float h = CrossPlatformInputManager.GetAxis("Horizontal");
			float v = CrossPlatformInputManager.GetAxis("Vertical");
			transform.Rotate(new Vector3(0, h * turnSpeed * Time.fixedDeltaTime, 0));
			carBody.velocity = transform.forward * v * maxSpeed;
		}
	}
}
