/*
 * Runs the main menu scene. Awake and OnEnable reset shared static game state, and they enable or
 * disable controls based on keys stored in PlayerPrefs. A connectivity check then decides whether
 * the menu, a first-run nickname panel or a no-connection panel is shown. Start fetches
 * server-side values through BBStaticData coroutines: a one-time starting message and a USE_APK
 * switch. The click handlers dispatch on the clicked GameObject's name and either toggle panels or
 * set a static target and load a scene. Most scene changes set BBStaticData.sceneToLoad first and
 * then load the scene named loading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;
using Ionic.Zip;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Panels and buttons are wired in the Inspector. Handlers show one panel and hide another by
/// toggling SetActive, so only one top-level panel is visible at a time.
/// </summary>
public class BBMainMenuController : MonoBehaviour
{

	/// <summary>
	/// Marked serializable so the Inspector can assign the six paid-area buttons as one group on
	/// this component.
	/// </summary>
	[System.Serializable]
	public class PaidAreaButtons {
		public GameObject buttonDoToFlappy;
		public GameObject buttonDoToBeans;
		public GameObject buttonDoToHeli;
		public GameObject buttonDoToTPSDesert;
		public GameObject buttonDoToTPSForest;
		public GameObject buttonDoToZombi;
	}

	public PaidAreaButtons paidAreaButtons;

	public GameObject messageOnStart;
	public GameObject panelAskForBuy;
	public GameObject PanelNewStartForCarRaceNoNick;
	/// <summary>
	/// Start runs its setup block only while this is false.
	/// </summary>
	bool isFirstStart = false;
	public GameObject mainMenuPanel;
	public GameObject PanelWizard;
	public GameObject playLocalGamePanel;
	public GameObject PanelScrollItemsTumbinalView;
	public GameObject PanelScrollItemsMacView;
	public GameObject PanelSaveImagesIPHONE;
	public GameObject PanelNewStart;
	public GameObject PanelNoConnection;
	public GameObject PanelShareWithFriends;
	public GameObject PanelWebPlay;
	public GameObject PanelRequestRealProject;
	public GameObject PanelWhatNextPoll;
	public GameObject PanelGoToPaidArea;
	public Button ButtonChoosePersonalImages;

	public GameObject buttonInAppPurchase;
	public GameObject ButtonRemoveADV;


	/// <summary>
	/// When false, Awake hides the TextForceAppdeal indicator and honours a stored REMOVE_ADV key
	/// by hiding both ad-purchase buttons. When true, neither step runs.
	/// </summary>
	public bool forceAppodeal = false;
	/// <summary>
	/// Copied into BBStaticData.useAssetBundleTest in Awake. When it is false, the on-screen test
	/// indicator is also hidden.
	/// </summary>
	public bool useAssetBundleTest = false;

	/// <summary>
	/// Destroyed when ButtonCantSeeGraphics is pressed, and rootNewScrollButtonsContainer is shown
	/// in its place.
	/// </summary>
	public GameObject rootScrollButtons;
	public GameObject rootNewScrollButtonsContainer;



	/// <summary>
	/// For each of the six games, only the presence of PlayerPrefs key GET_APK_&lt;GAME&gt;
	/// matters, not its value. If the key is present, the Button and its message component are
	/// enabled and the child indicator image turns green. If it is absent, both are disabled and
	/// the indicator turns red. Each child indicator must exist under exactly the name passed to
	/// Find, or the following GetComponent call runs on null.
	/// </summary>
	void setPaidAreaButtonsAtStart() {

		if (PlayerPrefs.HasKey("GET_APK_FLAPPY")) {
			paidAreaButtons.buttonDoToFlappy.GetComponent<Button>().interactable = true;
			paidAreaButtons.buttonDoToFlappy.GetComponent<BBUIButtonMessageForUUI>().enabled = true;
			paidAreaButtons.buttonDoToFlappy.transform.Find("Image_enabledButtonPaidArea_FLAPPY").GetComponent<Image>().color = Color.green;
		} else {
			// The Button and the message component are switched together so the two stay in the
			// same state.
			paidAreaButtons.buttonDoToFlappy.GetComponent<Button>().interactable = false;
			paidAreaButtons.buttonDoToFlappy.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
			paidAreaButtons.buttonDoToFlappy.transform.Find("Image_enabledButtonPaidArea_FLAPPY").GetComponent<Image>().color = Color.red;
		}

		if (PlayerPrefs.HasKey("GET_APK_BEANS")) {
			paidAreaButtons.buttonDoToBeans.GetComponent<Button>().interactable = true;
			paidAreaButtons.buttonDoToBeans.GetComponent<BBUIButtonMessageForUUI>().enabled = true;
			paidAreaButtons.buttonDoToBeans.transform.Find("Image_enabledButtonPaidArea_BEANS").GetComponent<Image>().color = Color.green;
		} else {
			paidAreaButtons.buttonDoToBeans.GetComponent<Button>().interactable = false;
			paidAreaButtons.buttonDoToBeans.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
			paidAreaButtons.buttonDoToBeans.transform.Find("Image_enabledButtonPaidArea_BEANS").GetComponent<Image>().color = Color.red;
		}

		if (PlayerPrefs.HasKey("GET_APK_HELI")) {
			paidAreaButtons.buttonDoToHeli.GetComponent<Button>().interactable = true;
			paidAreaButtons.buttonDoToHeli.GetComponent<BBUIButtonMessageForUUI>().enabled = true;
			paidAreaButtons.buttonDoToHeli.transform.Find("Image_enabledButtonPaidArea_HELI").GetComponent<Image>().color = Color.green;
		} else {
			paidAreaButtons.buttonDoToHeli.GetComponent<Button>().interactable = false;
			paidAreaButtons.buttonDoToHeli.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
			paidAreaButtons.buttonDoToHeli.transform.Find("Image_enabledButtonPaidArea_HELI").GetComponent<Image>().color = Color.red;
		}

		if (PlayerPrefs.HasKey("GET_APK_TPSDESERT")) {
			paidAreaButtons.buttonDoToTPSDesert.GetComponent<Button>().interactable = true;
			paidAreaButtons.buttonDoToTPSDesert.GetComponent<BBUIButtonMessageForUUI>().enabled = true;
			paidAreaButtons.buttonDoToTPSDesert.transform.Find("Image_enabledButtonPaidArea_TPSDESERT").GetComponent<Image>().color = Color.green;
		} else {
			paidAreaButtons.buttonDoToTPSDesert.GetComponent<Button>().interactable = false;
			paidAreaButtons.buttonDoToTPSDesert.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
			paidAreaButtons.buttonDoToTPSDesert.transform.Find("Image_enabledButtonPaidArea_TPSDESERT").GetComponent<Image>().color = Color.red;
		}

		if (PlayerPrefs.HasKey("GET_APK_TPSFOREST")) {
			paidAreaButtons.buttonDoToTPSForest.GetComponent<Button>().interactable = true;
			paidAreaButtons.buttonDoToTPSForest.GetComponent<BBUIButtonMessageForUUI>().enabled = true;
			paidAreaButtons.buttonDoToTPSForest.transform.Find("Image_enabledButtonPaidArea_TPSFOREST").GetComponent<Image>().color = Color.green;
		} else {
			paidAreaButtons.buttonDoToTPSForest.GetComponent<Button>().interactable = false;
			paidAreaButtons.buttonDoToTPSForest.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
			paidAreaButtons.buttonDoToTPSForest.transform.Find("Image_enabledButtonPaidArea_TPSFOREST").GetComponent<Image>().color = Color.red;
		}

		if (PlayerPrefs.HasKey("GET_APK_ZOMBI")) {
			paidAreaButtons.buttonDoToZombi.GetComponent<Button>().interactable = true;
			paidAreaButtons.buttonDoToZombi.GetComponent<BBUIButtonMessageForUUI>().enabled = true;
			paidAreaButtons.buttonDoToZombi.transform.Find("Image_enabledButtonPaidArea_ZOMBI").GetComponent<Image>().color = Color.green;
		} else {
			paidAreaButtons.buttonDoToZombi.GetComponent<Button>().interactable = false;
			paidAreaButtons.buttonDoToZombi.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
			paidAreaButtons.buttonDoToZombi.transform.Find("Image_enabledButtonPaidArea_ZOMBI").GetComponent<Image>().color = Color.red;
		}

	}

	/// <summary>
	/// Maps a paid-area button name to a GameType and stores it in the static
	/// CompiledAppController.gotAreaRequestForType, which keeps its value across the scene load. It
	/// then loads compiledAppScene directly, not through the loading scene. The names do not match
	/// one to one: BEANS maps to BEAR, TPSDESERT to NEWFPSDESERT and TPSFOREST to NEWFPSISLE. Names
	/// not listed are ignored.
	/// </summary>
	void gotButtonOnCreateCompiledGame(GameObject _go) {
		switch (_go.name) {
		case "ButtonPaidArea_FLAPPY":
			{
				CompiledAppController.gotAreaRequestForType = BBStaticData.GameType.FLAPPY;
				SceneManager.LoadScene("compiledAppScene");
				break;
			}
		case "ButtonPaidArea_BEANS":
			{
				CompiledAppController.gotAreaRequestForType = BBStaticData.GameType.BEAR;
				SceneManager.LoadScene("compiledAppScene");
				break;
			}
		case "ButtonPaidArea_HELI":
			{
				CompiledAppController.gotAreaRequestForType = BBStaticData.GameType.HELY3D;
				SceneManager.LoadScene("compiledAppScene");
				break;
			}
		case "ButtonPaidArea_TPSDESERT":
			{
				CompiledAppController.gotAreaRequestForType = BBStaticData.GameType.NEWFPSDESERT;
				SceneManager.LoadScene("compiledAppScene");
				break;
			}
		case "ButtonPaidArea_TPSFOREST":
			{
				CompiledAppController.gotAreaRequestForType = BBStaticData.GameType.NEWFPSISLE;
				SceneManager.LoadScene("compiledAppScene");
				break;
			}
		case "ButtonPaidArea_ZOMBI":
			{
				CompiledAppController.gotAreaRequestForType = BBStaticData.GameType.DUZOMBI;
				SceneManager.LoadScene("compiledAppScene");
				break;
			}
		}
	}


	/// <summary>
	/// Runs each time this object becomes active, so the paid-area buttons reflect the current
	/// PlayerPrefs keys whenever the menu is re-enabled.
	/// </summary>
	void OnEnable() {

		setPaidAreaButtonsAtStart();

		// Resets the physics step to 0.02 s, that is 50 fixed updates per second.
		Time.fixedDeltaTime = 0.02f;
		BBStaticDataToyWar.imPlayingLevelsGame = false;
		// a toy war played from here starts at its first level
		BBStaticDataToyWar.CurrentGameForPlayLevelNumber = 0;

		// The personal-images button is usable only once a nickname has been stored. Start applies
		// the same rule again.
		if (PlayerPrefs.HasKey("PlayerNickName")) {
			this.ButtonChoosePersonalImages.interactable = true;
		} else {
			this.ButtonChoosePersonalImages.interactable = false;
		}

		BBStaticData.boughtCanPlayAlone = true;
		// GameObject.Find returns null when no active object has this name, so the result is
		// checked before use.
		GameObject textINUPFEATURE = GameObject.Find("TextINUP_FEATURE");
		if (textINUPFEATURE) {
			textINUPFEATURE.SetActive(false);
		}
	}

	/// <summary>
	/// Awake runs before OnEnable and Start. It clears the play-mode flags and level counters of
	/// the RalneNia and GarviLia games so the menu begins with no game marked as in progress.
	/// </summary>
	void Awake()
	{
		Debug.Log("***************QUALITY************* : " + QualitySettings.GetQualityLevel());
		RalneNia.BBStaticData.isGameForPlay = false;
		RalneNia.BBStaticData.lastLevelPlayedForPlay = 0;
		RalneNia.BBStaticData.numberOfTotalLevelesPlayedForPlay = 0;

		GarviLia.GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay = 0;
		GarviLia.GarviLiaStaticData.isGameForPlay = false;
		GarviLia.GarviLiaStaticData.lastlevelPlayedForPlay = 0;
		GarviLia.GarviLiaStaticData.useFirstPersonPlayer = false;

		if (!useAssetBundleTest) {
			BBStaticData.useAssetBundleTest = false;
			// Needs an active object named TextUsingAssetBundleTest in the scene; otherwise
			// SetActive is called on null.
			GameObject.Find("TextUsingAssetBundleTest").SetActive(false);
		}
		else {
			BBStaticData.useAssetBundleTest = true;
		}

		// The advertising value is only logged here; nothing else depends on it.
		StartCoroutine(BBStaticData.getGeneralInfo(BBStaticData.GeneralInfoMessage.advertising, (string value) => {
			if(value != null) {
				Debug.Log("getGeneralInfo ----->> : " + value);
			}
		}));

		Debug.Log("System : " + SystemInfo.deviceModel + " : " + SystemInfo.graphicsDeviceName
		          +	" : " + SystemInfo.graphicsMemorySize + " : "
		          + SystemInfo.processorCount + " : " + SystemInfo.graphicsDeviceType);


		if(!forceAppodeal) {
			GameObject.Find("TextForceAppdeal").SetActive(false);
			// Only the presence of REMOVE_ADV is tested, not its value. The key marks ads as
			// removed and hides both purchase buttons.
			if(PlayerPrefs.HasKey("REMOVE_ADV")) {
				BBStaticData.hasRemovedADV = true;
				buttonInAppPurchase.SetActive(false);
				ButtonRemoveADV.SetActive(false);
			}
		}

		BBStaticData.currentMultilevelLevel = 0;
		BBStaticData.currentMultilevelTotalLevels = 0;
		BBStaticBeanGame.isGameForPlay = false;
		BBStaticBeanGame.onMultilevelTotalLevels = 0;
		BBStaticBeanGame.onMultilevelPlayingLevNum = 0;

		// When connected, the callback creates a unique identifier once, shows PanelNewStart in
		// place of the menu and wizard if no nickname is stored, and requests a country code by IP
		// if none is stored. When not connected, it shows PanelNoConnection, whose OK button
		// reloads the scene so this check runs again.
		StartCoroutine(BBStaticData.checkInternetConnection((bool isConnected) => {
			if (isConnected) {
				if (!PlayerPrefs.HasKey("iniqueIdentifier")) {
					PlayerPrefs.SetString("iniqueIdentifier", BBStaticData.getRandUniqueIdentifier());
				}

				if(!PlayerPrefs.HasKey("PlayerNickName")) {
					this.mainMenuPanel.SetActive(false);
					this.PanelWizard.SetActive(false);
					this.PanelNewStart.SetActive(true);
				}

				if(!PlayerPrefs.HasKey("countryCode")) {
					StartCoroutine(BBStaticData.GetCountryCodeViaIP());
				}
			} else {
				mainMenuPanel.SetActive(false);
				PanelWizard.SetActive(false);
				PanelNoConnection.SetActive(true);
			}
		}));
	}

	/// <summary>
	/// Called after the player declines the nickname prompt. The HasKey guards make repeated calls
	/// harmless: the identifier is generated only once, and the country lookup runs only while no
	/// code is stored.
	/// </summary>
	private void secondStart()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		BBStaticData.currentGameIsForPlay = false;
		
		if (!PlayerPrefs.HasKey("iniqueIdentifier")) {
			PlayerPrefs.SetString("iniqueIdentifier", BBStaticData.getRandUniqueIdentifier());
		}
		
		Debug.Log("iniqueIdentifier : " + PlayerPrefs.GetString("iniqueIdentifier"));

		if(!PlayerPrefs.HasKey("countryCode")) {
			StartCoroutine(BBStaticData.GetCountryCodeViaIP());
		}
	}

	/// <summary>
	/// Asks the server for the useCheckMulti value and logs it when it is not null.
	/// </summary>
	private void ivokeCheckForMulti()
	{
		StartCoroutine(BBStaticData.getGeneralInfo(BBStaticData.GeneralInfoMessage.useCheckMulti, (string value) => {
			if(value != null) {
				Debug.Log ("getGeneralInfo ----->> useCheckMulti : " + value);

				if(value == "1") {
					GameObject bloodObject = GameObject.FindGameObjectWithTag("blood");
					if(bloodObject) {
					}
				}
			}
		}));
	}


	/// <summary>
	/// Declared as IEnumerator, so Unity runs Start as a coroutine. It waits for the USE_APK lookup
	/// to finish before Start ends.
	/// </summary>
	private IEnumerator Start()
	{
		// The message is shown only if it is longer than 3 characters and no message has yet been
		// shown in this session, which the static flag tracks across scene loads. For example,
		// "Hi" (2 characters) is skipped, while "Welcome" is shown and the panel is destroyed
		// after 8 seconds.
		StartCoroutine(BBStaticData.getGeneralInfo(BBStaticData.GeneralInfoMessage.startingMessage, (string value) => {
			if(value != null && BBStaticData.alreadyShowedStartingMessage == false) {
				if(value.Length > 3) {
					messageOnStart.SetActive(true);
					messageOnStart.transform.Find("TextMessage").GetComponent<Text>().text = value;
					Destroy(messageOnStart, 8f);
					BBStaticData.alreadyShowedStartingMessage = true;
				}
			}
		}));


		Debug.Log("Remove ADV Receipt : " + PlayerPrefs.GetString("REMOVE_ADV"));
		Debug.Log("Remove CAN_PLAY Receipt : " + PlayerPrefs.GetString("CAN_PLAY_ALONE"));
		if(PlayerPrefs.HasKey("CAN_PLAY_ALONE")) {
			BBStaticData.boughtCanPlayAlone = true;
		}

		if(!PlayerPrefs.HasKey("PlayerNickName")) {
			this.ButtonChoosePersonalImages.interactable = false;
		} else {
			this.ButtonChoosePersonalImages.interactable = true;
		}

		if(!isFirstStart) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			// Forces quality index 0, the first level in the project's quality list.
			QualitySettings.SetQualityLevel(0);

			BBStaticData.currentGameIsForPlay = false;
			
			if (!PlayerPrefs.HasKey("iniqueIdentifier")) {
				PlayerPrefs.SetString("iniqueIdentifier", BBStaticData.getRandUniqueIdentifier());
			}

			Debug.Log("iniqueIdentifier : " + PlayerPrefs.GetString("iniqueIdentifier"));

			if(!PlayerPrefs.HasKey("countryCode")) {
				StartCoroutine(BBStaticData.GetCountryCodeViaIP());
			}



			// A value of "0" disables both the Button and the message component of
			// ButtonGoToSpecialFeature. Any other value, or null, leaves the button as it is.
			yield return StartCoroutine(BBStaticData.getGameDetailInfo("USE_APK", (string value) => {
				if(value != null) {
					if(value == "0") {
						GameObject.Find("ButtonGoToSpecialFeature").GetComponent<Button>().interactable = false;
						GameObject.Find("ButtonGoToSpecialFeature").GetComponent<BBUIButtonMessageForUUI>().enabled = false;
					}
					Debug.Log("****************************** USE_APK *************************** : " + value);
				}
			}));
		}
	}



	public GameObject[] toDisableOnIOS;
	public GameObject[] toDisableOnMACPay;
	
	/// <summary>
	/// Dispatches on the clicked object's name, and names that match no case do nothing.
	/// ButtonNewStartPanelYES and ButtonChooseAvatarCreation are matched but take no action here.
	/// </summary>
	private void gotButtonCommand(GameObject _go)
	{
		Debug.Log("gotButtonCommand : " + _go.name);
		switch (_go.name) {
		case "ButtonShareWithFriends":
			PanelShareWithFriends.SetActive(true);
			mainMenuPanel.SetActive(false);
			break;
		case "ButtonNoConnectionOK":
			// Reloads the current scene, so Awake runs again and repeats the connectivity check.
			Application.LoadLevel(Application.loadedLevel);
			break;
		case "ButtonNewStartPanelYES":
			break;
		// Closes both nickname prompts, opens the wizard and runs the identifier and country setup
		// that the connected path would otherwise have done.
		case "ButtonNewStartPanelNO":
			PanelWizard.SetActive(true);
			PanelNewStart.SetActive(false);
			PanelNewStartForCarRaceNoNick.SetActive(false);
			secondStart();
			break;
		case "ButtonDownloadUserGuide":
			Application.OpenURL("http://www.downloads.example/apps/socialgameing/UserGuide.pdf");
			break;
		case "ButtonManageGames":
			BBStaticData.sceneToLoad = "LoadPlayGame";
			Application.LoadLevel("loading");
			break;
		case "ButtonPlayLocalgame":
			mainMenuPanel.SetActive(false);
			playLocalGamePanel.SetActive(true);
			break;
		case "ButtonClosePaneldAllGamesView":
			mainMenuPanel.SetActive(true);
			playLocalGamePanel.SetActive(false);
			break;
		case "ButtonChoosePersonalImages":
			mainMenuPanel.SetActive(false);
			PanelScrollItemsTumbinalView.SetActive(true);
			break;
		// Disables the button to block repeat clicks, removes the checkForMultiplayer object, then
		// loads the scene after 1 second. Invoke finds executeMultiplayerUMA by its string name,
		// so renaming that method would silently stop this load.
		case "ButtonUmaMultiplater":
			_go.GetComponent<Button>().interactable = false;
			_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
			GameObject objClearSoonerCanvaMulti = GameObject.Find("checkForMultiplayer");
			if(objClearSoonerCanvaMulti) {
				Destroy(objClearSoonerCanvaMulti);
			}
			Invoke("executeMultiplayerUMA",1f);
			break;
		case "ButtonWebSendEmail":
			BBSendWU.SendEmail(string.Empty, "Game Maker Social Gameing App", "Create and share your own game using Game Maker : http://www.downloads.example/Gamemaker/");
			break;
		case "ButtonWebWatsUp":
			BBSendWU.sendWAMessage("Game Maker Social Gameing App", "Create and share your own game using Game Maker : http://www.downloads.example/Gamemaker/");
			break;
		case "ButtonBuy":
			BBStaticData.sceneToLoad = "IapScene";
			Application.LoadLevel("loading");			
			break;
		case "ButtonWebPlayExit":
			PanelWebPlay.SetActive(false);
			mainMenuPanel.SetActive(true);
			break;
		case "ButtonShowPlayOnWeb":
			PanelWebPlay.SetActive(true);
			mainMenuPanel.SetActive(false);
			break;
		// Track creation needs a stored nickname. Without one, the car-race nickname panel is
		// shown instead.
		case "ButtonCreateTrack":
				
			if(PlayerPrefs.HasKey("PlayerNickName")){
				BBStaticData.sceneToLoad = "LoadPlayGameCarRace";
				Application.LoadLevel("loading");
			}else{
				PanelNewStartForCarRaceNoNick.SetActive(true);
			}	

			break;
		case "ButtonRequestRealProject":
			PanelRequestRealProject.SetActive(true);
			break;
		case "ButtonNOWantBuyOnAskPanel":
			panelAskForBuy.SetActive(false);
			break;
		case "ButtonYESWantBuyOnAskPanel":
			BBStaticData.sceneToLoad = "IapScene";
			Application.LoadLevel("loading");	
			break;
		case "ButtonWhatNextPoll":
			PanelWhatNextPoll.SetActive(true);
			break;
		case "ButtonCreateToyWar":
			BBStaticData.sceneToLoad = "LoadPlayGameToyWar";
			Application.LoadLevel("loading");	
			break;
		case "ButtonCreateFlappyStyle":
			BBStaticData.sceneToLoad = "LoadPlayGameFlappyStyle";
			Application.LoadLevel("loading");	
			break;
		case "ButtonTutorial":
			BBStaticData.sceneToLoad = "tutorials";
			Application.LoadLevel("loading");	
			break;
		case "ButtonCreateBeanGame":
			BBStaticData.sceneToLoad = "LoadPlayGameBeanWar";
			Application.LoadLevel("loading");	
			break;
		// Swaps the scroll button containers. The old root is destroyed, not hidden, so it comes
		// back only when the scene reloads.
		case "ButtonCantSeeGraphics":
			_go.SetActive(false);
			Destroy(rootScrollButtons);
			rootNewScrollButtonsContainer.SetActive(true);
			break;
		case "ButtonFaceBook":
			Application.OpenURL("https://www.facebook.com/gamemakersocial/");
			break;
		case "ButtonChooseAvatarCreation":
			break;
		case "ButtonChooseHeliGame3d":
			BBStaticData.sceneToLoad = "LoadPlayGameHeli3D";
			Application.LoadLevel("loading");
			break;
		// Follows the same disable-and-clean-up steps as ButtonUmaMultiplater, but loads the scene
		// at once, with no delay.
		case "ButtonMultiplayerPreview":
			_go.GetComponent<Button>().interactable = false;
			_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
			GameObject objClearSoonerCanva = GameObject.Find("checkForMultiplayer");
			if(objClearSoonerCanva) {
				Destroy(objClearSoonerCanva);
			}
			BBStaticData.sceneToLoad = "demoMultiplayerMainMenu";
			Application.LoadLevel("loading");
			break;
		case "ButtonChooseDungeonZombi":
			BBStaticData.sceneToLoad = "LoadPlayGameDungeonZombi";
			Application.LoadLevel("loading");
			break;
		case "ButtonPlayNewAddedGame":
			BBStaticData.sceneToLoad = "DungeonCompleteScene";
			Application.LoadLevel("loading");
			break;
		case "ButtonShowWizard":
			PanelWizard.SetActive(true);
			mainMenuPanel.SetActive(false);
			break;
		case "ButtonGoToPaidScene":
			BBStaticData.sceneToLoad = "IapScene";
			Application.LoadLevel("loading");	
			break;
		case "ButtonGoToSpecialFeature":
			PanelGoToPaidArea.SetActive(true);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Called by name through Invoke from the ButtonUmaMultiplater case, one second after the
	/// click.
	/// </summary>
	private void executeMultiplayerUMA()
	{
		BBStaticData.sceneToLoad = "umaSceneUsingCharacter";
		Application.LoadLevel("loading");
	}


	/// <summary>
	/// Decodes the game to open from the button's name, split on '_'. The name needs at least six
	/// parts: part 2 must parse as an int, and parts 0 and 1 are ignored. For example,
	/// "B_x_7_LevelScene_MyGame_Nick" gives creatinglevelCode 7, scene LevelScene, game MyGame and
	/// nick Nick. An underscore inside a game name or nick would shift the later fields. The chosen
	/// scene name is also stored as sceneToLoad before the loading scene is loaded asynchronously.
	/// </summary>
	void getDinamicButtonClick(GameObject _go) {
		Debug.Log ("getDinamicButtonClick : " + _go.name);
		BBStaticData.currentGameIsForPlay = true;
		
		// Clears any earlier delete-result text. An active TextAlertDeleteGameResult object must
		// exist in the scene.
		GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = string.Empty;
		
		
		string[] buttonNameArray = _go.name.Split('_');
		BBStaticData.currentScenename = buttonNameArray[3];
		BBStaticData.creatinglevelCode = int.Parse(buttonNameArray[2]);
		BBStaticData.currentGameName = buttonNameArray[4];
		BBStaticData.isDevelopRelease = true;
		BBStaticData.currentPlayerNick = buttonNameArray[5];
		
		BBStaticData.sceneToLoad = buttonNameArray[3];
		Application.LoadLevelAsync("loading");
	}


	
	/// <summary>
	/// Zips the folder buildWin/testAloneExecutable, a path relative to the process working
	/// directory, into testAloneExecutable.zip beside it. Progress messages are written to the
	/// console. The using block disposes the ZipFile after Save.
	/// </summary>
	static void compressFolder()
	{
		string statEx = "buildWin/testAloneExecutable";
		string zipEx = "buildWin/testAloneExecutable.zip";
		
		using (ZipFile zip = new ZipFile()) {
			zip.StatusMessageTextWriter = System.Console.Out;
			zip.AddDirectory(statEx);
			zip.Save(zipEx);
		}
	}

}
