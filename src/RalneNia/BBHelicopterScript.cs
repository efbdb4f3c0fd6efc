using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput	;

using UnityEngine.UI;
using UnityEngine.SceneManagement;


namespace RalneNia
{
    public class BBHelicopterScript : MonoBehaviour
	{

		public MonoBehaviour[] listToDeactivateOnRemotePlayer;
		public bool isMultiplayer = true;

	    public bool controlledByInput = true;

		public bool useNewControl;
		public bool is2DGame = false;
		public float maxAltitude2DGame = 50;

		public GameObject main_Rotor_GameObject;		//Reference to the main rotor blades.
		public GameObject tail_Rotor_GameObject;		//Reference to the tail rotor blades.
		private float rotor_Velocity = 0;				//Current power or velocity of the main rotor's rotation, think of it is a gage going from 0 to 1.
		private float rotor_Rotation = 0;				//Current Rotation of the main rotor blades.
	
		private float tail_Rotor_Velocity;				//Current power or velocity of the tail rotor's rotation, think of it is a gage going from 0 to 1.
		private float tail_Rotor_Rotation;				//Current Rotation of the tail rotor blades.
	
		public float max_Rotor_Force = 22241.107f;		//The max amount of lift the main rotor can generate.
		public float max_Rotor_Velocity = 7200;			//Max rotation speed of the main rotor blades.
	
		public float max_tail_Rotor_Force = 15000;		//The max amount of force the tail top can generate.
		public float max_Tail_Rotor_Velocity = 2200;	//Max rotation speed of the tail rotor blades.

		public float forward_Rotor_Torque_Multiplier = 0.5f;	//Multiplier that will add more rotation in the forward direction as forward force is used.
		public float sideways_Rotor_Torque_Multiplier = 0.5f;	//Multiplier that will add more rotation in the sideways direction as sideways force is used.

		public float _speed = 5;

		/// <summary>
		/// Touch-button handlers: each press sets a mobile axis to plus or minus 1 and each release
		/// sets it to 0. The v values drive lift power and the h values drive sideways tilt.
		/// </summary>
		private void gotVerticalDOWN ()
		{
			mobile_v = 1;
			mobile_v2 = 1;

		}

		private void gotVerticalUP ()
		{
			mobile_v = 0;
			mobile_v2 = 0;
		}

		private void gotVerticalDOWN_Back ()
		{
			mobile_v = -1;
			mobile_v2 = -1;
		}

		private void gotVerticalUP_Back ()
		{
			mobile_v = 0;
			mobile_v2 = 0;
		}
		
		
		private void gotHorizontalDOWN_DX ()
		{
			mobile_h = 1;
			mobile_h2 = 1;
		}

		private void gotHorizontalUP_DX ()
		{
			mobile_h = 0;
			mobile_h2 = 0;
		}
		
		private void gotHorizontalDOWN_SX ()
		{
			mobile_h = -1;
			mobile_h2 = -1;
		}

		private void gotHorizontalUP_SX ()
		{
			mobile_h = 0;
			mobile_h2 = 0;
		}
		
		private void gotStopEngine ()
		{
			stopEngine = !stopEngine;
		}

		/// <summary>
		/// Only lowers rotor power; the forward value is left alone.
		/// </summary>
		private void gotDownEngineDOWN ()
		{
			mobile_v2 = -1;
		}
		private void gotDownEngineUP ()
		{
			mobile_v2 = 0;

		}
		
		/// <summary>
		/// Returns null when nothing has the tag. With equal distances the last one found wins,
		/// because the test uses less than or equal.
		/// </summary>
		GameObject GetClosestObject (string _tag)
		{
			GameObject[] gObjs = GameObject.FindGameObjectsWithTag (_tag);
			GameObject retGO = null;
			foreach (GameObject g in gObjs) {

				if (!retGO) {
					retGO = g;
				}

				if (Vector3.Distance (transform.position, g.transform.position) <= Vector3.Distance (transform.position, retGO.transform.position)) {
					retGO = g;
				}

			}
			return retGO;
		}

		void autoAttakEnemy ()
		{
			

			GameObject firstRemoteGO = GetClosestObject ("remote");

			Transform enemy = null;

			if (firstRemoteGO) {
				enemy = firstRemoteGO.transform;
			} else {
				return;
			}

			// Turns toward the enemy and flies forward until within maxDistance (100), then
			// switches the autopilot off and turns the button green again.
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (enemy.position - transform.position), rotationSpeed * Time.deltaTime);

