/*
 * Keeps the player's weapon loadout, shows one weapon at a time and switches between weapons. On
 * enable, resetWeapons reads the BBProtocolController on the GameController-tagged object. Unless
 * its weaponsListPC contains "ALL", it filters allWeapons to the listed weapon plus the knife and
 * sets ammo counts from BBStaticData. It then lists every WeaponScript under this object and
 * activates the first weapon. Update cycles through allWeapons with the change-weapon button, a
 * mobile flag or the 1 key, and swiftCommandChangeWeapon jumps straight to a named weapon through
 * BBSwitchWeapons. Every switch shares index and canSwitch: it clears canSwitch, waits SwitchTime,
 * swaps the active objects, sends selectWeapon and sets canSwitch again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Every switch plays takeInAudio through this AudioSource, so Unity adds one when the component is
/// added.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class WeaponManager : MonoBehaviour {

	[HideInInspector]
	public WeaponScript SelectedWeapon;
	/// <summary>
	/// Seconds between deselecting the old weapon and activating the new one; canSwitch stays false
	/// for the whole wait.
	/// </summary>
	public float SwitchTime=0.5f;
	/// <summary>
	/// Position of the selected weapon in allWeapons. Update reads allWeapons[index] every frame,
	/// so index must stay below allWeapons.Count whenever the list changes.
	/// </summary>
	public int index;
	public AudioClip takeInAudio;
	public List <WeaponScript> allWeapons;
    /// <summary>
    /// Holds the list as set up in the inspector. resetWeapons may replace allWeapons with a
    /// filtered list, but this one stays full so BBSwitchWeapons can map its fixed slots to it.
    /// </summary>
    public List<WeaponScript> allWeaponsDefault;
    private GameObject defaultPrimaryWeap, defaultSecondaryWeap;

	/// <summary>
	/// Every WeaponScript under this object, filled by resetWeapons and not filtered by the
	/// loadout.
	/// </summary>
	[HideInInspector]
	public WeaponScript[] availableWeapons;
	/// <summary>
	/// False while a switch coroutine is waiting, so no second switch can start; TakeFirstWeapon
	/// and the end of each switch set it true.
	/// </summary>
	private  bool canSwitch;
	/// <summary>
	/// Set by gotMobileChangeWeaponButton and cleared only when Update starts a switch, so a press
	/// made while canSwitch is false is kept until the running switch ends.
	/// </summary>
	bool mobileChangeWeapon;
	public GameObject SWIPEArrowSX;
	public GameObject SWIPEArrowDX;

	void Awake()
	{
        // Stores the same list object, not a copy. Awake runs before OnEnable, so each later
        // OnEnable can restore the full list after a previous filtering.
        allWeaponsDefault = allWeapons;
	}


    void OnEnable()
    {
        Debug.Log("OnEnable--------------------------------------------------->>>>>>");
        allWeapons = allWeaponsDefault;
        // Filtering has to run again on each enable, because allWeapons was just set back to the
        // full list.
        resetWeapons();
    }



    void resetWeapons()
    {
        // Without a GameController-tagged object carrying BBProtocolController, the method returns
        // at once: no filtering, no ammo setup and no weapon activated.
        BBProtocolController protocolController = null;
        GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
        if (gameController)
        {
            protocolController = gameController.GetComponent<BBProtocolController>();
            if (protocolController == null)
                return;
        }
        else return;

        List<WeaponScript> allWeaponsTemp = new List<WeaponScript>();

        // When weaponsListPC contains "ALL", the full list is kept and ammo counts are left as
        // they are.
        if (protocolController.weaponsListPC.Contains("ALL"))
        {
        }
        else
        {
           
            // The first name that matches picks the ammo field, so a name containing two of these
            // words gets only the first one's count. Machine guns and shotguns take clips;
            // launchers take ammoCount.
            foreach (WeaponScript weap in allWeapons)
            {
           
                if (weap.name.Contains("Deagle"))
                {
                    weap.machineGun.clips = BBStaticData.playerBulletsNumbers.deagle;
                }
                else if (weap.name.Contains("Blaser"))
                {
                    weap.machineGun.clips = BBStaticData.playerBulletsNumbers.sniper;
                }
                else if (weap.name.Contains("Grenade"))
                {
                    weap.grenadeLauncher.ammoCount = BBStaticData.playerBulletsNumbers.grenade;
                }
                else if (weap.name.Contains("M79"))
                {
                    weap.grenadeLauncher.ammoCount = BBStaticData.playerBulletsNumbers.m79;
                }
                else if (weap.name.Contains("M87T"))
                {
                    weap.ShotGun.clips = BBStaticData.playerBulletsNumbers.m8;
                }
                else if (weap.name.Contains("MP5KA4"))
                {
                    weap.machineGun.clips = BBStaticData.playerBulletsNumbers.mp5k;
                }
                else if (weap.name.Contains("RPG"))
                {
                    weap.grenadeLauncher.ammoCount = BBStaticData.playerBulletsNumbers.rpg;
                }
                else if (weap.name.Contains("STW-25"))
                {
                    weap.machineGun.clips = BBStaticData.playerBulletsNumbers.stw;
                }

                // Only the first entry of weaponsListPC is used, matched as a substring of the
                // object name, and the knife is kept as well. For example, with weaponsListPC[0]
                // "Deagle", a list of knife, Blaser and Deagle becomes knife and Deagle, in
                // inspector order.
                if (weap.name.Contains(protocolController.weaponsListPC[0]) || weap.name.Contains("BallisticKnife"))
                {
                    allWeaponsTemp.Add(weap);
                }
                else
                {
                }
            }
            
            allWeapons = allWeaponsTemp;

            // Sets the same counts again, this time for the kept weapons only.
            foreach (WeaponScript weap in allWeapons)
            {

                if (weap.name.Contains("Deagle"))
                {
                    weap.machineGun.clips = BBStaticData.playerBulletsNumbers.deagle;
                }
                else if (weap.name.Contains("Blaser"))
                {
                    weap.machineGun.clips = BBStaticData.playerBulletsNumbers.sniper;
                }
                else if (weap.name.Contains("Grenade"))
                {
                    weap.grenadeLauncher.ammoCount = BBStaticData.playerBulletsNumbers.grenade;
                }
                else if (weap.name.Contains("M79"))
                {
                    weap.grenadeLauncher.ammoCount = BBStaticData.playerBulletsNumbers.m79;
                }
                else if (weap.name.Contains("M87T"))
                {
                    weap.ShotGun.clips = BBStaticData.playerBulletsNumbers.m8;
                }
                else if (weap.name.Contains("MP5KA4"))
                {
                    weap.machineGun.clips = BBStaticData.playerBulletsNumbers.mp5k;
                }
                else if (weap.name.Contains("RPG"))
                {
                    weap.grenadeLauncher.ammoCount = BBStaticData.playerBulletsNumbers.rpg;
                }
                else if (weap.name.Contains("STW-25"))
                {
                    weap.machineGun.clips = BBStaticData.playerBulletsNumbers.stw;
                }
            }
        }

        // GetComponentsInChildren skips inactive objects by default, so every direct child is
        // switched on first to let the lookup find them, then switched off again.
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(true);
        
        availableWeapons = gameObject.GetComponentsInChildren<WeaponScript>();
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(false);
        // Also turns off every listed weapon, including any that is not directly under this
        // transform.
        for (int i = 0; i < allWeapons.Count; i++)
            allWeapons[i].gameObject.SetActive(false);

        index = 0;
        // Needs at least one weapon in allWeapons; the entry at index 0 becomes the first weapon
        // shown.
        TakeFirstWeapon(allWeapons[index].gameObject);

        // Clears both arrow references, which makes swiftCommandChangeWeapon skip all its arrow
        // updates afterwards.
        if (SWIPEArrowSX != null)
        {
            SWIPEArrowDX = null;
            SWIPEArrowSX = null;
        }
    }

	
	void Update () 
	{

		// SelectedWeapon is refreshed even while paused, before the time-scale check.
		SelectedWeapon = allWeapons [index];

        // A time scale below 0.01 counts as paused and blocks all switching input.
        if (Time.timeScale < 0.01f) return;

		SelectedWeapon = allWeapons[index];
		// With fewer than two weapons there is nothing to cycle to.
		if(allWeapons.Count <  2)
			return;

		if (CrossPlatformInputManager.GetButtonDown ("changeWep")||mobileChangeWeapon) 
		{
			if(canSwitch) 
			{
				mobileChangeWeapon=false;
				// Cycles forward with wrap-around. For example, with three weapons and index 2,
				// the switch goes from weapon 2 to weapon 0 and index becomes 0. index changes at
				// once, while the visible swap happens after SwitchTime.
				if(index < allWeapons.Count-1)
				{
					StartCoroutine (SwitchWeapons(allWeapons[index].gameObject , allWeapons[index+1].gameObject ));
					index ++; 
				}
				else
				{
					StartCoroutine (SwitchWeapons(allWeapons[allWeapons.Count-1].gameObject , allWeapons[0].gameObject ));
					index=0;
				}
			}
		}
		// The 1 key cycles backwards with the same wrap-around: from index 0 it goes to the last
		// weapon.
		if (Input.GetKeyDown (KeyCode.Alpha1)){
			if (canSwitch) {
					if (index > 0) {
						StartCoroutine(SwitchWeapons (allWeapons [index].gameObject, allWeapons [index - 1].gameObject));
						index--;
					} else {
						StartCoroutine (SwitchWeapons (allWeapons [0].gameObject, allWeapons [allWeapons.Count - 1].gameObject));
						index = allWeapons.Count - 1;
					}
				}
		}
	}

	/// <summary>
	/// Only raises the flag; Update does the switch on a later frame once canSwitch is true.
	/// </summary>
	void gotMobileChangeWeaponButton(GameObject _go)
	{
		mobileChangeWeapon = true;
	}

	/// <summary>
	/// Shows a weapon without waiting or deselecting another, and opens switching by setting
	/// canSwitch.
	/// </summary>
	public void TakeFirstWeapon(GameObject nextWeapon)
	{
		
		
		GetComponent<AudioSource> ().clip = takeInAudio;
		GetComponent<AudioSource> ().Play ();
		nextWeapon.SetActive (true);
		// SendMessage calls selectWeapon on every script on that object that defines it.
		nextWeapon.SendMessage("selectWeapon");
		canSwitch = true;
	}

	/// <summary>
	/// Coroutine to run with StartCoroutine. Callers update index themselves, either before or
	/// after starting it.
	/// </summary>
	public IEnumerator SwitchWeapons(GameObject currentWeapon,GameObject nextWeapon) 
	{
		canSwitch = false;
		// deselectWeapon is sent only to an active weapon; a weapon that is already hidden is just
		// swapped out.
		if (currentWeapon.activeSelf) {
			currentWeapon.SendMessage("deselectWeapon");
		}
		yield return new WaitForSeconds(SwitchTime);
		GetComponent<AudioSource> ().clip = takeInAudio;
		GetComponent<AudioSource> ().Play ();
		// The old weapon stays visible for the whole wait and is hidden only here.
		currentWeapon.SetActive (false);
		nextWeapon.SetActive (true);
		nextWeapon.SendMessage("selectWeapon");
		canSwitch = true;
	}

    /// <summary>
    /// Index-based version of SwitchWeapons used for remote commands: activeWeaponIDX is a place in
    /// the current allWeapons, newWeaponIDX a fixed slot of the full list, looked up in the
    /// current allWeapons. A weapon the loadout does not hold is not switched to.
    /// </summary>
    public IEnumerator BBSwitchWeapons(int activeWeaponIDX, int newWeaponIDX)
    {
        Debug.Log("***BBSwitchWeapons*** activeWeaponIDX : "+ activeWeaponIDX + "  newWeaponIDX : "+ newWeaponIDX);
        // For example, with a full list of knife, Blaser, Deagle and the rest, and a loadout of
        // knife and Deagle, slot 2 maps to Deagle and IndexOf gives 1.
        newWeaponIDX = allWeapons.IndexOf(allWeaponsDefault[newWeaponIDX]);
        if (newWeaponIDX < 0)
            yield break;
        // The cycling keys go on from the weapon taken here.
        index = newWeaponIDX;
        // Because the check above returns first, a slot missing from the loadout leaves canSwitch
        // untouched.
        canSwitch = false;
        // activeWeaponIDX is used directly as a position in the current allWeapons.
        if (allWeapons[activeWeaponIDX].gameObject.activeSelf)
        {
            allWeapons[activeWeaponIDX].gameObject.SendMessage("deselectWeapon");
        }
        yield return new WaitForSeconds(SwitchTime);
        GetComponent<AudioSource>().clip = takeInAudio;
        GetComponent<AudioSource>().Play();
        allWeapons[activeWeaponIDX].gameObject.SetActive(false);
        allWeapons[newWeaponIDX].gameObject.SetActive(true);
        allWeapons[newWeaponIDX].gameObject.SendMessage("selectWeapon");
        canSwitch = true;
    }

    /// <summary>
    /// Maps a weapon name to a fixed slot (0 knife, 1 Blaser ... 8 STW-25) of the full list in that
    /// order, which BBSwitchWeapons finds in the current allWeapons. The current place is the
    /// first active weapon, or 0 if none is active.
    /// </summary>
    private void swiftCommandChangeWeapon(string _weapon)
    {
        // The first active weapon wins; with none active, 0 is taken as the current place.
        int selectedWeaponIDX=0;
        for(int i = 0; i < allWeapons.Count; i++)
        {
            if (allWeapons[i].gameObject.activeSelf)
            {
                selectedWeaponIDX = i;
                break;
            }
        }
        Debug.Log("_selectedWeapon : " + selectedWeaponIDX + "  _weapon : " + _weapon +"  canSwitch : "+ canSwitch );

        // Every branch requires canSwitch, so a command that arrives during a running switch is
        // dropped, not queued. The knife needs an exact name; the other names match as substrings,
        // tested in slot order.
        if(_weapon == "BallisticKnife" && canSwitch)
        {
            StartCoroutine(BBSwitchWeapons(selectedWeaponIDX, 0));
            // At the knife, the first slot, SWIPEArrowSX is hidden and SWIPEArrowDX shown. Middle
            // slots show both, and STW-25, the last slot, hides SWIPEArrowDX.
            if (SWIPEArrowSX != null)
            {
                SWIPEArrowSX.SetActive(false);
                SWIPEArrowDX.SetActive(true);
            }

        }else if (_weapon.Contains("Blaser") && canSwitch)
        {
            StartCoroutine(BBSwitchWeapons(selectedWeaponIDX, 1));
            if (SWIPEArrowSX != null)
            {
                SWIPEArrowSX.SetActive(true);
                SWIPEArrowDX.SetActive(true);
            }

        }
        else if (_weapon.Contains("Deagle") && canSwitch)
        {
            StartCoroutine(BBSwitchWeapons(selectedWeaponIDX, 2));
            if (SWIPEArrowSX != null)
            {
                SWIPEArrowSX.SetActive(true);
                SWIPEArrowDX.SetActive(true);
            }
        }
        else if (_weapon.Contains("Grenade") && canSwitch)
        {
            StartCoroutine(BBSwitchWeapons(selectedWeaponIDX, 3));
            if (SWIPEArrowSX != null)
            {
                SWIPEArrowSX.SetActive(true);
                SWIPEArrowDX.SetActive(true);
            }
        }
        else if (_weapon.Contains("M79") && canSwitch)
        {
            StartCoroutine(BBSwitchWeapons(selectedWeaponIDX, 4));
            if (SWIPEArrowSX != null)
            {
                SWIPEArrowSX.SetActive(true);
                SWIPEArrowDX.SetActive(true);
            }
        }
        else if (_weapon.Contains("M87T") && canSwitch)
        {
            StartCoroutine(BBSwitchWeapons(selectedWeaponIDX, 5));
            if (SWIPEArrowSX != null)
            {
                SWIPEArrowSX.SetActive(true);
                SWIPEArrowDX.SetActive(true);
            }
        }
        else if (_weapon.Contains("MP5KA4") && canSwitch)
        {
            StartCoroutine(BBSwitchWeapons(selectedWeaponIDX, 6));
            if (SWIPEArrowSX != null)
            {
                SWIPEArrowSX.SetActive(true);
                SWIPEArrowDX.SetActive(true);
            }
        }
        else if (_weapon.Contains("RPG") && canSwitch)
        {
            StartCoroutine(BBSwitchWeapons(selectedWeaponIDX, 7));
            if (SWIPEArrowSX != null)
            {
                SWIPEArrowSX.SetActive(true);
                SWIPEArrowDX.SetActive(true);
            }
        }
        else if (_weapon.Contains("STW-25") && canSwitch)
        {
            StartCoroutine(BBSwitchWeapons(selectedWeaponIDX, 8));
            if (SWIPEArrowSX != null)
            {
                SWIPEArrowSX.SetActive(true);
                SWIPEArrowDX.SetActive(false);
              
            }
        }


     
    }
}
