/*
 * Runs the car-race menu scene. It lists which of the player's local track slots 0 to 4 hold a
 * saved track, and routes button clicks by GameObject name to panels and scene changes. It also
 * publishes, unpublishes and downloads tracks as ES2 web files. Each local slot is a pair of ES2
 * files, trackName_<nick>_<slot> and trackGeneralSettings_<nick>_<slot>, mirrored remotely as
 * carRaceName_ and carRaceGeneral_ files with the same suffix. Every scene change sets
 * BBStaticData fields, including sceneToLoad, before loading the "loading" scene. Uploads, deletes
 * and downloads run as coroutines that report back through callbacks and the
 * TextMessageOnCommandView label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class BBCarRaceStartingManager : MonoBehaviour {

	/// <summary>
	/// Start adds one option per filled slot, and the option text is the slot number that
	/// ButtonPlayCarRace parses back into the track ID.
	/// </summary>
	public Dropdown DropdownLevelToPlayChoice;

	public GameObject PanelPlayGameChoose;
	public GameObject panelAskForBuy;
	public GameObject PaneldAllGamesView;
	public GameObject PaneldMainPanel;
	public GameObject ToggleHQRendering;

	public GameObject[] TextINUP_FEATURE_List;

	/// <summary>
	/// Holds, as strings, the slot numbers that have a trackName file. An empty list is how
	/// gotButtonClick tells that the player has no track to play.
	/// </summary>
	List<string> OptionListOfCreatedLevels = new List<string>();
	/// <summary>
	/// Looks for the player's icon saved as &lt;GameType.CARRACE&gt;_gameIcon_&lt;nick&gt;.png. If
	/// it is found, shows it in ImagePersonalIcon and hides that object's child text and button;
	/// otherwise it leaves them as they are. The body has no wait, so all of it runs during the
	/// StartCoroutine call in Start. The same file name is uploaded after a successful publish.
	/// </summary>
	IEnumerator loadPersonalIcon(){
		
		string personalIconFile = string.Empty;
		personalIconFile = BBStaticData.GameType.CARRACE.ToString()+"_gameIcon_"+PlayerPrefs.GetString("PlayerNickName")+".png";

		if(ES2.Exists(personalIconFile)){
			GameObject.Find("ImagePersonalIcon").GetComponent<RawImage>().texture	= ES2.LoadImage(personalIconFile);
			GameObject.Find("ImagePersonalIcon").GetComponent<RawImage>().enabled	= true;
			GameObject.Find("ImagePersonalIcon").GetComponentInChildren<Text>().enabled						= false;
			GameObject.Find("ImagePersonalIcon").GetComponentInChildren<Button>().gameObject.SetActive(false);
		}

		yield break;
	}


	/// <summary>
	/// Stays null when the scene has no ToggleCheckForHighPerformance object; the click handlers
	/// then set high performance on.
	/// </summary>
	private GameObject highPerf;
	// Use this for initialization
	void Start () {
		StartCoroutine(loadPersonalIcon());
		highPerf = GameObject.Find("ToggleCheckForHighPerformance");
		if(highPerf){
			// Restores the saved choice. A missing key reads as 0, so the toggle starts off.
			highPerf.GetComponent<Toggle>().isOn = (PlayerPrefs.GetInt("playInHighPerformance")==1)?true:false;
		}

		ToggleHQRendering.SetActive(false);
		
		foreach(GameObject _go in TextINUP_FEATURE_List){
			_go.SetActive(false);
		}

		//Check for available track then...

		for(int x=0; x<5; x++){

			if( ES2.Exists("trackName_"+PlayerPrefs.GetString("PlayerNickName")+"_"+x.ToString()) )
			{

				OptionListOfCreatedLevels.Add(x.ToString());

			}
		}

		if(OptionListOfCreatedLevels.Count>0){

			DropdownLevelToPlayChoice.AddOptions(OptionListOfCreatedLevels);
		
		}else{;}
	}


	/// <summary>
	/// Treats the clicked object's name as the key of another player's published track and starts
	/// loading it.
	/// </summary>
	void getDinamicButtonClick(GameObject _go){

		Debug.Log("getDinamicButtonClick : "+_go.name);
				
		StartCoroutine( getOtherPlayerCarRaceData(_go.name) );

	}




	/// <summary>
	/// Example: the name "a_b_2_c_d_Bob_X" splits into seven parts. The level is part 2 ("2") and
	/// the nick is parts 5 onward rejoined ("Bob_X"), so nicknames may contain underscores. A name
	/// with fewer than five parts makes the Join throw.
	/// </summary>
	IEnumerator getOtherPlayerCarRaceData(string data){
		string[] splitted	= data.Split(new Char[] { '_' }); 
		string nick 		= string.Join("_", splitted, 5, splitted.Length - 5);
		string level 		= splitted[2];
		
		string toPublishCompleteDataFileName_name	= "carRaceName_"    +nick+"_"+level;
		string toPublishCompleteDataFileName_general= "carRaceGeneral_" +nick+"_"+level;



		yield return new WaitForSeconds(0.01f);

		{



			// The general file is fetched only after the name file arrives, and the scene switches
			// only after both have arrived. A null from either download ends the chain, and the
			// scene stays as it is.
			StartCoroutine(DownLoadFileFromWeb(toPublishCompleteDataFileName_name, delegate (List<string> value) {
					if(value != null){

				StartCoroutine(DownLoadFileFromWeb(toPublishCompleteDataFileName_general, delegate (List<string> value2) {
					if(value2 != null){


						BBStaticData.currentGameIsForPlay = true;
						BBStaticData.currentTrackID = System.Int32.Parse(level);
						BBStaticData.currentNickname= nick;

						BBStaticData.sceneToLoad = "PlayCarRace";

						Application.LoadLevel("loading");
					}
					else{;}
				}));

					}
					else{;}
				}));




		}

	

	}


	/// <summary>
	/// Downloads one remote file, saves it under the matching local name, reads it back as a string
	/// list and passes that list to retValue. The callback gets null only on a download error. If
	/// the saved file cannot be found afterwards it gets an empty list, which callers treat as
	/// success.
	/// </summary>
	IEnumerator DownLoadFileFromWeb(string fileName, Action<List<string>> retValue){
		
		Debug.Log("DownLoadFileFromWeb -------> : "+fileName);
		
		string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename="+fileName;
		
		
		ES2Web web = new ES2Web(myURL);
		
		
		{//Method 2: Download and Save raw file
			yield return StartCoroutine(web.Download());
			if(web.isError)
			{
				Debug.LogError(web.errorCode + ":" + web.error);
				retValue(null);
				yield break;
			}
			string _tosave = string.Empty;
			{
				string[] splitted = fileName.Split(new Char[] { '_' }); 
				
				
				// Maps remote names to local ones: "carRaceGeneral_Bob_2" becomes
				// "trackGeneralSettings_Bob_2", and any other prefix, such as "carRaceName_Bob_2",
				// becomes "trackName_Bob_2". This is the same naming scheme that Start and
				// uploadRaceFiles use, keyed by the other player's nick.
				if(  splitted[0] == "carRaceGeneral"  )
				{
					_tosave = "trackGeneralSettings_"  +string.Join("_", splitted, 1, splitted.Length - 1);					
				}
				else{
					_tosave = "trackName_"  +string.Join("_", splitted, 1, splitted.Length - 1);
				}
				
				
				web.SaveToFile(_tosave);
				
				yield return new WaitForSeconds(0.5f);
			}

			
			List<string> tmpList = new List<string>();
			
			if(ES2.Exists(_tosave)){
				tmpList = ES2.LoadList<string>(_tosave);
			}
			
			
			
			
			
			retValue(tmpList);
			
			
			Debug.Log("_downloaded fileName --> : "+_tosave+" : "+ES2.Exists(_tosave));
			
			
			
			
			
		}
		
	}


	/// <summary>
	/// Dispatches on the clicked GameObject's name. Names not listed here, and ButtonGoToUmaScene,
	/// do nothing.
	/// </summary>
	void gotButtonClick(GameObject _go){

				switch(_go.name){

				case "ButtonGoToUmaScene":


				break;

				case "ButtonPlayGameCARRace":

					PanelPlayGameChoose.SetActive(true);

					// With no saved track, shows an error and turns off both the play Button and
					// its BBUIButtonMessageForUUI component.
					if(OptionListOfCreatedLevels.Count<1){

						GameObject.Find("TextErrorMessageOnPlayGame").GetComponent<Text>().text = "No Car Race Game Found... Please Create One First.";

						GameObject.Find("ButtonPlayCarRace").GetComponent<Button>().interactable = false;
						GameObject.Find("ButtonPlayCarRace").GetComponent<BBUIButtonMessageForUUI>().enabled = false;
					}
					
					// Reads the toggle when the panel opens and saves its state to PlayerPrefs for
					// the next Start. Without the toggle, high performance is set on for this
					// session but not saved.
					if(highPerf){
						if(GameObject.Find("ToggleCheckForHighPerformance").GetComponent<Toggle>().isOn==true){
							BBStaticData.playInHighPerformance = true;
							PlayerPrefs.SetInt("playInHighPerformance", 1);

						}else{
							BBStaticData.playInHighPerformance = false;
							PlayerPrefs.SetInt("playInHighPerformance", 0);
						}
					}else{
						BBStaticData.playInHighPerformance = true;
					}
					

				break;


				case "ButtonCloseOnPlayPanel":

					PanelPlayGameChoose.SetActive(false);

				break;

				case "ButtonPlayCarRace":


					BBStaticData.currentGameIsForPlay = true;
					BBStaticData.currentNickname = PlayerPrefs.GetString("PlayerNickName");
					// The option text is a slot number added in Start, so selecting option "3"
					// sets track 3.
					BBStaticData.currentTrackID	= System.Int32.Parse(DropdownLevelToPlayChoice.options[DropdownLevelToPlayChoice.value].text);
					BBStaticData.sceneToLoad	= "PlayCarRace";
					
					Application.LoadLevel("loading");

				break;
				case "ButtonEditExsistingGameCarRace":

					if(highPerf){
						if(GameObject.Find("ToggleCheckForHighPerformance").GetComponent<Toggle>().isOn==true){
							BBStaticData.playInHighPerformance = true;
							PlayerPrefs.SetInt("playInHighPerformance", 1);

						}else{
							BBStaticData.playInHighPerformance = false;
							PlayerPrefs.SetInt("playInHighPerformance", 0);
						}
					}else{
						BBStaticData.playInHighPerformance = true;
					}



					// Marks the session as editing rather than playing, under the player's own
					// nick.
					BBStaticData.currentGameIsForPlay = false;
					BBStaticData.currentNickname = PlayerPrefs.GetString("PlayerNickName");
					BBStaticData.sceneToLoad = "PlayCarRace";
					
					Application.LoadLevel("loading");


				break;
				case "ButtonMainMenu":

					BBStaticData.sceneToLoad = "MainMenu";
					Application.LoadLevel("loading");

				break;



				case "ButtonNOWantBuyOnAskPanel":

					panelAskForBuy.transform.SetAsLastSibling();
					panelAskForBuy.SetActive(false);

				break;
				case "ButtonYESWantBuyOnAskPanel":

					BBStaticData.sceneToLoad = "IapScene";
					Application.LoadLevel("loading");

				break;


				case "ButtonPublishCarRacingGames":
					
					gotPublishGame(_go);
					
				break;

				case "ButtonUNPublishCarRacingGames":
					
					gotUNPublishGame(_go);

				break;
				case "ButtonViewCarRacePublished":

					PaneldMainPanel.SetActive(false);
					PaneldAllGamesView.SetActive(true);

				break;
				case "ButtonClosePaneldAllGamesView":

					PaneldMainPanel.SetActive(true);
					PaneldAllGamesView.SetActive(false);
					
				break;

		}
			
	}

	/// <summary>
	/// Saves the HQ toggle as 1 or 0 under carRaceHQSetting; the ToggleHQRendering object itself is
	/// hidden in Start.
	/// </summary>
	public void onHQRendering(Toggle toggle){
		if(toggle.isOn){
			PlayerPrefs.SetInt("carRaceHQSetting",1);
		}else{
			PlayerPrefs.SetInt("carRaceHQSetting",0);
		}

	}

	/// <summary>
	/// Disables the clicked button and its message component before starting the upload, so a
	/// second click does not start another run.
	/// </summary>
	void gotPublishGame(GameObject _go){
		
		_go.GetComponent<Button>().interactable = false;
		_go.GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
		
		StartCoroutine( uploadRaceFiles() );
		
	}



	/// <summary>
	/// Uses the same guard as gotPublishGame, here for the unpublish run.
	/// </summary>
	void gotUNPublishGame(GameObject _go){
		
		_go.GetComponent<Button>().interactable = false;
		_go.GetComponent<BBUIButtonMessageForUUI> ().enabled = false;

		StartCoroutine( unPublishRaceGame() );

	}

	/// <summary>
	/// For each slot 0 to 4, deletes the remote name and general files whose local counterparts
	/// exist, then asks BBStaticData.deleteCarRaceGame to remove that slot's game entry. The local
	/// files only decide which remote deletes are tried; they are not deleted. A missing local
	/// general file skips that delete without blocking the entry removal.
	/// </summary>
	IEnumerator unPublishRaceGame(){

		Text TextMessageOnCommandView = GameObject.Find ("TextMessageOnCommandView").GetComponent<Text> ();



		string nick = PlayerPrefs.GetString("PlayerNickName");
		
		Debug.Log("unPublishRaceGame : "+nick);
		
		for(int x=0; x<5; x++){
			
			
			bool checkForDelete = true;
			
			
			string toPublishCompleteDataFileName_name	= "carRaceName_"    +nick+"_"+x.ToString();
			string toPublishCompleteDataFileName_general= "carRaceGeneral_" +nick+"_"+x.ToString();
			
			string toCheckName     = "trackName_" +nick+"_"+x.ToString();
			string toCheckgeneral = "trackGeneralSettings_" +nick+"_"+x.ToString();
			
			if( ES2.Exists(toCheckName) )
			{


				
				string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename="+toPublishCompleteDataFileName_name;
				
				ES2Web web = new ES2Web(myURL + "&tag="+toPublishCompleteDataFileName_name);
				
				
				yield return StartCoroutine(web.Delete());
				
				// The game's row is removed only when its files are; a failed delete shows the failure.
				if(web.isError){
					checkForDelete = false;
					TextMessageOnCommandView.text = "UN-PUBLISH GAME FAIL ...";
					TextMessageOnCommandView.color = Color.red;
				}
				
				
				
			}else{
				// Without a local name file, no entry removal is requested for this slot.
				checkForDelete = false;
			}
			
			
			if( ES2.Exists(toCheckgeneral) )
			{
				
				
				
				string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename="+toPublishCompleteDataFileName_general;
				
				ES2Web web = new ES2Web(myURL + "&tag="+toPublishCompleteDataFileName_general);
				
				yield return StartCoroutine(web.Delete());
				
				if(web.isError){
					checkForDelete = false;
					TextMessageOnCommandView.text = "UN-PUBLISH GAME FAIL ...";
					TextMessageOnCommandView.color = Color.red;
				}
				
			} 
			
			yield return new WaitForEndOfFrame ();
			
			if (checkForDelete) {
				
				// Started without waiting, so the loop moves on to the next slot while the removal
				// runs. The label ends up showing whichever callback finishes last.
				StartCoroutine(BBStaticData.deleteCarRaceGame( nick, x, delegate(bool value2) {
					
					bool res = value2;
					
					Debug.Log("insertNewCarGame Result---> : "+res);
					
					
					
					if(res){
						
						Debug.Log("UN PUBLISH GAME SUCCESS ...");
						
						TextMessageOnCommandView.text = "UN-PUBLISH GAME SUCCESS ...";

					}
					else{
						Debug.Log("UN PUBLISH GAME FAIL Try Again...");
						
						TextMessageOnCommandView.text = "UN-PUBLISH GAME FAIL ...";
						TextMessageOnCommandView.color = Color.red;
					}
					
				} ));
				
				
			}
			
		}

	}

	/// <summary>
	/// For each slot 0 to 4, uploads the local name and general lists to their carRaceName_ and
	/// carRaceGeneral_ remote files, then records the slot through
	/// BBStaticData.insertNewCarRaceGame. The first upload error writes the error and slot number
	/// to the label and ends the whole run, leaving later slots unpublished.
	/// </summary>
	IEnumerator uploadRaceFiles(){
		
		Text TextMessageOnCommandView = GameObject.Find ("TextMessageOnCommandView").GetComponent<Text> ();


		// Set when any slot has either file, so it stays false only when all five slots are empty.
		bool foundAtTeListOneFile = false;


		string nick = PlayerPrefs.GetString("PlayerNickName");

		Debug.Log("uploadRaceFiles : "+nick);

		for(int x=0; x<5; x++){


			bool checkForInsert = true;


			string toPublishCompleteDataFileName_name	= "carRaceName_"    +nick+"_"+x.ToString();
			string toPublishCompleteDataFileName_general= "carRaceGeneral_" +nick+"_"+x.ToString();

			string toCheckName     = "trackName_" +nick+"_"+x.ToString();
			string toCheckgeneral = "trackGeneralSettings_" +nick+"_"+x.ToString();

			if( ES2.Exists(toCheckName) )
			{
				
				foundAtTeListOneFile = true;


								
				List<string> fileSaved = ES2.LoadList<string>(toCheckName);
				
				
				string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename="+toPublishCompleteDataFileName_name;



				
				ES2Web web = new ES2Web(myURL + "&tag="+toPublishCompleteDataFileName_name);



				yield return StartCoroutine( web.Upload(fileSaved) );

				Debug.Log("web.Upload : "+toCheckName+" res : "+web.text+" web error : "+web.error);
				
				if(!string.IsNullOrEmpty(web.error))
				{
					TextMessageOnCommandView.text	= "Publish Fail Error : "+web.error+" code : "+web.errorCode+" id : "+x.ToString();
					TextMessageOnCommandView.color = Color.red;
					yield break;
				}
				
				
				
				
			}else{
				checkForInsert = false;
			}


			if( ES2.Exists(toCheckgeneral) )
			{
				
				foundAtTeListOneFile = true;

				
				
				List<string> fileSaved = ES2.LoadList<string>(toCheckgeneral);
					
				string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename="+toPublishCompleteDataFileName_general;
				
				ES2Web web = new ES2Web(myURL + "&tag="+toPublishCompleteDataFileName_general);
				
				
				yield return StartCoroutine( web.Upload(fileSaved) );
				
				if(!string.IsNullOrEmpty(web.error))
				{
					TextMessageOnCommandView.text	= "Publish Fail Error : "+web.error+" code : "+web.errorCode+" id : "+x.ToString();
					TextMessageOnCommandView.color = Color.red;
					yield break;
				}

				Debug.Log("web.Upload : "+toCheckgeneral+" res : "+web.text+" web error : "+web.error);
				
			}else{
				checkForInsert = false;
			}



			// An entry is inserted only for a slot whose name and general files both uploaded.
			if (checkForInsert) {
			
				BBStaticData.PlayerGameTableAllRows _aDataRow = new BBStaticData.PlayerGameTableAllRows();

				_aDataRow.name = nick;
				_aDataRow.country =  PlayerPrefs.GetString("countryCode");

				_aDataRow.description = string.Empty;
				// The entry points at the remote general file, and levelCode holds the slot
				// number: for example "carRaceGeneral_Bob_2" and "2".
				_aDataRow.es2FileIdentifier = toPublishCompleteDataFileName_general;

				_aDataRow.gameIcon = ("NULL");
				_aDataRow.gameName = "Racing Game";
				_aDataRow.gameType = "RACING";
				_aDataRow.levelCode = x.ToString();
				_aDataRow.sceneName = Application.loadedLevelName;
				_aDataRow.uniqueId = PlayerPrefs.GetString ("iniqueIdentifier");
				_aDataRow.userIcon = "0";
				_aDataRow.isMultilevel = "0";

			
				StartCoroutine(BBStaticData.insertNewCarRaceGame(toPublishCompleteDataFileName_name, _aDataRow, delegate(bool value2) {
				
					bool res = value2;
					
					Debug.Log("insertNewCarGame Result---> : "+res);
				
				
				
					if(res){
						
						Debug.Log("PUBLISH GAME SUCCESS ...");
						
						TextMessageOnCommandView.text = "PUBLISH GAME SUCCESS ...";
						
						
						String personalIconFile = BBStaticData.GameType.CARRACE.ToString()+"_gameIcon_"+PlayerPrefs.GetString("PlayerNickName")+".png";
						
						if(ES2.Exists(personalIconFile)){
							
							
							Texture2D personalIcon	=  ES2.LoadImage(personalIconFile);
							
							ES2Web webUserIcon	= new ES2Web("http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + personalIconFile);
							// The icon upload starts only after a successful insert, and it is
							// neither waited on nor checked.
							StartCoroutine(webUserIcon.UploadImage(personalIcon));
							
							Debug.Log("=========================== personalIconFile Result---> : "+ "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + personalIconFile);

							
						}


					}
					else{
						Debug.Log("CREATE GAME FAIL Try Again...");
						
						TextMessageOnCommandView.text = "PUBLISH GAME FAIL ...";
						TextMessageOnCommandView.color = Color.red;
					}
					
				} ));

			}



		}//..............end for loop...............


		if (!foundAtTeListOneFile) {
			
			TextMessageOnCommandView.text	= "Publish Fail Error : Saved Race NOT FOUND";
			TextMessageOnCommandView.color	= Color.red;
			
		}



	}
	

}