			if (Vector3.Distance (enemy.position, transform.position) > maxDistance) {
				transform.position += transform.forward * moveSpeed * Time.deltaTime;
			} else {

				isAutopilotOn = false;
				autoPilotButtonImage.color = Color.green;
			}
		}

		float maxDistance = 100;
		float rotationSpeed = 50;
		float moveSpeed = 20;
	    /// <summary>
	    /// How far below maxAltitude the forced descent goes before it stops: with 200 and 20 it
	    /// ends below 180.
	    /// </summary>
	    float quoteUnderMax = 20;

		bool isAutopilotOn = false;

		Image autoPilotButtonImage;
		
		/// <summary>
		/// Toggles the autopilot, but only while at least one "remote" object exists; otherwise it
		/// is forced off. Turning it on also lets go of the altitude hold.
		/// </summary>
		void gotAutoPilotButton (GameObject _go)
		{
			if (!autoPilotButtonImage) {
				autoPilotButtonImage = _go.GetComponent<Image>();
			}
			isAutopilotOn = !isAutopilotOn;

			Debug.Log ("-------------> gotUseAutopilotFindClosest ------------> : " + isAutopilotOn);

			GameObject[] remoteObjects = GameObject.FindGameObjectsWithTag ("remote");

			if(remoteObjects.Length > 0){

				if (isAutopilotOn) {
					autoPilotButtonImage.color = Color.red;
					if(ImageKeepQuote){
						ImageKeepQuote.color = Color.green;
					}
					
					if (keepLastY) {
						MUI_keepQuote ();
					}

				} else {
					autoPilotButtonImage.color = Color.green;
				}
			}else{
				isAutopilotOn= false;
				autoPilotButtonImage.color = Color.green;
			}
		}
	
	
		public float maxAltitude = 200;
		public bool useMUI = true;
		[HideInInspector]
		public bool _isFlying = false;
		[HideInInspector]
		public float v;					//Vertical axis.
		[HideInInspector]
		public float h_2 = 0;				//Horizontal axis 2.
		[HideInInspector]
		public float v_2 = 0;				//Vertical axis 2.
		[HideInInspector]
		public float h = 0;					//Horizontal axis.
	
		[HideInInspector]
		public float altitude;
		private Transform altitudeSensor;
	
		[HideInInspector]
		public float speed;
	
		[HideInInspector]
		public float aerodynamicForce;
	
		[HideInInspector]
		public float airplaneangley;

		[HideInInspector]
		public float airplaneanglex;

		[HideInInspector]
		public float airplaneanglez;
		
		
		public float fuel = 100;
		public float fuelConsume = 0.001f;
		private Text infoMessages;
		private Text textMessageFuelAlert;



		/// <summary>
		/// The underside camera starts off; a child named "Camera_below" must exist or Find returns
		/// null and this throws.
		/// </summary>
		void Awake ()
		{
			transform.Find ("Camera_below").gameObject.SetActive (false);
			
		}

		
	  public MeshRenderer _lightRedGreen;
	  public Material[] _greenRedMAT;
		
		Image ImageKeepQuote;
		bool keepLastY;
		
		bool stopEngine;
		public float landingAltitudeAlarm = 2;
		
		AudioSource alarmAS;
		
		public bool atStartEngineIsStoped;


