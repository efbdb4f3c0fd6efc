/*
 * Fires one missile at a time from one of three launch points, on the space key or a MUI_Shoot
 * message. Both paths need canShoot and isLaucherActive. missileFired blocks a new GunFire
 * coroutine until the current one finishes its 0.4-second delay and spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace RalneNia
{
    public class BBHeliMissileLauncer : MonoBehaviour
	{
	
		public GameObject missile;
		public AudioClip missileSound;

		public GameObject missileLaunchPoint_1;
		public GameObject missileLaunchPoint_2;
		public GameObject missileLaunchPoint_3;

		public bool canShoot = true;
		public bool isLaucherActive = false;

		public float multiplayerDamageToApply = 20;

		bool missileFired;
		public bool is2DGame;
	
		void MUI_Shoot ()
		{
			if (canShoot) {
				if (isLaucherActive) {
					if (!missileFired) {
						StartCoroutine (GunFire ());
					}
				}
			}
		}
	
		// Update is called once per frame
		void Update ()
		{
		
			// Create a single missile instance
		
			if (Input.GetKeyDown ("space")) {
			
				if (canShoot) {
				
					if (isLaucherActive) {

						if (!missileFired) {
							StartCoroutine (GunFire ());
						}
					}
			
				}
			}
		}

		IEnumerator GunFire ()
		{
			missileFired = true;
		
			yield return new WaitForSeconds (.4f);
			// Only a default: Random.Range on ints excludes the max, so rnd is 1, 2 or 3 and the
			// switch always overrides it.
			Vector3 positionT = missileLaunchPoint_1.transform.position;
		
			// stupid multitarget
			int rnd = UnityEngine.Random.Range (1, 4);
			// stupid mothoding
			switch (rnd) {
			case 1:
				positionT = missileLaunchPoint_1.transform.position;
				break;
			
			case 2:
				positionT = missileLaunchPoint_2.transform.position;
				break;
			
			case 3:
				positionT = missileLaunchPoint_3.transform.position;
				break;
			}
		
			if (is2DGame) {
				// The 2D missile takes launch point 1's rotation and self-destructs after 0.9
				// seconds.
				GameObject mObj = Instantiate (missile, positionT, missileLaunchPoint_1.transform.rotation);
				mObj.GetComponent<MissileTrajectory> ().autodestroySec = .9f;
				mObj.GetComponent<MissileTrajectory> ().is2DGame = true;
			} else {
				Instantiate (missile, positionT, transform.rotation);
			}
		
		
			// Volume scale is the inverse of the source volume; volume 0.5 gives scale 2.
			GetComponent<AudioSource> ().PlayOneShot (missileSound, (1 / GetComponent<AudioSource> ().volume));
			missileFired = false;
		
		}

		void _canShoot (bool canS)
		{
			canShoot = canS;
		}
	}
}
