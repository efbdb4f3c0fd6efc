/*
 * Lowers the player's shared life value in BBStaticData by each hit, mirrors it on a slider, and
 * picks a sound by how much life remains, telling the tagged GameController when life falls below
 * 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class BBPlayerDamageController : MonoBehaviour {

	public Slider SliderPlayerLife;
    public int life = 100;

    public AudioClip damageClip;
    public AudioClip dieClip;
    public AudioClip medicClip;

	void Start () {
	}

    void playerDamage(int dam)
    {
		Debug.Log ("----------------------------------------------------->>>> playerDamage : "+dam);
		// Slider range is refreshed on every hit, so a changed total life is taken into account.
		SliderPlayerLife.maxValue=BBStaticData.currentTotalPlayerLife;
		BBStaticData.currentPlayerLife-=dam;
		SliderPlayerLife.value=BBStaticData.currentPlayerLife;
        // Death is checked first; for a total of 90, life 29 plays the medic clip while life 30
        // plays the plain damage clip.
        if (BBStaticData.currentPlayerLife < 1)
        {
			GameObject.FindGameObjectWithTag("GameController").SendMessage("gotPlayerDie",SendMessageOptions.DontRequireReceiver);
			GetComponent<AudioSource>().PlayOneShot(dieClip);
		}
		else if(BBStaticData.currentPlayerLife < BBStaticData.currentTotalPlayerLife / 3){
			GetComponent<AudioSource>().PlayOneShot(medicClip);
		}
		else {
			GetComponent<AudioSource>().PlayOneShot(damageClip);
		}
    }

}
