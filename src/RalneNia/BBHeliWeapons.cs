using UnityEngine;

namespace RalneNia
{
    public class BBHeliWeapons : MonoBehaviour
	{
		// The object from where the gun Fire originates from.
		public GameObject gun_Emitter_Object; 
	
		// The fire delay timer.
		public float weapon_Fire_Delay; 
	
		// The graphical bullet impact prefab.
		public GameObject bullet_Impact_Prefab;		
	
		// The weapon timer which is Delaying and managing the weapon fire.
		private float weapon_Fire_Timer; 
	
		public bool isMachineGunActive = false;
		public bool canShoot = false;
	
		/// <summary>
		/// Set by the touch fire button's down and up messages so holding the button keeps firing.
		/// </summary>
		bool MUIShoot = false;
	
		// used to calculate damage to enemies
		public float damage = 5;
		public string objectDestructibleTag = "destructible";
		public GameObject smoke;
		public GameObject bigExplosion;

		public Texture2D _aimTEX;
		
		bool isMultiplayer;


		void gotMachineGunShootUP ()
		{
			MUIShoot = false;
		}

		void gotMachineGunShootDOWN ()
		{
			MUIShoot = true;
		}

		void Start ()
		{
			
			
		}

		// Update is called once per frame
		void Update ()
		{
			
			// isMultiplayer is never set here, so it stays false and this return does not happen.
			if (isMultiplayer) {
				return;
			}
			
			
			
			if (!isMachineGunActive) {
				return;
			}
		
			if (!canShoot) {
				return;
			}
		
			// Reset the firing effect to false.
			gun_Emitter_Object.GetComponent<ParticleEmitter> ().emit = false; 
		
			// SHOOTIN'	
			if (Input.GetKeyDown ("b") || MUIShoot) {
			
				// If the weapon timer is greater or equal to the weapon fire delay, then run the code.
				if (weapon_Fire_Timer >= weapon_Fire_Delay) {
					// Resets the weapon timer.
					weapon_Fire_Timer = 0;
				
					if (!gun_Emitter_Object.GetComponent<AudioSource> ().isPlaying) {
						// Play a gun fire audio clip once.
						gun_Emitter_Object.GetComponent<AudioSource> ().Play ();
					}
					// Run the gun fire particle once.
					gun_Emitter_Object.GetComponent<ParticleEmitter> ().emit = true; 
				
					// The raycast hit variable. (Should probably be in the main script)
					RaycastHit hit_Ray; 
				
					// Emit the graphical bullet impact effect on the hit position and align it to its normal.
					if (Physics.Raycast (gun_Emitter_Object.transform.position, gun_Emitter_Object.transform.forward, out hit_Ray)) { 
						// Create a bullet impact at the hit location
						Instantiate (bullet_Impact_Prefab, hit_Ray.point, Quaternion.LookRotation (hit_Ray.normal));
					
						(hit_Ray.collider).SendMessageUpwards ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
					
						// Objects carrying the destructible tag are removed outright, with smoke
						// and explosion spawned at their pivot, not at the hit point.
						if (hit_Ray.collider.tag == objectDestructibleTag) {
						
						
							Instantiate (smoke, hit_Ray.collider.gameObject.transform.position, Quaternion.identity);
							Instantiate (bigExplosion, hit_Ray.collider.gameObject.transform.position, Quaternion.identity);
						
							Destroy (hit_Ray.collider.gameObject);
						}
					}	
				}
			} 
		
			// Increment the weapon timer
			weapon_Fire_Timer += Time.deltaTime;
		}
	
		void _canShoot (bool canS)
		{
			canShoot = canS;
		}
	
		bool _enableAIM;
		void OnGUI ()
		{
			if (_enableAIM) {
				// Draws a 100 by 100 pixel crosshair centred on the screen.
				GUI.DrawTexture (new Rect (Screen.width / 2 - 50, Screen.height / 2 - 50, 100, 100), _aimTEX, ScaleMode.ScaleToFit, true, 0f);
			}
		}
	

		
		void cameraAIM (bool isAIM)
		{
			if (isAIM) {
				_enableAIM = true;
			} else {
				_enableAIM = false;
			}
		}
	}
}
