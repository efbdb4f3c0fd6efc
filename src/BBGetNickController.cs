/*
 * Registers a nickname typed into an input field and swaps this panel for the wizard panel once it
 * is accepted. The button handler clears the old error, starts a coroutine and reacts to the
 * string it reports. The coroutine here checks availability with one POST, and only if that
 * passes, inserts the name with the stored country code.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BBGetNickController : MonoBehaviour {

	public InputField nickInputField;
	public Text wrongNickMessage;

	public GameObject PanelMainMenu;
	public GameObject PanelWizard;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void gotInsertNickButton(GameObject _go)
	{
		wrongNickMessage.text = string.Empty;

		StartCoroutine(BBStaticData.postNickname(nickInputField.text, (value) => 
		{
				// Only EXIST and COMERROR are treated as failures; any other reported value, such
				// as OK, counts as success.
				if(value.Contains("EXIST")  ||  value.Contains("COMERROR"))
				{
					if(value.Contains("EXIST"))
					{
						wrongNickMessage.text = "[ERROR] > NickName Already Exisits Please Change It...";
					}
					else if(value.Contains("COMERROR"))
					{
						wrongNickMessage.text = "[ERROR] > Saveing nickname On Web Comunication...";
					}
				}
				else
				{
						print ("NICK OK : " + PlayerPrefs.GetString("PlayerNickName"));

						PanelWizard.SetActive(true);
						// Deactivates the object this component sits on, after the wizard panel
						// has been turned on.
						this.gameObject.SetActive(false);
				}

		}));
		
	}



	internal static IEnumerator postNickname(string nickName, System.Action<string> retValue)
	{
		Debug.Log(nickName);
		
		bool canInsert = false;
		
		string newURL = "http://www.gameserver.example/apps/socialgameing/chech_for_nick.php";
		
		WWWForm form = new WWWForm();
		form.AddField("nickname", nickName);
		
		WWW www = new WWW(newURL, form);
		yield return www;
		
		if(!string.IsNullOrEmpty(www.error))
		{
			print("There was an error posting the high score: " + www.error);
			retValue("COMERROR");
			yield break;
		}
		else
		{
			print("chech_for_nick : " + www.text);
			
			// Any reply containing the character 0 means the name is free; any other reply reports
			// EXIST and ends the coroutine without inserting.
			if(www.text.Contains("0"))
			{
				canInsert = true;
			}
			else 
			{
				canInsert = false;
				
				retValue("EXIST");
				yield break;
			}

			print("OK : " + www.text);
		}

		
		if(canInsert)
		{
			newURL = "http://www.gameserver.example/apps/socialgameing/insert_nick.php";
			
			WWWForm insertForm = new WWWForm();
			insertForm.AddField("name", nickName);	
			insertForm.AddField("country", PlayerPrefs.GetString("countryCode"));	
			
			WWW insertWww = new WWW(newURL, insertForm);
			yield return insertWww;
			
			if(!string.IsNullOrEmpty(insertWww.error))
			{
				print("There was an error posting the high score: " + insertWww.error);			
				retValue("COMERROR");
			}
			else
			{
				retValue("OK");
				print("OK : " + insertWww.text);	
				// The nickname is saved to PlayerPrefs only after the insert request succeeds.
				PlayerPrefs.SetString("PlayerNickName", nickName);  	
			}
		}
	}
}
