/*
 * Runs a helicopter level editor and its play mode from one scene. Parts dragged into 120 numbered
 * UI slots are turned into prefabs on matching planes of a fresh base-game copy, checked, saved
 * through ES2 as a string list keyed by nick and level number, and then played. In play mode the
 * same path runs by itself: Start loads the saved list back into the slots, goOnGame populates and
 * starts the level, and the win and lose panels move BBStaticData's level counter before reloading
 * through the "loading" scene. BBStaticData carries play mode, nick, current level and level count
 * across those reloads. Enemy deaths and player hits come in through gotEnemyDie and playerGotHit,
 * which update the HUD and open the win or game-over panel; playerGotHit uses the life slider that
 * the first gotEnemyDie call caches. Levels can also be published to, or removed from, a remote
 * store over HTTP with ES2Web.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using RensaLor;


namespace RalneNia
{
	/// <summary>
	/// Most UI objects are looked up by GameObject name when they are used, not through inspector
	/// fields, so those names must match the scene exactly for the lookups to succeed.
	/// </summary>
	public class BBGameController : MonoBehaviour 
	{
		public GameObject mobileCommands;
		public GameObject standAloneCommandInfo;
		/// <summary>
		/// When set, Awake switches BBStaticData to play mode and takes the nick from PlayerPrefs
		/// before anything else reads them.
		/// </summary>
		public bool testIsForPlay;
		public GameObject radarSystem;

		public GameObject baseGamePrefab;
		private GameObject instantiatedBaseGame;
		/// <summary>
		/// Slot numbers that the destructible and settings panels apply to; gotButtonClick builds
		/// "slot#players# (n)" from them when a panel's confirm button is pressed.
		/// </summary>
		[HideInInspector]public int waitingForIDDestructible;
		[HideInInspector]public int waitingForEnemyTrukSettings;
		[HideInInspector]public int waitingForHeliPlayerSettings;
		[HideInInspector]public int waitingForEnemyHeliSettings;
		[HideInInspector]public int waitingForEnemyTurretSettings;

		/// <summary>
		/// Awake overwrites this in both branches, from BBStaticData in play mode or PlayerPrefs
		/// otherwise; every level key built in this class except in publishing uses it.
		/// </summary>
		public string PlayerNickName = "demoplayer";

		public GameObject panelGameOver;
		public GameObject panelPlayerWon;

		public GameObject canvasMainController;
		public GameObject canvasOnGame;
		public GameObject panelAskForWantDestructible;
		public GameObject PanelAskForEnemyTankSettings;
		public GameObject PanelAskForEnemyHeliSettings;
		public GameObject PanelAskForHeliPlayerSettings;
		public GameObject PanelAskForEnemyTurretSettings;
		public GameObject Panelmessages;
		public GameObject[] onGameStaticPrefabs;
		public GameObject[] playerHeliList;
		public GameObject[] enemyTankList;
		public GameObject[] enemyHeliList;
		public GameObject[] enemyTurretList;
		public int heliToInstantiate;
		public Transform playerHeliSpawnPosition;
		private GameObject currentHeli;
		/// <summary>
		/// Level number at the end of the save key
		/// "singlePlayerHeliGameData_&lt;nick&gt;_&lt;level&gt;" used when saving and when loading
		/// in play mode; the HUD shows it one-based.
		/// </summary>
		public int gameLevel;

		/// <summary>
		/// Number given to a level made with ButtonCreateNewLevel: the count of saved levels found
		/// by setDropDownLevels, e.g. 3 when levels 0, 1 and 2 exist.
		/// </summary>
		private int onCreateNewLevelId;
		/// <summary>
		/// Records built by popolateGame and saved as one list: the slot number followed by the
		/// sprite name for each filled slot, plus "%&lt;slot&gt;%&lt;kind&gt;%&lt;settings&gt;" for
		/// each unit with settings.
		/// </summary>
		private List<string> gameDataList = new List<string>();
		/// <summary>
		/// Demo records parsed from ScriptableDemoData in Start, in the same record format, used by
		/// ButtonLoadDemo.
		/// </summary>
		private List<string> gameDataListForDemo = new List<string>();

		private Text textEnemiesNumber;
		private int instantiateHeli;
		/// <summary>
		/// Enemy objects found still inactive under their new prefabs during popolateGame;
		/// instantiateEnemies activates them once play starts.
		/// </summary>
		public List<GameObject> enemiesToActivateList = new List<GameObject>();
		private Dropdown DropdownLevelsController;
		private Button ButtonDeleteLastLevel;
		private Button ButtonLoadDataFromFile;
		private Button ButtonSaveAndTryGame;
		private Button ButtonCreateNewLevel;
		public GameObject[] toHideAtStart;
		public GameObject[] speedUpList;
		public Toggle ToggleSpeedUp;
		public BBScriptableDemoData ScriptableDemoData;

		private Text TextHeliEnemyLeft;
		private Text TextTankEnemyLeft;
		private Text TextTurretEnemyLeft;
		private Slider SliderPlayerLife;

		/// <summary>
		/// Editor objects destroyed by goOnGame once a level has been populated successfully.
		/// </summary>
		public GameObject[] toDeactivateOnPlayGameStart;
		private GameObject externalSoundController;

		private GameObject objectWaitingForWantDestructible;

		private void executeRetartedJobs()
		{

		}

		/// <summary>
		/// setDropDownLevels runs in Awake, so BBStaticData.numberOfTotalLevelesPlayedForPlay is
		/// refreshed for this nick before any level is played or shown on the HUD.
		/// </summary>
		private void Awake()
		{
			if (testIsForPlay)
			{
				BBStaticData.isGameForPlay = true;
				BBStaticData.currentNickName = PlayerPrefs.GetString("PlayerNickName");
			}

			// The level comes from BBStaticData, which survives scene reloads. Only the Canvas
			// component is disabled, so the editor slots stay active and GameObject.Find can still
			// reach them while the level loads.
			if (BBStaticData.isGameForPlay)
			{
				PlayerNickName = BBStaticData.currentNickName;
				gameLevel = BBStaticData.lastLevelPlayedForPlay;
				canvasMainController.GetComponent<Canvas>().enabled = false;

			}
			else
			{
				PlayerNickName = PlayerPrefs.GetString("PlayerNickName");
			}

			Debug.Log ("PlayerNickName ---------------->>>> : " + PlayerNickName);

			setDropDownLevels();
		}


		
		private void Start()
		{
			Destroy(standAloneCommandInfo);
			Invoke( "executeRetartedJobs",5); 

			externalSoundController = GameObject.Find("externalSoundController");
			// Demo records are separated by spaces; entries of five characters or fewer, such as
			// the empty strings left by double spaces, are dropped.
			string[] demoDataEntries = ScriptableDemoData.demoData3DGame.Split(' ');
			
			foreach(string s in demoDataEntries)
			{
				if(s.Length > 5)
				{
					gameDataListForDemo.Add(s);	
				}
			}

			// toHideAtStart is hidden ten seconds after Start, not at once.
			Invoke("hideObjects",10);

			// In play mode the saved level is loaded and started without any button press.
			if (BBStaticData.isGameForPlay)
			{
				StartCoroutine (executeOnlyPlay());
				
			}
			
			Debug.Log 
			( "Start isForPlay : " + 
			  BBStaticData.isGameForPlay + 
			  " : lastLevelPlayedForPlay : "+ 
			  BBStaticData.lastLevelPlayedForPlay +
			  " : gameLevel : "+
			  gameLevel +
			  " : PlayerNickName : "+
			  PlayerNickName +
			  " : numberOfTotalLevelesPlayedForPlay : " +
			  BBStaticData.numberOfTotalLevelesPlayedForPlay
			   );

			
		}
		
		/// <summary>
		/// The layout is loaded into the editor slots first, and the one-second wait comes before
		/// goOnGame populates the 3D scene from those slots; populating also saves the level again
		/// under gameLevel.
		/// </summary>
		private IEnumerator executeOnlyPlay()
		{
			loadDataFromStringList(false);
			yield return new WaitForSeconds(1);
			yield return StartCoroutine (goOnGame());
		}
		
		private void hideObjects()
		{
			foreach(GameObject g in toHideAtStart)
			{
				if(g)
				{
					g.SetActive(false);	
				}
			}
		}
		
		/// <summary>
		/// Switches each of the four editor buttons on or off, toggling the Button and its
		/// BBUIButtonMessageForUUI component together. Each button is found by name only while its
		/// cached reference is missing.
		/// </summary>
		private void setButtons(bool DeleteLastLevel,bool LoadDataFromFile,bool SaveAndTryGame, bool CreateNewLevel)
		{
			if(!ButtonDeleteLastLevel)
			{
				ButtonDeleteLastLevel = GameObject.Find("ButtonDeleteLastLevel").GetComponent<Button>();	
			}
			
			if(!ButtonLoadDataFromFile)
			{
				ButtonLoadDataFromFile = GameObject.Find("ButtonLoadDataFromFile").GetComponent<Button>();	
			}
			
			if(!ButtonSaveAndTryGame)
			{
				ButtonSaveAndTryGame = GameObject.Find("ButtonSaveAndTryGame").GetComponent<Button>();	
			}
			
			if(!ButtonCreateNewLevel)
			{
				ButtonCreateNewLevel = GameObject.Find("ButtonCreateNewLevel").GetComponent<Button>();	
			}
			
			ButtonDeleteLastLevel.interactable = DeleteLastLevel;
			ButtonDeleteLastLevel.gameObject.GetComponent<BBUIButtonMessageForUUI>().enabled = DeleteLastLevel;
			
			ButtonLoadDataFromFile.interactable = LoadDataFromFile;
			ButtonLoadDataFromFile.gameObject.GetComponent<BBUIButtonMessageForUUI>().enabled = LoadDataFromFile;
			
			ButtonSaveAndTryGame.interactable = SaveAndTryGame;
			ButtonSaveAndTryGame.gameObject.GetComponent<BBUIButtonMessageForUUI>().enabled = SaveAndTryGame;
			
			ButtonCreateNewLevel.interactable = CreateNewLevel;
			ButtonCreateNewLevel.gameObject.GetComponent<BBUIButtonMessageForUUI>().enabled = CreateNewLevel;
		}
		
		/// <summary>
		/// Compiled builds load scene index 0 directly. Otherwise BBStaticData.sceneToLoad is set
		/// and the "loading" scene opened: the main menu in play mode, this same scene in the
		/// editor.
		/// </summary>
		private void goToMainMenu()
		{
			if(CompiledGameMailMenu.isCompiledGame)
			{
				SceneManager.LoadScene(0);	
			}
			else if(BBStaticData.isGameForPlay)
			{
				global::BBStaticData.sceneToLoad = "MainMenu";
				SceneManager.LoadSceneAsync("loading");
			}
			else
			{
				global::BBStaticData.sceneToLoad = SceneManager.GetActiveScene().name;
				SceneManager.LoadSceneAsync("loading");
			}
		}
		
		/// <summary>
		/// Dispatches on the clicked GameObject's name, so a button's scene name alone selects its
		/// case; a name with no case does nothing.
		/// </summary>
		private void gotButtonClick(GameObject _go)
		{
			switch(_go.name)
			{
			case "ButtonPublishGame":
				// The button is disabled before the coroutine starts, so a second click cannot
				// start another publish while the first is still running.
				_go.GetComponent<Button>().interactable = false;    
				_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;

				StartCoroutine(publishGame());
				break;
					
			case "ButtonUNPublishGame":
				_go.GetComponent<Button>().interactable = false;    
				_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;

					StartCoroutine(UNpublishGame());
				break;
				
				
			case "ButtonMainMenu":
				

					if(CompiledGameMailMenu.isCompiledGame)
					{
						SceneManager.LoadScene(0);	
					}
					else
					{
						global::BBStaticData.sceneToLoad = "MainMenu";
						SceneManager.LoadSceneAsync("loading");
					}

				
			break;
				
			case "ButtonMenuOnPanelWon":
				
				// Outside play mode this reloads the editor scene instead of leaving it.
				if(BBStaticData.isGameForPlay)
				{

					goToMainMenu();
				}
				else
				{
					global::BBStaticData.sceneToLoad = SceneManager.GetActiveScene().name;
					SceneManager.LoadSceneAsync("loading");
				}
				
				break;
				
				
				
			case "ButtonRepeatOnPanelWon":
				// A win already advanced the level counter, so reloading this scene in play mode
				// plays the next level. With 3 levels, winning level 2 sets the counter to 3,
				// which the check below turns into 0.
				global::BBStaticData.sceneToLoad = SceneManager.GetActiveScene().name;
				SceneManager.LoadSceneAsync("loading");

				if(BBStaticData.isGameForPlay)
				{
					// after the last level there is no next one: the game starts again from its first
					if(BBStaticData.lastLevelPlayedForPlay >= BBStaticData.numberOfTotalLevelesPlayedForPlay)
					{
						BBStaticData.lastLevelPlayedForPlay = 0;
					}
				}

				break;
				
				
			case "ButtonMenuOnPanelLose":

				if(BBStaticData.isGameForPlay)
				{
					goToMainMenu();
				}
				else
				{
					global::BBStaticData.sceneToLoad = SceneManager.GetActiveScene().name;
					SceneManager.LoadSceneAsync("loading");
				}
				
				break;
				
				
				
			case "ButtonRepeatOnPanelLose":
				
				// Losing in play mode restarts from the first level, not from the level that was
				// lost.
				if(BBStaticData.isGameForPlay)
				{
					global::BBStaticData.sceneToLoad = SceneManager.GetActiveScene().name;
					SceneManager.LoadSceneAsync("loading");
					BBStaticData.lastLevelPlayedForPlay = 0;
				}
				else
				{
					global::BBStaticData.sceneToLoad = SceneManager.GetActiveScene().name;
					SceneManager.LoadSceneAsync("loading");
				}
				
				break;
				
				
				
			case "ButtonLoadDemo":
				
				loadDataFromStringList(true);
				_go.GetComponent<Button>().interactable = false;    
				_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;

				break;
				
				
			case "ButtonCreateNewLevel":
				
				// The layout currently in the slots is saved as a new level numbered
				// onCreateNewLevelId, then played if it passes validation.
				gameLevel = onCreateNewLevelId;
				StartCoroutine (goOnGame());
				
				break;
				
			case "ButtonDeleteLastLevel":
				
				// The last option's index is taken as the highest saved level number: with options
				// 0, 1 and 2 this deletes key "_2". The scene reload that follows rebuilds the
				// dropdown without that level.
				int lastLevel = DropdownLevelsController.options.Count-1;
				
				if(ES2.Exists("singlePlayerHeliGameData_" + PlayerNickName + "_"+ lastLevel))
					ES2.Delete("singlePlayerHeliGameData_" + PlayerNickName + "_"+ lastLevel);
				
				global::BBStaticData.sceneToLoad = SceneManager.GetActiveScene().name;
				SceneManager.LoadSceneAsync("loading");
				
				break;
				
				
				
			case "ButtonLoadDataFromFile":
				// the loaded level is the one that ButtonSaveAndTryGame saves again
				gameLevel = DropdownLevelsController.value;
				loadDataFromStringList(false);
				break;
			

				
			case "ButtonOnPanelMessageOK":
				Panelmessages.SetActive(false);
			break;
			
			case "ButtonPopolateGameScene":
				
				popolateGame();
				break;
				
			case "ButtonSaveAndTryGame":
				
				// Saves the slot layout under the current gameLevel and starts play if it passes
				// validation.
				StartCoroutine (goOnGame());	
				break;
				
				
				
				
				
			case "ButtonReset":
				
				global::BBStaticData.sceneToLoad = SceneManager.GetActiveScene().name;
				SceneManager.LoadSceneAsync("loading");
				
				break;
				
				
			case "ButtonOnPanelWantDestructible_NO":
				
				panelAskForWantDestructible.SetActive(false);
				
				break;
				
				
			case "ButtonOnPanelWantDestructible_YES":
				
				// popolateGame copies the tag set here onto every object of the static prefab it
				// places for this slot.
				GameObject destructibleSlot  = GameObject.Find("slot#players# (" + waitingForIDDestructible + ")");
				Transform destructiblePart = destructibleSlot.transform.Find("staticPartImage");
				if(destructiblePart)
				{
					destructiblePart.tag = "destructible";
				}
				
				panelAskForWantDestructible.SetActive(false);
				
				break;
				
				
			case "ButtonOnPanelSettingsEnemyTank":
				
				// The settings text is "enemyTankSettings#<slot>#<shoot distance>#<stop
				// distance>#<speed>". popolateGame reads fields 2, 3 and 4 of it, so the field
				// order must match in both places.
				GameObject tankSlot  = GameObject.Find("slot#players# (" + waitingForEnemyTrukSettings + ")");
				
				GameObject enemyS = new GameObject("enemyTanksetting");
				enemyS.transform.SetParent (tankSlot.transform);
				
				Text tankSettingText = enemyS.AddComponent<Text>();
				tankSettingText.text = "enemyTankSettings#" + waitingForEnemyTrukSettings + "#" + GameObject.Find("SliderEnemyShootAtDistance").GetComponent<Slider>().value + "#" + GameObject.Find("SliderEnemyStopAtDistance").GetComponent<Slider>().value  + "#" + GameObject.Find("SliderEnemyTankSpeed").GetComponent<Slider>().value;
				
				PanelAskForEnemyTankSettings.SetActive(false);
				break;
				
			case "ButtonOnPanelSettingsHeliPlayer":
				
				GameObject playerHeliSlot  = GameObject.Find("slot#players# (" + waitingForHeliPlayerSettings + ")");
				
				GameObject playerHeliS = new GameObject("playerHelisetting");
				playerHeliS.transform.SetParent (playerHeliSlot.transform);
				
				Text playerHeliSettingText = playerHeliS.AddComponent<Text>();
				// Fields after the slot are fuel consume, life and starting fuel; popolateGame
				// maps field 2 to fuelConsume, field 3 to singlePlayerLife and field 4 to fuel.
				playerHeliSettingText.text = "playerHeliSettings#" + waitingForHeliPlayerSettings + "#" + GameObject.Find("SliderHeliPlayerFuelConsume").GetComponent<Slider>().value + "#" + GameObject.Find("SliderHeliPlayerLifeBeforeDie").GetComponent<Slider>().value  + "#" + GameObject.Find("SliderHeliPlayerStartingFuel").GetComponent<Slider>().value;
				
				
				PanelAskForHeliPlayerSettings.SetActive(false);
				break;
				
			case "ButtonOnPanelSettingsEnemyHeli":
				
				GameObject enemyHeliSlot  = GameObject.Find("slot#players# (" + waitingForEnemyHeliSettings + ")");
				
				GameObject enemyHeliS = new GameObject("enemyHelisetting");
				enemyHeliS.transform.SetParent (enemyHeliSlot.transform);
				
				Text enemyHeliSettingText = enemyHeliS.AddComponent<Text>();
				// Fields after the slot are speed, shoot distance and stop distance; popolateGame
				// puts them into moveSpeed, distanceToShoot and maxDistance.
				enemyHeliSettingText.text = "enemyHeliSettings#" + waitingForEnemyHeliSettings + "#" + GameObject.Find("SliderEnemyHeliSpeed").GetComponent<Slider>().value + "#" + GameObject.Find("SliderEnemyShootAtDistance").GetComponent<Slider>().value  + "#" + GameObject.Find("SliderEnemyStopAtDistance").GetComponent<Slider>().value;
				
				
				PanelAskForEnemyHeliSettings.SetActive(false);
				break;
				
				
			case "ButtonOnPanelSettingsEnemyTurret":
				
				GameObject turretSlot  = GameObject.Find("slot#players# (" + waitingForEnemyTurretSettings + ")");
				
				GameObject enemyT = new GameObject("enemyTurretsetting");
				enemyT.transform.SetParent (turretSlot.transform);
				
				Text turretSettingText = enemyT.AddComponent<Text>();
				// Only two values follow the slot, shoot distance and shoot rate; popolateGame
				// reads them back as fields 2 and 3.
				turretSettingText.text = "enemyTurretSettings#" + waitingForEnemyTurretSettings + "#" + GameObject.Find("SliderEnemyShootAtDistance").GetComponent<Slider>().value + "#" + GameObject.Find("SliderEnemyShootRateSeconds").GetComponent<Slider>().value;
				
				
				PanelAskForEnemyTurretSettings.SetActive(false);
				break;
			}
		}
		
		
		public void showAskForWantDestructibleObject(GameObject GOTocheck)
		{
			
			objectWaitingForWantDestructible = GOTocheck;
			
		}
		
		
		/// <summary>
		/// Shows the slider value with four decimals, e.g. 0.5 as "0.5000", in the slider's child
		/// named TextOnSliderValue.
		/// </summary>
		public void onGenericSliderValueChange(Slider slider )
		{
			GameObject sliderValueText = slider.transform.Find ("TextOnSliderValue").gameObject;
			sliderValueText.GetComponent<Text>().text = slider.value.ToString("F4");
			
		}
	
		/// <summary>
		/// This only activates the enemies; popolateGame has already created and configured them
		/// while they were inactive.
		/// </summary>
		private void instantiateEnemies()
		{
			foreach(GameObject g in enemiesToActivateList)
			{
				Debug.Log ( "instantiateEnemies : " + g.name);
				
				g.SetActive(true);	
				
			}
		}
		/// <summary>
		/// Swaps the editor canvas for the in-game canvas and activates the heli that popolateGame
		/// found. The heli is then moved to the scene root, so it is no longer a child of its
		/// placement plane.
		/// </summary>
		private void instantiatePlayerHeli()
		{
			
			canvasMainController.SetActive(false);	
			canvasOnGame.SetActive(true);
			
			currentHeli.SetActive(true);
			currentHeli.transform.SetParent(null);
			
			textEnemiesNumber = GameObject.Find("textEnemiesNumber").GetComponent<Text>();
			
		} 
		
		/// <summary>
		/// In play mode the icon is downloaded through getImageTexture and shown only if it
		/// arrives; in the editor it is loaded from the local ES2 file, if one exists. The level
		/// label is one-based: gameLevel 0 shows "Level : 1".
		/// </summary>
		private IEnumerator setPersonalDataView()
		{
			
			RawImage pImage = GameObject.Find("PanelGameState").transform.Find ("RawImagePersonalIcon").GetComponent<RawImage>();
			RawImage cImage = GameObject.Find("PanelGameState").transform.Find ("RawImageCountry").GetComponent<RawImage>();
			
			cImage.texture = global::BBStaticData.getTextureByCountryCode(PlayerPrefs.GetString ("countryCode"));
			
			if(BBStaticData.isGameForPlay)
			{
				string  personalIconFile = global::BBStaticData.GameType.HELY3D.ToString () + "_gameIcon_" + PlayerNickName + ".png";
				StartCoroutine (getImageTexture(personalIconFile, (value) =>
				                                {
					if(value!=null)
					{
						pImage.texture = value;
						pImage.enabled = true;
					}
				}));
			}
			else
			{
				string  personalIconFile = global::BBStaticData.GameType.HELY3D.ToString () + "_gameIcon_" + PlayerNickName + ".png";
				Texture2D tex;
				
				if(ES2.Exists(personalIconFile))
				{
					tex = ES2.LoadImage(personalIconFile);	
					
					pImage.texture = tex;
				}
				
			}
			
			GameObject.Find("PanelGameState").transform.Find ("TextCurrentNick").GetComponent<Text>().text = PlayerNickName;
			
			if(BBStaticData.isGameForPlay)
			{
				GameObject.Find("PanelGameState").transform.Find ("TextCurrentLevel").GetComponent<Text>().text = "Level : " + (gameLevel+1);
				GameObject.Find("PanelGameState").transform.Find ("TextTotLevels").GetComponent<Text>().text = " / " + BBStaticData.numberOfTotalLevelesPlayedForPlay;
			}
			else
			{
				GameObject.Find("PanelGameState").transform.Find ("TextCurrentLevel").GetComponent<Text>().text = "Level : N.A.";
				GameObject.Find("PanelGameState").transform.Find ("TextTotLevels").GetComponent<Text>().text = " / N.A.";
			}
			yield break;
		}
		
		/// <summary>
		/// The HUD references are cached before the first yield, so the "null" call from goOnGame
		/// fills them right away and then returns. playerGotHit depends on SliderPlayerLife having
		/// been cached this way.
		/// </summary>
		private IEnumerator _gotEnemyDie(string name)
		{
			if(!TextHeliEnemyLeft)
			{
				TextHeliEnemyLeft = GameObject.Find("TextHeliEnemyLeft").GetComponent<Text>();
			}
			
			if(!TextTankEnemyLeft)
			{
				TextTankEnemyLeft = GameObject.Find("TextTankEnemyLeft").GetComponent<Text>();
			}
			
			
			if(!TextTurretEnemyLeft)
			{
				TextTurretEnemyLeft = GameObject.Find("TextTurretEnemyLeft").GetComponent<Text>();
			}
			
			if(!SliderPlayerLife)
			{
				SliderPlayerLife = GameObject.Find("SliderPlayerLife").GetComponent<Slider>();
			}
			
			Debug.Log ("_gotEnemyDie----------->> : " + name);
			
			if(name=="null"){
				yield break;	
			}
			
			// Counting waits one second, so an enemy destroyed during that second is no longer
			// found under the "enemy" tag.
			yield return new WaitForSeconds(1f);
			
			
			GameObject[] enemy = GameObject.FindGameObjectsWithTag ("enemy");
			int heliCounter = 0;
			int tankCounter = 0;
			int turretCounter = 0;
			
			// Kinds are told apart by substrings of the object name; a name containing none of
			// them is not counted.
			foreach(GameObject g in enemy)
			{
				
				if(g.name.Contains("Helicopter"))
				{
					heliCounter ++;	
				}	
				
				if(g.name.Contains("Tank"))
				{
					tankCounter ++;	
				}	
				
				if(g.name.Contains("Turret"))
				{
					turretCounter ++;	
				}	
				
			}
			
			
			TextHeliEnemyLeft.text = heliCounter.ToString(); 
			TextTankEnemyLeft.text = tankCounter.ToString(); 
			TextTurretEnemyLeft.text = turretCounter.ToString(); 
			
			// two enemies down within the second both find none left: the level is won once, and not after a game over
			if((heliCounter + tankCounter + turretCounter ) < 1 && !panelPlayerWon.activeSelf && !panelGameOver.activeSelf){
				panelPlayerWon.SetActive(true);	
				externalSoundController.transform.Find("victory").GetComponent<AudioSource>().Play();
				
				// In play mode a win moves the counter to the next level. With 3 levels and
				// lastLevelPlayedForPlay 0, the button reads "Next Level : 2" and the counter
				// becomes 1; on the final level the label is left unchanged.
				if(BBStaticData.isGameForPlay)
				{
					
					if(BBStaticData.lastLevelPlayedForPlay < (BBStaticData.numberOfTotalLevelesPlayedForPlay -1))
					{
						panelPlayerWon.transform.Find("ButtonRepeatOnPanelWon/Text").GetComponent<Text>().text = "Next Level : " + (BBStaticData.lastLevelPlayedForPlay+2) ;
					}
					
					BBStaticData.lastLevelPlayedForPlay ++;
				}
			}
			
		}
		
		/// <summary>
		/// The sound plays on every call, including goOnGame's start-up call with "null".
		/// </summary>
		private void gotEnemyDie(string name)
		{
			
			StartCoroutine (_gotEnemyDie(name));
			externalSoundController.transform.Find("haha").GetComponent<AudioSource>().Play();
		}
		
	
		
		/// <summary>
		/// Each hit takes 10 life from the player's BBHeliDamageControl and mirrors the result on
		/// the HUD slider, e.g. life 30 becomes 20. Below 1 the game-over panel opens and every
		/// object tagged "enemy" is destroyed.
		/// </summary>
		private void playerGotHit(string collName)
		{
			BBHeliDamageControl damageControl = GameObject.FindGameObjectWithTag("Player").GetComponent<BBHeliDamageControl>();
			float singlePlayerlifeLocal =  damageControl.singlePlayerLife ;	
			singlePlayerlifeLocal -= 10;
			damageControl.singlePlayerLife = 	singlePlayerlifeLocal;
			
			
			SliderPlayerLife.value = singlePlayerlifeLocal;
			
			if( singlePlayerlifeLocal < 1 )
			{
				Debug.Log ("PLAYER GAME OVER");
				
				panelGameOver.SetActive(true);	
				
				
				GameObject[] enemy = GameObject.FindGameObjectsWithTag("enemy");
				
				foreach(GameObject g in enemy)
				{
					Destroy(g);	
				}
				
				
				GameObject.FindGameObjectWithTag("Player").GetComponent<BBHelicopterScript>().fuelConsume = 1;
				GameObject.FindGameObjectWithTag("Player").GetComponent<BBHeliDamageControl>().collisionFactor= 200;
				
			}
			
			
			// The two checks cover every value, so exactly one clip plays per hit, and a game-over
			// hit plays the medic clip.
			if(singlePlayerlifeLocal >= 50)
			{
				externalSoundController.transform.Find("playerGotHitClip").GetComponent<AudioSource>().Play();
			}	
			
			if(singlePlayerlifeLocal < 50)
			{
				externalSoundController.transform.Find("playerNeedAMedic").GetComponent<AudioSource>().Play();	
			}	
			
		}
		
		private void gotGoMainMenuButton(GameObject _go)
		{
			goToMainMenu();
		}
		
		
		/// <summary>
		/// Walks slots 0 to 119. For each filled slot it instantiates the prefab named by the
		/// slot's sprite onto the matching "BBPlane (k)" of a fresh base-game copy, applies the
		/// slot's settings text and records both. It returns true only when exactly one player heli
		/// and at least one enemy were placed, after saving under gameLevel; otherwise it shows a
		/// message and removes the base game.
		/// </summary>
		private bool popolateGame()
		{
			// the base game of a populate before this one goes at once, so the planes found below are the new one's
			if(instantiatedBaseGame)
			{
				DestroyImmediate(instantiatedBaseGame);
			}
			
			instantiatedBaseGame = Instantiate(baseGamePrefab);
			
			gameDataList.Clear();//clear the string list
			enemiesToActivateList.Clear();// a failed try leaves the enemies of its destroyed base game here
			
			int playersHeliCounter = 0;
			int enemyCounter = 0;
			bool isFinishedOK = false;
			
			for(int k = 0; k < 120; k++){
				
				// Every slot and every plane from 0 to 119 must exist in the scene; an empty slot
				// only hides its plane's mesh.
				GameObject currentOnGameSlot  = GameObject.Find("slot#players# (" + k + ")");
				Transform onGameSlot = currentOnGameSlot.transform.Find("staticPartImage");
				
				
				
				if(onGameSlot)
				{	
					UnityEngine.UI.Image partImg= onGameSlot.GetComponent<UnityEngine.UI.Image>();
					
					Debug.Log("image name : " + partImg.sprite.name);	
					
					GameObject BBPlane = GameObject.Find("BBPlane (" + k +")");
					
					// The sprite name carries the part kind in field 1 and an index into that
					// kind's prefab array in field 2, so a name with "#enemyTank#2" in it
					// instantiates enemyTankList[2].
					string[] spriteNameParts = partImg.sprite.name.Split('#');
					
					Debug.Log("image name : " + spriteNameParts[0] + " : " + spriteNameParts[1] + " : " + spriteNameParts[2] );	
					
					//inst prefab into bbplane
					
					int arrayPosData = int.Parse(spriteNameParts[2]);
					
					if(spriteNameParts[1] == "static")
					{	
						
						GameObject pGO = Instantiate(onGameStaticPrefabs[arrayPosData],BBPlane.transform.position, BBPlane.transform.rotation);	
						
						pGO.GetComponent<MeshRenderer>().enabled = false;
						
						pGO.transform.SetParent(BBPlane.transform);
						
						// GetComponentsInChildren includes pGO itself, so the root and every child
						// take the slot's tag, such as "destructible".
						Transform[] allChildren = pGO.GetComponentsInChildren<Transform>();
						foreach (Transform child in allChildren) {
							child.tag = onGameSlot.tag;	
						}
						
						
						BBPlane.GetComponent<MeshRenderer>().enabled = false;			
					}
					
					if(spriteNameParts[1] == "heliPlayer")
					{	
						
						
						GameObject pGO = Instantiate(playerHeliList[arrayPosData],BBPlane.transform.position, BBPlane.transform.rotation);	
						pGO.GetComponent<MeshRenderer>().enabled = false;
						
						
						pGO.transform.SetParent(BBPlane.transform);
						
						// Searching with includeInactive true finds the heli even though it stays
						// inactive until instantiatePlayerHeli.
						currentHeli =  pGO.GetComponentInChildren<BBHelicopterScript>(true).gameObject;
						
						BBPlane.GetComponent<MeshRenderer>().enabled = false;
						
						
						//retrieve here cusom settings
						
						BBHelicopterScript BBHS = pGO.GetComponentInChildren<BBHelicopterScript>(true);
						BBHeliDamageControl BBHDC = pGO.GetComponentInChildren<BBHeliDamageControl>(true);  
						string currentHeliSetting = currentOnGameSlot.transform.Find ("playerHelisetting").GetComponent<Text>().text;
						string[] cs = currentHeliSetting.Split('#');
						
						BBHS.fuel =  float.Parse(cs[4]);
						BBHS.fuelConsume = float.Parse(cs[2]);
						BBHDC.singlePlayerLife = float.Parse(cs[3]);
						
						// Settings go into a separate record that starts with '%', which is how
						// loadDataFromStringList tells them apart from placement records.
						gameDataList.Add("%" + k + "%" +  "playerHelisetting" + "%" + currentHeliSetting);    
						
						playersHeliCounter++;
					}
					
					if(spriteNameParts[1] == "enemyTank")
					{	
						
						GameObject pGO = Instantiate(enemyTankList[arrayPosData],BBPlane.transform.position, BBPlane.transform.rotation);	
						pGO.GetComponent<MeshRenderer>().enabled = false;
						
						pGO.transform.SetParent(BBPlane.transform);
						
						BBPlane.GetComponent<MeshRenderer>().enabled = false;
						GameObject go = pGO.GetComponentInChildren<BBEnemyController>(true).gameObject;
						enemiesToActivateList.Add(go);
						
						//retrieve here cusom settings
						
						BBEnemyController EC = pGO.GetComponentInChildren<BBEnemyController>(true);
						UnityEngine.AI.NavMeshAgent NMA = pGO.GetComponentInChildren<UnityEngine.AI.NavMeshAgent>(true);  
						string currentEnemySetting = currentOnGameSlot.transform.Find ("enemyTanksetting").GetComponent<Text>().text;
						string[] cs = currentEnemySetting.Split('#');
						
						EC.distanceToShoot =  float.Parse(cs[2]);
						NMA.stoppingDistance = float.Parse(cs[3]);
						NMA.speed = float.Parse(cs[4]);
						
						gameDataList.Add("%" + k + "%" +  "enemyTanksetting" + "%" + currentEnemySetting);
						
						enemyCounter ++;
						
					}	
					
					if(spriteNameParts[1] == "enemyHeli")
					{	
						
						GameObject pGO = Instantiate(enemyHeliList[arrayPosData],BBPlane.transform.position, BBPlane.transform.rotation);	
						pGO.GetComponent<MeshRenderer>().enabled = false;
						//parent to bbplane
						pGO.transform.SetParent(BBPlane.transform);
						
						BBPlane.GetComponent<MeshRenderer>().enabled = false;
						GameObject go = pGO.GetComponentInChildren<BBFollowTarget>(true).gameObject;
						enemiesToActivateList.Add(go);
						
						BBFollowTarget EHS = pGO.GetComponentInChildren<BBFollowTarget>(true);
						string currentEnemySetting = currentOnGameSlot.transform.Find ("enemyHelisetting").GetComponent<Text>().text;
						string[] cs = currentEnemySetting.Split('#');
						EHS.moveSpeed =  float.Parse(cs[2]);
						EHS.distanceToShoot =  float.Parse(cs[3]);
						EHS.maxDistance = float.Parse(cs[4]);
						
						gameDataList.Add("%" + k + "%" +  "enemyHelisetting" + "%" +  currentEnemySetting);
						enemyCounter ++;
						
					}	
					
					
					
					if(spriteNameParts[1] == "enemyturret")
					{	
						
						GameObject pGO = Instantiate(enemyTurretList[arrayPosData],BBPlane.transform.position, BBPlane.transform.rotation);	
						pGO.GetComponent<MeshRenderer>().enabled = false;
						
						//parent to bbplane
						pGO.transform.SetParent(BBPlane.transform);
						
						BBPlane.GetComponent<MeshRenderer>().enabled = false;
						
						GameObject go = pGO.GetComponentInChildren<BBEnemyTurretControl>(true).gameObject;
						enemiesToActivateList.Add(go);
						
						BBEnemyTurretControl ETC = pGO.GetComponentInChildren<BBEnemyTurretControl>(true);  
						string currentEnemySetting = currentOnGameSlot.transform.Find ("enemyTurretsetting").GetComponent<Text>().text;
						string[] cs = currentEnemySetting.Split('#');
						ETC.distanceToShoot =  float.Parse(cs[2]);
						ETC.missileLaunchRateSeconds = float.Parse(cs[3]);
						
						gameDataList.Add("%" + k + "%" +  "enemyTurretsetting" + "%" + currentEnemySetting);
						
						enemyCounter ++;
						
					}	
					// The placement record is the slot number followed directly by the sprite
					// name, so slot 7 gives "7" plus the name. One is added for every filled slot,
					// whatever its kind.
					gameDataList.Add(k + partImg.sprite.name); 
					
				}
				else
				{
					
					GameObject BBPlane = GameObject.Find("BBPlane (" + k +")");
					
					BBPlane.GetComponent<MeshRenderer>().enabled = false;	
				}
				
			}
			
			
			// Both failures destroy the new base game and skip saving, so a stored level is
			// replaced only by a layout that passes these checks.
			if(playersHeliCounter != 1) {
				showPanelMessage("No Data Loaded Or Heli Player Error! to save game you must insert 1 player helicopter, no more no less...");
				cleanBaseBame();
				
			}
			
			else if(enemyCounter < 1) {
				showPanelMessage("No Data Loaded Or Enemies Error! to save game you must insert at the list one enemy...");
				cleanBaseBame();
				
			}
				else{
				
				//save new level
				Debug.Log("gameDataList ---------------------------------------------");
				foreach(string s in gameDataList) 
				{
					Debug.Log("gameDataList - > : " + s);
				}
				Debug.Log("gameDataList ---------------------------------------------");
				// The key ends in gameLevel, so saving over an existing level replaces its list.
				ES2.Save<string>(gameDataList,"singlePlayerHeliGameData_" + PlayerNickName + "_"+ gameLevel);
				isFinishedOK = true;
				
			}
			
			return isFinishedOK;
		}
		
		/// <summary>
		/// Play starts only after a successful populate. One second later the editor objects are
		/// destroyed, the heli and enemies are activated, and the HUD is primed with
		/// gotEnemyDie("null"). Two seconds after that come the speed-up objects (when toggled),
		/// the radar, the start sound and the player panel.
		/// </summary>
		private IEnumerator goOnGame()
		{
			if(popolateGame())
			{
				yield return new WaitForSeconds(1);
				
				foreach(GameObject g in toDeactivateOnPlayGameStart)
				{
					Destroy(g);
				}
				
				instantiatePlayerHeli();
				instantiateEnemies();
				gotEnemyDie("null");
			}
			else
			{
				yield break;
			}
			
			yield return new WaitForSeconds(2);
			
			if(ToggleSpeedUp.isOn)
			{
				foreach(GameObject g in speedUpList)
				{
					g.SetActive(true);
				}
			}
			
			radarSystem.SetActive(true);
			externalSoundController.transform.Find("gogogo").GetComponent<AudioSource>().Play();
			StartCoroutine (setPersonalDataView());
			GameObject.Find("textInfoDriveAbility").GetComponent<Text>().text = "For better driveability takes off <UP Plane> then <Keep Quote> button to maintain altitude";
		}
		
		public void showPanelMessage(string _message)
		{
			Panelmessages.SetActive(true);
			Panelmessages.transform.Find("TextOnPanelMessage").GetComponent<Text>().text = _message;
			
		}
		
		/// <summary>
		/// Uses deferred Destroy, unlike the DestroyImmediate at the start of popolateGame.
		/// </summary>
		private void cleanBaseBame()
		{
			Destroy(instantiatedBaseGame);
		}
		
		/// <summary>
		/// Rebuilds the editor from a saved record list in two passes. The first moves the matching
		/// draggable part into each record's slot; the second adds the named settings Text child
		/// that popolateGame later reads. Afterwards only the save-and-try button stays enabled.
		/// </summary>
		private void loadDataFromStringList(bool useDemoData)
		{
			
			List<string> gameDataToParse;
			
			if(useDemoData){
				Debug.Log ("-------------loadDataFromStringList--------1------>> file : DEMO DATA");
				gameDataToParse = gameDataListForDemo;	
			}
			else
			{	
				Debug.Log ("-------------loadDataFromStringList--------1------>> file : " + "singlePlayerHeliGameData_" + PlayerNickName + "_"+ DropdownLevelsController.value);
				
				// Compiled builds read the list from the CompiledScriptableContainer resource by
				// gameLevel, and play mode loads it by gameLevel. The editor loads by the dropdown
				// index, which equals the level number only when saved levels run 0, 1, 2 without
				// gaps.
				if(CompiledGameMailMenu.isCompiledGame)
				{
					CompiledScriptableContainer container = (Resources.Load("CompiledScriptableContainer") as CompiledScriptableContainer);
					gameDataToParse = container.heligame[0].gameDataListsContainer[gameLevel].gameDataLists;
				}
				else if(BBStaticData.isGameForPlay)
				{
					gameDataToParse = ES2.LoadList<string>("singlePlayerHeliGameData_" + PlayerNickName + "_"+ gameLevel);
				}
				else
				{
					gameDataToParse = ES2.LoadList<string>("singlePlayerHeliGameData_" + PlayerNickName + "_"+ DropdownLevelsController.value);
				}
			}
			
			
			for(int t = 0; t < gameDataToParse.Count; t++)
			{
				// Records starting with '%' are settings and are handled in the second pass.
				if(gameDataToParse[t][0] != '%')
				{
					
					string[] tParse = gameDataToParse[t].Split('#');
					// tParse[0] is the slot number that popolateGame put in front of the sprite
					// name, and cleanData is the rest of the record from its first '#' on. For
					// example, "7#enemyTank#2#" gives slot 7 and "#enemyTank#2#".
					int slotToPut = int.Parse(tParse[0]);
					
					
					int startClean = gameDataToParse[t].IndexOf('#');
					string cleanData = gameDataToParse[t].Substring(startClean);
					
					
					
					
					Debug.Log("--------------------------->> cleanData : " + cleanData + " alldata : " + gameDataToParse[t]);	
					
					if(gameDataToParse[t].Contains("#static#" ))
					{
						
						// Static parts come from two palettes: the $1$ or $2$ marker picks the
						// panel, and a part is matched only on "#kind#index#", not on the whole
						// name.
						if(gameDataToParse[t].Contains("$1$" ))
						{
							Debug.Log("----#static#------------$1$----------->> : " + cleanData + " posToPut : " + slotToPut);
							
							BBDragHandler[] dragHandlers = GameObject.Find ("PanelStaticPartsPartsRoot_1_").GetComponentsInChildren<BBDragHandler>();
							foreach(BBDragHandler bb in dragHandlers)
							{
								
								string name2Controll = bb.gameObject.GetComponent<Image>().sprite.name;
								
								{
									if(name2Controll.Contains("#" + tParse[1] + "#" + tParse[2] + "#"))
									{
										Debug.Log("----tocheck-----GOTIT-------->> : " + name2Controll);
										
										GameObject goToll = bb.gameObject;
										GameObject slotToLoad = GameObject.Find("slot#players# (" + slotToPut + ")");
										
										goToll.transform.SetParent(slotToLoad.transform);
										goToll.transform.localPosition = Vector3.zero;
										// break stops at the first match, so each record moves
										// exactly one palette part.
										break;
									}	
								}
							}
							
							
							
							
						}
						
						if(gameDataToParse[t].Contains("$2$" ))
						{
							Debug.Log("----#static#------------$2$----------->> : " + cleanData + " posToPut : " + slotToPut);
							
							BBDragHandler[] dragHandlers = GameObject.Find ("PanelStaticPartsPartsRoot_2_").GetComponentsInChildren<BBDragHandler>();
							foreach(BBDragHandler bb in dragHandlers)
							{
								
								string name2Controll = bb.gameObject.GetComponent<Image>().sprite.name;
								
								{
									if(name2Controll.Contains("#" + tParse[1] + "#" + tParse[2]+"#"))
									{
										Debug.Log("----tocheck-----GOTIT-------->> : " + name2Controll);
										
										GameObject goToll = bb.gameObject;
										GameObject slotToLoad = GameObject.Find("slot#players# (" + slotToPut + ")");
										
										goToll.transform.SetParent(slotToLoad.transform);
										goToll.transform.localPosition = Vector3.zero;
										break;
									}	
								}
							}
							
							
							
							
						}
					}

					// Units are matched on the whole cleanData, and only the first matching part
					// is moved into the slot.
					if(gameDataToParse[t].Contains("#heliPlayer#" ))
					{
						BBDragHandler[] dragHandlers = GameObject.Find ("PanelPlayerAndEnemiesPartsRoot").GetComponentsInChildren<BBDragHandler>();
						
						foreach(BBDragHandler bb in dragHandlers)
						{
							
							string name2Controll = bb.gameObject.GetComponent<Image>().sprite.name;
							
							if(name2Controll.Contains(cleanData))
							{
								GameObject goToll = bb.gameObject;
								GameObject slotToLoad = GameObject.Find("slot#players# (" + slotToPut + ")");
								
								goToll.transform.SetParent(slotToLoad.transform);
								goToll.transform.localPosition = Vector3.zero;
								break;
							}	
							
						}
						
					}

					if(gameDataToParse[t].Contains("#enemyHeli#" ))
					{
						BBDragHandler[] dragHandlers = GameObject.Find ("PanelPlayerAndEnemiesPartsRoot").GetComponentsInChildren<BBDragHandler>();
						
						foreach(BBDragHandler bb in dragHandlers)
						{
							
							string name2Controll = bb.gameObject.GetComponent<Image>().sprite.name;
							
							if(name2Controll.Contains(cleanData))
							{
								GameObject goToll = bb.gameObject;
								GameObject slotToLoad = GameObject.Find("slot#players# (" + slotToPut + ")");
								
								goToll.transform.SetParent(slotToLoad.transform);
								goToll.transform.localPosition = Vector3.zero;
								break;
							}	
							
						}
						
					}
					
					if(gameDataToParse[t].Contains("#enemyTank#" ))
					{
						BBDragHandler[] dragHandlers = GameObject.Find ("PanelPlayerAndEnemiesPartsRoot").GetComponentsInChildren<BBDragHandler>();
						
						foreach(BBDragHandler bb in dragHandlers)
						{
							
							string name2Controll = bb.gameObject.GetComponent<Image>().sprite.name;
							
							if(name2Controll.Contains(cleanData))
							{
								GameObject goToll = bb.gameObject;
								GameObject slotToLoad = GameObject.Find("slot#players# (" + slotToPut + ")");
								
								goToll.transform.SetParent(slotToLoad.transform);
								goToll.transform.localPosition = Vector3.zero;
								break;
							}	
							
						}
						
					}
					
					if(gameDataToParse[t].Contains("#enemyturret#" ))
					{
						BBDragHandler[] dragHandlers = GameObject.Find ("PanelPlayerAndEnemiesPartsRoot").GetComponentsInChildren<BBDragHandler>();
						
						foreach(BBDragHandler bb in dragHandlers)
						{
							
							string name2Controll = bb.gameObject.GetComponent<Image>().sprite.name;
							
							if(name2Controll.Contains(cleanData))
							{
								GameObject goToll = bb.gameObject;
								GameObject slotToLoad = GameObject.Find("slot#players# (" + slotToPut + ")");
								
								goToll.transform.SetParent(slotToLoad.transform);
								goToll.transform.localPosition = Vector3.zero;
								break;
							}	
							
						}
						
					}
					
					
					
					
					
				}
				
			}
			
			
			//instantiate custom setting to right position
			
			
			for(int t = 0; t < gameDataToParse.Count; t++)
			{
				Debug.Log("data : " + gameDataToParse[t]);
				
				if(gameDataToParse[t][0] == '%')
				{
					// Splitting "%7%enemyTanksetting%<settings>" on '%' gives an empty cs[0], the
					// slot "7" in cs[1], the kind in cs[2] and the settings text in cs[3].
					string[] cs = gameDataToParse[t].Split('%');
					
					
					Debug.Log("splitted : " + cs[0] + " : " + cs[1] + " : " + cs[2] + " : " + cs[3]  );
					//collect customsettings and put into right slot a new game object with text components
					
					
					if(cs[2] == "playerHelisetting")
					{
						
						GameObject currentOnGameSlot  = GameObject.Find("slot#players# (" + cs[1] + ")");
						
						GameObject settingObject = new GameObject("playerHelisetting");
						settingObject.transform.SetParent (currentOnGameSlot.transform);
						
						Text settingText = settingObject.AddComponent<Text>();
						settingText.text = cs[3];
						
					}
					
					if(cs[2] == "enemyTanksetting")
					{
						GameObject currentOnGameSlot  = GameObject.Find("slot#players# (" + cs[1] + ")");
						
						
						GameObject settingObject = new GameObject("enemyTanksetting");
						settingObject.transform.SetParent (currentOnGameSlot.transform);
						
						Text settingText = settingObject.AddComponent<Text>();
						settingText.text = cs[3];
						
					}
					
					
					if(cs[2] == "enemyHelisetting")
					{
						GameObject currentOnGameSlot  = GameObject.Find("slot#players# (" + cs[1] + ")");
						
						
						GameObject settingObject = new GameObject("enemyHelisetting");
						settingObject.transform.SetParent (currentOnGameSlot.transform);
						
						Text settingText = settingObject.AddComponent<Text>();
						settingText.text = cs[3];
						
					}
					
					if(cs[2] == "enemyTurretsetting")
					{
						GameObject currentOnGameSlot  = GameObject.Find("slot#players# (" + cs[1] + ")");
						
						
						GameObject settingObject = new GameObject("enemyTurretsetting");
						settingObject.transform.SetParent (currentOnGameSlot.transform);
						
						Text settingText = settingObject.AddComponent<Text>();
						settingText.text = cs[3];
						
					}
					
				}				 
				
			}
			
			
			
			
			GameObject.Find("PanelGamePlayers").GetComponentInChildren<BBUIDragAndHide>().gotButtonController();
			setButtons(false,false,true,false);
		}
		
		/// <summary>
		/// Checks level keys 0 to 5 for the current nick and adds one option per existing level,
		/// labelled with its number. That count becomes both the id for the next new level and
		/// BBStaticData's total level count. With no level saved, only save-and-try and create stay
		/// enabled.
		/// </summary>
		private void setDropDownLevels()
		{
			
			
			int numberOfTotalLevels = 0;
			
			if(!DropdownLevelsController)
			{
				DropdownLevelsController = GameObject.Find("DropdownLevelsController").GetComponent<Dropdown>();	
			}
			
			for(int y = 0; y < 6; y ++)
			{  
				
				string toCheck = "singlePlayerHeliGameData_" + PlayerNickName + "_"+ y; 
				Debug.Log ("setDropDownLevels toCheck before check : " + toCheck);
				Debug.Log ("setDropDownLevels toCheck : " + toCheck);
				
				if(ES2.Exists(toCheck))
				{
					numberOfTotalLevels++;
					
					Debug.Log ("setDropDownLevels toCheck Exists : " + toCheck);
					Dropdown.OptionData newOpt = new Dropdown.OptionData();  
					newOpt.text = y.ToString();     
					DropdownLevelsController.options.Add (newOpt);
					
					GameObject.Find("ButtonDeleteLastLevel").GetComponent<Button>().interactable = true;
					
					GameObject.Find("ButtonDeleteLastLevel").GetComponent<BBUIButtonMessageForUUI>().enabled = true;
					
				}
				
			}
			
			if(DropdownLevelsController.options.Count < 1)
			{
				onCreateNewLevelId = 0;
				if(!BBStaticData.isGameForPlay)
				{	
					gameLevel = 0;	
				}
				
				setButtons(false,false,true,true);
			}else
			{
				onCreateNewLevelId = DropdownLevelsController.options.Count;
				
				// In play mode gameLevel keeps the value Awake took from BBStaticData.
				if(!BBStaticData.isGameForPlay)
				{
					gameLevel = 0;
				}
				
				DropdownLevelsController.value = 0;
				setButtons(true,true,true,true);
			}
			
			DropdownLevelsController.RefreshShownValue();
			GameObject.Find("TextNewLevelOnCreate").GetComponent<Text>().text = "On Create New Level Code = " + onCreateNewLevelId;
			GameObject.Find("TextWorkingOnLevel").GetComponent<Text>().text = "Working On Level Code = " + gameLevel;	
			BBStaticData.numberOfTotalLevelesPlayedForPlay = numberOfTotalLevels;
			
		}
		
		/// <summary>
		/// Downloads the file through ES2Web, saves it locally under the same name and passes the
		/// loaded image to retValue; on a download error retValue gets null instead.
		/// </summary>
		private IEnumerator getImageTexture(string _file,System.Action<Texture2D> retValue)
		{
			
			string myURL = "http://www.levelhost.example/apps/socialgameing/ES2.php?webfilename=" + _file;
			Debug.Log ("getImageTexture ---------->> : " + myURL);
			
			ES2Web web = new ES2Web(myURL);
			yield return StartCoroutine(web.Download());

			if( web.isError )
			{
				Debug.LogError( web.errorCode + ":" + web.error );
				retValue (null);
				yield break;
			}
			else
			{
				web.SaveToFile(_file);
			}
			
			retValue (ES2.LoadImage(_file));
		}
		
		
		
		/// <summary>
		/// Uploads every existing level list from 0 to 5, and a single upload without an error is
		/// enough to count as success. Then the icon, if saved locally, is uploaded and a game row
		/// pointing at level 0's key is inserted; the outcome is shown in TextMessageOnCommandView.
		/// </summary>
		private IEnumerator publishGame()
		{
			bool uploadFileSuccess = false;	

			// Here the nick comes straight from PlayerPrefs, not from PlayerNickName.
			string toCheckPrefix = "singlePlayerHeliGameData_" + PlayerPrefs.GetString("PlayerNickName") + "_";
			string gameType = "";
			string table = "";
			string personalIconFile = "";
			gameType = global::BBStaticData.GameType.HELY3D.ToString();
			table = "playersheli3dgame"; 
			personalIconFile = global::BBStaticData.GameType.HELY3D.ToString () + "_gameIcon_" + PlayerPrefs.GetString("PlayerNickName") + ".png";						
		
		
		for(int y = 0; y < 6; y ++)
		{
			
			string toCheck = toCheckPrefix + y;	
			
			Debug.Log ("tocheck : " + toCheck);
			
			if(ES2.Exists(toCheck))
			{
				
				List<string> fileSaved = ES2.LoadList<string>(toCheck);
				
				string myURL = "http://www.levelhost.example/apps/socialgameing/ES2.php?webfilename=" + toCheck;
				ES2Web web = new ES2Web(myURL + "&tag=" + toCheck);
				yield return StartCoroutine(web.Upload<string>(fileSaved));
				
				
				Debug.Log ("web.Upload : " + toCheck + " res : " + web.text + " web error : " + web.error);
				
				if(string.IsNullOrEmpty(web.error))
				{uploadFileSuccess = true;}
				
				
			}
			
		} 
			
			
			if(uploadFileSuccess)
			{
			
			if(ES2.Exists(personalIconFile))
			{
				Texture2D tex = ES2.LoadImage(personalIconFile);
				ES2Web web = new ES2Web("http://www.levelhost.example/apps/socialgameing/ES2.php?webfilename=" + personalIconFile);
				yield return StartCoroutine(web.UploadImage(tex));
				
				Debug.Log ("=========================== personalIconFile Result---> : http://www.levelhost.example/apps/socialgameing/ES2.php?webfilename=" + personalIconFile );
				
			}

			global::BBStaticData.PlayerGameTableAllRows allData;
			allData = default(global::BBStaticData.PlayerGameTableAllRows);
			allData.name = PlayerPrefs.GetString("PlayerNickName"); 
			allData.country = PlayerPrefs.GetString("countryCode"); 
			allData.description = string.Empty; 
			allData.es2FileIdentifier = toCheckPrefix + "0"; 
			allData.gameIcon = "NULL"; 
			allData.gameName = "HELI3D";
			allData.gameType = gameType; 
			allData.levelCode = "0"; 
			allData.sceneName = SceneManager.GetActiveScene().name; 
			allData.uniqueId = PlayerPrefs.GetString("iniqueIdentifier"); 
			allData.userIcon = "0";
			allData.isMultilevel = "0";

			
			// The insert runs as its own coroutine that publishGame does not wait for; the message
			// text is set from its callback.
			StartCoroutine (global::BBStaticData.insertNewToyWarGame(table,toCheckPrefix + "0",allData,(inserted) =>
			      {
				bool retvalue = inserted;	
				
				Debug.Log ("insertNewGame Result---> : " + retvalue);
				
				if(retvalue) 
				{
					Debug.Log ("PUBLISH GAME SUCCESS ...");
					GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text = "PUBLISH GAME SUCCESS ...";	
				}else
				{
					Debug.Log ("CREATE GAME FAIL Try Again...");
					GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text = "PUBLISH GAME FAIL ...";	
					GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().color = Color.red;	
					
				}
			}));
		
			}//end of if upload file is ok
			else
			{
				
				GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text = "FAIL To Publish, Try Again...";
				GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().color = Color.red;	
				
			}
		}
		
		/// <summary>
		/// Sends a delete for all six level keys, whether or not each was published, then starts
		/// removing the game row for level 0. "Done..." is written as soon as that removal has been
		/// started.
		/// </summary>
		private IEnumerator UNpublishGame()
			{

			for(int y = 0; y < 6; y ++)
			{
				
				string toCheck = "singlePlayerHeliGameData_" + PlayerPrefs.GetString("PlayerNickName") + "_"+ y; 
		
						
				string myURL = "http://www.levelhost.example/apps/socialgameing/ES2.php?webfilename=" + toCheck;
				ES2Web web = new ES2Web(myURL + "&tag=" + toCheck);
				yield return StartCoroutine(web.Delete());
				
				Debug.Log ("web.Delete : " + toCheck + " res : " + web.text + " web error : " + web.error);
				GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text = "Try To UnPublish : " + toCheck;
				
			} 
		
				global::BBStaticData.GameType gt = global::BBStaticData.GameType.HELY3D;
				StartCoroutine(global::BBStaticData.deleteToyWarGame(gt, PlayerPrefs.GetString("PlayerNickName"),0));
			
				GameObject.Find("TextMessageOnCommandView").GetComponent<Text>().text = "Done...";

			yield break;
	}
}

}