		/// <summary>
		/// In multiplayer the scene objects are looked up after a one second delay, so these fields
		/// stay null during that first second.
		/// </summary>
		IEnumerator multiplayerPostStart ()
		{
			yield return new WaitForSeconds (1);
			
			
			
			
			cameraUnderView = GameObject.Find ("Camera_below");
		
			//alarm
			alarmAS = GameObject.Find ("_alarm").GetComponent<AudioSource> ();
		
			ImageKeepQuote = GameObject.Find ("ImageKeepQuote").GetComponent<Image> ();
			ImageKeepQuote.color = Color.green;

			_lightRedGreen = GameObject.Find("lightRedGreen").GetComponent<MeshRenderer>();
			_lightRedGreen.sharedMaterial = _greenRedMAT[0];

			altitudeSensor = GameObject.Find("altitudeSensor").GetComponent<Transform>();
			infoMessages = GameObject.Find("textMessageInfo").GetComponent<Text>();

			// The fuel alert text is optional; the other lookups throw if their objects are
			// missing.
			GameObject tmFuel = GameObject.Find("textMessageFuelAlert");
			if (tmFuel) {
				textMessageFuelAlert = GameObject.Find ("textMessageFuelAlert").GetComponent<Text> ();
				//reset texts alerts
				textMessageFuelAlert.enabled = false;
			}
			
			
			
			if (MUI_Panel == null) {
				MUI_Panel = GameObject.Find ("MUI_Panel");
			}

			
		}
		
		
		void Start ()
		{
			stopEngine = atStartEngineIsStoped;

			if (isMultiplayer) {
				StartCoroutine (multiplayerPostStart ());
			} else {
				
				
				cameraUnderView = GameObject.Find ("Camera_below");
			
				//alarm
				alarmAS = GameObject.Find ("_alarm").GetComponent<AudioSource> ();
		
				_lightRedGreen = GameObject.Find("lightRedGreen").GetComponent<MeshRenderer>();
				_lightRedGreen.sharedMaterial = _greenRedMAT[0];
				
				altitudeSensor = GameObject.Find("altitudeSensor").GetComponent<Transform>();
				infoMessages = GameObject.Find("textMessageInfo").GetComponent<Text>();
			
				if (MUI_Panel == null) {
					MUI_Panel = GameObject.Find ("MUI_Panel");
				}
				
			}
		
		
			// With the old control scheme, touch UI is chosen by platform unless forced on for the
			// editor.
			if (!useNewControl) {
				if (!useMUIonEditor) {
					if (Application.platform == RuntimePlatform.Android
					    || Application.platform == RuntimePlatform.IPhonePlayer
					    || Application.platform == RuntimePlatform.BlackBerryPlayer
					    || Application.platform == RuntimePlatform.WP8Player) {
						useMUI = true;
					} else {
						useMUI = false;
					}
				}
			}
			
		}
	
		//  Main script
		public bool main_Rotor_Active = true;				//Activates the main rotor and applies the main rotor force to the helicopter.
		public bool tail_Rotor_Active = true;				//Activates the tail rotor and applies the tail force to the helicopter.
	
		public bool useMUIonEditor;
		bool showCameraUnderView;
		GameObject cameraUnderView;
	
