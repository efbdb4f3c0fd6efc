/*
 * Reports each car crossing the starting line to the scene's BBCrategameController, which it finds
 * by the GameController tag.
 */
using UnityEngine;

public class BBCarRaceStartingTrigger : MonoBehaviour {
	
	BBCrategameController BBcgc;

	void Start () {
		BBcgc = GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBCrategameController>();
	}


	void OnTriggerEnter(Collider other){

		// Only a collider named undercollider counts, and its root object is what gets passed.
		if (other.name == "undercollider") {
			Debug.Log("===================>>>> Starting Position rootName : "+ other.transform.root.name+" RootTag : "+other.transform.root.tag+" otherName: "+other.name);

			BBcgc.gotCarPassingStartingLine(other.transform.root.gameObject);
		}


	}
}
