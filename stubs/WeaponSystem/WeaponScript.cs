// Stand-in for the FPS weapon system's WeaponScript: one weapon of the player. While selected,
// "Fire1" fires it: a machine gun or shotgun casts rays that damage what they hit and takes a
// new clip from its reserve when the clip is empty; a grenade launcher throws its projectile.
// The bullets left and the reserve show on the HUD texts it is given.
using System;
using UnityEngine;
using UnityEngine.UI;

public class WeaponScript : MonoBehaviour
{
	public enum gunType { MACHINE_GUN, GRENADE_LAUNCHER, SHOTGUN }

	[Serializable]
	public class MachineGunSettings
	{
		public int bulletsPerClip = 30;
		public int clips = 90;			// bullets in reserve
		public int bulletsLeft = 30;	// bullets in the clip
		public float damage = 20f;
		public float range = 200f;
	}

	[Serializable]
	public class GrenadeLauncherSettings
	{
		public GameObject projectile;
		public int ammoCount = 5;
		public float initialSpeed = 20f;
	}

	public gunType GunType = gunType.MACHINE_GUN;
	public string weaponName = "";
	public MachineGunSettings machineGun = new MachineGunSettings();
	public GrenadeLauncherSettings grenadeLauncher = new GrenadeLauncherSettings();
	public MachineGunSettings ShotGun = new MachineGunSettings { bulletsPerClip = 8, clips = 16, bulletsLeft = 8, damage = 10f, range = 50f };
	public int shotGunFractions = 6;
	public Text bulletsLeftText, clipsText, weaponNameText;
	bool selected;

	void selectWeapon() { selected = true; ShowAmmo(); }
	void deselectWeapon() { selected = false; }

	void Update()
	{
		if (selected && Input.GetButtonDown("Fire1")) Fire();
	}

	void Fire()
	{
		if (GunType == gunType.GRENADE_LAUNCHER) {
			if (grenadeLauncher.ammoCount > 0 && grenadeLauncher.projectile) {
				grenadeLauncher.ammoCount--;
				GameObject p = (GameObject)Instantiate(grenadeLauncher.projectile, transform.position + transform.forward, transform.rotation);
				Rigidbody body = p.GetComponent<Rigidbody>();
				if (body) body.velocity = transform.forward * grenadeLauncher.initialSpeed;
			}
		} else {
			MachineGunSettings gun = GunType == gunType.SHOTGUN ? ShotGun : machineGun;
			if (gun.bulletsLeft > 0) {
				gun.bulletsLeft--;
				for (int i = 0; i < (GunType == gunType.SHOTGUN ? shotGunFractions : 1); i++) {
					RaycastHit hit;
					if (Physics.Raycast(transform.position, transform.forward, out hit, gun.range))
						hit.collider.SendMessageUpwards("ApplyDamage", gun.damage, SendMessageOptions.DontRequireReceiver);
				}
			}
			if (gun.bulletsLeft == 0 && gun.clips > 0) {
				int n = Mathf.Min(gun.bulletsPerClip, gun.clips);
				gun.clips -= n;
				gun.bulletsLeft = n;
			}
		}
		ShowAmmo();
	}

	void ShowAmmo()
	{
		bool launcher = GunType == gunType.GRENADE_LAUNCHER;
		MachineGunSettings gun = GunType == gunType.SHOTGUN ? ShotGun : machineGun;
		if (bulletsLeftText) bulletsLeftText.text = (launcher ? grenadeLauncher.ammoCount : gun.bulletsLeft).ToString();
		if (clipsText) clipsText.text = launcher ? "0" : gun.clips.ToString();
		if (weaponNameText) weaponNameText.text = weaponName;
	}
}