		void FixedUpdate ()
		{
			Vector3 dirRotCombine = Vector3.zero;
			
			if (useMUI) {
			
				// With touch UI, forward input is zeroed while not flying.
				if (!_isFlying) {
					v = 0;
				}
			
			} else {
				if (!isAutopilotOn && useNewControl) { // in AP this variable is useless
					if (useKeyBoardCommands) {
		
						v = Input.GetAxis ("Vertical");
						if (!is2DGame) {
							h_2 = Input.GetAxis ("Horizontal2");
						}
					} else {
						//vertical
						if(altitude > 5){
							v = CrossPlatformInputManager.GetAxis("Vertical");
						}

						//horizontal
						if (!is2DGame) {
							h_2 = mobile_h2;
						}
					}
				}


			}
		
			// The y of 1 is there so that, once scaled by rotor force, the tail rotor term
			// subtracted below can cancel yaw; forward and sideways tilt scale with the inputs.
			Vector3 dirRotCurrent = new Vector3 (v * forward_Rotor_Torque_Multiplier, 1, -h_2 * (sideways_Rotor_Torque_Multiplier*_speed));
			//...get the main rotor force and torque and add it on to the helicopter.
		
			if (main_Rotor_Active) {
			
			dirRotCombine += dirRotCurrent * max_Rotor_Force*rotor_Velocity;

				// While a forced descent is active the lift is reversed and rotor power drops
				// slowly.
				if (!goingDown) {
					GetComponent<Rigidbody>().AddRelativeForce (Vector3.up * max_Rotor_Force * rotor_Velocity ); 
				} else {
					GetComponent<Rigidbody>().AddRelativeForce (Vector3.down * max_Rotor_Force * rotor_Velocity);
					rotor_Velocity-=0.00001f;
				}		
			
				// Within 80 degrees of upright, the helicopter levels its pitch and roll back
				// toward zero, faster at higher rotor power. Beyond 80 degrees it stays tipped.
				if (Vector3.Angle (Vector3.up, transform.up) < 80) {
					transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, transform.rotation.eulerAngles.y, 0), Time.deltaTime * rotor_Velocity * 2);
				}
			}
		
			if (tail_Rotor_Active) {
				//..get the tail rotor force and torque and add it on to the helicopter.
				dirRotCombine -= Vector3.up * max_tail_Rotor_Force * tail_Rotor_Velocity;
			}
		
			GetComponent<Rigidbody>().AddRelativeTorque (dirRotCombine);

			if (isAutopilotOn) {
				autoAttakEnemy ();
			}
		
		}
		
		
		
		public GameObject MUI_Panel;
		/// <summary>
		/// Altitude hold freezes world Y, and in 2D mode also Z and Z rotation. Releasing it
		/// restores the 2D plane constraints or clears them all. A negative forward input is
		/// clamped to 0 while the hold is on.
		/// </summary>
		void MUI_keepQuote ()
		{
			keepLastY = !keepLastY;
			
			if (keepLastY) {
				
				if (_lightRedGreen) {
				  _lightRedGreen.sharedMaterial = _greenRedMAT[1];
				}
				if (ImageKeepQuote) {
					ImageKeepQuote.color = Color.red;
				}
				if (!is2DGame) {
					GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionY;
				} else {
					GetComponent<Rigidbody> ().constraints = 
						RigidbodyConstraints.FreezePositionY  |  RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationZ ;
				}
				if (v < 0) {
					v = 0;
				}
				
			} else {
				
				if (_lightRedGreen) {
				  _lightRedGreen.sharedMaterial = _greenRedMAT[0];
				}
				if (ImageKeepQuote) {
					ImageKeepQuote.color = Color.green;
				}
				if (!is2DGame) {
					GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
				} else {
					GetComponent<Rigidbody> ().constraints = 
						RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

				}

			}
			
		}
		
		//mobile
		private float mobile_v;
		private float mobile_v2;
		private float mobile_h;
		private float mobile_h2;
		
		
		public float powerFactor = 4;
		public bool useKeyBoardCommands;
		
		
		//ANDROID back key
		
		
		void Update ()
		{
			
			//check for ANDROID and BACK key
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (isMultiplayer) {
				} else {
					SceneManager.LoadScene (0);
				}
			}
			
			//calc altitude
			RaycastHit hit;
			float calcAltitude = 0;
			// Altitude is the ray distance straight down from the sensor. It is 0 when there is no
			// sensor or nothing is below, and that 0 also disarms the weapons.
			if ((altitudeSensor) && Physics.Raycast (altitudeSensor.position, -Vector3.up, out hit)) {
				calcAltitude = hit.distance;
			}
			altitude = calcAltitude;
			
			
			//alarm
			if (altitude < landingAltitudeAlarm) {
				// The alarm sounds only between 0.3 and landingAltitudeAlarm, so it stays quiet
				// when sitting on the ground.
				if (altitude < 0.3f) {
					
				} else {
					if (!alarmAS.isPlaying) {
						alarmAS.Play ();
					}
				}
			} else {
				// Above it a 2D helicopter flies on its plane, as when the altitude hold lets go; a
				// hold keeps its own constraints.
				if (is2DGame && !keepLastY) {
					GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
				}

			}
			
			
			//calc others
			airplaneangley = transform.eulerAngles.y;
			airplaneanglex = transform.eulerAngles.x;
			airplaneanglez = transform.eulerAngles.z;
			
			// Converts metres per second into miles per hour: 10 m/s gives about 22.4.
			speed = GetComponent<Rigidbody>().velocity.magnitude * 2.237f;
			
			//Retrieve the current engine pithe and change the pitch of the current audio source to mimic a helicopter.
			GetComponent<AudioSource>().pitch = rotor_Velocity;
		
			//Rotate the blades around
			if (main_Rotor_Active) {
				main_Rotor_GameObject.transform.rotation = transform.rotation * Quaternion.Euler (-90, rotor_Rotation, 0);
			}
			if (tail_Rotor_Active) {
				tail_Rotor_GameObject.transform.rotation = transform.rotation * Quaternion.Euler (tail_Rotor_Rotation, 0, 0);
			}
		
			rotor_Rotation += max_Rotor_Velocity * rotor_Velocity * Time.deltaTime;
			tail_Rotor_Rotation += max_Tail_Rotor_Velocity * rotor_Velocity * Time.deltaTime;
		
		
			//Calulate what the main rotor velocity and tail rotor 
		
			float neutralRotorValue = GetComponent<Rigidbody> ().mass * Mathf.Abs (Physics.gravity.y) / max_Rotor_Force;
			// Tail power that balances main rotor torque; h then shifts it away from balance to
			// yaw.
			float neutralTailRotorValue = max_Rotor_Force * rotor_Velocity / max_tail_Rotor_Force;
		
			if (useMUI) {
				if (!_isFlying) {
					h = 0;
				}
			} else {
				if (!isAutopilotOn && useNewControl) { // in AP this variable is useless

					if (useKeyBoardCommands) {
						if (!stopEngine) {
							v_2 = Input.GetAxis ("Vertical2") / powerFactor;
						} else {
							// A stopped engine drives power down by 0.001 per frame until the
							// clamp at 0.
							v_2 = -1;
						}
					} else {
						
						if (!stopEngine) {
							v_2 = mobile_v2 / powerFactor;
						} else {
							v_2 = -1;
						}
					}
				}
	
				//horizontal
				if (!isAutopilotOn && useNewControl) { // in AP this variable is useless

					if (useKeyBoardCommands) {
						//2d specific movement disabled
						if (!is2DGame) {
							h = Input.GetAxis ("Horizontal");
						}
						
					} else {

						if (!is2DGame && altitude > 0) { // in this case we turn just the heli
						    h =	CrossPlatformInputManager.GetAxis("Horizontal");
						}
					}

				}
			}
			//Simply lerps the rotor velocity and the tail rotor velocity in to the current velocity, first based on frame rate (Time.deltaTime), then based on the user input.
			//Also performed is a second lerp that lerps it to a neutral velocity in case the user input is 0, and therefor we want constant values.
			//Last, we clamp the values so that they are not under 0 or above 1.
			
				if (v_2 != 0) {
					rotor_Velocity += v_2 * 0.001f; 
				} else {
					rotor_Velocity = Mathf.Lerp (rotor_Velocity, neutralRotorValue, Time.deltaTime * Time.deltaTime * 15);
				}
		
			tail_Rotor_Velocity = neutralTailRotorValue - h;
			// Rotor power is kept in the range 0 to 1.
			if (rotor_Velocity > 1) {
				rotor_Velocity = 1;
			} else if (rotor_Velocity < 0) {
				rotor_Velocity = 0;
			}
		
		
			aerodynamicForce = rotor_Velocity;
			
			
			
			//fuel
			fuel -= fuelConsume * rotor_Velocity;
			
			
			
			
			if (fuel < 10) {
				if (textMessageFuelAlert != null) {
					textMessageFuelAlert.text = "!!! !!! !!! FUEL Alert : " + fuel;
					textMessageFuelAlert.enabled = true;
				}

				//alarm
	
				if (!alarmAS.isPlaying) {
					alarmAS.Play ();
				}
				
				// An empty tank stops the engine, cancels the altitude hold and releases all
				// constraints so the helicopter falls.
				if (fuel < 0) {
					stopEngine = true;
					keepLastY = false;
					
					_lightRedGreen.sharedMaterial = _greenRedMAT[1];
					GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
					

				}
			}
			
			//check if we should disable keep quote because we have NOT enough power
			if (keepLastY && aerodynamicForce < 0.52f) {
				MUI_keepQuote ();
			}

			
			if (!is2DGame) {
				//keep MAX ALTITUDE
				if (transform.position.y > maxAltitude) {
					goingDown = true;
				}
				if (goingDown) {
					transform.position += -transform.up * 20 * Time.deltaTime;
					if (transform.position.y < maxAltitude - quoteUnderMax) {
						goingDown = false;
					}
				}
			} else {
				if (transform.position.y > maxAltitude2DGame) {
					transform.position = new Vector3(transform.position.x, maxAltitude2DGame, transform.position.z);
				}
			}
		
			checkIfFlying ();
		}
		
		void checkIfFlying ()
		{
			// Weapons only work above 2 units of altitude. BBBombLauncher, BBHeliMissileLauncer
			// and BBHeliWeapons must all sit on this object.
			if (altitude > 2) {
				//active
				//gun
				GetComponent<BBBombLauncher> ().canShoot = true;
				GetComponent<BBHeliMissileLauncer> ().canShoot = true;
				GetComponent<BBHeliWeapons> ().canShoot = true;
				
			} else {
				//not active
				//gun
				GetComponent<BBBombLauncher> ().canShoot = false;
				GetComponent<BBHeliMissileLauncer> ().canShoot = false;
				GetComponent<BBHeliWeapons> ().canShoot = false;
			}
		}
		
		
		
		bool goingDown;
	}
}
