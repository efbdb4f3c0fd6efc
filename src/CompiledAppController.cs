/*
 * Lets a player ask the server to build a package from one of their saved games. Start reads the
 * static gotAreaRequestForType, which must hold the wanted type before this scene starts. It hides
 * the play buttons of every other type and marks the wanted type green or red, depending on
 * whether its level-0 save exists. A click on that button checks the input fields, disables the
 * button and runs executeApkrequest. That coroutine uploads each saved level file that exists,
 * then inserts one request row through BBStaticData if any ES2 upload succeeded. The icon picked
 * in the icon panel is kept in iconCode and sent with that row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Ionic.Zip;

public class CompiledAppController : MonoBehaviour {
	public GameObject PanelViewOthersGameToPlay;
	public GameObject mainPanel;
	public GameObject panelInfoMessage;
	public GameObject PanelIcons;
	/// <summary>
	/// Index of the icon toggle chosen when the icon panel was closed; stays 0 until a toggle is
	/// found on.
	/// </summary>
	private int iconCode;
	public Toggle[] iconsToggleList;
	/// <summary>
	/// Set by gotButtonClick just before executeApkrequest starts; the coroutine reads it twice, to
	/// pick the file names and labels and to pick the level count.
	/// </summary>
	public BBStaticData.GameType workingOnGameType;
	/// <summary>
	/// Static, so its value set before this scene loads is still there when Start reads it; Start
	/// reads it only once.
	/// </summary>
	public static BBStaticData.GameType gotAreaRequestForType;

	/// <summary>
	/// Both emails are refilled from the input fields on every canRequestGame call; tmpEMail in the
	/// request is taken from mailOne only.
	/// </summary>
	private string mailOne = string.Empty;
	private string mailTwo = string.Empty;


	private string gameName = string.Empty;
	/// <summary>
	/// These defaults are overwritten by canRequestGame with whatever the fields hold, even empty
	/// text.
	/// </summary>
	private string gameVersion = "1.0";
	private string gameVersionCode = "1";
	

	/// <summary>
	/// Runs before any click, so buttons for other game types are already hidden when the player
	/// can act.
	/// </summary>
	void Start () {
		checkIfCanPlay(gotAreaRequestForType);
	}

	
	/// <summary>
	/// Dispatches on the clicked object's name; a name not listed here does nothing. Each game case
	/// follows the same pattern: validate the fields, lock the button, record the type, then start
	/// the upload coroutine.
	/// </summary>
	void gotButtonClick(GameObject _go){
		switch (_go.name) 
		{
			case "ButtonPlayFlappy":
			if(canRequestGame(BBStaticData.GameType.FLAPPY)){ 

				// The button is turned off before the upload starts so a second click cannot start
				// a second request; it is turned back on when no level reached the server.
				_go.GetComponent<Button>().interactable = false;
				_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
				workingOnGameType = BBStaticData.GameType.FLAPPY;

				StartCoroutine(executeApkrequest(_go));


			}else{
				// Validation failed: nothing is locked or started, so the player can correct the
				// fields and click again.
				panelInfoMessage.SetActive(true);
				panelInfoMessage.transform.Find("TextMessageInfo").GetComponent<Text>().text ="Please Check Inserted Data, Something Wrong...";
			}

			break;

			case "ButtonPlayBeanShooter":
			if(canRequestGame(BBStaticData.GameType.BEAR)){ 
				
				_go.GetComponent<Button>().interactable = false;
				_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
				workingOnGameType = BBStaticData.GameType.BEAR;
				
				StartCoroutine(executeApkrequest(_go));


			}else{
				panelInfoMessage.SetActive(true);
				panelInfoMessage.transform.Find("TextMessageInfo").GetComponent<Text>().text ="Please Check Inserted Data, Something Wrong...";
			}

			break;
			case "ButtonPlayZombie":

			if(canRequestGame(BBStaticData.GameType.DUZOMBI)){ 
				
				_go.GetComponent<Button>().interactable = false;
				_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
				workingOnGameType = BBStaticData.GameType.DUZOMBI;
				
				StartCoroutine(executeApkrequest(_go));
				
				
			}else{
				panelInfoMessage.SetActive(true);
				panelInfoMessage.transform.Find("TextMessageInfo").GetComponent<Text>().text ="Please Check Inserted Data, Something Wrong...";
			}

			break;

			case "ButtonPlayTPSDesert":

			if(canRequestGame(BBStaticData.GameType.NEWFPSDESERT)){ 
				
				_go.GetComponent<Button>().interactable = false;
				_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
				workingOnGameType = BBStaticData.GameType.NEWFPSDESERT;
				
				StartCoroutine(executeApkrequest(_go));
				
				
			}else{
				panelInfoMessage.SetActive(true);
				panelInfoMessage.transform.Find("TextMessageInfo").GetComponent<Text>().text ="Please Check Inserted Data, Something Wrong...";
			}

			break;


			case "ButtonPlayTPSForest":
			
			if(canRequestGame(BBStaticData.GameType.NEWFPSISLE)){ 
				
				_go.GetComponent<Button>().interactable = false;
				_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
				workingOnGameType = BBStaticData.GameType.NEWFPSISLE;
				
				StartCoroutine(executeApkrequest(_go));
				
				
			}else{
				panelInfoMessage.SetActive(true);
				panelInfoMessage.transform.Find("TextMessageInfo").GetComponent<Text>().text ="Please Check Inserted Data, Something Wrong...";
			}
			
			break;

			case "ButtonPlayHELI":
			if(canRequestGame(BBStaticData.GameType.HELY3D)){ 
				
				_go.GetComponent<Button>().interactable = false;
				_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
				workingOnGameType = BBStaticData.GameType.HELY3D;
				
				StartCoroutine(executeApkrequest(_go));
				
				
			}else{
				panelInfoMessage.SetActive(true);
				panelInfoMessage.transform.Find("TextMessageInfo").GetComponent<Text>().text ="Please Check Inserted Data, Something Wrong...";
			}

			break;

			

			case "ButtonCloseInfoMessage":
			     panelInfoMessage.SetActive(false);
			break;

			case "ButtonIconChoice":
				PanelIcons.SetActive(true);
				
			break;

			case "ButtonCloseIconChoice":
				// Every toggle is checked and the last one that is on wins; if none is on,
				// iconCode keeps its earlier value.
				for (int i = 0; i < iconsToggleList.Length; i++)
				{
					if(iconsToggleList[i].isOn){
						iconCode = i;
					}
				}      
				PanelIcons.SetActive(false);
				
			break;




			case "ButtonMainMenu":		
			
				// Loads the scene at build index 0 without waiting; this controller keeps running
				// until that scene replaces this one.
				SceneManager.LoadSceneAsync(0);
			      
			break;
		}
	}


	/// <summary>
	/// Reads all five input fields first, so the stored name, version and emails are refreshed even
	/// when validation fails. Each listed type uses the same rule: the first email longer than 5
	/// characters, both emails exactly equal (case-sensitive), and the game name longer than 5
	/// characters. The version fields are not checked. A type not in the switch returns false.
	/// </summary>
	private bool canRequestGame(BBStaticData.GameType gType){
		
		bool result = false;
		
		mailOne = GameObject.Find("InputFieldEmailOne").GetComponent<InputField> ().text;
		mailTwo = GameObject.Find("InputFieldEmailTwo").GetComponent<InputField> ().text;
		
		gameName    = GameObject.Find("InputFieldGameName").GetComponent<InputField> ().text;
        gameVersion     = GameObject.Find("InputFieldVersion").GetComponent<InputField> ().text;
		gameVersionCode = GameObject.Find("InputFieldVersionCode").GetComponent<InputField> ().text;


		
		switch (gType) 
		{
		case BBStaticData.GameType.FLAPPY:

			if(mailOne.Length > 5){
				if(mailOne == mailTwo){
					if(gameName.Length>5){
						result = true;
					}
				}
			}
			break;
		
		case BBStaticData.GameType.BEAR:

			if(mailOne.Length > 5){
				if(mailOne == mailTwo){
					if(gameName.Length>5){
						result = true;
					}
				}
			}
			break;
		case BBStaticData.GameType.DUZOMBI:

			if(mailOne.Length > 5){
				if(mailOne == mailTwo){
					if(gameName.Length>5){
						result = true;
					}
				}
			}
			break;
		case BBStaticData.GameType.NEWFPSDESERT:

			if(mailOne.Length > 5){
				if(mailOne == mailTwo){
					if(gameName.Length>5){
						result = true;
					}
				}
			}
			break;
			
			
		case BBStaticData.GameType.NEWFPSISLE:

			if(mailOne.Length > 5){
				if(mailOne == mailTwo){
					if(gameName.Length>5){
						result = true;
					}
				}
			}
			break;
			
			
		case BBStaticData.GameType.HELY3D:

			if(mailOne.Length > 5){
				if(mailOne == mailTwo){
					if(gameName.Length>5){
						result = true;
					}
				}
			}
			break;
			
		}
		
		return result;
	}
	
	/// <summary>
	/// Looks up all six status images before branching, so each must exist and be active, as
	/// GameObject.Find skips inactive objects. Only the block for requestType checks a save; every
	/// other block deactivates its own button. When the save is missing, the button stays visible
	/// but both its Button and its message component are disabled, and a notice is shown.
	/// </summary>
	private void checkIfCanPlay(BBStaticData.GameType requestType){

		Debug.Log ("checkIfCanPlay ********");

		Image ImageCanPlayFlappy 	 = GameObject.Find ("ImageCanPlayFlappy").GetComponent<Image> ();
		Image ImageCanPlayBeanShooter= GameObject.Find ("ImageCanPlayBeanShooter").GetComponent<Image> ();
		Image ImageCanPlayZombi 	 = GameObject.Find ("ImageCanPlayZombi").GetComponent<Image> ();
		Image ImageCanPlayTPSDesert  = GameObject.Find ("ImageCanPlayTPSDesert").GetComponent<Image> ();
		Image ImageCanPlayTPSForest  = GameObject.Find ("ImageCanPlayTPSForest").GetComponent<Image> ();
		Image ImageCanPlayHELI		 = GameObject.Find ("ImageCanPlayHELI").GetComponent<Image> ();
		
		
		string fileNamePrefix = string.Empty;
		
		
		if(requestType == BBStaticData.GameType.FLAPPY){
			// Example: with the nickname "Sam" the key is "FlappyGameSavedDataGeneralInfo_Sam_0";
			// only level 0 is checked here, though executeApkrequest may upload more levels.
			fileNamePrefix = "FlappyGameSavedDataGeneralInfo_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
			
			if(ES2.Exists(fileNamePrefix)){ 
				ImageCanPlayFlappy.color =Color.green;
			}else{
				ImageCanPlayFlappy.color = Color.red;
				
				GameObject.Find("ButtonPlayFlappy").GetComponent<Button> ().interactable = false;
				GameObject.Find("ButtonPlayFlappy").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
				
				GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text ="No Game data found, before request APK you must create game...";
			}
		}else{
			// Deactivating the button hides it; later Find calls for this name would then return
			// null.
			GameObject.Find("ButtonPlayFlappy").SetActive(false);
		}
		
		
		if(requestType == BBStaticData.GameType.BEAR){
			fileNamePrefix = "beanGameDataFile_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
			
			if(ES2.Exists(fileNamePrefix)){ 
				ImageCanPlayBeanShooter.color =Color.green;
			}else{
				ImageCanPlayBeanShooter.color = Color.red;
				
				GameObject.Find("ButtonPlayBeanShooter").GetComponent<Button> ().interactable = false;
				GameObject.Find("ButtonPlayBeanShooter").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
				
				
				GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text ="No Game data found, before request APK you must create game...";
			}
		}else{
			GameObject.Find("ButtonPlayBeanShooter").SetActive(false);
		}
		
		if(requestType == BBStaticData.GameType.DUZOMBI){
			fileNamePrefix = "dungeonDataFile_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
			
			if(ES2.Exists(fileNamePrefix)){ 
				ImageCanPlayZombi.color =Color.green;
			}else{
				ImageCanPlayZombi.color = Color.red;
				
				GameObject.Find("ButtonPlayZombie").GetComponent<Button> ().interactable = false;
				GameObject.Find("ButtonPlayZombie").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
				
				
				GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text ="No Game data found, before request APK you must create game...";
			}
		}else{
			GameObject.Find("ButtonPlayZombie").SetActive(false);
		}
		
		if(requestType == BBStaticData.GameType.NEWFPSDESERT){
			fileNamePrefix = "newFpsDESERTFileName_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
			
			if(ES2.Exists(fileNamePrefix)){ 
				ImageCanPlayTPSDesert.color =Color.green;
			}else{
				ImageCanPlayTPSDesert.color = Color.red;
				
				GameObject.Find("ButtonPlayTPSDesert").GetComponent<Button> ().interactable = false;
				GameObject.Find("ButtonPlayTPSDesert").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
				
				
				GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text ="No Game data found, before request APK you must create game...";
			}
		}else{
			GameObject.Find("ButtonPlayTPSDesert").SetActive(false);
		}
		
		
		
		if(requestType == BBStaticData.GameType.NEWFPSISLE){
			fileNamePrefix = "newFpsISLEFileName_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
			
			if(ES2.Exists(fileNamePrefix)){ 
				ImageCanPlayTPSForest.color =Color.green;
			}else{
				ImageCanPlayTPSForest.color = Color.red;
				
				GameObject.Find("ButtonPlayTPSForest").GetComponent<Button> ().interactable = false;
				GameObject.Find("ButtonPlayTPSForest").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
				
				GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text ="No Game data found, before request APK you must create game...";
			}
		}else{
			GameObject.Find("ButtonPlayTPSForest").SetActive(false);
		}
		
		
		if(requestType == BBStaticData.GameType.HELY3D){
			fileNamePrefix = "singlePlayerHeliGameData_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
			
			if(ES2.Exists(fileNamePrefix)){ 
				ImageCanPlayHELI.color =Color.green;
			}else{
				ImageCanPlayHELI.color = Color.red;
				
				GameObject.Find("ButtonPlayHELI").GetComponent<Button> ().interactable = false;
				GameObject.Find("ButtonPlayHELI").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
				
				
				GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text ="No Game data found, before request APK you must create game...";
			}
		}else{
			GameObject.Find("ButtonPlayHELI").SetActive(false);
		}
		
		
	}

	/// <summary>
	/// The first switch fixes the key prefix, the level-0 identifier, the type label and the table
	/// for workingOnGameType. Next, each level key that exists is uploaded, and the result decides
	/// whether a request row is inserted or the button is unlocked. If workingOnGameType matches no
	/// case, the strings stay empty and no listed key is formed.
	/// </summary>
	IEnumerator executeApkrequest(GameObject _go){

		
		bool uploadFileSuccess = false;
		
		string toCheckPrefix = string.Empty;

		string FileIdentifier = string.Empty;



		string _gameName = string.Empty;
		
		string _gameType = string.Empty;
		
		string _table = string.Empty;

		string personalIconFile = string.Empty;

		switch (workingOnGameType) 
		{
		    case BBStaticData.GameType.FLAPPY:
				
				// The prefix ends in "_" so the loop below can append a level index;
				// FileIdentifier is always the index-0 key.
				toCheckPrefix ="FlappyGameSavedDataGeneralInfo_" + PlayerPrefs.GetString("PlayerNickName") + "_";
				
				FileIdentifier = "FlappyGameSavedDataGeneralInfo_"+ PlayerPrefs.GetString("PlayerNickName") + "_0";

				_gameName = gameName;
				_gameType = "FLAPPY";
			
				_table  = "apk_buffer";
				personalIconFile = BBStaticData.GameType.TOYWAR.ToString() + "_gameIcon_"+ PlayerPrefs.GetString("PlayerNickName") + ".png";
				
				Debug.Log ("*************** _gameName : " + _gameName +" tmpEMail : "+ mailOne);
				
			    break;
			
		    case BBStaticData.GameType.BEAR:
				
				toCheckPrefix ="beanGameDataFile_" + PlayerPrefs.GetString("PlayerNickName") + "_";

				

				FileIdentifier = "beanGameDataFile_"+ PlayerPrefs.GetString("PlayerNickName") + "_0";

				_gameName = gameName;
				_gameType = "BEANS";

				_table  = "apk_buffer";

				personalIconFile = BBStaticData.GameType.BEAR.ToString() + "_gameIcon_"+ PlayerPrefs.GetString("PlayerNickName") + ".png";
				
				break;
				
		    case BBStaticData.GameType.DUZOMBI:
				toCheckPrefix ="dungeonDataFile_" + PlayerPrefs.GetString("PlayerNickName") + "_";
				
				
				
				FileIdentifier = "dungeonDataFile_"+ PlayerPrefs.GetString("PlayerNickName") + "_0";

				_gameName = gameName;
				_gameType = "ZOMBI";
				

				_table  = "apk_buffer";
				
				personalIconFile = BBStaticData.GameType.BEAR.ToString() + "_gameIcon_"+ PlayerPrefs.GetString("PlayerNickName") + ".png";
				
				
				break;
				
		    case BBStaticData.GameType.NEWFPSDESERT:
				toCheckPrefix ="newFpsDESERTFileName_" + PlayerPrefs.GetString("PlayerNickName") + "_";
				
				

				FileIdentifier = "newFpsDESERTFileName_"+ PlayerPrefs.GetString("PlayerNickName") + "_0";

				_gameName = gameName;
				_gameType = "TPSDESERT";
			
				_table  = "apk_buffer";

				personalIconFile = BBStaticData.GameType.BEAR.ToString() + "_gameIcon_"+ PlayerPrefs.GetString("PlayerNickName") + ".png";
				
				break;
				
		    case BBStaticData.GameType.NEWFPSISLE:
				toCheckPrefix ="newFpsISLEFileName_"   + PlayerPrefs.GetString("PlayerNickName") + "_";
				
				FileIdentifier = "newFpsISLEFileName_"  + PlayerPrefs.GetString("PlayerNickName") + "_0";

				_gameName = gameName;
				_gameType = "TPSFOREST";
			
				_table  = "apk_buffer";
				
				personalIconFile = BBStaticData.GameType.BEAR.ToString() + "_gameIcon_"+ PlayerPrefs.GetString("PlayerNickName") + ".png";
				
				break;
				
		    case BBStaticData.GameType.HELY3D:
				toCheckPrefix ="singlePlayerHeliGameData_" + PlayerPrefs.GetString("PlayerNickName") + "_";
				
				FileIdentifier = "singlePlayerHeliGameData_" + PlayerPrefs.GetString("PlayerNickName") + "_0";

				_gameName = gameName;
				_gameType = "HELI";
			
				_table  = "apk_buffer";
				
				personalIconFile = BBStaticData.GameType.BEAR.ToString() + "_gameIcon_"+ PlayerPrefs.GetString("PlayerNickName") + ".png";
				
				break;
				
		}


		Debug.Log ("starting web.Upload");

		// FLAPPY checks 1 level, BEAR 10, DUZOMBI 6; the other types keep the default of 5.
		// Indices run from 0 to maxLevelsNumber - 1.
		int maxLevelsNumber = 5;
		
		switch (workingOnGameType) 
		{
		case BBStaticData.GameType.FLAPPY:
			maxLevelsNumber = 1;
			break;
		case BBStaticData.GameType.BEAR:
			maxLevelsNumber = 10;
			break;
		case BBStaticData.GameType.DUZOMBI:
			maxLevelsNumber = 6;
			break;
		}
		
		
		
		
		
		// Example: BEAR with nickname "Sam" checks "beanGameDataFile_Sam_0" through
		// "beanGameDataFile_Sam_9"; missing keys are skipped, not treated as the end.
		for( int  x = 0; x < maxLevelsNumber; x++){


			string toCheck = toCheckPrefix + x.ToString();
			
			Debug.Log ("------------------------------>>> web.Upload toCheck : " + toCheck);




			if(ES2.Exists(toCheck)){



				// The path is persistentDataPath plus the key. The coroutine waits for this raw
				// upload, but its outcome does not affect uploadFileSuccess.
				yield return StartCoroutine( uploadFile(Application.persistentDataPath+"/"+toCheck, toCheck));
				// upload ES2 file.

				List<string> fileSaved = ES2.LoadList<string>(toCheck);
				// The same key is sent as both webfilename and tag.
				string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename="+toCheck;
				ES2Web web = new ES2Web(myURL + "&tag="+toCheck);
				yield return StartCoroutine( web.Upload<string>(fileSaved) );

				Debug.Log ("web.Upload : " + toCheck + " res : " + web.text + " web error : " + web.error);

				// A single ES2 upload without an error marks the whole request as uploaded, even
				// if other levels failed.
				if(string.IsNullOrEmpty(web.error)){
					uploadFileSuccess = true;
				}
			}
		}

		if(uploadFileSuccess){
				
				
			BBStaticData.PlayerGameTableAllRows allData = new BBStaticData.PlayerGameTableAllRows(); 
			
			allData.name = PlayerPrefs.GetString ("PlayerNickName");
			allData.country = PlayerPrefs.GetString ("countryCode");
			// Joins the version fields with "=", so "1.0" and "1" give "1.0=1".
			allData.description = gameVersion + "=" + gameVersionCode;
			allData.es2FileIdentifier = FileIdentifier;
			
			// Sent as text, so toggle index 2 becomes "2".
			allData.gameIcon = iconCode.ToString();
			
			allData.gameName = _gameName;
			allData.gameType = _gameType;
			allData.levelCode = "0";
			
			
			// Records the name of the scene loaded at the moment of the request.
			allData.sceneName = Application.loadedLevelName;
			
			allData.uniqueId = PlayerPrefs.GetString ("iniqueIdentifier");
			
			allData.userIcon = "0";
			allData.isMultilevel = "0";
			
			string tmpEMail = mailOne;
			
			Debug.Log ("*************** _gameName : " + _gameName +" tmpEMail : "+ tmpEMail + " allData.gameIcon : " + allData.gameIcon);
				
				
			// Not yielded, so this coroutine ends before the insert finishes; the callback updates
			// the message later. On both insert outcomes the button stays locked.
			StartCoroutine( BBStaticData.insertNewApkrequest(_table, FileIdentifier, tmpEMail,allData, (bool value) => { 
					
					bool result = value;
					
					Debug.Log("insertNewApkrequest Result---> : "+result); 
					
					if(result){
						Debug.Log("PUBLISH GAME SUCCESS ...");
						GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text ="REQUEST GAME SUCCESS ...";
					}else{
						Debug.Log("CREATE GAME FAIL Try Again...");
						
						GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text ="REQUEST GAME FAIL ...";
						// Only the failure path sets a color; the success path leaves whatever
						// color the text already had.
						GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().color = Color.red;
					}
			}));


			
		}else{
			// No ES2 upload succeeded, including when no level key existed, so the button is
			// unlocked for another try.
			GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text ="FAIL To Publish, Try Again...";
			_go.GetComponent<Button>().interactable = true;
			_go.GetComponent<BBUIButtonMessageForUUI>().enabled = true;
		}
		
		
	}

	

	
	public IEnumerator uploadFile(string nameAndPath, string name) {
		string LUCKY3UPLOADURL = "http://www.gameserver.example/apps/gamemaker/scripts/uploadGameData.php";
		
		// read our file
		
		WWW localFile = new WWW("file://"+nameAndPath);

		Debug.Log ("localFile : " + nameAndPath);

		// The read must finish before localFile.bytes can be used in the form.
		yield return localFile;
		
		
		// make our form with instructions and file data and labels
		WWWForm form = new WWWForm();
		form.AddField("action", "Upload");
		
		// use the bytes from localFile
		form.AddBinaryData("fileUpload", localFile.bytes, name,
		                   "text/plain");



		WWW uploadRequest = new WWW(LUCKY3UPLOADURL, form);
		yield return uploadRequest;
		// A null error means the server answered; its reply text is logged as is.
		if (uploadRequest.error == null) {
			Debug.Log(uploadRequest.text);
		} else {
			Debug.Log("Error during upload: " + uploadRequest.error);
		}
	}

}
