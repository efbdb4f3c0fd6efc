/*
 * Drives a Unity scene that switches between building a level through a text console and playing
 * it, chosen by BBStaticData.currentGameIsForPlay. In develop mode, typed commands go to
 * BBSoketServerSimulator; replies come back through gotServerMessage, which hands the cleaned
 * payload to BBProtocolController and shows the text in a rolling on-screen log. Start builds
 * currentGamePostFixIdentifier, the suffix that names every save file the build step checks.
 * Playing turns the protocol controller's '#'-separated enemy entries into spawned enemies over
 * their placeholders, and counts the enemies still alive to decide victory and the next level.
 * Building merges the saved lists into one stored list per level, and publishing merges the builds
 * by level and uploads them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BBGameController : MonoBehaviour {
	
	/// <summary>
	/// Played once for each death report while enemies remain; victoryClip plays once, when the
	/// tagged enemy count reaches zero.
	/// </summary>
	public AudioClip enemyDieClip;
	public AudioClip victoryClip;

	public GameObject PanelStartingHelp;
	public GameObject messageOnStart;
	public GameObject mobileController;
	public GameObject ScrollViewAllCommand;
	public GameObject ScrollViewDetailCommands;
	/// <summary>
	/// Collected once in Awake, because FindGameObjectsWithTag only returns active objects: after
	/// playeGame deactivates them, this array is the only way Stop can turn them back on.
	/// </summary>
	private GameObject[] objectToHideOnPlay;
	public GameObject canvasDevelop;
	public GameObject generalHelpPlanel;
	[HideInInspector]
	public string currentGamePostFixIdentifier = string.Empty;
	public int levelCode;
	public bool usePlayerWithCam;
	public GameObject PlayerGO;
	public GameObject cameraPlayer;
	[HideInInspector]
	public Text TextBulletClip;
	[HideInInspector]
	public Text TextBulletleft;
	[HideInInspector]
	public Text TextWeaponSelected;
	public InputField InputFieldSendMessage;
	/// <summary>
	/// In develop mode Start replaces each element with the Text found under the name
	/// "TextReceiveLog_" plus its index; the array length is also the log's capacity.
	/// </summary>
	public Text[] textmessagesList;

	public GameObject DevelopPanel;
	public Slider SliderMoveVertical;
	public GameObject cameraDevelop;
	private BBProtocolController _BBProtocolController;

	public GameObject enemyPrefab;
	public GameObject enemyTankPrefab;
	public GameObject enemyHeliPrefab;

	public Text TextEnemyNumber;

	public GameObject PanelViewInPlayGame;
	public GameObject PanelViewInPlayGameStandAlone;
	private Button ButtonHidePanel;
	private Button ButtonPlayGamePanel;
	private Button ButtonViewScenePanel;

	public bool useDefaultDataForTesting;

	private GameObject ImageClosestEnemyDirection;
	private GameObject ImageClosestEnemyDirectionPlayer;
	private Text TextClosestEnemyAngle;
	private GameObject enemyFinder;

	public GUITexture fadeScreen;
	
	public GameObject PanelStandAloneCommandInfo;

	public GameObject PanelPlayerDie;
	public GameObject PanelPlayerWon;

	public GameObject cameraGameOver;

	public GameObject[] GObjectToActivateWithPlayer;

	public GameObject dragButtonsPanelImage;
	/// <summary>
	/// Captured in Start so that showing the console again can put the draggable standalone panel
	/// back where it began.
	/// </summary>
	public Vector3 dragButtonsPanelImageStartPosition;

	private bool wantTestDownload;

	/// <summary>
	/// Latch set on victory so later death reports are ignored; Stop clears it for the next run.
	/// </summary>
	private bool gameIsOver;

	// Hidden while playing and shown again on Stop.
	private GameObject canvasOnScene;

	public float fadeSpeed = 1.5f;

	/// <summary>
	/// Stays true until the fade texture is nearly transparent; Update calls StartScene only while
	/// it is true and the game is in play mode.
	/// </summary>
	bool sceneStarting = true;

	/// <summary>
	/// sendMessage passes text to the BBSoketServerSimulator component only while this is set; in
	/// that mode Start also tints the connection indicator green.
	/// </summary>
	public bool useFakeSocketServer = true;

	/// <summary>
	/// Rebuilt from scratch each time executeLocalBuild passes its readiness check, then saved as
	/// one list.
	/// </summary>
	List<string>completeBuilList = new List<string>();
	List<string>completeBuilNamesList = new List<string>();

	/// <summary>
	/// Log lines kept oldest first, never more than textmessagesList.Length of them; the display
	/// shows them newest first.
	/// </summary>
	List<string>messagesFromServerList = new List<string>();

	/// <summary>
	/// Each call moves the alpha a fixed fraction of the remaining way to zero, so it never quite
	/// reaches zero: at fadeSpeed 1.5 and 60 frames a second the fraction is 0.025, taking alpha 1
	/// to 0.975, then to about 0.951.
	/// </summary>
	private void FadeToClear()
	{
		// Lerp the colour of the texture between itself and transparent.
		fadeScreen.color = Color.Lerp(fadeScreen.color, Color.clear, fadeSpeed * Time.deltaTime);
	}

	/// <summary>
	/// One fade step per frame; because the lerp only approaches zero, the 0.05 threshold is what
	/// ends the fade.
	/// </summary>
	private void StartScene ()
	{
		// Fade the texture to clear.
		FadeToClear();
		
		// If the texture is almost clear...
		if(fadeScreen.color.a <= 0.05f)
		{
			// ... set the colour to clear and disable the GUITexture.
			fadeScreen.color = Color.clear;
			// Disabling the texture stops it drawing, and clearing sceneStarting stops Update from
			// calling this again.
			fadeScreen.enabled = false;
			
			// The scene is no longer starting.
			sceneStarting = false;
		}
	}

	/// <summary>
	/// Restores the saved tilt factor, decides whether the starting help shows, sizes the fade
	/// cover for play mode and gathers the objects to hide during play while they are still active.
	/// </summary>
	void Awake ()
	{	
		// The key is written by onSliderTiltValueChange whenever the tilt slider moves.
		if(PlayerPrefs.HasKey("deviceTiltFactor"))
		{
			BBStaticData.tiltValue = PlayerPrefs.GetFloat("deviceTiltFactor");
		}
		
		// Only the key's presence matters; gotGenericButton stores it when the "don't show again"
		// toggle is on.
		if(PlayerPrefs.HasKey("FPSToggleDontShowAgainStartingHelp"))
		{
			PanelStartingHelp.SetActive(false);
		}
		else
		{
			PanelStartingHelp.SetActive(true);
		}
		
		// Play mode hides the help whatever the saved choice is.
		if(BBStaticData.currentGameIsForPlay)
		{
			PanelStartingHelp.SetActive(false);
		}

		if(BBStaticData.currentGameIsForPlay)
		{
			fadeScreen.gameObject.SetActive (true);
			
			// Stretches the fade texture over the whole screen at its size when Awake runs.
			fadeScreen.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
		}

		// Must run before play deactivates these objects, since tag lookups skip inactive ones.
		objectToHideOnPlay = GameObject.FindGameObjectsWithTag("toHideOnPlay");
	}

	string getCurrentlevelCodeForPlay()
	{
		string retMulti = string.Empty;
		
		return retMulti;
	}

	/// <summary>
	/// Shows a one-time developer message, then sets the game type, level code and save-file
	/// suffix, and finally starts play or prepares the console. The suffix must be ready before any
	/// build or level file lookup.
	/// </summary>
	void Start ()
	{
		// The message arrives through a callback; it is shown only once per session (the static
		// flag) and only if longer than three characters, and the panel is destroyed after 8
		// seconds.
		if(!BBStaticData.currentGameIsForPlay)
		{
			StartCoroutine(BBStaticData.getGeneralInfo(BBStaticData.GeneralInfoMessage.devMessage, (string value) => {

				if(value != null && !BBStaticData.alreadyShowedDevMessage && value.Length > 3)
				{
					messageOnStart.SetActive(true);
					messageOnStart.transform.Find("TextMessage").GetComponent<Text>().text = value;
					Destroy(messageOnStart, 8f);

					BBStaticData.alreadyShowedDevMessage = true;
				}
			}));
		}

		// Stored so gotButtonHideDevelopPanel can restore the panel after it has been dragged.
		dragButtonsPanelImageStartPosition = PanelViewInPlayGameStandAlone.GetComponent<RectTransform>().position;

		Debug.Log("---------------->> IS MULTILEVEL --> : " + PlayerPrefs.GetInt("isMultilevelGame") + " max level PlayerPrefs : "+ PlayerPrefs.GetInt("multilevelMaxLev") + " BBStaticData.numberOfLevelsOnPlayOtherGame : " + BBStaticData.numberOfLevelsOnPlayOtherGame);

		if(useFakeSocketServer)
		{
			GameObject.Find("ImageConnect").GetComponent<Image>().color = Color.green;

		}

		BBStaticData.gameType = BBStaticData.creatingGameType;
		levelCode = BBStaticData.creatinglevelCode;

		// A nick shorter than three characters is replaced by the one saved in PlayerPrefs before
		// it goes into the suffix.
		string toUseNick = BBStaticData.currentPlayerNick;
		if(toUseNick.Length < 3)
		{
			toUseNick = PlayerPrefs.GetString("PlayerNickName");
		}

		// Testing mode fixes the suffix to the loaded scene, type FPS and level 0, and takes the
		// nick from PlayerPrefs.
		if(useDefaultDataForTesting)
		{
			currentGamePostFixIdentifier = "_"+ Application.loadedLevelName + "_FPS_0_" + "BBGameOne_" + PlayerPrefs.GetString("PlayerNickName");
			BBStaticData.currentPlayerNick = PlayerPrefs.GetString("PlayerNickName");
		}
		else
		{
			// Level slot for single-level suffixes; multilevel play uses the current multilevel
			// level instead.
			string tmpLevelcode = BBStaticData.creatinglevelCode.ToString();

			// In play mode the suffix is first used to find the general settings list. If that
			// file is missing, or it has no entry longer than three characters containing
			// "isMultilevelGame", currentGamePostFixIdentifier keeps its previous value.
			if(BBStaticData.currentGameIsForPlay)
			{
				string toUseSuffix = "_" + BBStaticData.currentScenename + "_" +
					BBStaticData.creatingGameType + "_" +
						tmpLevelcode + "_" +
							BBStaticData.currentGameName + "_" +
								toUseNick;

				
				if(ES2.Exists(BBStaticData.getGeneralSettingsListFileName () + toUseSuffix))
				{
					List <string> tmpList = ES2.LoadList<string>(BBStaticData.getGeneralSettingsListFileName () + toUseSuffix);

					string tmpListCheckForMultilevel = string.Empty;
					// Takes the first matching entry only; it is read as "name#flag#count", so it
					// needs at least three '#'-separated parts, e.g. "isMultilevelGame#1#3".
					foreach(string str in tmpList)
					{
						Debug.Log("tmpListCheckForMultilevel ++++++++++++++++++++++++++++++++++++++++++++++++++ >>> : " + str);
						
						if(str.Contains("isMultilevelGame"))
						{				
							tmpListCheckForMultilevel = str;
							break;
						}
					}

					if(tmpListCheckForMultilevel.Length > 3)
					{
						string[] splittedMultilevel = tmpListCheckForMultilevel.Split ('#');

						// Any flag other than "0" marks a multilevel game; "0" falls to the
						// single-level suffix below.
						if(splittedMultilevel[1] != "0")
						{
							int numOfMultLevels = int.Parse(splittedMultilevel[2]);

							if(BBStaticData.playingOtherGame)
							{
								// Stores the highest zero-based level index: with 3 levels this
								// gives 2, and gotEnemyDieOnGameController then offers "Next
								// Level" after levels 0 and 1 and "Close" after level 2.
								BBStaticData.currentMultilevelTotalLevels = BBStaticData.numberOfLevelsOnPlayOtherGame - 1;
							}
							else
							{
								BBStaticData.currentMultilevelTotalLevels = PlayerPrefs.GetInt("multilevelMaxLev");
							}
							
							
							Debug.Log("tmpListCheckForMultilevel ++++++++++++++++++++++++++ BBStaticData.currentMultilevelTotalLevels++++++++++++++++++++++++ >>> : " + BBStaticData.currentMultilevelTotalLevels);

							// Both branches build the same form: the level slot holds
							// currentMultilevelLevel (0 on the first level), so each level of a
							// multilevel game reads its own files.
							if(BBStaticData.currentMultilevelLevel == 0)
							{
								currentGamePostFixIdentifier = "_" + BBStaticData.currentScenename + "_" +
									BBStaticData.creatingGameType + "_" +
										0 + "_" +
											BBStaticData.currentGameName + "_" +
												toUseNick;

							}
							else
							{

								currentGamePostFixIdentifier = "_" + BBStaticData.currentScenename + "_" +
									BBStaticData.creatingGameType + "_" +
										BBStaticData.currentMultilevelLevel + "_" +
											BBStaticData.currentGameName + "_" +
												toUseNick;
							}

						}
						else
						{
							currentGamePostFixIdentifier = "_" + BBStaticData.currentScenename + "_" +
								BBStaticData.creatingGameType + "_" +
									tmpLevelcode + "_" +
										BBStaticData.currentGameName + "_" +
											toUseNick;
						}
					}
					else
					{

					}
				}
			}
			else
			{
				// Develop mode always ends with the suffix built from the creating level code. If
				// the settings mark the game as multilevel, it also records part 2 of the entry as
				// the total, e.g. "isMultilevelGame#1#3" gives 3; otherwise the total keeps its
				// earlier value.
				string toUseSuffix = "_" + BBStaticData.currentScenename + "_" +
					BBStaticData.creatingGameType + "_" +
						tmpLevelcode + "_" +
							BBStaticData.currentGameName + "_" +
								toUseNick;

				if(ES2.Exists(BBStaticData.getGeneralSettingsListFileName () + toUseSuffix))
				{
					List <string> tmpList = ES2.LoadList<string>(BBStaticData.getGeneralSettingsListFileName () + toUseSuffix);

					string tmpListCheckForMultilevel = string.Empty;
					foreach(string str in tmpList)
					{
						Debug.Log("tmpListCheckForMultilevel ++++++++++++++++++++++++++++++++++++++++++++++++++ >>> : " + str);
						
						if(str.Contains("isMultilevelGame"))
						{				
							tmpListCheckForMultilevel = str;
							break;
						}
					}

					if(tmpListCheckForMultilevel.Length > 3)
					{
						string[] splittedMultilevel = tmpListCheckForMultilevel.Split ('#');

						if(splittedMultilevel[1] != "0")
						{
							int numOfMultMaxLevels = int.Parse(splittedMultilevel[2]);
							BBStaticData.currentMultilevelTotalLevels = numOfMultMaxLevels;
						}
					}

					currentGamePostFixIdentifier = "_" + BBStaticData.currentScenename + "_" +
						BBStaticData.creatingGameType + "_" +
							tmpLevelcode + "_" +
								BBStaticData.currentGameName + "_" +
									toUseNick;
					
					Debug.Log("tmpListCheckForMultilevel ++++++++++++++++++++++currentGamePostFixIdentifier++++++++++++++++++++++++++++ >>> : " + currentGamePostFixIdentifier);

				}
				else
				{
					currentGamePostFixIdentifier = "_" + BBStaticData.currentScenename + "_" +
						BBStaticData.creatingGameType + "_" +
							tmpLevelcode + "_" +
								BBStaticData.currentGameName + "_" +
									toUseNick;

				}
			}
		}

		Debug.Log ("--------------------------->>>[BBGameController][Start]----> : " + currentGamePostFixIdentifier + " BBStaticData.currentGameIsForPlay : "+ BBStaticData.currentGameIsForPlay);

		// Play mode only needs the protocol controller before playGameAtStart; develop mode also
		// needs the console buttons and log Texts.
		if(BBStaticData.currentGameIsForPlay)
		{
			_BBProtocolController = GetComponent<BBProtocolController>();

			StartCoroutine(playGameAtStart());
		}
		else
		{
			ButtonHidePanel = GameObject.Find("ButtonHidePanel").GetComponent<Button>();
			ButtonViewScenePanel = GameObject.Find("ButtonViewScenePanel").GetComponent<Button>();

			_BBProtocolController = GetComponent<BBProtocolController>();
			
			// Each index needs an active object named "TextReceiveLog_" plus that index, as
			// GameObject.Find skips inactive ones.
			for(int x = 0; x < textmessagesList.Length; x++)
			{
				textmessagesList[x] = GameObject.Find("TextReceiveLog_"+ x).GetComponent<Text>();
			}
			
			InputFieldSendMessage.Select();
			InputFieldSendMessage.ActivateInputField();
			
			// The startup line goes through sendMessage like a typed command, so it reaches the
			// simulator and the input stays focused.
			InputFieldSendMessage.text = "[INFO]-> Development Started";
			sendMessage(InputFieldSendMessage.text);
		}
	}
	
	/// <summary>
	/// Returns the XZ offset of pos from this object, with z stored in y: pos (5,0,3) with this
	/// object at (1,0,1) gives (4,2).
	/// </summary>
	Vector2 ConvertToNavPosition( Vector3 pos ) {
		Vector2 retVal;
		retVal.x = pos.x - transform.position.x;
		retVal.y = pos.z - transform.position.z;
		return retVal;
	}
	
    /// <summary>
    /// Drives the fade in play mode and handles keyboard input in either mode: Return sends the
    /// trimmed input text, and Cancel or Escape goes back through the loading scene.
    /// </summary>
    void Update ()
	{
		if(sceneStarting && BBStaticData.currentGameIsForPlay)
		{
			StartScene();
		}

		if(Input.GetKeyDown(KeyCode.Return))
		{
			Debug.Log("gotReturn-------------------------------------------->>>>>>>>>>>");
			string toSendMessage = InputFieldSendMessage.text.Trim();
			sendMessage(toSendMessage);
		}
		if (CrossPlatformInputManager.GetButtonDown("Cancel"))
		{
			BBStaticData.sceneToLoad = "MainMenu";
			// sceneToLoad is set before the switch to the scene named "loading".
			Application.LoadLevel("loading");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			BBStaticData.sceneToLoad = "MainMenu";
			Application.LoadLevel("loading");
		}
	}
	

	/// <summary>
	/// message[0] is the line shown in the log and message[1] the payload for the protocol
	/// controller; both elements must be present.
	/// </summary>
	public void gotServerMessage(string [] message)
	{
		string cleanMessage = string.Empty;

		// Counts every character below a space anywhere in the payload, then drops each of them,
		// so "\r\nCMD" and "CMD\r\n" both become "CMD".
		int numOfNonStandardChars = 0;
		for(int x=0; x < message[1].Length; x++)
		{
			if(message[1][x] < ' ')
			{
				numOfNonStandardChars++;
			}
		}

		if(numOfNonStandardChars > 0)
		{
			cleanMessage = System.Text.RegularExpressions.Regex.Replace(message[1], @"[\x00-\x1F]", "");
		}
		else
		{
			cleanMessage = message[1];
		}

		// The protocol controller gets the cleaned payload before the log is updated.
		_BBProtocolController.gotProtocolMessage(cleanMessage);

		// When every display slot is used, the oldest line is dropped so the list never grows past
		// the number of Texts.
		if(messagesFromServerList.Count == textmessagesList.Length)
		{
			messagesFromServerList.RemoveAt(0);
		}

		messagesFromServerList.Add(message[0]);
		
		// Writes newest first: with lines [a, b, c], slot 0 shows c, slot 1 b, slot 2 a. Colour
		// follows the first keyword found in the order ERROR, SUCCESS, WARNING, so "[SUCCESS] with
		// WARNING" is green.
		int decr = messagesFromServerList.Count -1;
		for(int t=0; t < messagesFromServerList.Count; t++)
		{
			textmessagesList[t].text =  messagesFromServerList[decr];
			if(textmessagesList[t].text.Contains("ERROR"))
			{
				textmessagesList[t].color = Color.red;
			}
			else if(textmessagesList[t].text.Contains("SUCCESS"))
			{
				textmessagesList[t].color = Color.green;
			}
			else if(textmessagesList[t].text.Contains("WARNING"))
			{
				textmessagesList[t].color = Color.yellow;
			}
			else
			{
				textmessagesList[t].color = Color.white;
			}

			decr--;
		}
	}

	/// <summary>
	/// Adds a local status line to the same rolling log as gotServerMessage, without sending
	/// anything to the protocol controller; the build and publish steps report through it.
	/// </summary>
	public void gotInfomessage(string message)
	{
		if(messagesFromServerList.Count == textmessagesList.Length)
		{
			messagesFromServerList.RemoveAt(0);
		}
		
		messagesFromServerList.Add(message);
		
		int decr = messagesFromServerList.Count -1;
		for(int t=0; t < messagesFromServerList.Count; t++)
		{
			textmessagesList[t].text =  messagesFromServerList[decr];
			if(textmessagesList[t].text.Contains("ERROR"))
			{
				textmessagesList[t].color = Color.red;
			}
			else if(textmessagesList[t].text.Contains("SUCCESS"))
			{
				textmessagesList[t].color = Color.green;
			}
			else if(textmessagesList[t].text.Contains("WARNING"))
			{
				textmessagesList[t].color = Color.yellow;
			}
			else
			{
				textmessagesList[t].color = Color.white;
			}
			
			decr--;
		}
	}

	/// <summary>
	/// Sends a console line to the simulator and refocuses the input field. Both branches hand over
	/// val as given, whether or not it starts with a space.
	/// </summary>
	public void sendMessage(string val)
	{
		string tmpSval = string.Empty;


		bool isCleanMessage = false;
		// The condition can only hold at c == 0, so only the first character is ever tested; an
		// empty string skips the loop.
		for(int c = 0; c < val.Length; c++)
		{			
			if(val[0] == ' ' && c == 0)
			{
				tmpSval = val.Remove(0, 1);
				isCleanMessage = true;
				break;
			}
		}
		
		if(isCleanMessage)
		{
			if(useFakeSocketServer)
			{
				GetComponent<BBSoketServerSimulator>().gotSocketMessage(this, val);
			}
			else
			{
			}
		}
		else
		{
			if(useFakeSocketServer)
			{
				GetComponent<BBSoketServerSimulator>().gotSocketMessage(this, val);
			}
			else
			{
			}
		}
		
		// Refocusing keeps the field ready for the next command without clicking it.
		InputFieldSendMessage.Select();
		InputFieldSendMessage.ActivateInputField();
	}

	/// <summary>
	/// Trims the field's text and sends it to the simulator. After Trim the first character is
	/// never a space, so the trimmed text always goes through the else branch.
	/// </summary>
	public void sendMessage(InputField val)
	{
		string tmpSval = val.text.Trim();

		string cleanMessage = string.Empty;
		bool isCleanMessage = false;
		for(int c = 0; c < tmpSval.Length; c++)
		{			
			if(tmpSval[0] == ' ' && c == 0)
			{
				cleanMessage = tmpSval.Remove(0, 1);
				isCleanMessage = true;
				break;
			}
		}

		if(isCleanMessage)
		{
			if(useFakeSocketServer)
			{
			GetComponent<BBSoketServerSimulator>().gotSocketMessage(this, tmpSval);
			}
			else
			{
			}
		}
		else
		{
			if(useFakeSocketServer)
			{
				GetComponent<BBSoketServerSimulator>().gotSocketMessage(this, tmpSval);
			}
			else
			{
			}
		}
		
		InputFieldSendMessage.Select();
		InputFieldSendMessage.ActivateInputField();
	}


	/// <summary>
	/// Dispatches UI buttons by the clicked object's name; names not listed do nothing.
	/// </summary>
	public void gotGenericButton(GameObject _go)
	{
		switch(_go.name)
		{
		case "ButtonGameOverGoToMainMenu":

			// The label is set by gotEnemyDieOnGameController, which has already advanced
			// currentMultilevelLevel, so reloading the scene lets Start build the next level's
			// suffix.
			if(_go.transform.Find("Text").GetComponent<Text>().text == "Next Level")
			{				
				BBStaticData.sceneToLoad = SceneManager.GetActiveScene().name;
				SceneManager.LoadScene("loading");
			}
			else
			{
				Application.LoadLevelAsync("MainMenu");
			}

			break;
		case "ButtonBuildGame":
			
			gotBuildGame();
			
			break;

		case "ButtonCloseStartingHelp":
			
			// Stores the key that Awake checks; its value is not read.
			if(GameObject.Find("ToggleDontShowAgainStartingHelp").GetComponent<Toggle>().isOn)
			{
				PlayerPrefs.SetString("FPSToggleDontShowAgainStartingHelp", "X");
			}
			
			PanelStartingHelp.SetActive(false);
			break;

		case "ButtonNOWantBuyOnAskPanel":
			
			_BBProtocolController.panelAskForBuy.SetActive(false);
			break;

		case "ButtonYESWantBuyOnAskPanel":

			BBStaticData.sceneToLoad = "IapScene";
			Application.LoadLevel("loading");

			break;
		}
	}

	/// <summary>
	/// Toggles the console. Hiding it keeps only the hide button usable and shows the drag handle;
	/// showing it re-enables both buttons, hides the handle and puts the standalone panel back at
	/// its start position.
	/// </summary>
	public void gotButtonHideDevelopPanel(GameObject _go)
	{
		if(DevelopPanel.activeSelf)
		{
			DevelopPanel.SetActive(false);
			_go.transform.FindChild("Text").GetComponent<Text>().text= "Show Console";
			setButtons(true, false, false);

			dragButtonsPanelImage.SetActive(true);
		}
		else
		{
			DevelopPanel.SetActive(true);
			_go.transform.FindChild("Text").GetComponent<Text>().text ="Hide Console";
			setButtons(true, true, true);


			dragButtonsPanelImage.SetActive(false);
			PanelViewInPlayGameStandAlone.GetComponent<RectTransform>().position = dragButtonsPanelImageStartPosition;
		}
	}

	/// <summary>
	/// Starts a play run. It places and activates the player, spawns an enemy over each placeholder
	/// listed in enemyCreatedList, and hides the editing objects. After two seconds it makes the
	/// first enemy count, which ends the game at once if none are tagged "enemy".
	/// </summary>
	IEnumerator playeGame()
	{
		PanelViewInPlayGame.SetActive(true);

		yield return new WaitForEndOfFrame();


		// The player starts where the protocol controller recorded it, and the editing marker for
		// the player is hidden.
		PlayerGO.transform.position = _BBProtocolController.playerPosition;
		_BBProtocolController.playerMeshRenderer.enabled = false;
		
		activatePlayer(true);
		
		mobileController.SetActive(true);
		
		//enemies
		foreach(string str in  _BBProtocolController.enemyCreatedList)
		{
			if(!str.Contains ("tank") && !str.Contains("helicopter"))
			{
				string [] enemyInfo = str.Split('#');

				GameObject tmpEnemyPosGO = GameObject.Find("fakeCharacterEnemyBody_" + enemyInfo[1]);

				GameObject tmpEnemyGO = Instantiate(enemyPrefab, tmpEnemyPosGO.transform.position, Quaternion.identity);

				// Weapon, movement or colour words not listed here leave the prefab's own setting.
				switch(enemyInfo[2])
				{
				case "rpg":
					tmpEnemyGO.GetComponent<BBEnemyControllerNew>()._WeaponToUse = BBEnemyControllerNew.WeaponToUse.RPG;
					break;
				case "rifle":
					tmpEnemyGO.GetComponent<BBEnemyControllerNew>()._WeaponToUse = BBEnemyControllerNew.WeaponToUse.M16;
					break;
				case "gun":
					tmpEnemyGO.GetComponent<BBEnemyControllerNew>()._WeaponToUse = BBEnemyControllerNew.WeaponToUse.Gun;
					break;
				}


				switch(enemyInfo[4])
				{
				case "walk":
					tmpEnemyGO.GetComponent<BBEnemyControllerNew>()._moveingMode = BBEnemyControllerNew.MoveingMode.walk;
					break;
				case "run":
					tmpEnemyGO.GetComponent<BBEnemyControllerNew>()._moveingMode = BBEnemyControllerNew.MoveingMode.run;
					break;
				case "stopped":
					tmpEnemyGO.GetComponent<BBEnemyControllerNew>()._moveingMode = BBEnemyControllerNew.MoveingMode.stopped;
					break;
				}
				
				switch(enemyInfo[3])
				{
				case "red":

					Material tmpRedMat = Resources.Load("enemyMat_red") as Material;
					// sharedMaterial swaps the material asset on the "marine" child's renderer
					// rather than creating a per-renderer copy.
					tmpEnemyGO.transform.FindChild("marine").GetComponent<SkinnedMeshRenderer>().sharedMaterial = tmpRedMat;

					break;
				case "blue":

					Material tmpBlueMat = Resources.Load("enemyMat_blue") as Material;
					tmpEnemyGO.transform.FindChild("marine").GetComponent<SkinnedMeshRenderer>().sharedMaterial = tmpBlueMat;

					break;
				case "green":

					Material tmpGreenMat = Resources.Load("enemyMat_green") as Material;
					tmpEnemyGO.transform.FindChild("marine").GetComponent<SkinnedMeshRenderer>().sharedMaterial = tmpGreenMat;

					break;
				case "yellow":

					Material tmpYellowMat = Resources.Load("enemyMat_yellow") as Material;
					tmpEnemyGO.transform.FindChild("marine").GetComponent<SkinnedMeshRenderer>().sharedMaterial = tmpYellowMat;

					break;
				case "orange":

					Material tmpOrangeMat = Resources.Load("enemyMat_orange") as Material;
					tmpEnemyGO.transform.FindChild("marine").GetComponent<SkinnedMeshRenderer>().sharedMaterial = tmpOrangeMat;

					break;
				case "white":

					Material tmpWhiteMat = Resources.Load("enemyMat_white") as Material;
					tmpEnemyGO.transform.FindChild("marine").GetComponent<SkinnedMeshRenderer>().sharedMaterial = tmpWhiteMat;

					break;
				}

				// Runs after _WeaponToUse has been assigned above.
				tmpEnemyGO.GetComponent<BBEnemyControllerNew>().setWaepon();

				// Hides the placeholder soldier; Stop in gotButtonPlayGame turns it back on.
				GameObject tmpMarine = tmpEnemyPosGO.transform.Find("marine").gameObject;
				tmpMarine.GetComponent<MeshRenderer>().enabled = false;		

				// DontRequireReceiver means an enemy without a _startMove method raises no error.
				tmpEnemyGO.SendMessage("_startMove", SendMessageOptions.DontRequireReceiver);
			}
			else if(str.Contains ("tank"))
			{
				// Vehicle entries read "x#id#color#shootFrequence"; part 3 must parse as a float,
				// and each tank gets a random navigation speed between 0.5 and 1.5.
				string [] enemyInfo = str.Split('#');				
				GameObject tmpEnemyPosGO = GameObject.Find("fakeTankEnemyBody_" + enemyInfo[1]);				
				GameObject tmpEnemyGO = Instantiate(enemyTankPrefab, tmpEnemyPosGO.transform.position, Quaternion.identity);

				tmpEnemyGO.GetComponent<BBTankController>().shootFrequence = float.Parse(enemyInfo[3]);
				tmpEnemyGO.GetComponent<BBTankController>().navController.speed = UnityEngine.Random.Range(0.5f, 1.5f);

				string col = enemyInfo[2];
				
				Material _tmpMat = null;
				switch(col)
				{
				case "blue":					
					_tmpMat = Resources.Load("Game-Concept-04-Blue") as Material;					
					break;
				case "green":					
					_tmpMat = Resources.Load("Game-Concept-04-Green") as Material;					
					break;
				case "orange":					
					_tmpMat = Resources.Load("Game-Concept-04-Orange") as Material;					
					break;
				case "red":					
					_tmpMat = Resources.Load("Game-Concept-04-Red") as Material;					
					break;
				case "white":					
					_tmpMat = Resources.Load("Game-Concept-04-White") as Material;
					break;
				case "yellow":					
					_tmpMat = Resources.Load("Game-Concept-04-Yellow") as Material;					
					break;
				}
				
				// Every MeshRenderer under the vehicle gets the same material.
				MeshRenderer[] tmpMeshRD = tmpEnemyGO.GetComponentsInChildren<MeshRenderer>();
				foreach(MeshRenderer _mD in tmpMeshRD)
				{
					_mD.sharedMaterial = _tmpMat;
				}

			}
			
			else if(str.Contains ("helicopter"))
			{
				Debug.Log("enemyCreatedList FOR HELICOPTER -> : " + str);

				string [] enemyInfo = str.Split('#');				
				// Helicopters use the same BBTankController as tanks, with a slower random speed
				// between 0.3 and 1.
				GameObject tmpEnemyPosGO = GameObject.Find("fakehelicopterEnemy_" + enemyInfo[1]);				
				GameObject tmpEnemyGO = Instantiate(enemyHeliPrefab, tmpEnemyPosGO.transform.position, Quaternion.identity);
				
				tmpEnemyGO.GetComponent<BBTankController>().shootFrequence = float.Parse(enemyInfo[3]);
				tmpEnemyGO.GetComponent<BBTankController>().navController.speed = UnityEngine.Random.Range(0.3f, 1f);
				
				string col = enemyInfo[2];
				
				Material _tmpMat = null;
				switch(col)
				{
				case "blue":					
					_tmpMat = Resources.Load("Game-Concept-01-Blue") as Material;					
					break;
				case "green":					
					_tmpMat = Resources.Load("Game-Concept-01-Green") as Material;					
					break;
				case "orange":					
					_tmpMat = Resources.Load("Game-Concept-01-Orange") as Material;					
					break;
				case "red":					
					_tmpMat = Resources.Load("Game-Concept-01-Red") as Material;					
					break;
				case "white":					
					_tmpMat = Resources.Load("Game-Concept-01-White") as Material;
					break;
				case "yellow":					
					_tmpMat = Resources.Load("Game-Concept-01-Yellow") as Material;					
					break;
				}
				
				MeshRenderer[] tmpMeshRD = tmpEnemyGO.GetComponentsInChildren<MeshRenderer>();
				foreach(MeshRenderer _mD in tmpMeshRD)
				{
					_mD.sharedMaterial = _tmpMat;

					Debug.Log("renderer-----------on tank on play->> : " + _mD.name + " : "+ _tmpMat.name + " toFind 2 : " + enemyInfo[2] );
				}
			}
		}

		enemyFinder = GameObject.Find("DinoFinder");
		ImageClosestEnemyDirection = GameObject.Find("ImageClosestDinoDirection");
		ImageClosestEnemyDirectionPlayer = GameObject.Find("ImageClosestDinoDirectionPlayer");
		
		// Provisional count including every entry; the tagged count replaces it two seconds later.
		TextEnemyNumber.text = _BBProtocolController.enemyCreatedList.Count.ToString();
		
		TextBulletleft = GameObject.Find("TextBulletleft").GetComponent<Text>();
		TextBulletClip = GameObject.Find("TextBulletClip").GetComponent<Text>();
		TextWeaponSelected = GameObject.Find("TextWeaponSelected").GetComponent<Text>();

		foreach(GameObject go in objectToHideOnPlay)
		{
			go.SetActive(false);
		}
		
		// Kept in a field because, once inactive, GameObject.Find can no longer locate it for Stop
		// to reactivate.
		canvasOnScene = GameObject.Find("CanvasOnScene");
		canvasOnScene.SetActive(false);

		
		GameObject.Find("TextMadeBy").GetComponent<Text>().text = BBStaticData.currentPlayerNick;
		// The first count and victory check run two seconds after setup.
		yield return new WaitForSeconds(2f);
		
		gotEnemyDieOnGameController("start");
	}
	
	/// <summary>
	/// ButtonPlayGamePanel toggles play: its label decides, since "Play Game" contains "Play" and
	/// "Stop Game" does not. ButtonViewScenePanel toggles a preview without spawning enemies.
	/// </summary>
	public void gotButtonPlayGame(GameObject _go)
	{
		if(_go.name == "ButtonPlayGamePanel")
		{		
			
			if(_go.transform.Find("TextPlayGame").GetComponent<Text>().text.Contains("Play"))
			{
				StartCoroutine(playeGame());
				
				DevelopPanel.SetActive(false);
				cameraDevelop.SetActive(false);
				
				_go.transform.Find("TextPlayGame").GetComponent<Text>().text = "Stop Game";
				
				// During play the hide and view-scene buttons are disabled.
				setButtons(false, true, false);
			}
			else
			{
				
				// Stop undoes playeGame: it re-shows the hidden objects, clears the game-over
				// latch and destroys every tagged enemy.
				foreach(GameObject go in objectToHideOnPlay)
				{
					go.SetActive(true);
				}
				canvasOnScene.SetActive(true);
				gameIsOver = false;
				
				
				GameObject [] tmpEnemies = GameObject.FindGameObjectsWithTag("enemy");
				foreach(GameObject obj in tmpEnemies)
				{
					GameObject.Destroy(obj);
				}

				foreach(string str in  _BBProtocolController.enemyCreatedList)
				{
					// Play hides the placeholders of the soldiers only; tanks and helicopters keep theirs.
					if(str.Contains ("tank") || str.Contains("helicopter"))
					{
						continue;
					}
					string [] enemyInfo = str.Split('#');				
					// The placeholder is found by path, so its "marine" child must be active.
					GameObject tmpMarine = GameObject.Find("fakeCharacterEnemyBody_"+ enemyInfo[1] + "/marine");
					tmpMarine.GetComponent<MeshRenderer>().enabled = true;
				}

				_go.transform.Find("TextPlayGame").GetComponent<Text>().text = "Play Game";
				
				DevelopPanel.SetActive(true);
				cameraDevelop.SetActive(true);
				
				_BBProtocolController.playerMeshRenderer.enabled = true;
				
				activatePlayer(false);

				setButtons(true, true, true);

				PanelViewInPlayGame.SetActive(false);
			}
		}
		else if(_go.name == "ButtonViewScenePanel")
		{
			if(DevelopPanel.activeSelf)
			{
				DevelopPanel.SetActive(false);
				
				// With usePlayerWithCam the preview spawns the controllable player at its recorded
				// spot; otherwise it only switches from the develop camera to cameraPlayer.
				if(usePlayerWithCam)
				{
					cameraDevelop.SetActive(false);
					
					PlayerGO.transform.position = _BBProtocolController.playerPosition;
					_BBProtocolController.playerMeshRenderer.enabled = false;
					
					activatePlayer(true);
					
					mobileController.SetActive(true);
				}
				else
				{
					cameraDevelop.SetActive(false);
					cameraPlayer.SetActive(true);
				}
				
				_go.transform.Find("Text").GetComponent<Text>().text = "Go Back...";
				setButtons(false, false, true);

			}
			else
			{
				
				// Going back reverses whichever preview style was used and re-enables both console
				// buttons.
				if(usePlayerWithCam)
				{
					PanelViewInPlayGameStandAlone.SetActive(true);

					cameraDevelop.SetActive(true);
					
					activatePlayer(false);
					
					_BBProtocolController.playerMeshRenderer.enabled = true;
					
					mobileController.SetActive(false);

					DevelopPanel.SetActive(true);
				}
				else
				{
					DevelopPanel.SetActive(true);
					cameraDevelop.SetActive(true);
					cameraPlayer.SetActive(false);
				}
				
				_go.transform.Find("Text").GetComponent<Text>().text = "Go To Scene";
				setButtons(true, true, true);
			}
		}
	}
	
	/// <summary>
	/// Moves the develop camera along world x, keeping its y and z.
	/// </summary>
	public void OnSliderMoveHorizontal(float value)
	{
		cameraDevelop.transform.position = new Vector3(value, cameraDevelop.transform.position.y, cameraDevelop.transform.position.z);
	}
	
	/// <summary>
	/// Despite the name, this changes the camera's z, not its height.
	/// </summary>
	public void OnSliderMoveVertical(float value)
	{
		cameraDevelop.transform.position = new Vector3(cameraDevelop.transform.position.x, cameraDevelop.transform.position.y, value);
	}
	
	/// <summary>
	/// Sends _startMove to every object tagged "enemy"; objects without that method are skipped
	/// silently.
	/// </summary>
	void startEnemy()
	{
		GameObject [] enemyList = GameObject.FindGameObjectsWithTag("enemy");
		foreach(GameObject enemy in enemyList)
		{
			enemy.SendMessage("_startMove", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Only the hide and view-scene buttons are set here.
	/// </summary>
	void setButtons(bool HidePanel, bool PlayGamePanel, bool ViewScenePanel)
	{
		ButtonHidePanel.interactable = HidePanel;
		ButtonViewScenePanel.interactable = ViewScenePanel;
	}
	
	/// <summary>
	/// The button name holds the command after its first '#'; the parts are joined with a leading
	/// space, so "Cmd#add#tank" puts " add tank" in the input. A first part containing "OnHelp"
	/// also toggles the help panel.
	/// </summary>
	void gotCopyCommandButton(GameObject _go)
	{
		Debug.Log("gotCopyCommandButton--> : " + _go.name);

		string[] tmpSplitted = _go.name.Split('#');
		string sToSend = string.Empty;
		for(int i= 1; i < tmpSplitted.Length; i++)
		{
			sToSend = sToSend + " " + tmpSplitted[i];
		}

		sToSend.Trim();

		InputFieldSendMessage.text = sToSend;

		Debug.Log("gotCopyCommandButton--> : " + _go.name + " : "+ sToSend);

		if(tmpSplitted[0].Contains("OnHelp"))
		{
			gotHelpButton();
		}
	}
	
	public void gotBuildGame()
	{
		StartCoroutine(executeLocalBuild());
	}
	
	public void gotGoMainMenu()
	{
		Application.LoadLevelAsync("MainMenu");
	}

	/// <summary>
	/// Builds only when all four level files named with the current suffix exist. It then takes a
	/// screenshot icon and joins settings, buildings, enemies, player data, metadata lines and
	/// personal image names into one list. That list is saved under a per-level name, and the name
	/// is registered in the player's build index.
	/// </summary>
	IEnumerator executeLocalBuild()
	{		
		int readyToBuild = 0;
		bool gotBuilding = false;
		bool gotEnemies = false;
		bool gotGeneralSettings = false;

		if(ES2.Exists(BBStaticData.getBuildingListFileName() + currentGamePostFixIdentifier))
		{
			readyToBuild++;
			gotBuilding = true;
		}

		if(ES2.Exists(BBStaticData.getEnemyListFileName() + currentGamePostFixIdentifier))
		{
			readyToBuild++;
			gotEnemies = true;
		}

		if(ES2.Exists(BBStaticData.getPlayerDataFileName() + currentGamePostFixIdentifier))
		{
			readyToBuild++;
		}

		if(ES2.Exists(BBStaticData.getGeneralSettingsListFileName() + currentGamePostFixIdentifier))
		{
			readyToBuild++;
			gotGeneralSettings = true;
		}

		// A missing player-data file blocks the build but has no error line of its own below.
		if(readyToBuild == 4)
		{
			// The screenshot coroutine finishes before its image is saved under the icon file
			// name.
			yield return StartCoroutine(GetComponent<ScreenCapture>().takeScreen());
			ES2.Save(GetComponent<ScreenCapture>().iconImage, GetComponent<ScreenCapture>().filename);
			
			// Order in the saved list: settings, buildings, enemies, player data, then
			// "_key#value" metadata and the personal images.
			completeBuilList.Clear();
			foreach(string str in _BBProtocolController.generalSettingsCreatedList)
			{
				completeBuilList.Add(str);
			}

			foreach(string str in _BBProtocolController.buildingCreatedList)
			{
				completeBuilList.Add(str);
			}
			
			foreach(string str in _BBProtocolController.enemyCreatedList)
			{
				completeBuilList.Add(str);
			}
			
			completeBuilList.Add(_BBProtocolController.playerDataToSave);
			
			completeBuilList.Add("_nickname#"+ PlayerPrefs.GetString("PlayerNickName"));
			completeBuilList.Add("_gameName#"+ BBStaticData.currentGameName);
			completeBuilList.Add("_gameSceneToLoadName#"+ BBStaticData.currentScenename);
			completeBuilList.Add("_gameLeve#"+ levelCode.ToString());
			completeBuilList.Add("_gameType#"+ BBStaticData.GameType.FPS.ToString());
			completeBuilList.Add("_gamePublishName#"+ BBStaticData.currentGameName);

			completeBuilList.Add("_gameIconFileName#"+ GetComponent<ScreenCapture>().filename);

			// Adds the personal images with indices 0 to 8 that exist.
			for(int i =0; i < 9; i++)
			{
				string tmpImgName = PlayerPrefs.GetString("PlayerNickName")+"#PersImgId#tmpPersonalImage#"+ i +".png";
				
				if(ES2.Exists(tmpImgName))
				{
					completeBuilList.Add("_personalImg#"+ tmpImgName);
				}
			}

		}
		else
		{
			if(!gotBuilding)
			{
				gotInfomessage("[ERROR][Game not ready to build] missing : Building");
			}
			if(!gotEnemies)
			{
				gotInfomessage("[ERROR][Game not ready to build] missing : Enemies");
			}
			if(!gotGeneralSettings)
			{
				gotInfomessage("[ERROR][Game not ready to build] missing : General Settings");
			}
			yield break;
		}

		string completeBuilNamesListFileName = "completeBuildNamesList_" + PlayerPrefs.GetString("PlayerNickName") + "_" + BBStaticData.creatingGameType;
		// The space before "_" + level matters to publishGame's split on '_': with nick "p1" and
		// game "Raid", "completeBuildList_p1_Raid _2_FPS_Desert" gives part 3 "2". This holds only
		// when the nick and game name contain no '_'.
		string toSaveName = "completeBuildList_" + PlayerPrefs.GetString("PlayerNickName") + "_" + BBStaticData.currentGameName + " _" + levelCode + "_" + BBStaticData.creatingGameType + "_" + BBStaticData.currentScenename;
		// The index gets a name only once, so rebuilding the same level leaves one entry, while
		// the build list itself is overwritten each time.
		if(ES2.Exists(completeBuilNamesListFileName))
		{
			List<string> tmpList = ES2.LoadList<string>(completeBuilNamesListFileName);

			if(!tmpList.Contains(toSaveName))
			{
				tmpList.Add(toSaveName);
					
				ES2.Save(tmpList, completeBuilNamesListFileName);
			}
			ES2.Save(completeBuilList, toSaveName);

			
			foreach(string str in tmpList)
			{
				Debug.Log("tmpList completeBuildNamesList --> : " + str);
			}
		}
		else
		{
			List<string> tmpList = new List<string>();
			ES2.Save(completeBuilList, toSaveName);
			tmpList.Add(toSaveName);
			ES2.Save(tmpList, completeBuilNamesListFileName);

			foreach(string str in tmpList)
			{
				Debug.Log("tmpList completeBuilNamesList --> : " + str);
			}
		}

		
		foreach(string str in completeBuilList)
		{
			Debug.Log("completeBuilList--> : " + str);
		}
		
		// Reports the build to the server; a result of 1 logs success, anything else an error.
		StartCoroutine(BBStaticData.setGameBuilded(BBStaticData.currentGameName, BBStaticData.creatingGameType.ToString(), levelCode.ToString(), (int value) => {
			
			if(value == 1)
			{
				gotInfomessage("[SUCCESS]Saveing Builded Game...");
				
			}
			else
			{
				gotInfomessage("[ERROR]Saveing Builded Game...");

			}
		}));
	}
	
	/// <summary>
	/// Uploads one stored personal image under its own name as the tag, waits for the upload, and
	/// logs the outcome in the console.
	/// </summary>
	IEnumerator uploadPersonalImage(string img)
	{
		gotInfomessage("[SUCCESS]Upload Started Wait... : " + img);
		
		Texture2D _img = new Texture2D(2,2);
		_img = ES2.LoadImage(img);
		
		// The name holds '#', which would start the address's fragment unescaped.
		string myURL = "http://www.gamestore.example/apps/socialgameing/ES2.php?webfilename=" + WWW.EscapeURL(img);
		ES2Web web = new ES2Web(myURL + "&tag=" + WWW.EscapeURL(img));
		
		Debug.Log("-----------------------Uploading Personal Images----------------------------------->> : " + myURL + "&tag=" + WWW.EscapeURL(img));
		
		yield return StartCoroutine(web.UploadImage(_img));
		
		if(web.isError)
		{
			Debug.LogError(web.errorCode + ":" + web.error);
			gotInfomessage("[ERROR] Code : " + web.errorCode + " : "+ web.error);
		}
		else
		{
			gotInfomessage("[SUCCESS]Done... : " + img);
		}

	}
	
	/// <summary>
	/// With apply false, sends one unpublish request, in turn, for each level 0 to 5 that has a
	/// general settings file. With apply true, runs once per level, from 0 to
	/// currentMultilevelTotalLevels inclusive. Each pass merges that level's builds, uploads
	/// personal images and, if an enemy entry exists, registers and uploads the merged list.
	/// </summary>
	public IEnumerator publishGame(bool apply)
	{
		Debug.Log("HHHHHHHHHHhhhhhhhhhhhhhhhhhhhhhhhhhhhhhh-----BBStaticData.currentMultilevelTotalLevels---------->> : " + BBStaticData.currentMultilevelTotalLevels);

		if(!apply)
		{
			for(int cycle = 0; cycle < 6; cycle++)
			{
				string toFindForUnpublish = "generalSettingsList__" + Application.loadedLevelName + "_" + BBStaticData.creatingGameType.ToString() + "_" + cycle + "_" + BBStaticData.currentGameName + "_" + PlayerPrefs.GetString("PlayerNickName");
				if(ES2.Exists(toFindForUnpublish))
				{
					Debug.Log("----ES2.Exists--------->> toFindForUnpublish : "+ toFindForUnpublish);

					yield return StartCoroutine(BBStaticData.setUnPublished(BBStaticData.currentGameName, BBStaticData.creatingGameType.ToString(), cycle.ToString()));
				}
			}
		}
		else
		{
		for(int x =0; x < BBStaticData.currentMultilevelTotalLevels+1; x++)
		{
			// For a single-level game (total 0) the only pass uses levelCode; with a total of 2,
			// passes use levels 0, 1 and 2.
			int tmpLevelCode = levelCode;

			if(BBStaticData.currentMultilevelTotalLevels > 0)
			{
				tmpLevelCode = x;
			}

			string toPublishCompleteDataFileName = "published_" + PlayerPrefs.GetString("PlayerNickName") + "_"+BBStaticData.currentGameName + "_" + tmpLevelCode + "_" + BBStaticData.creatingGameType + "_" +  BBStaticData.currentScenename;

			Debug.Log("[GameController]------->>> publishGame : " + apply + " ******************************************************************************************************************************* x : "+ x);

			string completeBuilNamesListFileName = "completeBuildNamesList_" + PlayerPrefs.GetString("PlayerNickName") + "_" + BBStaticData.creatingGameType;

			// Nothing built yet is an empty list, which ends in the no-built-level message below.
			List<string>tmpListTest = ES2.Exists(completeBuilNamesListFileName) ? ES2.LoadList<string>(completeBuilNamesListFileName) : new List<string>();


			List<string>completePublishedDataList = new List<string>();

			Debug.Log("completeBuilNamesListFileName : " + completeBuilNamesListFileName);

			foreach(string bb in tmpListTest)
			{
				string [] splittedBB = bb.Split('_');

				Debug.Log("completeBuilNamesListFileName data ->> : " + bb + " z : "+ x);

				// Builds are matched on the level the file is named after.
				if(splittedBB[3] == tmpLevelCode.ToString())
				{
					// Every build whose name has this level is appended, in index order, whatever
					// game name it carries.
					List<string>tmpList = ES2.LoadList<string>(bb);

					foreach(string hh in tmpList)
					{
						Debug.Log("completeBuilNamesListFileName data INSIDE ->> : " + hh + " z : "+ x);
						
						completePublishedDataList.Add(hh);
					}
				}
			}

			ES2.Save(completePublishedDataList, toPublishCompleteDataFileName);

			foreach(string hh in completePublishedDataList)
			{
				Debug.Log("completePublishedDataList data SAVED ->> : " + hh + " --->> toPublishCompleteDataFileName : "+toPublishCompleteDataFileName);
			}

			// The merged list is saved, then read back after a frame, and the read-back list is
			// what is checked and uploaded.
			yield return new WaitForEndOfFrame();

			List<string>finalListSaved = ES2.LoadList<string>(toPublishCompleteDataFileName);

			foreach(string str in finalListSaved)
			{
				Debug.Log("------------------------------------------------------>>>========finalListSaved========>>> : " + str);
			}

			Debug.Log ("------------------------------------------------------>>>========toPublishCompleteDataFileName========>>> : " + toPublishCompleteDataFileName);
			
			// Part 1 of "published_nick_..." is the nick, assuming the nick has no '_'.
			string [] getNick = toPublishCompleteDataFileName.Split('_');

			string tmpNick = getNick[1];
			List<string> personalImagesList = new List<string>();
			// Checks indices 0 to 9 and uploads each existing image one after another, with a
			// frame and a second of waiting around each upload.
			for(int i =0; i < 10; i++)
			{
				string personalImagesFile = tmpNick + "#PersImgId#tmpPersonalImage#"+ i +".png";
				
				Debug.Log("--------------------toCheck---------------------------------->>>========toCheck========>>> : "+ personalImagesFile);

				if(ES2.Exists(personalImagesFile))
				{
					Debug.Log("--------------------toCheck--------Exists------Exists-----Exists--------------->>>========toCheck========>>> : "+ personalImagesFile);

					personalImagesList.Add(personalImagesFile);
				}				
			}
			
			if(personalImagesList.Count > 0)
			{
				foreach(string fn in personalImagesList)
				{
					yield return new WaitForEndOfFrame();
					
					yield return StartCoroutine(uploadPersonalImage(fn));
					
					yield return new WaitForSeconds(1f);
				}
			}

			// Publishing goes ahead only if some entry contains "_enemy_".
			bool chechForEnemyExsits = false;
			foreach(string str in finalListSaved)
			{
				if(str.Contains ("_enemy_"))
				{
					chechForEnemyExsits = true;
					break;
				}
			}

			if(chechForEnemyExsits)
			{
				// The server records the file name first. The data upload starts only when it
				// answers 1, and its result is the message.
				ES2Web web = null;
				yield return StartCoroutine(BBStaticData.setPublishedGameFileName(toPublishCompleteDataFileName, BBStaticData.currentGameName, BBStaticData.creatingGameType.ToString(), tmpLevelCode.ToString(), (int value) => {
					
					if(value == 1)
					{
						//final upload published ok
						string myURL = "http://www.gamestore.example/apps/socialgameing/ES2.php?webfilename=" + toPublishCompleteDataFileName;
						web = new ES2Web(myURL + "&tag=" + toPublishCompleteDataFileName);
					}
					else
					{
						gotInfomessage("[ERROR]Game NOT Published...");				
					}
				}));		
				if(web != null)
				{
					yield return StartCoroutine(web.Upload(finalListSaved));

					gotInfomessage(web.isError ? "[ERROR]Game NOT Published..." : "[SUCCESS]Game Published...");
				}
			}
			else
			{
				gotInfomessage("[ERROR]Game NOT Published... No Enemy Found");				
			}

		}
		}
	}

	/// <summary>
	/// Downloads a file, stores it locally under the same name (logging any error), waits a second,
	/// then logs each string if the file loads as a list.
	/// </summary>
	IEnumerator testDownLoad(string fileName)
	{

		string myURL = "http://www.gamestore.example/apps/socialgameing/ES2.php?webfilename=" + fileName;
		ES2Web web = new ES2Web(myURL);

		yield return StartCoroutine(web.Download());
		
		if(web.isError)
		{
			Debug.LogError(web.errorCode + ":" + web.error);
		}

		web.SaveToFile(fileName);


		yield return new WaitForSeconds(1f);

		Debug.Log("_downloaded fileName --> : " + fileName + ES2.Exists(fileName));

		List<string> tmpList = new List<string>();

		if(ES2.Exists(fileName))
		{
			tmpList = ES2.LoadList<string>(fileName);
		}

		foreach(string str in tmpList)
		{		
			Debug.Log("_downloaded  --> : " + str);		
		}
	}

	void enemyControl(bool isDie)
	{

	}

	/// <summary>
	/// Hides the develop canvas, waits two seconds, turns off the develop camera and starts
	/// playeGame without waiting for it.
	/// </summary>
	IEnumerator playGameAtStart()
	{
		canvasDevelop.SetActive(false);

		yield return new WaitForSeconds(2f);

		cameraDevelop.SetActive(false);
		StartCoroutine(playeGame());
	}

	/// <summary>
	/// Shows either the general help or the two command lists, never both.
	/// </summary>
	public void gotHelpButton()
	{
		if(generalHelpPlanel.activeSelf)
		{
			generalHelpPlanel.SetActive(false);
			
			ScrollViewAllCommand.SetActive(true);
			ScrollViewDetailCommands.SetActive(true);
		}
		else
		{
			generalHelpPlanel.SetActive(true);
			
			ScrollViewAllCommand.SetActive(false);
			ScrollViewDetailCommands.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns the object with the given tag nearest to this object, or null when none exist. The
	/// &lt;= test makes a later object win a tie, and !closest uses Unity's null check for
	/// destroyed objects.
	/// </summary>
	GameObject GetClosestObject(string _tag) {
		GameObject [] tmpEnemies = GameObject.FindGameObjectsWithTag(_tag);
		GameObject closest = null;
		
		foreach(GameObject ob in tmpEnemies)
		{
			if(!closest)
			{
				closest = ob;
			}
			
			if(Vector3.Distance(transform.position, ob.transform.position) <= Vector3.Distance(transform.position, closest.transform.position) )
			{
				closest = ob;
			}
		}

		return closest;
	}
	
	/// <summary>
	/// Multiplies the unsigned angle (0 to 180) by the sign of n·(a×b): with n forward, a (1,0) and
	/// b (0,1) the cross product is (0,0,1), giving +90, and swapping a and b gives -90. Mathf.Sign
	/// returns 1 for 0, so parallel vectors stay positive.
	/// </summary>
	float SignedAngleBetween( Vector2 a, Vector2 b, Vector3 n ) {
		float angle = Vector2.Angle( a, b );
		float sign = Mathf.Sign( Vector3.Dot( n, Vector3.Cross( (Vector3)a, (Vector3)b ) ) );	
		return angle * sign;
	}

	/// <summary>
	/// The ranges overlap at their edges and are tested in order: 45 and 90.5 give NNE, 135 SSE,
	/// 200 SSW, and 0, negative values and 271 or more fall through to NNW.
	/// </summary>
	string getCompassDir(float val)
	{
		if(val > 0f && val < 91f)
		{
			return "NNE";
		}
		else if(val > 90f && val < 181f)
		{
			return "SSE";
		}
		else if(val > 180f && val < 271f)
		{
			return "SSW";
		}
		else
		{
			return "NNW";
		}
	}

	/// <summary>
	/// Unlocks and shows the cursor for menus, or locks and hides it for play.
	/// </summary>
	void setCursorMode(bool wantVisible)
	{
		if(wantVisible)
		{
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
		else
		{
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
	}

	/// <summary>
	/// Recolours every mesh under OtherModelsOnScene by rebuilding its material name with the
	/// capitalised colour; an unlisted colour word is used as given. Reading .material gives each
	/// renderer its own material instance.
	/// </summary>
	public void setAllOthersModelColor(string col)
	{
		string tmpToUse = col;
		switch(col)
		{
		case "blue":					
			tmpToUse = "Blue";					
			break;
		case "green":					
			tmpToUse = "Green";					
			break;
		case "orange":					
			tmpToUse = "Orange";					
			break;
		case "red":					
			tmpToUse = "Red";					
			break;
		case "white":					
			tmpToUse = "White";					
			break;
		case "yellow":					
			tmpToUse = "Yellow";					
			break;
		}

		GameObject tmpOtherModelOnSceneGO = GameObject.Find("OtherModelsOnScene");
		
		MeshRenderer[] tmpMeshRD = tmpOtherModelOnSceneGO.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer _mD in tmpMeshRD)
		{		

			string str = _mD.material.name;
			
			string [] splitted = str.Split('-');
			
			string assetName = string.Empty;
			string toUseMaterialFileName = string.Empty;
			Material _tmpMat = null;
			
			if(str.Contains("Blue") ||
			   str.Contains("Green") ||
			   str.Contains("Orange") ||
			   str.Contains("Red") ||
			   str.Contains("White") ||
			   str.Contains("Yellow"))
			{
				
				// Transparent coloured materials map to one fixed transparent material in the new
				// colour.
				if(str.Contains("Transparent"))
				{
					assetName = splitted[5];
					toUseMaterialFileName = "Game-Concept-Texture-06-Transparent-"+ tmpToUse + "-1024";
					_tmpMat = Resources.Load(toUseMaterialFileName) as Material;				
					_mD.material = _tmpMat;
				}
				else
				{
					// For "Game-Concept-04-Blue", part 2 is "04", so choosing red loads
					// "Game-Concept-04-Red".
					assetName = splitted[2];					
					toUseMaterialFileName = "Game-Concept-"+assetName+"-"+ tmpToUse;					
					_tmpMat = Resources.Load(toUseMaterialFileName) as Material;				
					_mD.material = _tmpMat;
				}			
			}
			else
			{
				
				// Materials without a colour word change only if their name contains "Transparent"
				// or "Texture"; the rest are left alone.
				if(str.Contains("Transparent"))
				{
					toUseMaterialFileName = "Game-Concept-Texture-06-Transparent-" + tmpToUse+ "-1024";
					_tmpMat = Resources.Load(toUseMaterialFileName ) as Material;				
					_mD.material = _tmpMat;
				}
				else if(str.Contains("Texture"))
				{
					assetName = splitted[3];					
					toUseMaterialFileName = "Game-Concept-"+assetName +"-"+ tmpToUse;					
					
					_tmpMat = Resources.Load(toUseMaterialFileName) as Material;				
					_mD.material = _tmpMat;
				}
			}
		}

	}

	void repeatCheckForEnemy()
	{
	}
	
	/// <summary>
	/// Recounts the tagged enemies and shows the number; playeGame first calls it with "start". At
	/// zero it plays the victory sound, disables the tagged player, shows the won panel and frees
	/// the cursor. In a multilevel game it advances the level and labels the button "Next Level" or
	/// "Close".
	/// </summary>
	void gotEnemyDieOnGameController(string _enemy)
	{
		Debug.Log("gotEnemyDieOnGameController : "+ _enemy + " gameIsOver : "+ gameIsOver);

		// After victory, further reports change nothing until Stop resets the latch.
		if(gameIsOver)
		{
			return;
		}

		GameObject [] enemyList = GameObject.FindGameObjectsWithTag("enemy");
		
		TextEnemyNumber.text = enemyList.Length.ToString();
		
		if(enemyList.Length < 1)
		{
			GetComponent<AudioSource>().PlayOneShot(victoryClip);
			gameIsOver = true;
			
			GameObject playerGame = GameObject.FindGameObjectWithTag("Player");
			if(playerGame != null)
			{
				playerGame.SetActive(false);
			}
			
			Debug.Log("BBStaticData.currentMultilevelTotalLevels^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^ : " + BBStaticData.currentMultilevelTotalLevels + " currentMultilevelLevel : "+ BBStaticData.currentMultilevelLevel); 

			cameraGameOver.SetActive(true);
			PanelPlayerWon.SetActive(true);

			if(BBStaticData.currentMultilevelTotalLevels > 0)
			{
				BBStaticData.currentMultilevelLevel++;
				
				
				if(BBStaticData.currentMultilevelLevel <= BBStaticData.currentMultilevelTotalLevels)
				{
					GameObject.Find("ButtonGameOverGoToMainMenu").transform.Find("Text").GetComponent<Text>().text = "Next Level";
				}
				else
				{
					GameObject.Find("ButtonGameOverGoToMainMenu").transform.Find("Text").GetComponent<Text>().text = "Close";
				}
			}
			
			setCursorMode(true);
		}
		else
		{
			// One death sound per report while enemies remain.
			GetComponent<AudioSource>().PlayOneShot(enemyDieClip);
		}
	}
	
	/// <summary>
	/// Needs an active object tagged "Player", since FindGameObjectWithTag skips inactive ones; it
	/// hides it and shows the death panel with a free cursor.
	/// </summary>
	void gotPlayerDie()
	{
		GameObject playerGame = GameObject.FindGameObjectWithTag("Player");
		playerGame.SetActive(false);
		
		cameraGameOver.SetActive(true);
		PanelPlayerDie.SetActive(true);
		
		setCursorMode(true);
	}

	/// <summary>
	/// The player and every object in GObjectToActivateWithPlayer are always switched together.
	/// </summary>
	void activatePlayer(bool wantActive)
	{
		PlayerGO.SetActive(wantActive);
		
		foreach(GameObject go in GObjectToActivateWithPlayer)
		{
			go.SetActive(wantActive);
		}
	}

	/// <summary>
	/// Applies the moved slider's value, shows it in its label and saves it; the tilt key is read
	/// back in Awake on the next load.
	/// </summary>
	public void onSliderTiltValueChange(Slider slid)
	{
		switch(slid.gameObject.name)
		{
		case "SliderTILT":

			BBStaticData.tiltValue = slid.value;
			GameObject.Find("SliderTiltText").GetComponent<Text>().text = BBStaticData.tiltValue.ToString();
			PlayerPrefs.SetFloat("deviceTiltFactor", BBStaticData.tiltValue);
			break;

		case "SliderLookAtSensitivity":
			
			BBStaticData.lookAtSensitivity = slid.value;
			GameObject.Find("SliderSensitivityText").GetComponent<Text>().text = BBStaticData.lookAtSensitivity.ToString();
			PlayerPrefs.SetFloat("LookAtSensitivityValue", BBStaticData.lookAtSensitivity);
			break;
		}
	}

}
