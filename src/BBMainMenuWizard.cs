/*
 * Runs a step-by-step main menu. Handler methods receive a clicked button's GameObject and switch
 * on its name to show or hide panels, set per-game static flags and the player nickname, and
 * change scene. Most scene changes store the target name in BBStaticData.sceneToLoad and then load
 * the "loading" scene. Before the play list is shown, each game is checked for slot-0 save data
 * under the PlayerPrefs nickname, and games without it are marked red and disabled. The "others'
 * games" path gives BBAllGamesViewController a game kind, then downloads that owner's numbered
 * save files in a coroutine and starts the game if at least one arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class BBMainMenuWizard : MonoBehaviour {

	/// <summary>
	/// Shown in place of panelMainWizardMenu by the ButtonClassicMenu case.
	/// </summary>
	public GameObject panelClassicMainMenu;	

	public GameObject panelMainWizardMenu;
	/// <summary>
	/// First wizard step; the back buttons of the play/edit, play and others' games steps all
	/// return here.
	/// </summary>
	public GameObject panelMenuChoice_1;
	public GameObject panelMenuChoice_2;

	/// <summary>
	/// Activated before checkAvatarMultiplayer runs, because that method finds its children with
	/// GameObject.Find, which only returns active objects.
	/// </summary>
	public GameObject MenuChoice_3_multiplayer;

	public GameObject MenuChoice_4_choosePlayOrEdit;
	public GameObject MenuChoice_5_chooseGameToPlay;
	public GameObject MenuChoice_6_chooseGameToEdit;
	public GameObject MenuChoice_5_chooseOthersGameToPlay;

	/// <summary>
	/// The two sub-panels of the others' games step. Choosing a game hides this one and shows the
	/// view panel; the back button restores the reverse, so the next visit opens on the choice.
	/// </summary>
	public GameObject PanelChooseOthersGameToPlay;
	public GameObject PanelViewOthersGameToPlay;
	/// <summary>
	/// Its workingOnGame field is written when a game kind is chosen and read again by
	/// downLoadFiles, so a kind must be chosen before a listed game is clicked.
	/// </summary>
	public BBAllGamesViewController _BBAllGamesViewController;
	/// <summary>
	/// Looked up again on each downLoadFiles run, then overwritten with progress text for each
	/// file.
	/// </summary>
	Text TextPanelShowLoadingGame;

	/// <summary>
	/// Turns the stored language code into the dropdown index, using the same order as
	/// onDropDownLanguageChange. For example, "spa" gives 2. A missing or unknown code falls to 0,
	/// which maps back to "eng".
	/// </summary>
	void Start () {
		int value = 0;
		switch(PlayerPrefs.GetString("language")){
			case "por":
				value = 1;
			break;
			case "spa":
				value = 2;
			break;
			case "rus":
				value = 3;
			break;
			default:
			value = 0;
			break;
		}
		// The dropdown is optional here; if no active object has this name, the stored setting is
		// left unapplied.
		GameObject _go = GameObject.Find("DropdownLanguage");
		if(_go)
		_go.GetComponent<Dropdown>().value = value;
	}


	/// <summary>
	/// Every case runs the same five steps and differs only in the WorkingOnGame value handed to
	/// the controller. The controller's fields are set before showDataDirect is called. A name with
	/// no case leaves both panels as they were.
	/// </summary>
	void gotClickOnChooseViewOthersGames (GameObject _go){
		switch(_go.name){
			case "ButtonBeanViewOthers":
				PanelChooseOthersGameToPlay.SetActive(false);
				PanelViewOthersGameToPlay.SetActive(true);
				_BBAllGamesViewController.workingOnGame = BBAllGamesViewController.WorkingOnGame.beans;
				_BBAllGamesViewController.isOnWizardMenu = true;
				_BBAllGamesViewController.showDataDirect();
			break;
			case "ButtonToyWarViewOthers":
				PanelChooseOthersGameToPlay.SetActive(false);
				PanelViewOthersGameToPlay.SetActive(true);
				_BBAllGamesViewController.workingOnGame = BBAllGamesViewController.WorkingOnGame.toyWar;
				_BBAllGamesViewController.isOnWizardMenu = true;
				_BBAllGamesViewController.showDataDirect();
			break;
			case "ButtonFlappyViewOthers":
				PanelChooseOthersGameToPlay.SetActive(false);
				PanelViewOthersGameToPlay.SetActive(true);
				_BBAllGamesViewController.workingOnGame = BBAllGamesViewController.WorkingOnGame.flappy;
				_BBAllGamesViewController.isOnWizardMenu = true;
				_BBAllGamesViewController.showDataDirect();
			break;
			case "ButtonNewFPSIsleViewOthers":
				PanelChooseOthersGameToPlay.SetActive(false);
				PanelViewOthersGameToPlay.SetActive(true);
				_BBAllGamesViewController.workingOnGame = BBAllGamesViewController.WorkingOnGame.newFPSIsle;
				_BBAllGamesViewController.isOnWizardMenu = true;
				_BBAllGamesViewController.showDataDirect();
			break;
			case "ButtonNewFPSDesertViewOthers":
				PanelChooseOthersGameToPlay.SetActive(false);
				PanelViewOthersGameToPlay.SetActive(true);
				_BBAllGamesViewController.workingOnGame = BBAllGamesViewController.WorkingOnGame.newFPSdesert;
				_BBAllGamesViewController.isOnWizardMenu = true;
				_BBAllGamesViewController.showDataDirect();
			break;
			case "ButtonHeli3DViewOthers":
				PanelChooseOthersGameToPlay.SetActive(false);
				PanelViewOthersGameToPlay.SetActive(true);
				_BBAllGamesViewController.workingOnGame = BBAllGamesViewController.WorkingOnGame.heli3d;
				_BBAllGamesViewController.isOnWizardMenu = true;
				_BBAllGamesViewController.showDataDirect();
			break;
			case "ButtonZombiDungeonViewOthers":
				PanelChooseOthersGameToPlay.SetActive(false);
				PanelViewOthersGameToPlay.SetActive(true);
				_BBAllGamesViewController.workingOnGame = BBAllGamesViewController.WorkingOnGame.zombi;
				_BBAllGamesViewController.isOnWizardMenu = true;
				_BBAllGamesViewController.showDataDirect();
			break;
		}
	}
	
	/// <summary>
	/// Dispatches the wizard's navigation buttons by name. Each forward step deactivates the
	/// current panel and activates the next one, and each back step reverses that pair.
	/// </summary>
	void gotButtonGenericClick(GameObject _go){
		switch(_go.name){
			case "ButtonRailwaymaker":
			// Opens an external page and leaves the menu state unchanged.
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.RailwayModelMaker");
			break;
			// Resets both sub-panels of the others' games step as well as hiding it, so a later
			// visit starts at the game-kind choice rather than at a stale list.
			case "ButtonBackOnChoice_PlayOthersGame":
			MenuChoice_5_chooseOthersGameToPlay.SetActive(false);
			PanelChooseOthersGameToPlay.SetActive(true);
			PanelViewOthersGameToPlay.SetActive(false);
			panelMenuChoice_1.SetActive(true);
			break;
			case "ButtonClassicMenu":
			panelMainWizardMenu.SetActive(false);
			panelClassicMainMenu.SetActive(true);
			break;
			case "ButtonGoToWizard":
			panelMenuChoice_1.SetActive(false);
			panelMenuChoice_2.SetActive(true);
			break;
			// The multiplayer panel is activated before the check, because checkAvatarMultiplayer
			// reaches its children through GameObject.Find.
			case "ButtonPlayMultiplayerFirstShow":
			MenuChoice_3_multiplayer.SetActive(true);
			panelMenuChoice_2.SetActive(false);
			checkAvatarMultiplayer();
			break;
			case "ButtonPlayMultiplayerNO":
			panelMenuChoice_2.SetActive(false);
			MenuChoice_4_choosePlayOrEdit.SetActive(true);
			break;
			case "ButtonBackOnChoice_2":
			panelMenuChoice_1.SetActive(true);
			panelMenuChoice_2.SetActive(false);
			break;
			case "ButtonBackOnChoice_Multiplayer":
			MenuChoice_3_multiplayer.SetActive(false);
			panelMenuChoice_2.SetActive(true);
			break;
			case "ButtonBackOnChoice_PlayOrEdit":
			MenuChoice_4_choosePlayOrEdit.SetActive(false);
			MenuChoice_6_chooseGameToEdit.SetActive(false);
			panelMenuChoice_1.SetActive(true);
			break;
			case "ButtonBackOnChoice_PlayGame":
			MenuChoice_5_chooseGameToPlay.SetActive(false);
			panelMenuChoice_1.SetActive(true);
			break;
			case "ButtonGoToAvatarSettings":
			break;
			case "ButtonGPlayStore":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.socialGameing");
			break;
			// Like the other scene changes, this stores the target name in
			// BBStaticData.sceneToLoad before the "loading" scene is loaded.
			case "ButtonRemoveADV":
			BBStaticData.sceneToLoad = "IapScene";
			Application.LoadLevel("loading");
			break;
			case "ButtonOtherGallaDexGames":
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			break;
			case "ButtonAugmentedReality":
			BBStaticData.sceneToLoad = "vuforiaInstructions";
			Application.LoadLevel("loading");
			break;
		}
	}

	/// <summary>
	/// Loops over five indices, each testing one fixed avatar file name with ES2.Exists. There is
	/// no early exit, so all five are checked and foundAvatar ends true if any one exists. Only
	/// when none exists is the avatar settings button enabled, the indicator turned red and the
	/// message shown.
	/// </summary>
	void checkAvatarMultiplayer(){
		bool foundAvatar = false;
		for(int i = 0 ; i < 5 ; i++){
			switch(i){
				case 0:
					if(ES2.Exists("umaData_Female_.txt")){
						foundAvatar = true;
					}
				break;
				case 1:
					if(ES2.Exists("umaData_Hugo_.txt") ){
						foundAvatar = true;
					}
				break;
				case 2:
					if(ES2.Exists("umaData_Lucy_.txt") ){
						foundAvatar = true;
					}
				break;
				case 3:
					if(ES2.Exists("umaData_Male_.txt")){
						foundAvatar = true;
					}
				break;
				case 4:
					if(ES2.Exists("umaData_Troll_.txt") ){
						foundAvatar = true;
					}
				break;
			}
		}
		Debug.Log("foundAvatar : " + foundAvatar);
		if(foundAvatar){

		}else{
			// Each lookup needs its object active in the hierarchy; a missing object makes
			// GetComponent throw a NullReferenceException.
			GameObject.Find("ButtonGoToAvatarSettings").GetComponent<Button>().interactable = true;
			GameObject.Find("ButtonGoToAvatarSettings").GetComponent<BBUIButtonMessageForUUI>().enabled = true;
			GameObject.Find("ButtonGoToAvatarSettings").GetComponent<Image>().enabled = true;
			GameObject.Find("ImageCanPlayAvatarMintiplayer").GetComponent<Image>().color = Color.red;
			GameObject.Find("TextCanPlayAvatarMessage").GetComponent<Text>().text = "Avatar Settings Not Found, Before Play Go To Avatar Setting And Save Your Avatar";
		}
	}


	/// <summary>
	/// Waits one second of scaled game time before it hands the scene name over and leaves the
	/// menu.
	/// </summary>
	IEnumerator executeMultiplayerScene(string scene){
		yield return new WaitForSeconds(1f);
		BBStaticData.sceneToLoad = scene;
		Application.LoadLevel("loading");
	}

	/// <summary>
	/// The clicked button is disabled first, so further clicks during the one-second wait cannot
	/// start a second coroutine.
	/// </summary>
	void gotButtonMultiplayerClick(GameObject _go){
		_go.GetComponent<Button>().interactable = false;
		_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;

		// Any object named "checkForMultiplayer" is destroyed before the delayed scene change
		// begins.
		GameObject deleteMe = GameObject.Find("checkForMultiplayer");
		if(deleteMe){
			Destroy(deleteMe);
		}
		switch(_go.name){
			case "ButtonPlayMultiplayerAvatar":
			StartCoroutine(executeMultiplayerScene("umaSceneUsingCharacter"));
			break;
			case "ButtonPlayMultiplayerHeli":
			StartCoroutine(executeMultiplayerScene("demoMultiplayerMainMenu"));
			break;
		}
	}


	/// <summary>
	/// Moves from the play-or-edit choice to one of three lists.
	/// </summary>
	void gotButtonEditOrPlayClick(GameObject _go){
		switch(_go.name){
			case "ButtonEditGame":
			MenuChoice_4_choosePlayOrEdit.SetActive(false);
			MenuChoice_6_chooseGameToEdit.SetActive(true);
			break;
			case "ButtonPlayGame":
			MenuChoice_4_choosePlayOrEdit.SetActive(false);
			MenuChoice_5_chooseGameToPlay.SetActive(true);
			// Runs after MenuChoice_5_chooseGameToPlay is activated, because checkIfCanPlay finds
			// that panel's images and buttons with GameObject.Find.
			checkIfCanPlay();
			break;
			case "ButtonPlayOthersGame":
			MenuChoice_4_choosePlayOrEdit.SetActive(false);
			MenuChoice_5_chooseOthersGameToPlay.SetActive(true);
			break;
		}
	}


	/// <summary>
	/// Each case clears its game's own for-play flag to mark edit mode and picks a scene name. The
	/// shared tail after the switch then hands that name over and loads the "loading" scene.
	/// </summary>
	void gotClickOnEditGame(GameObject _go){
		string sceneToLoad = string.Empty;
		switch(_go.name){
			case "ButtonEditBean":
			BBStaticBeanGame.isGameForPlay = false;
			sceneToLoad = "BBBeanScene";
			break;
			case "ButtonEditCarRace":
			BBStaticData.currentGameIsForPlay = false;
			sceneToLoad = "PlayCarRace";
			break;
			case "ButtonEditFlappy":
			BBStaticFlappy.isCurrentGameForPlay = false;
			sceneToLoad = "FlappyStyleGame";
			break;
			case "ButtonEditHeli":
			RalneNia.BBStaticData.isGameForPlay = false;
			sceneToLoad = "HeliCombat3DGame";
			break;
			case "ButtonEditToyWar":
			BBStaticDataToyWar.isCurrentGameForPlay = false;
			sceneToLoad = "ToyWar";
			break;
			case "ButtonEditZombi":
			DungeonProject.BBStaticData.isGameForPlay = false;
			sceneToLoad = "DungeonCompleteScene";
			break;
			case "ButtonEditUmasettings":
			break;
			case "ButtonEditNewFpsIsle":
			sceneToLoad = "NewIsleAutumn";
			break;
			case "ButtonEditNewFpsDesert":
			sceneToLoad = "NewDesert";
			break;
			case "ButtonEditRaceWorldShare":
			// Returns early to skip the shared tail, because loadNewGame loads its own scene
			// directly.
			StartCoroutine(loadNewGame());
			return;
		}
		BBStaticData.sceneToLoad = sceneToLoad;
		Application.LoadLevel("loading");
	}


	/// <summary>
	/// When the toggle is on, the yield waits for the whole insertPoll coroutine to finish before
	/// switching scenes. The target scene is loaded directly, without the "loading" scene. The
	/// toggle must be active, or GameObject.Find returns null.
	/// </summary>
	IEnumerator loadNewGame () {
		if(GameObject.Find("ToggleAddThisTemplate").GetComponent<Toggle>().isOn){
			yield return StartCoroutine(BBLevelAccessControl.insertPoll("RaceWorldShare"));
			Debug.Log("********* insertPoll **********");
		}
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("LevelsMainMenu");
	}


	/// <summary>
	/// Each case sets its game's for-play flag and copies the PlayerPrefs nickname into that game's
	/// static data, then loads the game through the "loading" scene. The dungeon and both FPS cases
	/// also zero the level counters.
	/// </summary>
	void gotClickOnPlayGame(GameObject _go){
		switch(_go.name){
			case "ButtonPlayToyWar":
			BBStaticDataToyWar.isCurrentGameForPlay = true;
			BBStaticDataToyWar.currentNickName = PlayerPrefs.GetString("PlayerNickName");
			BBStaticData.sceneToLoad = "ToyWar";
			Application.LoadLevel("loading");
			break;
			case "ButtonPlayFlappy":
			BBStaticFlappy.isCurrentGameForPlay = true;
			BBStaticFlappy.currentNickName = PlayerPrefs.GetString("PlayerNickName");
			BBStaticData.sceneToLoad = "FlappyStyleGame";
			Application.LoadLevel("loading");
			break;
			case "ButtonPlayBean":
			BBStaticBeanGame.isGameForPlay = true;
			BBStaticBeanGame.currentNickName = PlayerPrefs.GetString("PlayerNickName");
			BBStaticData.sceneToLoad = "BBBeanScene";
			Application.LoadLevel("loading");
			break;
			case "ButtonPlayHeli":
			RalneNia.BBStaticData.isGameForPlay = true;
			RalneNia.BBStaticData.currentNickName = PlayerPrefs.GetString("PlayerNickName");
			BBStaticData.sceneToLoad = "HeliCombat3DGame";
			Application.LoadLevel("loading");
			break;
			case "ButtonPlayZombi":
			DungeonProject.BBStaticData.isGameForPlay = true;
			DungeonProject.BBStaticData.numberOfTotalLevelesPlayedForPlay = 0;
			DungeonProject.BBStaticData.lastlevelPlayedForPlay = 0;
			DungeonProject.BBStaticData.currentNickName = PlayerPrefs.GetString("PlayerNickName");
			BBStaticData.sceneToLoad = "DungeonCompleteScene";
			Application.LoadLevel("loading");
			break;
			case "ButtonPlayCarRace":
			// For example, if slots 0 and 2 are saved, setCarRaceDropDown lists "0" and "2".
			// Picking the second entry gives value 1, label "2" and track 2. int.Parse throws if a
			// label is not a whole number.
			Dropdown dp = GameObject.Find("DropdownCarRaceLevel").GetComponent<Dropdown>();
			BBStaticData.currentGameIsForPlay = true;
			BBStaticData.currentNickname = PlayerPrefs.GetString("PlayerNickName");
			// The chosen option's label is the track's slot number, which becomes the track ID.
			BBStaticData.currentTrackID = int.Parse(dp.options[dp.value].text);
			BBStaticData.sceneToLoad = "PlayCarRace";
			Application.LoadLevel("loading");
			break;
			case "ButtonPlayNewFpsDesert":
			GarviLia.GarviLiaStaticData.isGameForPlay = true;
			GarviLia.GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay = 0;
			GarviLia.GarviLiaStaticData.lastlevelPlayedForPlay = 0;
			GarviLia.GarviLiaStaticData.currentNickName = PlayerPrefs.GetString("PlayerNickName");
			BBStaticData.sceneToLoad = "NewDesert";
			Application.LoadLevel("loading");
			break;
			case "ButtonPlayNewFPSIsle":
			GarviLia.GarviLiaStaticData.isGameForPlay = true;
			GarviLia.GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay = 0;
			GarviLia.GarviLiaStaticData.lastlevelPlayedForPlay = 0;
			GarviLia.GarviLiaStaticData.currentNickName = PlayerPrefs.GetString("PlayerNickName");
			BBStaticData.sceneToLoad = "NewIsleAutumn";
			Application.LoadLevel("loading");
			break;
			case "ButtonPlayRaceWorldShare":
			// Loads the scene directly, without the "loading" scene and without setting any flags.
			UnityEngine.SceneManagement.SceneManager.LoadScene("LevelsMainMenu");
			break;
		}

	}


	/// <summary>
	/// For each of eight games, builds the name prefix + "_" + PlayerPrefs nickname + "_0" and
	/// tests it with ES2.Exists. A found file turns the image green. A missing one turns it red and
	/// disables both the button and its BBUIButtonMessageForUUI component. The method only ever
	/// disables buttons.
	/// </summary>
	void checkIfCanPlay(){
		Debug.Log("checkIfCanPlay ********");
		// All eight images are looked up before any test, so a single missing object throws before
		// any colour is set.
		Image ImageCanPlayBean = GameObject.Find("ImageCanPlayBean").GetComponent<Image>();
		Image ImageCanPlayCarRace = GameObject.Find("ImageCanPlayCarRace").GetComponent<Image>();
		Image ImageCanPlayFlappy = GameObject.Find("ImageCanPlayFlappy").GetComponent<Image>();
		Image ImageCanPlayHeli = GameObject.Find("ImageCanPlayHeli").GetComponent<Image>();
		Image ImageCanPlayZombi = GameObject.Find("ImageCanPlayZombi").GetComponent<Image>();
		Image ImageCanPlayToyWar = GameObject.Find("ImageCanPlayToyWar").GetComponent<Image>();
		Image ImageCanPlayNewFpsDesert = GameObject.Find("ImageCanPlayNewFpsDesert").GetComponent<Image>();
		Image ImageCanPlayNewFpsIsle = GameObject.Find("ImageCanPlayNewFpsIsle").GetComponent<Image>();
		string filesToCheck = string.Empty;

		//toy war 
		filesToCheck = "ToyWarSavedDataGeneralInfo_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
		if(ES2.Exists(filesToCheck)){
			ImageCanPlayToyWar.color = Color.green;
		}else{
			ImageCanPlayToyWar.color = Color.red;
			GameObject.Find("ButtonPlayToyWar").GetComponent<Button>().interactable = false;
			GameObject.Find("ButtonPlayToyWar").GetComponent<BBUIButtonMessageForUUI>().enabled = false;

		}
		//flappy nest
		filesToCheck = "FlappyGameSavedDataGeneralInfo_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
		if(ES2.Exists(filesToCheck)){
			ImageCanPlayFlappy.color = Color.green;
		}else{
			ImageCanPlayFlappy.color = Color.red;
			GameObject.Find("ButtonPlayFlappy").GetComponent<Button>().interactable = false;
			GameObject.Find("ButtonPlayFlappy").GetComponent<BBUIButtonMessageForUUI>().enabled = false;
		}
		//bean game
		filesToCheck = "beanGameDataFile_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
		if(ES2.Exists(filesToCheck)){
			ImageCanPlayBean.color = Color.green;
		}else{
			ImageCanPlayBean.color = Color.red;
			GameObject.Find("ButtonPlayBean").GetComponent<Button>().interactable = false;
			GameObject.Find("ButtonPlayBean").GetComponent<BBUIButtonMessageForUUI>().enabled = false;
		}
		//single player cube game
		filesToCheck = "singlePlayerHeliGameData_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
		if(ES2.Exists(filesToCheck)){
			ImageCanPlayHeli.color = Color.green;
		}else{
			ImageCanPlayHeli.color = Color.red;
			GameObject.Find("ButtonPlayHeli").GetComponent<Button>().interactable = false;
			GameObject.Find("ButtonPlayHeli").GetComponent<BBUIButtonMessageForUUI>().enabled = false;
		}
		//dungeon game zombi
		filesToCheck = "dungeonDataFile_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
		if(ES2.Exists(filesToCheck)){
			ImageCanPlayZombi.color = Color.green;
		}else{
			ImageCanPlayZombi.color = Color.red;
			GameObject.Find("ButtonPlayZombi").GetComponent<Button>().interactable = false;
			GameObject.Find("ButtonPlayZombi").GetComponent<BBUIButtonMessageForUUI>().enabled = false;
		}
		//new fps desert
		filesToCheck = "newFpsDESERTFileName_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
		if(ES2.Exists(filesToCheck)){
			ImageCanPlayNewFpsDesert.color = Color.green;
		}else{
			ImageCanPlayNewFpsDesert.color = Color.red;
			GameObject.Find("ButtonPlayNewFpsDesert").GetComponent<Button>().interactable = false;
			GameObject.Find("ButtonPlayNewFpsDesert").GetComponent<BBUIButtonMessageForUUI>().enabled = false;
		}
		//new fps isle
		filesToCheck = "newFpsISLEFileName_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
		if(ES2.Exists(filesToCheck)){
			ImageCanPlayNewFpsIsle.color = Color.green;
		}else{
			ImageCanPlayNewFpsIsle.color = Color.red;
			GameObject.Find("ButtonPlayNewFPSIsle").GetComponent<Button>().interactable = false;
			GameObject.Find("ButtonPlayNewFPSIsle").GetComponent<BBUIButtonMessageForUUI>().enabled = false;
		}
		//car race game
		filesToCheck = "trackName_" + PlayerPrefs.GetString("PlayerNickName") + "_0";
		Debug.Log("filesToCheck ---------------------->> : " + filesToCheck);
		// The dropdown is filled only when slot 0 exists; tracks saved only in slots 1 to 4 leave
		// the race disabled.
		if(ES2.Exists(filesToCheck)){
			ImageCanPlayCarRace.color = Color.green;
			setCarRaceDropDown();
		}else{
			ImageCanPlayCarRace.color = Color.red;
			GameObject.Find("ButtonPlayCarRace").GetComponent<Button>().interactable = false;
			GameObject.Find("ButtonPlayCarRace").GetComponent<BBUIButtonMessageForUUI>().enabled = false;
		}
	}
	/// <summary>
	/// Lists one option per saved track slot from 0 to 4, labelled with the slot number, in place
	/// of the options of an earlier run.
	/// </summary>
	void setCarRaceDropDown(){
		List<string> options = new List<string>();
		
		Dropdown DropdownCarRaceLevels = GameObject.Find("DropdownCarRaceLevel").GetComponent<Dropdown>();
		// Tests slots 0 to 4 in order. For example, saved slots 0 and 3 give the options "0" and
		// "3" in that order.
		for(int i = 0 ; i < 5 ; i++){
			if(ES2.Exists("trackName_" + PlayerPrefs.GetString("PlayerNickName") + "_" + i)){
				options.Add(""+i);
			}
		}
		// When no slot is found, the dropdown keeps whatever options it already had.
		if(options.Count > 0){
			DropdownCarRaceLevels.ClearOptions();
			DropdownCarRaceLevels.AddOptions(options);

		}else{

		}
	}




	/// <summary>
	/// Hides the list and disables the clicked entry so it cannot start a second download. The
	/// entry stays disabled even when the download finds nothing.
	/// </summary>
	void getDinamicButtonClick (GameObject _go) {
		PanelViewOthersGameToPlay.SetActive(false);
		_go.GetComponent<Button>().interactable = false;
		_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
		StartCoroutine(downLoadFiles(_go));
	}


	/// <summary>
	/// The clicked entry's name is split on '_', and element 5 is used as the owner's nickname, so
	/// the name needs at least six parts or an IndexOutOfRangeException is thrown. For example,
	/// "a_b_c_d_e_Ann" gives "Ann". Each game fetches a fixed range of slots one at a time: 10 for
	/// the toy war and bean games, 6 for the FPS, heli and dungeon games, and only slot 0 for
	/// flappy. Any successful slot is enough to start the game.
	/// </summary>
	IEnumerator downLoadFiles(GameObject _go){
		TextPanelShowLoadingGame = GameObject.Find("TextPanelShowLoadingGame").GetComponent<Text>();
		string[] splitted = _go.name.Split('_');
		int successCounter = 0;
		string filesToget = string.Empty;
		string myURL = string.Empty;
		Debug.Log("downLoadFiles _go name: " + _go.name);
		// Branches on the kind last written by gotClickOnChooseViewOthersGames.
		switch(_BBAllGamesViewController.workingOnGame){
			case BBAllGamesViewController.WorkingOnGame.toyWar:
				for(int k = 0 ; k < 10 ; k++){
					filesToget = "ToyWarSavedDataGeneralInfo_" + splitted[5] + "_" + k;
					TextPanelShowLoadingGame.text = "Loading : " + filesToget;
					Debug.Log("filesToget : " + filesToget );
					// The file name is sent as the webfilename query parameter, and the response
					// is saved locally under that same name.
					myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + filesToget;
					Debug.Log("myURL : " + myURL);
					ES2Web web = new ES2Web(myURL);
					// The yield waits for this download to end before the next slot is requested,
					// so requests never overlap.
					yield return StartCoroutine(web.Download());
					// A failed slot is only reported on the text; the loop goes on with the next
					// slot.
					if(web.isError){
						TextPanelShowLoadingGame.text = "DONE No Level Setted : " + filesToget;
					}else{
						Debug.Log("SUCCESS : " + web.text + " URL : " + myURL);
						web.SaveToFile(filesToget);
						successCounter++;
						TextPanelShowLoadingGame.text = "DONE Loading : " + filesToget;
					}
				}
				// The owner's nickname, not the local player's, goes into the static data, which
				// matches the names the files were saved under.
				if(successCounter > 0){
					BBStaticDataToyWar.currentNickName = splitted[5];
					BBStaticDataToyWar.isCurrentGameForPlay = true;
					BBStaticData.sceneToLoad = "ToyWar";
					Application.LoadLevel("loading");
				}else{
					TextPanelShowLoadingGame.text = "Unexpected Problem No Data Found...";
				}
			break;
			case BBAllGamesViewController.WorkingOnGame.flappy:
			// Only slot 0 is fetched here, so successCounter ends as either 0 or 1.
			filesToget = "FlappyGameSavedDataGeneralInfo_" + splitted[5] + "_0";
			TextPanelShowLoadingGame.text = "Loading : " + filesToget;
			Debug.Log("filesToget : " + filesToget );
			myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + filesToget;
			Debug.Log("myURL : " + myURL);
			ES2Web webFlappy = new ES2Web(myURL);
			yield return StartCoroutine(webFlappy.Download());
			if(webFlappy.isError){
				TextPanelShowLoadingGame.text = "DONE No Level Setted : " + filesToget;
			}else{
				Debug.Log("SUCCESS : " + webFlappy.text + " URL : " + myURL);
				webFlappy.SaveToFile(filesToget);
				successCounter++;
				TextPanelShowLoadingGame.text = "DONE Loading : " + filesToget;
			}
				if(successCounter > 0){
					BBStaticFlappy.currentNickName = splitted[5];
					BBStaticFlappy.isCurrentGameForPlay = true;
					BBStaticData.sceneToLoad = "FlappyStyleGame";
					Application.LoadLevel("loading");
				}else{
					TextPanelShowLoadingGame.text = "Unexpected Problem No Data Found...";
				}
			break;
			case BBAllGamesViewController.WorkingOnGame.beans:
				// Slots 0 to 9, the same range as the toy war game.
				for(int x = 0 ; x < 10 ; x++){
					filesToget = "beanGameDataFile_" + splitted[5] + "_" + x;
					TextPanelShowLoadingGame.text = "Loading : " + filesToget;
					Debug.Log("filesToget : " + filesToget );
					myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + filesToget;
					Debug.Log("myURL : " + myURL);
					ES2Web web = new ES2Web(myURL);
					yield return StartCoroutine(web.Download());
					if(web.isError){
						TextPanelShowLoadingGame.text = "DONE No Level Setted : " + filesToget;
					}else{
						Debug.Log("SUCCESS : " + web.text + " URL : " + myURL);
						web.SaveToFile(filesToget);
						successCounter++;
						TextPanelShowLoadingGame.text = "DONE Loading : " + filesToget;
					}
				}
				if(successCounter > 0){
					BBStaticBeanGame.currentNickName = splitted[5];
					BBStaticBeanGame.isGameForPlay = true;
					BBStaticData.sceneToLoad = "BBBeanScene";
					Application.LoadLevel("loading");
				}else{
					TextPanelShowLoadingGame.text = "Unexpected Problem No Data Found...";
				}
			break;
			case BBAllGamesViewController.WorkingOnGame.newFPSdesert:
				// Slots 0 to 5; the isle case below uses the same range with its own prefix.
				for(int i = 0 ; i < 6 ; i++){
					filesToget = "newFpsDESERTFileName_" + splitted[5] + "_" + i;
					TextPanelShowLoadingGame.text = "Loading : " + filesToget;
					Debug.Log("filesToget : " + filesToget );
					myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + filesToget;
					Debug.Log("myURL : " + myURL);
					ES2Web web = new ES2Web(myURL);
					yield return StartCoroutine(web.Download());
					if(web.isError){
						TextPanelShowLoadingGame.text = "DONE No Level Setted : " + filesToget;
					}else{
						Debug.Log("SUCCESS : " + web.text + " URL : " + myURL);
						web.SaveToFile(filesToget);
						successCounter++;
						TextPanelShowLoadingGame.text = "DONE Loading : " + filesToget;
					}
				}
				if(successCounter > 0){
					// As on the local FPS play path, the level counters are reset so the game
					// starts from its first level.
					GarviLia.GarviLiaStaticData.currentNickName = splitted[5];
					GarviLia.GarviLiaStaticData.isGameForPlay = true;
					GarviLia.GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay = 0;
					GarviLia.GarviLiaStaticData.lastlevelPlayedForPlay = 0;
					BBStaticData.sceneToLoad = "NewDesert";
					Application.LoadLevel("loading");
				}else{
					TextPanelShowLoadingGame.text = "Unexpected Problem No Data Found...";
				}
			break;
			case BBAllGamesViewController.WorkingOnGame.newFPSIsle:
				for(int i = 0 ; i < 6 ; i++){
					filesToget = "newFpsISLEFileName_" + splitted[5] + "_" + i;
					TextPanelShowLoadingGame.text = "Loading : " + filesToget;
					Debug.Log("filesToget : " + filesToget );
					myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + filesToget;
					Debug.Log("myURL : " + myURL);
					ES2Web web = new ES2Web(myURL);
					yield return StartCoroutine(web.Download());
					if(web.isError){
						TextPanelShowLoadingGame.text = "DONE No Level Setted : " + filesToget;
					}else{
						Debug.Log("SUCCESS : " + web.text + " URL : " + myURL);
						web.SaveToFile(filesToget);
						successCounter++;
						TextPanelShowLoadingGame.text = "DONE Loading : " + filesToget;
					}
				}
				if(successCounter > 0){
					GarviLia.GarviLiaStaticData.currentNickName = splitted[5];
					GarviLia.GarviLiaStaticData.isGameForPlay = true;
					GarviLia.GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay = 0;
					GarviLia.GarviLiaStaticData.lastlevelPlayedForPlay = 0;
					BBStaticData.sceneToLoad = "NewIsleAutumn";
					Application.LoadLevel("loading");
				}else{
					TextPanelShowLoadingGame.text = "Unexpected Problem No Data Found...";
				}
			break;
			case BBAllGamesViewController.WorkingOnGame.heli3d:
				for(int i = 0 ; i < 6 ; i++){
					filesToget = "singlePlayerHeliGameData_" + splitted[5] + "_" + i;
					TextPanelShowLoadingGame.text = "Loading : " + filesToget;
					Debug.Log("filesToget : " + filesToget );
					myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + filesToget;
					Debug.Log("myURL : " + myURL);
					ES2Web web = new ES2Web(myURL);
					yield return StartCoroutine(web.Download());
					if(web.isError){
						TextPanelShowLoadingGame.text = "DONE No Level Setted : " + filesToget;
					}else{
						Debug.Log("SUCCESS : " + web.text + " URL : " + myURL);
						web.SaveToFile(filesToget);
						successCounter++;
						TextPanelShowLoadingGame.text = "DONE Loading : " + filesToget;
					}
				}
				// Unlike the FPS and dungeon cases, no level counters are reset before the heli
				// game starts.
				if(successCounter > 0){
					RalneNia.BBStaticData.currentNickName = splitted[5];
					RalneNia.BBStaticData.isGameForPlay = true;
					BBStaticData.sceneToLoad = "HeliCombat3DGame";
					Application.LoadLevel("loading");
				}else{
					TextPanelShowLoadingGame.text = "Unexpected Problem No Data Found...";
				}
			break;
			case BBAllGamesViewController.WorkingOnGame.zombi:
				for(int i = 0 ; i < 6 ; i++){
					filesToget = "dungeonDataFile_" + splitted[5] + "_" + i;
					TextPanelShowLoadingGame.text = "Loading : " + filesToget;
					Debug.Log("filesToget : " + filesToget );
					myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + filesToget;
					Debug.Log("myURL : " + myURL);
					ES2Web web = new ES2Web(myURL);
					yield return StartCoroutine(web.Download());
					if(web.isError){
						TextPanelShowLoadingGame.text = "DONE No Level Setted : " + filesToget;
					}else{
						Debug.Log("SUCCESS : " + web.text + " URL : " + myURL);
						web.SaveToFile(filesToget);
						successCounter++;
						TextPanelShowLoadingGame.text = "DONE Loading : " + filesToget;
					}
				}
				// Zeroes the dungeon's level counters as its local play path does, so a downloaded
				// game also starts from its first level.
				if(successCounter > 0){
					DungeonProject.BBStaticData.currentNickName = splitted[5];
					DungeonProject.BBStaticData.isGameForPlay = true;
					DungeonProject.BBStaticData.numberOfTotalLevelesPlayedForPlay = 0;
					DungeonProject.BBStaticData.lastlevelPlayedForPlay = 0;
					BBStaticData.sceneToLoad = "DungeonCompleteScene";
					Application.LoadLevel("loading");
				}else{
					TextPanelShowLoadingGame.text = "Unexpected Problem No Data Found...";
				}
			break;
		}
	}



	/// <summary>
	/// Maps the dropdown index to a stored language code in the same order that Start reads back.
	/// An index outside 0 to 3 keeps "eng". The code is written at once, so the next Start shows
	/// the same choice.
	/// </summary>
	public void onDropDownLanguageChange(Dropdown dp){
		string lang = "eng";
		switch(dp.value){
			case 0:
				lang = "eng";
			break;
			case 1:
				lang = "por";
			break;
			case 2:
				lang = "spa";
			break;
			case 3:
				lang = "rus";
			break;
		}
		PlayerPrefs.SetString("language",lang);
	}

}
