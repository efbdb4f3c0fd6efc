/*
 * Drives a menu screen for creating, editing, deleting, downloading and playing FPS games. Button
 * clicks arrive by object name in gotButtonClick, which swaps panels. addListItem encodes each
 * game's type, level, scene, name and author into a list item's name. getDinamicButtonClick and
 * executeDeleteGame later split that name on '_' to act on the game. A download runs
 * DownLoadFileFromWeb for each matching server file, and createDownloadedGameFile rebuilds local
 * ES2 lists and fetches images. Once its counter reaches the expected file count, it loads the
 * "loading" scene, handing state over through BBStaticData's static fields and PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

public class BBLoadGamesController : MonoBehaviour {
	/// <summary>
	/// Every object listed here is destroyed in Start, so none of them stays in the scene.
	/// </summary>
	public GameObject[] inAppFeatureList;
	public GameObject PaneldGameEdit;
	public GameObject showCommandButtonScrollView;
	public GameObject PanelCreateNewGame;
	public GameObject PaneldAllGamesView;
	public GameObject PanelAskForBuy;
	public GameObject PaneldAllGamesViewLocal;
	public GameObject ImageLoadingBackGround;
	public bool testMassButtons;
	public Toggle toggleDelete, toggleEdit;
	public GameObject AlertDeletingGame;
	/// <summary>
	/// Set true only by ButtonDownloadOtherGame; getDinamicButtonClick reads it to choose between
	/// downloading a clicked game and editing or deleting one of the player's own.
	/// </summary>
	private bool workingOnAllGamesPlanel;
	public GameObject messageOnStart;
	public GameObject ToggleHQRendering;
	/// <summary>
	/// Expected number of stage files for the current multilevel download; it stays 0 for a
	/// single-stage download, so the first processed file already satisfies the &gt;= check in
	/// createDownloadedGameFile.
	/// </summary>
	private int waitingForMultyFileNumber;
	/// <summary>
	/// Number of files createDownloadedGameFile has finished processing for the current download,
	/// compared against the expected count above.
	/// </summary>
	private int waitingForMultyFileNumberGotCounter;
	/// <summary>
	/// Raised at the start of each file's processing, before its images are fetched, and later
	/// passed on as the level count of a multilevel game.
	/// </summary>
	private int tempDownloadedFiles;


	private List<string> completeBuilNamesList = new List<string>();
	/// <summary>
	/// getDinamicButtonClick searches these rows' es2FileIdentifier to find the server files for a
	/// clicked item; with an empty list nothing is downloaded.
	/// </summary>
	public List<BBStaticData.PlayerGameTableAllRows> allGamesFilteredList = new List<BBStaticData.PlayerGameTableAllRows>()
;
	
	/// <summary>
	/// Builds the icon file name from the FPS type and the PlayerNickName pref, e.g. nick "Ann"
	/// gives "FPS_gameIcon_Ann.png"; it has no yield before yield break, so all of its work happens
	/// inside the StartCoroutine call.
	/// </summary>
	private IEnumerator loadPersonalIcon()
		{
			string tempFileName = string.Empty; 


			tempFileName = BBStaticData.GameType.FPS.ToString() + "_" + "gameIcon" + "_" + PlayerPrefs.GetString("PlayerNickName") + ".png";
				
		if(ES2.Exists(tempFileName))
			{
				// GameObject.Find only finds active objects, so ImagePersonalIcon must be active
				// in the scene when Start runs.
				GameObject.Find("ImagePersonalIcon").GetComponent<RawImage>().texture = ES2.LoadImage(tempFileName);
				GameObject.Find("ImagePersonalIcon").GetComponent<RawImage>().enabled = true;
				GameObject.Find("ImagePersonalIcon").GetComponentInChildren<Text>().enabled = false;
				GameObject.Find("ImagePersonalIcon").GetComponentInChildren<Button>().gameObject.SetActive(false);


			}
		
			yield break;
		}

	void Start () 
	{
		StartCoroutine(loadPersonalIcon());
		// destroy ads toggles
		foreach(var _g in inAppFeatureList)
		{
			Destroy(_g);	
		}
		// The HQ toggle is hidden at start; onHQRendering still stores its value if it is shown
		// later.
		ToggleHQRendering.SetActive(false);
		// The server message is shown only when it is longer than three characters and has not yet
		// been shown; the static flag keeps it from reappearing on later visits to this scene, and
		// the panel is destroyed after 8 seconds.
		StartCoroutine(BBStaticData.getGeneralInfo(BBStaticData.GeneralInfoMessage.createfpsmess, (value) => 
			{
				if(value != null && !BBStaticData.alreadyShowedCreatefpsmess && value.Length > 3){
					messageOnStart.SetActive(true);
					messageOnStart.transform.Find("TextMessage").GetComponent<Text>().text = value;
					Destroy(messageOnStart, 8f);
					BBStaticData.alreadyShowedCreatefpsmess = true;
				}
			}));

		if(BBStaticData.gotCreateNewGameAtStart) {
			// A bare object is created only so its name can route through the same switch as a
			// real button press; it is left in the scene.
			GameObject temp = new GameObject("ButtonCreateNewGameFPS");
				gotButtonClick(temp);
		}
	}


   /// <summary>
   /// Dispatches purely on the clicked object's name; a name matching no case does nothing.
   /// </summary>
   private void gotButtonClick(GameObject _go)
	{
		Debug.Log("gotButtonClick : " + _go.name);
		switch(_go.name)
		{
			case "ButtonGoToUmaScene":
				break;
                case "ButtonCreateNewGameFPS":
				BBStaticData.creatingGameType = BBStaticData.GameType.FPS;
				showCommandButtonScrollView.SetActive(false);
				PanelCreateNewGame.SetActive(true);
				workingOnAllGamesPlanel = false;
				break;
				case "ButtonDownloadOtherGame":
				showCommandButtonScrollView.SetActive(false);
				PaneldAllGamesView.SetActive(true);
				workingOnAllGamesPlanel = true;
				break;

			case "ButtonEditExsistingGameFPS":
				showCommandButtonScrollView.SetActive(false);
				PaneldGameEdit.SetActive(true);
				// Called after PaneldGameEdit is activated, because addListItem looks up
				// PanelScrollRoot with GameObject.Find, which skips inactive objects.
				loadPlayerGamesForWeb();
				workingOnAllGamesPlanel = false;
				// This "Loading..." text is cleared or replaced by loadPlayerGamesForWeb's
				// callback once the list arrives.
				GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = "Loading...";
				GameObject.Find("LabelLoading").GetComponent<Text>().text = "Edit Your Game";
				break;

			case "BUTTON_RANKING_CLOSE":
				GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = string.Empty;
				AlertDeletingGame.SetActive(false);
				toggleEdit.isOn = true;
				// Removes the list items so that reopening the panel does not add a second copy of
				// every game.
				GameObject[] scrollViewItem_temp = GameObject.FindGameObjectsWithTag("scrollViewItem");
				foreach(var _go1 in scrollViewItem_temp)
				{
					GameObject.Destroy(_go1);
				}
				showCommandButtonScrollView.SetActive(true);
				PaneldGameEdit.SetActive(false);
				workingOnAllGamesPlanel = false;

				break;
			case "ButtonMainMenu":
				Application.LoadLevel("MainMenu");
				workingOnAllGamesPlanel = false;
				break;

			case "ButtonAlertDeletingGame":
				executeDeleteGame();
				workingOnAllGamesPlanel = false;
				break;
			case "ButtonClosePaneldAllGamesView":
				GameObject[] scrollViewItem_temp2 = GameObject.FindGameObjectsWithTag("scrollViewItem");
				foreach(var _go1 in scrollViewItem_temp2)
				{
					GameObject.Destroy(_go1);
				}
				showCommandButtonScrollView.SetActive(true);
				PaneldAllGamesView.SetActive(false);
				break;
			case "ButtonNOWantBuyOnAskPanel":
				PanelAskForBuy.SetActive(false);
				break;
			case "ButtonYESWantBuyOnAskPanel":
				// The IAP scene is reached through the "loading" scene, which reads sceneToLoad.
				BBStaticData.sceneToLoad = "IapScene";
				Application.LoadLevel("loading");
				break;
			case "ButtonPlayLocalgame":
				showCommandButtonScrollView.SetActive(false);
				PaneldAllGamesViewLocal.SetActive(true);
				break;
			case "ButtonClosePaneldAllGamesViewLocal":
				showCommandButtonScrollView.SetActive(true);
				PaneldAllGamesViewLocal.SetActive(false);
				break;

		}
	}
	/// <summary>
	/// Item names follow addListItem's format prefix_gameType_levelCode_sceneName_gameName_author.
	/// For example, "gameItemButt_FPS_2_Desert_MyGame_Ann" gives scene Desert, level 2, game MyGame
	/// and author Ann. The parts must hold no '_' of their own, and the level must parse as an
	/// integer, or int.Parse throws.
	/// </summary>
	private void getDinamicButtonClick(GameObject _go)
	{
		if(PaneldAllGamesViewLocal.activeSelf)
		{
			Debug.Log("getDinamicButtonClick : " + _go.name);

			BBStaticData.currentGameIsForPlay = true;
			GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = string.Empty;

			string[] tempStringArray = _go.name.Split('_');

			BBStaticData.currentScenename = tempStringArray[3];
			BBStaticData.creatinglevelCode =  int.Parse(tempStringArray[2]);

			BBStaticData.currentGameName = tempStringArray[4];
			BBStaticData.isDevelopRelease = true;
			BBStaticData.currentPlayerNick = tempStringArray[5];


			BBStaticData.sceneToLoad = tempStringArray[3];
			Application.LoadLevelAsync("loading");

		}
		else
		{	
		Debug.Log("getDinamicButtonClick : " + _go.name + " workingOnAllGamesPlanel : " + workingOnAllGamesPlanel + " allGamesFilteredList : " + allGamesFilteredList.Count);
		GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = string.Empty;
		
		{
			// addListItem prefixes multilevel items with "MgameItemButt", so a leading 'M' marks
			// them.
			bool isMultilevel = _go.name[0] == 'M' ? true : false;
			
			if(workingOnAllGamesPlanel)
			{
				// The counters are this download's own: a game starts on its own files only.
				waitingForMultyFileNumber = 0;
				waitingForMultyFileNumberGotCounter = 0;
				tempDownloadedFiles = 0;
				if(isMultilevel)
				{
					// seacrh for data on allGamesFilteredList and DownLoadFileFromWeb(r.es2FileIdentifier) each games
					for (int i = 0; i < 7; i++)
					{
						string[] extr = _go.name.Split('_');
						string toFind = extr[5]  + "_" + extr[4] + "_" + i.ToString() + "_" + extr[1] + "_" + extr[3];
						
						foreach(var r in allGamesFilteredList)
						{
							if(r.es2FileIdentifier.Contains(toFind))
							{
								StartCoroutine(DownLoadFileFromWeb(r.es2FileIdentifier, (value) => 
								{
								}));
								Debug.Log ("********************TROVATO****************r.es2FileIdentifier.Contains(toFind)********************************************* : " + r.es2FileIdentifier );
								// Each stage found is one more file the download waits for.
								waitingForMultyFileNumber++;
								break;
							}
						}
					}	
				}			
				else
				{
					foreach(var _r in allGamesFilteredList)
					{
						string[] extr = _go.name.Split('_');
						// A single-stage item uses its own level code; every row whose identifier
						// contains toFind starts a download.
						string toFind = extr[5] + "_" + extr[4] + "_" + extr[2] + "_" + extr[1] + "_" + extr[3];
						if(_r.es2FileIdentifier.Contains(toFind))
						{
							Debug.Log("PlayerGameTableAllRows es2FileIdentifier : " + _r.es2FileIdentifier + " toFind : " + toFind );
	 						StartCoroutine(DownLoadFileFromWeb(_r.es2FileIdentifier, (value) => 
							{
	 						}));
						}else{Debug.Log("NOT Found : " + toFind);}
					}
				}
				
			}
			// on own game panel
			else
			{
				// toggleDelete decides whether a click on one of the player's own games asks to
				// delete it or opens it for editing.
				if(toggleDelete.isOn){
					// LEAVE DATA TO DELETE - beacause on extarct text wort do crashes
					AlertDeletingGame.transform.Find("TextDeletingData").GetComponent<Text>().text = _go.name;
					

						// Disables every item's button while the confirmation is open;
						// executeDeleteGame later destroys the items or re-enables them.
						GameObject[] scrollViewItem_temp = GameObject.FindGameObjectsWithTag("scrollViewItem");

						foreach(var _go1 in scrollViewItem_temp)
						{
							_go1.GetComponentInChildren<Button>().interactable = false;
						}
					AlertDeletingGame.SetActive(true);
					GameObject.Find("LabelLoading").GetComponent<Text>().text = "If multilevel all levels will be deleted!";
				}else
				{
					// Same name layout as on the local panel; the "loading" scene then opens
					// sceneToLoad with these static values.
					string[] tempStringArray = _go.name.Split('_');

					BBStaticData.currentScenename = tempStringArray[3];
					BBStaticData.creatinglevelCode =  int.Parse(tempStringArray[2]);

					BBStaticData.currentGameName = tempStringArray[4];
					BBStaticData.sceneToLoad = tempStringArray[3];
					// nick of player that created this game, use to divide game developing game playing
					BBStaticData.currentPlayerNick = tempStringArray[5];
					
					Application.LoadLevelAsync("loading");
				}

			}
		}
		}		
	}

	/// <summary>
	/// Reads back the item name stored in TextDeletingData, whose parts are [1] game type, [2]
	/// level, [3] scene and [4] game name. It passes game name, type and level to
	/// BBStaticData.deleteGame. Only a callback value of 1 counts as success, which also removes
	/// the matching local ES2 files.
	/// </summary>
	private void executeDeleteGame()
	{
		GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = string.Empty;

		string data= AlertDeletingGame.transform.Find("TextDeletingData").GetComponent<Text>().text;
		string[] dataSplitted = data.Split('_');

		Debug.Log("[executeDeleteGame] > data : " + data);


		if(data[0] == 'M')
		{
			for (int i = 0; i < 7; i++)
			{
			// Each lambda needs its own copy of the stage: the for variable i is shared across
			// iterations, so a callback that reads it after the loop would see 7.
			int levelIndex = i;
			StartCoroutine(BBStaticData.deleteGame(dataSplitted[4],dataSplitted[1],i.ToString(), (value) => {
				
							// Seven callbacks run independently, so the status text shows the
							// outcome of whichever finishes last.
							if(value != 1){
								Debug.Log("[ERROR] > deleting game");
								GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = "Delete Game Fail...";
								GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().color = Color.red;
							}
							else
							{
							for (int x = 0; x < BBStaticData.gameFileNamePrefixList.Length; x++)
							{
								// For prefix p, scene Desert, type FPS, stage 2 and game MyGame
								// with local nick Ann, the file is "p_Desert_FPS_2_MyGame_Ann";
								// the local player's nick is used, not the item's author part.
								string tempFileName = BBStaticData.gameFileNamePrefixList[x] + "_" + dataSplitted[3] + "_" + dataSplitted[1] + "_" + levelIndex.ToString() + "_" + dataSplitted[4] + "_" + PlayerPrefs.GetString("PlayerNickName");
								
								if(ES2.Exists(tempFileName))
								{
									ES2.Delete(tempFileName);
								}
								Debug.Log("[SUCCESS] > deleting game file : " + tempFileName);
							}

							// delete personal images if someone already maked a game
							string personalImagesListFile = PlayerPrefs.GetString("PlayerNickName") + "_listOfPersonalImages";
							if(ES2.Exists(personalImagesListFile))
							{
								ES2.Delete(personalImagesListFile);
							}

							GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = "Delete Game Success";
							GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().color = Color.green;
							}

							// In the multilevel case every list item is destroyed after each
							// stage's callback, whether it failed or succeeded.
							GameObject[] scrollViewItem_temp = GameObject.FindGameObjectsWithTag("scrollViewItem");
							foreach(var _go1 in scrollViewItem_temp)
							{
								Destroy(_go1);
							}
							AlertDeletingGame.SetActive(false);
							}));
			}
		}
		else{
		// A single-stage delete uses the level stored in the item name.
		StartCoroutine(BBStaticData.deleteGame(dataSplitted[4],dataSplitted[1],dataSplitted[2], (value) => {
				
							if(value != 1){
								Debug.Log("[ERROR] > deleting game");
								GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = "Delete Game Fail...";
								GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().color = Color.red;
							}
							else
							{
							for (int x = 0; x < BBStaticData.gameFileNamePrefixList.Length; x++)
							{
								string tempFileName = BBStaticData.gameFileNamePrefixList[x] + "_" + dataSplitted[3] + "_" + dataSplitted[1] + "_" + dataSplitted[2] + "_" + dataSplitted[4] + "_" + PlayerPrefs.GetString("PlayerNickName");
								
								if(ES2.Exists(tempFileName))
								{
									ES2.Delete(tempFileName);
								}
								Debug.Log("[SUCCESS] > deleting game file : " + tempFileName);
							}

							// delete personal images if someone already maked a game
							string personalImagesListFile = PlayerPrefs.GetString("PlayerNickName") + "_listOfPersonalImages";
							if(ES2.Exists(personalImagesListFile))
							{
								ES2.Delete(personalImagesListFile);
							}
							
							GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = "Delete Game Success";
							GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().color = Color.green;
							}

							GameObject[] scrollViewItem_temp = GameObject.FindGameObjectsWithTag("scrollViewItem");
							foreach(var _go1 in scrollViewItem_temp)
							{
							// After a single-stage delete, only the list item whose name matches
							// the deleted entry is removed; the others can be chosen again.
							if(_go1.name == data)
								Destroy(_go1);
							else
								_go1.GetComponentInChildren<Button>().interactable = true;
							}
							AlertDeletingGame.SetActive(false);
							}));
		}


	}

	/// <summary>
	/// Builds one list item from a server row. The item and its first Button are both given the
	/// encoded name, so click handlers receive the game's data through the name. A row counts as
	/// multilevel whenever isMultilevel is any string other than "0".
	/// </summary>
	private void addListItem(BBStaticData.PlayerGameTableAllRows raw)
	{

		GameObject ItemGameData = Resources.Load("ItemGameData") as GameObject;
		GameObject GameObjectContainer = GameObject.Find("PanelScrollRoot");
		string multilevelString = string.Empty;  
		
		string ItemPlay_temp = string.Empty;

		// if is multilevel add this string ot name
		if(raw.isMultilevel != "0")
		{
			ItemPlay_temp = "MgameItemButt" + "_" + raw.gameType + "_" + raw.levelCode + "_" 
			+ raw.sceneName + "_" + raw.gameName + "_" + raw.name ;
			multilevelString = " - Multilevel -";
		}
		else{ItemPlay_temp = "gameItemButt" + "_" + raw.gameType + "_" + raw.levelCode + "_" 
			+ raw.sceneName + "_" + raw.gameName + "_" + raw.name ;}

		GameObject itemP = Instantiate(ItemGameData);
		// Passing false keeps the prefab's local layout values instead of preserving its world
		// position under the new parent.
		itemP.transform.SetParent(GameObjectContainer.transform, false);

		itemP.name = ItemPlay_temp;
		if(raw.gameType == "FPS")
		{
		Sprite sp = Resources.Load<Sprite>("fps");
		itemP.transform.GetComponentInChildren<Button>().GetComponent<Image>().overrideSprite = sp;
		}

		// The avatar resource is chosen by userIcon; if no resource of that name exists,
		// Resources.Load returns null and the icon stays empty.
		Texture icon = Resources.Load("playerAvatar_" + raw.userIcon) as Texture;
		itemP.transform.Find("ImageGameIcon").GetComponent<RawImage>().texture = icon;
		
		// GetComponentInChildren also checks the item's own root, so this renames the first Button
		// found in that search.
		itemP.transform.GetComponentInChildren<Button>().gameObject.name = ItemPlay_temp;

		itemP.transform.Find("TextOnPanel").GetComponent<Text>().text =  
			raw.gameName + " By: " + raw.name + " Type : " + raw.gameType + " Level : " + raw.levelCode + multilevelString;
		
	}

	/// <summary>
	/// Requests the local player's games and adds one list item per row. A null result shows "No
	/// Data Found...", while an empty array just clears the status and adds nothing.
	/// </summary>
	void loadPlayerGamesForWeb()
	{
		BBStaticData.PlayerGameTableAllRows[] retVal;
		StartCoroutine(BBStaticData.getLocalPlayerGamesList(
			(value) => 
			{
    		retVal = value;
    		Debug.Log("getLocalPlayerGamesList retVal isNull : " +( retVal == null));
    		if(retVal != null){
		    for (int i = 0; i < retVal.Length; i++)
		    {
        	Debug.Log ("retVal name: " + retVal[i].name);
        	Debug.Log ("retVal gameType: " + retVal[i].gameType);
        	Debug.Log ("retVal country: " + retVal[i].country);
        	Debug.Log ("retVal gameIcon: " + retVal[i].gameIcon);
        	Debug.Log ("retVal description: " + retVal[i].description);
        	Debug.Log ("retVal sceneName: " + retVal[i].sceneName);
        	Debug.Log ("retVal levelCode: " + retVal[i].levelCode);
        	Debug.Log ("retVal uniqueId: " + retVal[i].uniqueId);
        	Debug.Log ("retVal gameName: " + retVal[i].gameName);
        	Debug.Log ("retVal userIcon: " + retVal[i].userIcon);
        	Debug.Log ("retVal es2FileIdentifier: " + retVal[i].es2FileIdentifier);
        	Debug.Log ("---------------------------- x : " + i);

				addListItem(retVal[i]);
      	}

			GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = string.Empty;
    		}
    		else
    		{
				GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = "No Data Found...";
			}}));
	}

	/// <summary>
	/// Only logs the name of the object it receives.
	/// </summary>
	void gotLoadPlayGame(GameObject _go)
	{
		Debug.Log("gotLoadPlayGame -------> : " + _go.name);
	}

	/// <summary>
	/// Downloads a server file by name, saves it locally under the same name and reads it back as a
	/// list of strings. createDownloadedGameFile processes that list before the callback receives
	/// it.
	/// </summary>
	public IEnumerator DownLoadFileFromWeb(string fileName, System.Action<List<string>> retValue)
    {
    	Debug.Log("DownLoadFileFromWeb -------> : " + fileName);
    	string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php" + "?webfilename=" + fileName;
		
		{
			ES2Web web = new ES2Web(myURL);   
			yield return StartCoroutine(web.Download());
			
			// A file that did not come down is not saved, built or played: the download's other
			// files stop and the list says so.
			if(web.isError)
			{
				Debug.LogError(web.errorCode+":"+web.error);
				StopAllCoroutines();
				ImageLoadingBackGround.SetActive(false);
				GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = "Download Game Fail...";
				yield break;
			}
			web.SaveToFile(fileName);
		}

		// The saved file is read only after this frame ends.
		yield return new WaitForEndOfFrame();

		{
			List<string> tmpList = new List<string>();
			// When the saved file is absent the list stays empty, and createDownloadedGameFile
			// then saves empty lists.
			if(ES2.Exists(fileName))
			{
				tmpList = ES2.LoadList<string>(fileName);
			}
						
			// need a delay to download in order => GET .LoadList
			yield return StartCoroutine(createDownloadedGameFile(fileName, tmpList));
			retValue(tmpList);
		}

		Debug.Log("_downloaded fileName --> : " + fileName + ES2.Exists(fileName));
	}

	/// <summary>
	/// Splits the identifier, ignoring part 0, so "P_Ann_MyGame_2_FPS_Desert" gives nick Ann, game
	/// MyGame, level 2, type FPS and scene Desert. The entries are sorted into lists and saved, and
	/// nine personal images are fetched. The game starts only when this call brings the processed
	/// count up to the expected one.
	/// </summary>
	private IEnumerator createDownloadedGameFile(string fileNameLine, List<string> dataInTheFile)
	{
		// This counter counts the files of the current download handled so far.
		tempDownloadedFiles++;
		Debug.Log("()()()()()()()()()()()()()()()()()()()()()()()()()()()()()()()()tempDownloadedFiles : " + tempDownloadedFiles);


		ImageLoadingBackGround.SetActive(true);
		Text TextLoadingImages = GameObject.Find("TextLoadingImages").GetComponent<Text>();


		TextLoadingImages.text = "Collecting Game Data Started Please Wait...";

		bool isMultilevelGame = false;

		// on playing game hide button
		GameObject buttonsOnDownloadGame = GameObject.Find("ButtonsOnDownloadGame");
		if(buttonsOnDownloadGame != null) buttonsOnDownloadGame.SetActive(false);


		// divide the line
		string[] extr = fileNameLine.Split('_');
		string nick		= extr[1];
		string gameName = extr[2];
		string level 	= extr[3];
		string type 	= extr[4];
		string sceneToLoad = extr[5];


		List<string> buildingToMake = new List<string>();
		List<string> enemyToMake = new List<string>();
		string plyerDataToMake = string.Empty;
		List<string> generalSettingsToMake = new List<string>();

		// The checks are independent, so one entry can land in several lists. Buildings and
		// enemies skip exact duplicates, while the settings checks append duplicates. The player
		// data keeps only the latest "player" entry unless the current one already contains it.
		foreach(var _torecreate in dataInTheFile)
		{
			if(_torecreate.Contains("Building") && !buildingToMake.Contains(_torecreate)){buildingToMake.Add(_torecreate);}
			if(_torecreate.Contains("_enemy_") && !enemyToMake.Contains(_torecreate)){enemyToMake.Add(_torecreate);}
			if(_torecreate.Contains("player") && !plyerDataToMake.Contains(_torecreate)){plyerDataToMake = _torecreate;}
			if(_torecreate.Contains("_general_WeaponBulletsNum_") && !generalSettingsToMake.Contains(_torecreate)){generalSettingsToMake.Add(_torecreate);}
			if(_torecreate.Contains("_setting_skybox_")){generalSettingsToMake.Add(_torecreate);}
			if(_torecreate.Contains("_general_enemyBulletDamage")){generalSettingsToMake.Add(_torecreate);}
			if(_torecreate.Contains("_setting_shadows_")){generalSettingsToMake.Add(_torecreate);}
			if(_torecreate.Contains("globalColorSetting")){generalSettingsToMake.Add(_torecreate);}
			if(_torecreate.Contains("isMultilevelGame")){isMultilevelGame = true; generalSettingsToMake.Add(_torecreate);}
		}

		// The two "_" literals give a double underscore: for the example above the name is
		// "bulildingList__Desert_FPS_2_MyGame_Ann".
		string fileToSave = "bulildingList" + "_" + "_" + sceneToLoad + "_" + type + "_" + level + "_" + gameName + "_" + nick;
		ES2.Save(buildingToMake, fileToSave);

		fileToSave = "enemyList" + "_" + "_" + sceneToLoad + "_" + type + "_" + level + "_" + gameName + "_" + nick;
		ES2.Save(enemyToMake, fileToSave);
		
		// player
		fileToSave = "playerData" + "_" + "_" + sceneToLoad + "_" + type + "_" + level + "_" + gameName + "_" + nick;
		ES2.Save(plyerDataToMake, fileToSave);
		
		// general
		fileToSave = "generalSettingsList" + "_" + "_" + sceneToLoad + "_" + type + "_" + level + "_" + gameName + "_" + nick;
		ES2.Save(generalSettingsToMake, fileToSave);


	// DONLOAD/SAVE FILEASE CHE CONTENGONO LE IMMAGINI GENERATE DAL GIOCATORE
		for (int i = 0; i < 9; i++) 
		{
			// The image name holds '#' characters, so it is escaped before going into the query
			// string.
			string toCheck = nick + "#PersImgId#tmpPersonalImage#" + i.ToString() + ".png";
			string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php" + "?webfilename=" + WWW.EscapeURL(toCheck);
			{
				ES2Web web = new ES2Web(myURL);   
				yield return StartCoroutine(web.Download());		
				// A failed image is reported in red but does not stop the loop or the game start.
				if(web.isError)
				{	
					TextLoadingImages.text = "ERROR On : " + toCheck + " : " + web.errorCode+":"+web.error;
					TextLoadingImages.color = Color.red;

					Debug.LogWarning("====================== ERROR ON createDownloadedGameFile : " + web.errorCode+":"+web.error + " toCheck : " + toCheck);
				}
				else
				{
					Debug.Log("====================SUCCESS ON createDownloadedGameFile========================>> got File : " + toCheck);

					TextLoadingImages.text = "Check Img ID : " + i.ToString(); 
					// Alternating green and yellow on each step serves as a visible progress
					// pulse.
					if(TextLoadingImages.color == Color.green)
					{
						TextLoadingImages.color = Color.yellow;
					}
					else
					{
						TextLoadingImages.color = Color.green;
					}

					web.SaveToFile(toCheck);
				}	
			}

			TextLoadingImages.text = "Check ID : " + i.ToString() + " Level : " + level + " Game : " 
			+ gameName + " Type : " + type;
			if(TextLoadingImages.color == Color.green)
			{
				TextLoadingImages.color = Color.yellow;
			}
			else
			{
				TextLoadingImages.color = Color.green;
			}
		}


		// Counted after all nine image requests have finished, so the game starts only after the
		// last file's images.
		waitingForMultyFileNumberGotCounter++;
		Debug.Log("====================SUCCESS ON createDownloadedGameFile========================>> got File fileNameLine : " 
			+ fileNameLine + " waitingFor : " + waitingForMultyFileNumber 
			+ " waitingForMultyFileNumberGotCounter : " + waitingForMultyFileNumberGotCounter);

			// Play starts once every stage file of this download is in; a single game has only
			// its own file.
			if(waitingForMultyFileNumberGotCounter >= waitingForMultyFileNumber)
			{
				Debug.Log("====================SUCCESS ON createDownloadedGameFile========DONE READY TO GO================");


				TextLoadingImages.text = "Starting Game...";
				
				BBStaticData.currentGameIsForPlay = true;
				BBStaticData.currentScenename = sceneToLoad;
				// int.Parse throws if the level part of the identifier is not a whole number.
				BBStaticData.creatinglevelCode =  int.Parse(level);
				BBStaticData.currentGameName = gameName;
				BBStaticData.isDevelopRelease = true;
				
				// When the author is the local player, the game is opened as the player's own
				// instead of as another player's game.
				if(nick == PlayerPrefs.GetString("PlayerNickName"))
				{
					BBStaticData.playingOtherGame = false;
					BBStaticData.currentPlayerNick = nick;
					BBStaticData.sceneToLoad = sceneToLoad;
					Application.LoadLevelAsync("loading");
				}
				else // playing other game
				{
					BBStaticData.playingOtherGame = true;
					
					if(isMultilevelGame)
					{
						// The number of files of this download becomes the level count passed to
						// the played game.
						BBStaticData.numberOfLevelsOnPlayOtherGame = tempDownloadedFiles;
						BBStaticData.currentPlayerNick = nick;
						BBStaticData.sceneToLoad = sceneToLoad; // as the last downloaded file
						Application.LoadLevelAsync("loading");
					}
					else	
					{
						BBStaticData.currentPlayerNick = nick;
						BBStaticData.sceneToLoad = sceneToLoad; // as the last downloaded file
						Application.LoadLevelAsync("loading");
					}
				}
			}
	}

	/// <summary>
	/// Stores 1 when the toggle is on and 0 otherwise under FPSHQSetting.
	/// </summary>
	public void onHQRendering(Toggle t)
	{
		if(t.isOn)
		PlayerPrefs.SetInt("FPSHQSetting", 1);
		else
		PlayerPrefs.SetInt("FPSHQSetting", 0);
	}
}
