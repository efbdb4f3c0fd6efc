/*
 * Lets the player pick up weapons and ammo from objects in the world and keeps a short on-screen
 * log of pickups. AssignWeapon receives a pickup object and finds the player's weapon with the
 * same name. If the loadout already holds that weapon, it adds ammo and destroys the pickup. For a
 * weapon not in the loadout, Update waits for F, then either throws a copy of the current weapon
 * and puts the new one in its slot (Replace) or appends the new one (Add), switching through
 * WeaponManager.SwitchWeapons. Each entry in actionsList has a countdown in timer at the same
 * position, and OnGUI draws the pick prompt and the log.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("FPS system/Weapon System/WeaponPickUp")]
public class WeaponPickUp : MonoBehaviour
{
	public GUISkin guiStyle;
	public PickUpStyle pickUpStyle;
	public Transform spawnObject;
	public WeaponManager weapManager;
	/// <summary>
	/// Clips, or rounds for launchers, added per ammo pickup.
	/// </summary>
	public int pickAmmoMultiply = 1;
	/// <summary>
	/// Ammo is added only while the reserve is below this many clips, or this many rounds for
	/// launchers.
	/// </summary>
	public int reserveAmmoLimit = 3;
	public float throwForce = 500f;
	private string weapName;
	private GameObject weaponToThrow;
	[HideInInspector]
	public WeaponScript newWeapon;
	[HideInInspector]
	public GameObject WeaponToPick;
	/// <summary>
	/// Most log entries kept; above this, the oldest entry is removed each frame.
	/// </summary>
	private int actionsToDisplay = 5;
	private float messageTimeOut = 5f;
	private float promptAlpha;
	private string text;

	public List <GameObject> weapons = new List <GameObject>();
	private List <WeaponScript> playerWeapons = new List <WeaponScript>();
	[HideInInspector]
	public List<string> actionsList = new List<string>();
	[HideInInspector]
	public List<float>  timer = new List<float>();

	void Start ()
	{
		// Relies on WeaponManager.availableWeapons being filled; WeaponManager does that in
		// OnEnable, which Unity runs before any Start for objects active at load.
		playerWeapons.Clear ();
		foreach (WeaponScript weap in weapManager.availableWeapons) 
		{
			playerWeapons.Add (weap);
		}
	}

	void Update () 
	{
		if (WeaponToPick && ( Input.GetKeyDown (KeyCode.F) ) )
		{
			// F does nothing for a weapon already in the loadout; its ammo was handled in
			// AssignWeapon.
			if(weapManager.allWeapons.Contains(newWeapon)) return;
			if (pickUpStyle == PickUpStyle.Replace)
			{
				// weaponToThrow is the entry of weapons whose name equals the selected weapon's
				// weaponName. It is spawned at spawnObject and pushed along that transform's
				// negative up axis.
				GameObject go = Instantiate (weaponToThrow, spawnObject.position, spawnObject.rotation);
				go.name=weaponToThrow.name;
				go.GetComponent<Rigidbody> ().AddForce (-spawnObject.transform.up * throwForce);
				StartCoroutine(weapManager.SwitchWeapons(weapManager.allWeapons[weapManager.index].gameObject , newWeapon.gameObject));
				// The new weapon takes the selected weapon's slot, so index stays valid and the
				// weapon count is unchanged.
				weapManager.allWeapons[weapManager.index] = newWeapon;
				Destroy (WeaponToPick);
				actionsList.Add ("Picked | "+newWeapon.weaponName.ToString());
				timer.Add (messageTimeOut);
			}
			
			if (pickUpStyle == PickUpStyle.Add) 
			{
				weapManager.allWeapons.Add(newWeapon);
				// index points at the new last entry, and SelectedWeapon, as read in the last
				// WeaponManager Update, is the weapon switched away from.
				weapManager.index = weapManager.allWeapons.Count-1;
				StartCoroutine(weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject , weapManager.allWeapons[weapManager.index].gameObject));
				Destroy(WeaponToPick);
				actionsList.Add ("Picked | "+newWeapon.weaponName.ToString());
				timer.Add (messageTimeOut);
			}	
		}
		if (timer.Count > 0)
		{	
			for(int i=0;i<timer.Count;i++)
			{	
				// An entry whose countdown falls below zero is removed from both lists at the same
				// position, keeping them paired.
				timer[i] -= Time.deltaTime;	
				if (timer[i] < 0)
				{
					timer.Remove (timer[i]);
					actionsList.Remove (actionsList[i]);
				}
			}
			// Only one entry above the limit is dropped per frame.
			if(timer.Count > actionsToDisplay && actionsList.Count > actionsToDisplay)
			{
				timer.Remove (timer[0]);
				actionsList.Remove (actionsList[0]);
			}
		}		
	}

	public void AssignWeapon (GameObject weapon)
	{	
		// newWeapon becomes the last player weapon whose weaponName equals the pickup object's
		// name; with no match it keeps its previous value.
		WeaponToPick = weapon;	
		for (int i=0;i <playerWeapons.Count;i++)
		{
			if (playerWeapons[i].weaponName == WeaponToPick.name)
			{
				newWeapon = playerWeapons[i];
			}
		}
		for (int i=0;i <weapons.Count;i++)
		{
			if (weapons[i].name == weapManager.SelectedWeapon.weaponName)
			{
				weaponToThrow = weapons[i];
			}
		}

		if (!newWeapon)
			return;
		if (weapManager.allWeapons.Contains (newWeapon))
		{
			if (newWeapon.GunType == WeaponScript.gunType.MACHINE_GUN)
			{
				// For example, with bulletsPerClip 30, the default limit 3 and multiply 1, clips
				// 70 is below 90, so it becomes 100. At 90 or more, the pickup stays and only text
				// is set.
				if (newWeapon.machineGun.clips < newWeapon.machineGun.bulletsPerClip * reserveAmmoLimit)
				{
					newWeapon.machineGun.clips += newWeapon.machineGun.bulletsPerClip * pickAmmoMultiply;
					Destroy(WeaponToPick);
					actionsList.Add ("Picked ammo for | "+newWeapon.weaponName.ToString());
					timer.Add (messageTimeOut);
				}else
					text = "Full Ammo    ";
			}
			if (newWeapon.GunType == WeaponScript.gunType.GRENADE_LAUNCHER)
			{
				// Launchers count single rounds: below reserveAmmoLimit, pickAmmoMultiply rounds
				// are added.
				if (newWeapon.grenadeLauncher.ammoCount < reserveAmmoLimit)
				{
					newWeapon.grenadeLauncher.ammoCount += pickAmmoMultiply;
					Destroy(WeaponToPick);
					actionsList.Add ("Picked ammo for | "+newWeapon.weaponName.ToString());
					timer.Add (messageTimeOut);
				}else
					text = "Full Ammo    ";
			}
			if (newWeapon.GunType == WeaponScript.gunType.SHOTGUN)
			{
				if (newWeapon.ShotGun.clips < newWeapon.ShotGun.bulletsPerClip * reserveAmmoLimit)
				{
					newWeapon.ShotGun.clips += newWeapon.ShotGun.bulletsPerClip * pickAmmoMultiply;
					Destroy(WeaponToPick);
					actionsList.Add ("Picked ammo for | "+newWeapon.weaponName.ToString());
					timer.Add (messageTimeOut);
				}else
					text = "Full Ammo    ";
			}
		}
	}

	void OnGUI ()
	{
		GUI.skin = guiStyle;
	
		if (WeaponToPick)
		{
			weapName = WeaponToPick.name;
			// Eases promptAlpha toward 0.9 while a pickup is assigned, and toward 0 otherwise, at
			// ten times the frame time.
			promptAlpha = Mathf.Lerp(promptAlpha, .9f, Time.deltaTime * 10);
		}else{
			promptAlpha = Mathf.Lerp(promptAlpha, 0f, Time.deltaTime * 10);
		}
		GUI.color = new Color (1f, 1f, 1f, promptAlpha);
		
		// The prompt is drawn only for a weapon not in the loadout. The box is 10 pixels wide per
		// character, centred horizontally and 105 pixels above the bottom.
		if (weapManager && !weapManager.allWeapons.Contains(newWeapon))
		{
			text = "Press `F` to pick  |  " + weapName;
			Rect promptRect = new Rect (Screen.width / 2 - (text.Length * 10) / 2, Screen.height-105, text.Length*10, 45);
			GUI.Box (promptRect, text);
		}

		GUI.color = new Color (1f, 1f, 1f, .6f);
		// The log area grows upward at 33 pixels per entry, so three entries start at
		// Screen.height - 109.
		GUILayout.BeginArea (new Rect (10f, Screen.height -(actionsList.Count*33)-10, 300, Screen.height));
		GUILayout.BeginVertical ();
		for (int i = 0; i < actionsList.Count; i++)
			GUILayout.Box (actionsList[i], new GUILayoutOption[]{ GUILayout.Width (300), GUILayout.Height (30) } );
		GUILayout.EndVertical ();
		GUILayout.EndArea ();	
	}

	public enum PickUpStyle{Replace, Add}
}
