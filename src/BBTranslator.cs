/*
 * Attaches BBTranslateText to UI labels during Awake, so each label is translated when its own
 * Start runs later. addCondition chooses between every Text label and only the label inside each
 * Button. rootGOToAddScript limits the search to that object's children, or to the whole loaded
 * scene when left empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security;
using System.Security.Policy;
using System.Security.Permissions;
using System.Security.Cryptography;
using Ionic.Zip;


public class BBTranslator : MonoBehaviour 
{
	public AddCondition addCondition;
	public GameObject rootGOToAddScript;

	public enum AddCondition
	{
		TextAndButton,
		Button
	}

	void Awake()
	{
		switch (addCondition)
		{
		case AddCondition.TextAndButton:
			if(rootGOToAddScript==null)
			{
				Text[] allTxts = FindObjectsOfType(typeof(Text)) as Text[];
				foreach(Text t in allTxts){
					t.gameObject.AddComponent<BBTranslateText>();
				}
			}
			else
			{
				Text[] allTxts = rootGOToAddScript.GetComponentsInChildren<Text>();
				foreach(Text t in allTxts){
					t.gameObject.AddComponent<BBTranslateText>();
				}
			}
			break;
		
		case AddCondition.Button:
			if(rootGOToAddScript==null)
			{
				Button[] allBtn = FindObjectsOfType(typeof(Button)) as Button[];
				foreach(Button b in allBtn){
					// Only the first Text found on the button or its children gets the translator;
					// buttons without any text are skipped.
					if(b.gameObject.GetComponentInChildren<Text>())
					b.gameObject.GetComponentInChildren<Text>().gameObject.AddComponent<BBTranslateText>();
				}
			}
			else
			{
				Button[] allBtn = rootGOToAddScript.GetComponentsInChildren<Button>();
				foreach(Button b in allBtn){
					if(b.gameObject.GetComponentInChildren<Text>())
					b.gameObject.GetComponentInChildren<Text>().gameObject.AddComponent<BBTranslateText>();
				}
			}
			break;
		}
    }
}
