/*
 * Runs a scene where the player lays out a race track by moving palette images onto a grid of
 * slots, saves it with ES2, then test-drives or races it against AI cars. Buttons reach
 * gotButtonClick by their GameObject name. Loading goes from gotLoadTrackButton through
 * loadTrackFromList, then setGeneralSettingsData. popolateTrack turns the slot images into track
 * prefabs on 91 ground planes and saves the layout. It then calls setAllCarsDirection and
 * setAICars, which build a looping waypoint chain and spawn the AI cars. SpawnVehicle adds the
 * player car, while gotCarPassingStartingLine and Update keep the lap count, timers and HUD,
 * sharing settings through BBStaticData statics.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GallaDexUtility;
using UnityEngine.UI;

public class BBCrategameController : MonoBehaviour {

	/// <summary>
	/// Count of "SlotTrak (i)" objects that setTrakSlotName renames; every index from 0 up to this
	/// value minus one must exist in the scene.
	/// </summary>
	public int trakSlotNumber = 30;
	/// <summary>
	/// Count of palette slots "Slot (i)" whose "1_1" child setTrakPartsSlotName renames after its
	/// sprite.
	/// </summary>
	public int trakPartsSlotNumber = 30;

	public RawImage personalIconImage;

	/// <summary>
	/// Error overlay shown when popolateTrack gets a sender without a Button or setAICars finds a
	/// gap in the progressive numbers; its "Panel/TextToCustomize" child takes the message.
	/// </summary>
	public GameObject CanvasERRORStrange;

	public AudioClip gogogo;


	/// <summary>
	/// From the vectors used in setAICars and setAllCarsDirection: DX is +x, SX is −x, UP is +z and
	/// DOWN is −z.
	/// </summary>
	public enum StartingDirection {DX, SX, UP, DOWN};
	/// <summary>
	/// Set by setAllCarsDirection from the starting part toward part "#1#"; setAICars turns it into
	/// the facing of every AI car it spawns.
	/// </summary>
	public StartingDirection startingDirection;

	private bool autoShift = true;
	private bool assist = true;
	/// <summary>
	/// Seconds the stunt text stays on screen; Update sets it to 2 while a stunt string is present
	/// and counts it down otherwise, so the initial -1 is clamped to 0 on the first frame.
	/// </summary>
	private float stuntEndTime = -1;

	/// <summary>
	/// Supplies saveData for ButtonSaveData and the playersCardsList positions read by
	/// _popolateTable.
	/// </summary>
	public BBCreateGameData _BBCreateGameData;

	public GameObject PanelSetProgressive;
	public GameObject PanelDuringRaceView;

	public GameObject scrollViewSkyBox;

	public GameObject scrollViewGroundTexture;

	public GameObject PanelHelp;

    public GameObject PanelMoveingControl;

	/// <summary>
	/// Text typed here replaces the progressive number on the part chosen in
	/// gotClicOnProgressiveForAI.
	/// </summary>
	public InputField InputFieldProgressiveForAI;

	/// <summary>
	/// Track id used in the ES2 keys "trackName_&lt;nick&gt;_&lt;id&gt;" and
	/// "trackGeneralSettings_&lt;nick&gt;_&lt;id&gt;" when settings are saved or restored.
	/// </summary>
	private int currentTrackID;
	/// <summary>
	/// Id a newly built track gets; getTrackID sets it to the number of dropdown entries, so saved
	/// ids 0 to 2 give 3.
	/// </summary>
	private int currentNewTrackId;
	private Text TextMessageOnCommandView;

	/// <summary>
	/// Part whose progressive label is being edited; gotClicDoneOnProgressiveForAI clears it after
	/// writing the label.
	/// </summary>
	public GameObject currentGOWorkingOnProgressive;

	public GameObject carController;
    public GameObject carControllerMobile;

	public GameObject cameraDevelop;

	public Light sceneLight;

	/// <summary>
	/// SpawnVehicle overwrites this with BBStaticData.carStartAtPosition before spawning, so the
	/// inspector value does not place the car.
	/// </summary>
	public Vector3 spawnPoint;
	private GameObject newVehicle;
	/// <summary>
	/// Forward direction for the car's first rotation; settingBasedOnDirection then turns the car
	/// toward part "#1#".
	/// </summary>
	public Vector3 spawnRot;

	/// <summary>
	/// Deactivated when a test drive starts, so the editing UI leaves the screen.
	/// </summary>
	public GameObject[] toHideOnTestCar;

	/// <summary>
	/// Prefabs that popolateTrack matches by exact name against the prefab path it derives from a
	/// slot's sprite name.
	/// </summary>
	public GameObject[] toInstantiateComponent;

	/// <summary>
	/// Indexed by the DropdownTestCar value, the same index SpawnVehicle uses on vehiclesMobile, so
	/// both arrays must keep the same order.
	/// </summary>
	public GameObject[] toInstantiateAICars;

	public GameObject[] vehiclesStandAlone;
	/// <summary>
	/// SpawnVehicle picks from this array by dropdown index; an index past its end throws.
	/// </summary>
	public GameObject[] vehiclesMobile;

	public GameObject mobileButtonGearUp;
	public GameObject mobileButtonGearDown;

	/// <summary>
	/// Assigned camMobile in the ButtonCarTesting case before SpawnVehicle, which sets its target
	/// and flat-camera flag.
	/// </summary>
	private CameraControl cam;
	public CameraControl camMobile;
	public CameraControl camstandAlone;


	/// <summary>
	/// The vehicle references below are filled by SpawnVehicle and read by Update; Update checks vp
	/// first, so nothing is drawn before a car exists.
	/// </summary>
	private VehicleParent vp;
	private Transmission trans;
	private GearboxTransmission gearbox;
	private ContinuousTransmission varTrans;
	private StuntDetect stunter;
	private bool stuntMode;
	private Motor engine;
	private Text speedText, gearText;
	private Slider rpmMeter, boostMeter;
	private Text propertySetterText;
	private Text stuntText, scoreText;

	private PropertyToggleSetter propertySetter;

    public GameObject messageOnStart;

    private GameObject ButtonSaveData;

	private Text TextCurrentTime;
	private Text TextLastLapTime;
	private Text TextBestLapTime;
	private Text TextLapsCounter;
	private Text TextCurrentTimeForLap;
	private Text TextLapsCounterTotal;

	/// <summary>
	/// Laps the player has finished, counted from the first crossing after the race starts.
	/// </summary>
	private int lapsCounter;

	/// <summary>
	/// Time.time of the player's first crossing of the starting line; Update derives the race time
	/// from it.
	/// </summary>
	[HideInInspector]
	public float startTime;
	private float currentTime;
	private float lastLapTime;
	private float bestLapTime;
	/// <summary>
	/// Total race time at the end of the last counted lap; the current lap time and the next lap
	/// length are measured from it.
	/// </summary>
	private float tempTimeForTime;

	/// <summary>
	/// Becomes true on the player's first crossing and false in executeReaceEnds, so a race end is
	/// handled only once.
	/// </summary>
	[HideInInspector]
	public bool isRaceStarted; 

	public GameObject panelPlayerWonMobile;
	public GameObject panelPlayerLoseMobile;

	public GameObject panelPlayerWonStandalone;
	public GameObject panelPlayerLoseStandalone;

	public Camera[] camerasForStandAlone;

	public GameObject panelVoting;

	public Material[] skyBoxList;


	/// <summary>
	/// Filled in Start from a '|'-separated scene text; each entry has the
	/// "slot#sprite#progressive#" form that popolateTrack saves.
	/// </summary>
	private List<string> DEMOList = new List<string>();
	private List<string> DEMOListGeneral = new List<string>();


	//AICarsLogic
	private List<AiCarsOnRace> aiCarsListOnRace = new List<AiCarsOnRace>();

	/// <summary>
	/// Lap state of one AI car; carID is both its index in aiCarsListOnRace and the number between
	/// '#' in the car's name.
	/// </summary>
	public class AiCarsOnRace {		
		public int carID;
		public bool started;
		public int lapDoneCounter;
	}



    /// <summary>
    /// Play-mode driver started from Awake: after 2 seconds, by which time Start has filled the
    /// dropdown and renamed the slots, it loads the selected track, then after 1 more second starts
    /// a test drive.
    /// </summary>
    private IEnumerator executePlayRace()
    {
        yield return new WaitForSeconds(2f);
        // The throwaway object is named ButtonCarTesting, so gotLoadTrackButton takes the
        // saved-track branch and gotButtonClick takes the test-drive case; neither touches its
        // missing Button in play mode.
        GameObject butt = new GameObject("ButtonCarTesting");
        gotLoadTrackButton(butt);
        yield return new WaitForSeconds(1f);
        gotButtonClick(butt);
    }

	/// <summary>
	/// Reverses the disabling of ButtonSaveData done in Start, turning on both the Button and its
	/// message component.
	/// </summary>
	private void gotPartsForCreateGame() {
		
		if (ButtonSaveData) {
			ButtonSaveData.GetComponent<Button> ().interactable = true;
		}

		if (ButtonSaveData) {
			ButtonSaveData.GetComponent<BBUIButtonMessageForUUI>().enabled = true;
		}
	}

	/// <summary>
	/// Registers the scene with BBLevelAccessControl and resets the dragged-part counter before any
	/// UI is built.
	/// </summary>
	void Awake(){		

		BBLevelAccessControl.gotSceneJustLoaded(SceneManager.GetActiveScene().name, BBStaticData.currentGameIsForPlay);
		BBStaticData.tempNumberOfDraggedParts = 0;


		TextMessageOnCommandView = GameObject.Find ("TextMessageOnCommandView").GetComponent<Text> ();

		// Only the presence of the key counts; ButtonCloseHelpPanel stores it with an empty value.
		if (PlayerPrefs.HasKey ("ToggleDoNotShowHelpAnyMore")) {
			PanelHelp.SetActive (false);
		} else {			
			PanelHelp.transform.SetAsLastSibling ();
			PanelHelp.SetActive (true);
		}


		if (BBStaticData.currentGameIsForPlay) {								
			// getTrackID runs for its side effect of filling the dropdown; its return value is
			// replaced at once by the track chosen for play.
			currentTrackID = getTrackID();
			currentTrackID = BBStaticData.currentTrackID;
			GameObject.Find ("DropdownLoadTrack").GetComponent<Dropdown> ().value = currentTrackID;
			GameObject.Find ("CanvasDevelop").GetComponent<Canvas> ().enabled = false;
			GameObject.Find ("DropdownLoadTrack").GetComponent<Dropdown> ().value = currentTrackID;
            // Play mode hides the develop canvas and drives loading and testing itself through
            // executePlayRace.
            StartCoroutine(executePlayRace());            
		} else {			
			// In create mode the nickname comes from PlayerPrefs, so every save and delete key
			// names the local player.
			Camera.main.GetComponent<GUIText> ().enabled = false;
			BBStaticData.currentNickname = PlayerPrefs.GetString("PlayerNickName");
		}


	}

	/// <summary>
	/// Caches the HUD widgets by name; the ButtonCarTesting case calls it before SpawnVehicle,
	/// which switches the stunt and score texts.
	/// </summary>
	private void setHUD(){
		speedText = GameObject.Find ("Speed").GetComponent<Text> ();
		gearText = GameObject.Find ("Gear").GetComponent<Text> ();
		rpmMeter = GameObject.Find ("RPM").GetComponent<Slider> ();
		boostMeter = GameObject.Find ("Boost").GetComponent<Slider> ();
		stuntText = GameObject.Find ("Stunt").GetComponent<Text> ();
		scoreText = GameObject.Find ("Score").GetComponent<Text> ();
	}



	/// <summary>
	/// Remembers the clicked part and opens the panel where its progressive number is typed.
	/// </summary>
	private void gotClicOnProgressiveForAI(GameObject _go){

		Debug.Log ("----gotClicOnProgressiveForAI------------------>> : " + _go.name);

		currentGOWorkingOnProgressive = _go;
		PanelSetProgressive.SetActive (true);

	}

	/// <summary>
	/// Applies the typed number to the selected part's label; with no selection or an empty input
	/// it returns and the panel stays open.
	/// </summary>
	private void gotClicDoneOnProgressiveForAI(GameObject _go){

		if (currentGOWorkingOnProgressive == null) {
			return;
		}

		if (InputFieldProgressiveForAI.text.Length <= 0) {
			return;
		}

		Text progressiveText = currentGOWorkingOnProgressive.GetComponentInChildren<Text> ();

		if (progressiveText != null) {
			progressiveText.text = InputFieldProgressiveForAI.text;
		}

		PanelSetProgressive.SetActive (false);
		currentGOWorkingOnProgressive = null;

		// Destroys all spawned parts because popolateTrack skips any prefab still present, so this
		// lets the next build recreate them with the new numbering.
		GameObject[] listOfTrackParts = GameObject.FindGameObjectsWithTag ("trackPart");

		foreach (GameObject go in listOfTrackParts) {
			Destroy (go);
		}

	}

	/// <summary>
	/// Opens every BBOpenStartingGate under "startingBlock", caches the timing texts, disables the
	/// sender and lets all "enemy" cars move; timing starts later, on the player's first crossing.
	/// </summary>
	private void startRealRace(GameObject _go){

		BBOpenStartingGate[] startingGateScripts = GameObject.Find ("startingBlock").GetComponentsInChildren<BBOpenStartingGate> ();

		foreach (BBOpenStartingGate bbo in startingGateScripts) {
			bbo.openGate ();
		}


		TextCurrentTime = GameObject.Find ("TextCurrentTime").GetComponent<Text> ();
		TextLapsCounter = GameObject.Find ("TextLapsCounter").GetComponent<Text> ();
		TextLastLapTime = GameObject.Find ("TextLastLapTime").GetComponent<Text> ();
		TextBestLapTime = GameObject.Find ("TextBestLapTime").GetComponent<Text> ();
		TextCurrentTimeForLap = GameObject.Find ("TextCurrentTimeForLap").GetComponent<Text> ();
		TextLapsCounterTotal = GameObject.Find ("TextLapsCounterTotal").GetComponent<Text> ();

		GameObject.Find ("TextGameMadeByValue").GetComponent<Text> ().text = BBStaticData.currentNickname;

		_go.GetComponent<Button> ().interactable = false;
		_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;

		// Every object tagged "enemy" must carry FollowAI, or this loop throws.
		GameObject[] listEnemy = GameObject.FindGameObjectsWithTag ("enemy");

		foreach (GameObject go in listEnemy) {
			go.GetComponent<FollowAI>().canMove = true;
		}

        GetComponent<AudioSource>().PlayOneShot(gogogo);


	}

	void OnDisable(){
		
	}

	/// <summary>
	/// Builds both demo lists from scene texts, disables the save button, fetches a start message,
	/// numbers the slots and loads the player's icon.
	/// </summary>
	void Start () {

		string stringDemoComplete = GameObject.Find ("TextDemoTrackComplete").GetComponent<Text>().text;

		string[] tmpDemoList = stringDemoComplete.Split ('|');

		foreach (string s in tmpDemoList) {
			// Pieces of two characters or fewer are dropped, which removes the empty strings a
			// trailing or doubled '|' produces.
			if (s.Length > 2) {
				DEMOList.Add (s);
			}
		}

		string stringDemoGeneral = GameObject.Find ("TextDemoTrackGeneralComplete").GetComponent<Text>().text;

		string[] tmpDemoListGerenral = stringDemoGeneral.Split ('|');

		foreach (string s in tmpDemoListGerenral) {
			if (s.Length > 2) {
				DEMOListGeneral.Add (s);
			}
		}


		// Save stays disabled until gotPartsForCreateGame turns it back on.
		ButtonSaveData = GameObject.Find ("ButtonSaveData");


		if(ButtonSaveData){
			ButtonSaveData.GetComponent<Button> ().interactable = false;
		}

		if (ButtonSaveData) {
			ButtonSaveData.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
		}




		// The server message is shown once per session, tracked by
		// BBStaticData.alreadyShowedDevcarmessage; values of three characters or fewer are ignored
		// and the panel is destroyed after 8 seconds.
		StartCoroutine (BBStaticData.getGeneralInfo (BBStaticData.GeneralInfoMessage.devcarmessage,(value) =>{
			if(value != null){
				if(!BBStaticData.alreadyShowedDevcarmessage){
					if(value.Length > 3){
						messageOnStart.SetActive(true);
						messageOnStart.transform.Find("TextMessage").GetComponent<Text>().text = value;
						Destroy(messageOnStart, 8f);
						BBStaticData.alreadyShowedDevcarmessage = true;
					}
				}
			}
		}));


		// Reset here because loadTrackFromList adds one for each non-zero numbered part it loads.
		BBStaticData.progressiveTrackRoad = 0;

		// In create mode the dropdown is built here; an id of -1 turns the info text into a red
		// five-track limit message.
		if (!BBStaticData.currentGameIsForPlay) {			
			currentTrackID = getTrackID();
			if(currentTrackID == -1){				
				Text textMessageInfo = GameObject.Find ("TextMessageInfo").GetComponent<Text>();
				textMessageInfo.text = "Max Tracks Allowed : " + 5.ToString ();
				textMessageInfo.color = Color.red;				
			}
		}

		// Slots must be renamed before any load, since loadTrackFromList and popolateTrack find
		// them as "TextTrakPos_<slot>".
		setTrakSlotName();
		setTrakPartsSlotName ();


		// The icon file name joins the game type, "_gameIcon_" and the nickname; the image is
		// shown only when the download returns a texture.
		string imageName = BBStaticData.GameType.CARRACE.ToString () + "_gameIcon_" + BBStaticData.currentNickname + ".png";

		StartCoroutine (getImageTexture (imageName, (value) => {
			if (value != null) {
				personalIconImage.texture = value;
				personalIconImage.enabled = true;
			}
		}));
	
	}	
		

	private void hideTextMessage(){

		TextMessageOnCommandView.text = string.Empty;

	}
		
	/// <summary>
	/// Tracks are stored under keys "trackName_&lt;nick&gt;_&lt;0..4&gt;", with a limit of 5 per
	/// player. The list runs from 0 to the highest saved id, so the new id is the next one after it.
	/// </summary>
	private int getTrackID(){

		// The dropdown gets the ids found below added to whatever options it already holds.
		Dropdown tracksDropDown = GameObject.Find ("DropdownLoadTrack").GetComponent<Dropdown> ();

		List<string> trackCodeList = new List<string> ();

		for (int i = 0; i < 5; i++) {

			string name = "trackName_" + BBStaticData.currentNickname + "_" + i.ToString ();

			// The dropdown index is the track id: the list runs up to each saved id, gaps included,
			// and in play mode up to the chosen id, which may be the only one saved here (another
			// player's downloaded track).
			if (ES2.Exists (name) || (BBStaticData.currentGameIsForPlay && i <= BBStaticData.currentTrackID)) {
				// Gaps are filled up to i; with only id 2 saved the list becomes "0", "1", "2" and
				// the new track id becomes 3.
				while (trackCodeList.Count <= i) {
					trackCodeList.Add (trackCodeList.Count.ToString ());
				}
			}
		}

		// With saved tracks the test button stays off until a track is loaded or built.
		if (trackCodeList.Count > 0) {			
			currentNewTrackId = trackCodeList.Count;
			GameObject.Find ("ButtonCarTesting").GetComponent<Button> ().interactable = false;
			GameObject.Find ("ButtonCarTesting").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
		}else{
			// With nothing saved the dropdown still needs the placeholder "0", which doubles as
			// the new id, and load, delete and test are turned off.
			trackCodeList.Add ("0");
			GameObject.Find ("TextMessageOnCommandView").GetComponent<Text> ().text = "No Saved Track Found...";
			Invoke ("hideTextMessage", 8f);
			currentNewTrackId = 0;	

			GameObject.Find ("ButtonLoadTrackData").GetComponent<Button> ().interactable = false;
			GameObject.Find ("ButtonLoadTrackData").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;

			GameObject.Find ("ButtonDeleteTrackData").GetComponent<Button> ().interactable = false;
			GameObject.Find ("ButtonDeleteTrackData").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;

			GameObject.Find ("ButtonDeleteTrackDataALL").GetComponent<Button> ().interactable = false;
			GameObject.Find ("ButtonDeleteTrackDataALL").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;

			GameObject.Find ("ButtonCarTesting").GetComponent<Button> ().interactable = false;
			GameObject.Find ("ButtonCarTesting").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
		}		

		tracksDropDown.AddOptions (trackCodeList);


		GameObject.Find ("TextNewTrackIDCode").GetComponent<Text> ().text = "On Create new Track ID : " + currentNewTrackId.ToString ();



		// Returns the dropdown's selection after the options are added, not the new track id.
		return tracksDropDown.value;

	}

	/// <summary>
	/// Dispatches on the clicked object's name; names with no case, and ButtonPopolateWithSaved, do
	/// nothing.
	/// </summary>
	private void gotButtonClick(GameObject _go){
		switch (_go.name) {
			case "ButtonSaveData":
				_BBCreateGameData.saveData ();				
				break;
			case "ButtonReset":
				// Reloads this scene through the "loading" scene, which reads
				// BBStaticData.sceneToLoad.
				BBStaticData.sceneToLoad = SceneManager.GetActiveScene ().name;
				SceneManager.LoadScene ("loading");
				break;
			case "ButtonPopolateWithSaved":
				break;
			case "ButtonMainMenu":
                BBLevelAccessControl.gotSceneBeforeClose(SceneManager.GetActiveScene().name, BBStaticData.currentGameIsForPlay);
				SceneManager.LoadScene ("MainMenu");
				break;
			case "ButtonDeleteTrackDataALL":
				// Removes both the layout and the settings key for ids 0 to 4 of the current
				// nickname, then reloads the scene.
				for(int i = 0; i < 5; i++){					
					
					if (ES2.Exists ("trackName_" + BBStaticData.currentNickname + "_" + i.ToString())) {
						ES2.Delete ("trackName_" + BBStaticData.currentNickname + "_" + i.ToString ());
					}	

					if (ES2.Exists ("trackGeneralSettings_" + BBStaticData.currentNickname + "_" + i.ToString())) {
						ES2.Delete ("trackGeneralSettings_" + BBStaticData.currentNickname + "_" + i.ToString());
					}

					BBStaticData.sceneToLoad = SceneManager.GetActiveScene ().name;
					SceneManager.LoadScene ("loading");
				}

				break;

			case "ButtonDeleteTrackData":
				
				// Deletes the keys for the id equal to the last dropdown entry, which getTrackID
				// made the highest id listed, whatever entry is selected.
				Dropdown localDrop = GameObject.Find ("DropdownLoadTrack").GetComponent<Dropdown> ();

				ES2.Delete ("trackName_" + BBStaticData.currentNickname + "_" + (localDrop.options.Count - 1).ToString ());

				ES2.Delete ("trackGeneralSettings_" + BBStaticData.currentNickname + "_" + (localDrop.options.Count  - 1).ToString ());

				BBStaticData.sceneToLoad = SceneManager.GetActiveScene ().name;
				SceneManager.LoadScene ("loading");

				break;

			// Rebuilds with createNew false, so the layout is saved under the selected dropdown
			// id; the settings then go under currentTrackID.
			case "ButtonSaveTrackData":

				_popolateTrack (this.gameObject, false);

				saveGeneralSettingsData ();

				break;
			
			// popolateTrack returns false for fewer than 6 parts, no single starting part, or a
			// failed AI numbering check, and the test drive then does not start.
			case "ButtonCarTesting":


				if (!_popolateTrack (this.gameObject, false)) {
					return;
				}

				// The camera must be chosen and the HUD cached before SpawnVehicle, which uses
				// both.
				BBStaticData.showFPSSpeed = GameObject.Find ("ToggleShowFPS").GetComponent<Toggle> ().isOn;

				cameraDevelop.SetActive (false);

				cam = camMobile;

                carControllerMobile.SetActive(true);

				setHUD ();
					
				SpawnVehicle (GameObject.Find ("DropdownTestCar").GetComponent<Dropdown> ().value);

				saveGeneralSettingsData ();

				foreach (GameObject go in toHideOnTestCar) {
					go.SetActive (false);
				}

				PanelDuringRaceView.SetActive (true);

				// Recolors only after popolateTrack has placed the parts whose renderers are
				// changed.
				executeSetAllOthersModelColor (BBStaticData.currentRendererColor);
		
				break;

			// Toggles the sky box list; when it opens, the button of the current sky, named
			// "Button#<id>", is tinted green, except for id "0".
			case "ButtonSetSkyBox" :			
				scrollViewSkyBox.SetActive (!scrollViewSkyBox.activeSelf);
				if (scrollViewSkyBox.activeSelf) {
					if (BBStaticData.skyBoxId != "0") {
						scrollViewSkyBox.transform.Find ("Viewport/Content/Button#" + BBStaticData.skyBoxId + "/Image").GetComponent<Image> ().color = Color.green;
					}
				}
				break;

			// Play mode returns to the main menu; create mode reloads this scene through
			// "loading".
			case "ButtonExitFromRacePlayMode" :
                BBLevelAccessControl.gotSceneBeforeClose(SceneManager.GetActiveScene().name, BBStaticData.currentGameIsForPlay);
                if (BBStaticData.currentGameIsForPlay) {
					SceneManager.LoadScene ("MainMenu");
				} else {
					BBStaticData.sceneToLoad = SceneManager.GetActiveScene ().name;
					SceneManager.LoadScene ("loading");
				}
				break;
			// An empty value is enough because Awake only tests whether the key exists.
			case "ButtonCloseHelpPanel" :
				if(GameObject.Find("ToggleDoNotShowHelpAnyMore").GetComponent<Toggle>().isOn){
					PlayerPrefs.SetString("ToggleDoNotShowHelpAnyMore", string.Empty);
				}
				PanelHelp.SetActive (false);
				break;
			case "ButtonViewHelp" :
                PanelHelp.transform.SetAsLastSibling();
                PanelHelp.SetActive (true);
				break;
			// Toggles the ground texture list and tints the current texture's button green, except
			// for texture 0.
			case "ButtonSetGroundTexture" :			
				print( "============================================================ BBStaticData.currentGroundMaterial.ToString() " + BBStaticData.currentGroundMaterial);
				scrollViewGroundTexture.SetActive (!scrollViewGroundTexture.activeSelf);
				if (scrollViewGroundTexture.activeSelf && BBStaticData.currentGroundMaterial != 0) {
					scrollViewGroundTexture.transform.Find ("Viewport/Content/Button#" + BBStaticData.currentGroundMaterial.ToString () + "/Image").GetComponent<Image> ().color = Color.green;
				}

				break;
			case "ButtonGameOverGoToMainMenu" :
                BBLevelAccessControl.gotSceneBeforeClose(SceneManager.GetActiveScene().name, BBStaticData.currentGameIsForPlay);
				SceneManager.LoadScene ("MainMenu");
				break;
			// Loads the scene with build index 0.
			case "ButtonCloseOnAbnormalError" :
				Application.LoadLevelAsync (0);
				break;		

			// Each rating button passes its 1 to 5 value to executeRating.
			case "ButtonRating_1":
				StartCoroutine(executeRating(1));
				break;

			case "ButtonRating_2":
				StartCoroutine(executeRating(2));
				break;

			case "ButtonRating_3":
				StartCoroutine(executeRating(3));
				break;

			case "ButtonRating_4":
				StartCoroutine(executeRating(4));
				break;

			case "ButtonRating_5":
				StartCoroutine(executeRating(5));
				break;
		}
	}


	/// <summary>
	/// Hides the voting panel and sends one rating for the current track's author.
	/// </summary>
	private IEnumerator executeRating(int ratingVal){

		panelVoting.SetActive (false);
		// The author is added to the session list before the request, so a second click sends
		// nothing.
		if (!BBStaticData.listOfRatedGamesCarRace.Contains(BBStaticData.currentNickname)) {
			BBStaticData.listOfRatedGamesCarRace.Add (BBStaticData.currentNickname);				
			yield return StartCoroutine (BBStaticData.setRatingValue (BBStaticData.currentNickname, "RACING", BBStaticData.GameType.CARRACE, ratingVal));
		}
	}


	/// <summary>
	/// Moves each "cardOnSlot" object named after a stored position under the matching
	/// "TextCardPosition_i" object, in list order.
	/// </summary>
	private void _popolateTable() {		

		Vector2[] cardsPositions = _BBCreateGameData.playersCardsList;

		List<GameObject> collectionCards = new List<GameObject> ();
		GameObject[] cardsList = GameObject.FindGameObjectsWithTag ("cardOnSlot");
		foreach(GameObject go in cardsList){
			collectionCards.Add (go);
		}


		for (int i = 0; i < cardsPositions.Length; i++) {


			// A position of (2, 3) gives the name "2_3"; a name with no matching card leaves
			// result null and the next line throws.
			string name = cardsPositions [i].x.ToString () + "_" + cardsPositions [i].y;


			GameObject result = collectionCards.Find (item => item.name == name);

			Debug.Log ("result : " + result.name + " name " + name);

			string gameObjectName = "TextCardPosition_" + i.ToString ();


			GameObject gameObjectTarget = GameObject.Find (gameObjectName);


			result.transform.SetParent (gameObjectTarget.transform);

		}

	}
		
	/// <summary>
	/// Gives each slot's label child a unique name, "TextTrakPos_&lt;i&gt;", and a marker: yellow
	/// "-" for indices 39 to 51, "*" for the rest.
	/// </summary>
	private void setTrakSlotName(){
		for (int i = 0; i < trakSlotNumber; i++) {
			GameObject go = GameObject.Find ("SlotTrak (" + i.ToString () + ")");
			if(i >= 39 && i <= 51){
				go.transform.Find("TextTrakPos_0").GetComponent<Text>().text = "-";
				go.transform.Find("TextTrakPos_0").GetComponent<Text>().color = Color.yellow;
			}else{
				go.transform.Find("TextTrakPos_0").GetComponent<Text>().text = "*";
			}			
			// The rename comes last because each slot's child is found under its shared starting
			// name "TextTrakPos_0".
			go.transform.Find ("TextTrakPos_0").name = "TextTrakPos_" + i.ToString ();		
		}
	}

	/// <summary>
	/// Renames each palette piece "1_1" after its sprite, so pieces can be found later by sprite
	/// name.
	/// </summary>
	private void setTrakPartsSlotName(){
		for (int i = 0; i < trakPartsSlotNumber; i++) {
			GameObject go = GameObject.Find ("Slot (" + i.ToString () + ")");
			Transform palettePiece = go.transform.Find ("1_1");
			palettePiece.name = palettePiece.GetComponent<Image> ().sprite.name;
		}
	}

	/// <summary>
	/// Fills the slots either from the demo layout or from the saved layout for the selected id,
	/// restores that track's settings and locks the buttons that no longer apply.
	/// </summary>
	private void gotLoadTrackButton(GameObject _go){
		Dropdown localDrop = GameObject.Find ("DropdownLoadTrack").GetComponent<Dropdown> ();

		if (_go.name == "LoadDEMOButton") {
			currentTrackID = localDrop.value;
			localDrop.value = currentTrackID;
			loadTrackFromList (DEMOList);

			// The demo layout and settings are written under the selected id before
			// setGeneralSettingsData reads them back, so the demo becomes an ordinary saved track.
			ES2.Save (DEMOListGeneral, "trackGeneralSettings_" + BBStaticData.currentNickname + "_" + localDrop.value.ToString ());

			ES2.Save (DEMOList, "trackName_" + BBStaticData.currentNickname + "_" + localDrop.value.ToString ());

			setGeneralSettingsData ();

			if (!BBStaticData.currentGameIsForPlay) {
				GameObject.Find ("ButtonLoadTrackData").GetComponent<Button> ().interactable = false;
				GameObject.Find ("ButtonLoadTrackData").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
				GameObject.Find ("ButtonCarTesting").GetComponent<Button> ().interactable = true;
				GameObject.Find ("ButtonCarTesting").GetComponent<BBUIButtonMessageForUUI> ().enabled = true;
                _go.GetComponent<Button> ().interactable = false;
				_go.GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
				GameObject.Find ("ButtonDeleteTrackData").GetComponent<Button> ().interactable = false;
				GameObject.Find ("ButtonDeleteTrackData").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;

				GameObject.Find ("ButtonDeleteTrackDataALL").GetComponent<Button> ().interactable = false;
				GameObject.Find ("ButtonDeleteTrackDataALL").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;

				GameObject.Find ("PanelCreateGame").GetComponentInChildren<BBUIDragAndHide> ().gotButtonController ();
				GameObject.Find ("PanelGameParts").GetComponentInChildren<BBUIDragAndHide> ().gotButtonController ();
			}
			return;

		} else {
			// Only ids with a saved layout load; otherwise an 8-second message names the selected
			// id.
			if (ES2.Exists ("trackName_" + BBStaticData.currentNickname + "_" + localDrop.value.ToString ())) {
				currentTrackID = localDrop.value;
				localDrop.value = currentTrackID;
				List<string> data = ES2.LoadList<string> ("trackName_" + BBStaticData.currentNickname + "_" + localDrop.value.ToString ());
				loadTrackFromList (data);
				setGeneralSettingsData ();
				if (!BBStaticData.currentGameIsForPlay) {
					GameObject.Find ("LoadDEMOButton").GetComponent<Button> ().interactable = false;
					GameObject.Find ("LoadDEMOButton").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
					GameObject.Find ("ButtonCarTesting").GetComponent<Button> ().interactable = true;
					GameObject.Find ("ButtonCarTesting").GetComponent<BBUIButtonMessageForUUI> ().enabled = true;
					_go.GetComponent<Button> ().interactable = false;
					_go.GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
					GameObject.Find ("ButtonDeleteTrackData").GetComponent<Button> ().interactable = false;
					GameObject.Find ("ButtonDeleteTrackData").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;

					GameObject.Find ("ButtonDeleteTrackDataALL").GetComponent<Button> ().interactable = false;
					GameObject.Find ("ButtonDeleteTrackDataALL").GetComponent<BBUIButtonMessageForUUI> ().enabled = false;

				}

				GameObject.Find ("PanelCreateGame").GetComponentInChildren<BBUIDragAndHide> ().gotButtonController ();
				GameObject.Find ("PanelGameParts").GetComponentInChildren<BBUIDragAndHide> ().gotButtonController ();


			} else {
				GameObject.Find ("TextMessageOnCommandView").GetComponent<Text> ().text = "Something Wrong Can't Load The Track Code --> " + localDrop.value.ToString ();
				Invoke ("hideTextMessage", 8f);
			}
		}


	}

	/// <summary>
	/// Puts palette images back onto slots from entries shaped "slot#sprite#progressive#", the
	/// format popolateTrack saves.
	/// </summary>
	private void loadTrackFromList(List<string> data){	

		GameObject createNewTrackButton = GameObject.Find ("ButtonSaveData");
		createNewTrackButton.GetComponent<Button> ().interactable = false;
		createNewTrackButton.GetComponent<BBUIButtonMessageForUUI> ().enabled = false;

		Transform panelPartsTransform = GameObject.Find ("PanelTrackParts").transform;

		string titleName = string.Empty;

		for (int i = 0; i < data.Count; i++) {

			// For "12#new_1_2_starting#-1#", the slot is 12, the sprite splits into four pieces
			// giving "new_1_2_starting", and the progressive "-1" adds no label.
			string[] paramsList = data [i].Split ('#');

			string positionId = paramsList [0];

			string progressive = paramsList [2];

			string[] image_source = paramsList [1].Split ('_');

			// Each prefix maps to a palette sprite name; a prefix with no case keeps the previous
			// entry's titleName.
			switch (image_source [0]) {
				case "baloon":
					titleName = "baloon_centered";
					break;
				case "zeppelin":
					titleName = "zeppelin_centered";
					break;
				case "palm":
					titleName = "palm_centered";
					break;
				case "tree":
					titleName = "tree_centered";
					break;			
				case "mountain1":
					titleName = "mountain1_1";
					break;			
				case "mountain2":
					titleName = "mountain2_2";
					break;
				case "flagdxsx":
					titleName = "flagdxsx_dxsx";
					break;
				case "flagupdown":
					titleName = "flagupdown_updown";
					break;
				case "town":
					titleName = "town_A1";
					break;
				case "tribune":
                    switch (image_source[1])
                    {
                        case "up":
                            titleName = "tribune_up";
                            break;
                        case "down":
                            titleName = "tribune_down";
                            break;
                        case "sx":
                            titleName = "tribune_sx";
                            break;
                        case "dx":
                            titleName = "tribune_dx";
                            break;

                    }
					break;
				case "new":
					if(image_source.Length == 4){
						titleName = "new_" + image_source [1] + "_" + image_source [2] +"_starting";
					}else{
						titleName = "new_" + image_source [1] + "_" + image_source [2];
					}							
					break;
			}

            // The first image under PanelTrackParts with the wanted sprite is moved out of the
            // palette, so a later entry with the same sprite finds a different image.
            Image[] allImages = panelPartsTransform.GetComponentsInChildren<Image> ();

			Transform palettePiece = null;

			foreach (Image go in allImages) {				
				if (go.sprite.name == titleName) {
					palettePiece = go.transform;
					break;
				}
			}

			// The slot label found here was given its name by setTrakSlotName.
			GameObject toReplaceOnSlot = GameObject.Find ("TextTrakPos_" + positionId);

			palettePiece.parent = toReplaceOnSlot.transform;

			palettePiece.localPosition = Vector3.zero;

			// A label from the "textOnTrackPart" resource carries the number; popolateTrack later
			// reads it as the Text under the slot's image.
			if (progressive != "-1") {
				GameObject textProgressOnTrackParts = Instantiate (Resources.Load ("textOnTrackPart")) as GameObject;
				textProgressOnTrackParts.GetComponent<Text>().text = progressive;
				textProgressOnTrackParts.transform.SetParent(palettePiece);
				textProgressOnTrackParts.transform.localPosition = Vector3.zero;

				textProgressOnTrackParts.transform.localScale = new Vector3(1f,1f,1f);

				// Numbers other than 0 are counted, so parts numbered 0, 1 and 2 add 2.
				if(progressive != "0"){
					BBStaticData.progressiveTrackRoad += 1;
				}
			}







		}

	}

	/// <summary>
	/// Disables the sender and builds the track as a new one under currentNewTrackId.
	/// </summary>
	private bool _popolateTrack(GameObject _go){

		_go.GetComponent<Button> ().interactable = false;
		_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;

		return popolateTrack(_go, true);

	}

	/// <summary>
	/// Same build with the caller choosing between a new id and the selected one; the sender is not
	/// disabled here.
	/// </summary>
	private bool _popolateTrack(GameObject _go, bool createNew){
	
		return popolateTrack(_go, createNew);

	}	

	/// <summary>
	/// Turns slot images into track prefabs, writes the layout, then runs the AI setup; returns
	/// true only when the layout is saved and setAICars succeeds.
	/// </summary>
	private bool popolateTrack(GameObject _go, bool createNew){



		Debug.Log ("----------------popolateTrack ------------------>>  : " + currentTrackID + " createNew : " + createNew + " nik : " + BBStaticData.currentNickname);

		bool result = false;



		int localTrackID = 0;

		// A new track takes currentNewTrackId and its dropdown entry becomes the selected one.
		if(createNew){

			localTrackID = currentNewTrackId;



			// The settings are saved under currentTrackID, so it follows the new track.
			currentTrackID = localTrackID;

			UnityEngine.UI.Dropdown.OptionData newTrackOption = new UnityEngine.UI.Dropdown.OptionData (localTrackID.ToString ());
			Dropdown tracksDropDown = GameObject.Find ("DropdownLoadTrack").GetComponent<Dropdown> ();
			// With no saved track the list already holds the placeholder "0", the new id.
			if (localTrackID >= tracksDropDown.options.Count) {
				tracksDropDown.options.Add (newTrackOption);
			}
			tracksDropDown.value = tracksDropDown.options.Count - 1;

			Debug.Log ("-----------------createNewcreateNew-------------------------------localTrackID ------------------>>  : " + localTrackID + " createNew : " + createNew);

			_go.GetComponent<Button> ().interactable = false;
			_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;

        }else{			
			// An existing track is saved under whatever dropdown entry is selected.
			localTrackID = GameObject.Find("DropdownLoadTrack").GetComponent<Dropdown>().value;

			Debug.Log ("-----------------createNewcreateNew-------------------------------localTrackID ------------------>>  : " + localTrackID + " createNew : " + createNew);
		}

		Debug.Log ("------------------------------------------------localTrackID ------------------>>  : " + localTrackID );

		List<string> trackPartsProgressive = new List<string>();


		List<GameObject> listForAI = new List<GameObject> ();

		GameObject[] listOfTrackParts = GameObject.FindGameObjectsWithTag ("trackPart");

		Debug.Log ("------------------------------------------------listOfTrackParts ------------------>>  : " + listOfTrackParts.Length);


        // Ground planes "Plane (i)" and slot labels "TextTrakPos_i" go in step for 91 indices, and
        // every plane gets the current ground material on each call.
        for (int i = 0; i < 91; i++){

			GameObject.Find ("Plane (" + i.ToString () + ")").GetComponent<MeshRenderer>().material = getGrounMaterial(BBStaticData.currentGroundMaterial);

			GameObject go = GameObject.Find ("TextTrakPos_" + i.ToString ());

			// The first Image under the slot is the placed piece, and a Text under that image is
			// its progressive label.
			Image myImage = go.GetComponentInChildren<Image> ();

			Text progressText  = null;

			if (myImage != null) {
				progressText = myImage.gameObject.GetComponentInChildren<Text> ();
			}


			if (myImage != null) {		

				// The sprite name picks the prefab: "new_1_2_starting" gives
				// "trackPart_1_2_starting" and "tribune_up" gives "trackPart_tribune_up".
				string[] image_source = myImage.sprite.name.Split ('_');

				string prefabPath = string.Empty;

				switch(image_source[0]){
					case "baloon":
						prefabPath = "trackPart_baloon";
						break;
					case "zeppelin":
						prefabPath = "trackPart_zeppeling";
						break;
					case "palm":
						prefabPath = "palm_centered";
						break;
					case "tree":
						prefabPath = "trackPart_tree";
						break;
					case "tribune":
                        switch (image_source[1])
                        {
                            case "up":
                                prefabPath = "trackPart_tribune_up";
                                break;
                            case "down":
                                prefabPath = "trackPart_tribune_down";
                                break;
                            case "sx":
                                prefabPath = "trackPart_tribune_sx";
                                break;
                            case "dx":
                                prefabPath = "trackPart_tribune_dx";
                                break;

                        }
						break;
					case "mountain1":
						prefabPath = "trackPart_mountain_1";
						break;
					case "mountain2":
						prefabPath = "trackPart_mountain_2";
						break;
					case "flagdxsx":
						prefabPath = "trackPart_flagSxDx";
						break;
					case "flagupdown":
						prefabPath = "trackPart_flagUpDown";
						break;
					case "town":
						prefabPath = "TownPack_A1";
						break;
					case "new":
						if(image_source.Length == 4){
							prefabPath = "trackPart_" + image_source [1] + "_" + image_source [2] + "_starting";
						}else{
							prefabPath = "trackPart_" + image_source [1] + "_" + image_source [2];
						}							
						break;
				}
					
	
				

				//Check Path Is ALready Packaged
				bool canInsert = true;


				// Parts are listed before this loop, so only parts left from an earlier build
				// block insertion; Contains is a substring test, so
				// "trackPart_1_2_starting(Clone)#-1" also blocks "trackPart_1_2".
				foreach (GameObject goCurr in listOfTrackParts) {
					if (goCurr.name.Contains (prefabPath)) {
						canInsert = false;
						break;						
					}

					GameObject.Find ("Plane (" + i.ToString () + ")").GetComponent<MeshRenderer> ().enabled = false;

				}
			

				// Only new parts are instantiated, renamed and placed on their plane, whose own
				// renderer is hidden.
				if (canInsert) {
					print ("-----------------------canInsert-------------------------popolateTrack ------------------>> canInsert : " + canInsert + " toInstantiate : " + prefabPath);

                    GameObject toInstantiate = null;
                    foreach (GameObject partPrefab in toInstantiateComponent)
                    {
                        if (partPrefab.name == prefabPath)
                        {
                            toInstantiate = Instantiate(partPrefab);
                            break;
                        }
                    }

					

					GameObject _GO_to_put = GameObject.Find ("Plane (" + i.ToString () + ")");

					_GO_to_put.GetComponent<MeshRenderer> ().enabled = false;

					toInstantiate.GetComponent<MeshRenderer>().material = getGrounMaterial(BBStaticData.currentGroundMaterial);


					toInstantiate.transform.SetParent(_GO_to_put.transform);

					toInstantiate.transform.localPosition = Vector3.zero;					


					// With label "3" in slot 7 on sprite "new_1_2", the part is named
					// "trackPart_1_2(Clone)#3#" and saved as "7#new_1_2#3#"; unlabelled parts end
					// in "#-1".
					if(progressText != null)	{						
						toInstantiate.name = toInstantiate.name + "#" + progressText.text + "#";
						trackPartsProgressive.Add (i.ToString () + "#" + (myImage.sprite.name) + "#" + progressText.text + "#");
					}else{
						toInstantiate.name = toInstantiate.name + "#-1";
						trackPartsProgressive.Add (i.ToString () + "#" + (myImage.sprite.name) + "#-1#");					
					}



					// Only labelled parts, including those labelled 0, feed the AI waypoint chain.
					if(progressText != null)	{		
						listForAI.Add(toInstantiate);
					}

					// The player spawns one unit above the starting part's
					// "startLine/CrossingPlayer", a position kept in BBStaticData for
					// SpawnVehicle.
					if(toInstantiate.name.Contains("starting")){						
                        Vector3 posRadar = toInstantiate.transform.Find("startLine/CrossingPlayer").position;
                        posRadar = new Vector3(posRadar.x, posRadar.y + 1, posRadar.z);
                        BBStaticData.carStartAtPosition = posRadar;

                    }

				}else{
					if(progressText != null)	{						
						trackPartsProgressive.Add (i.ToString () + "#" + (myImage.sprite.name) + "#" + progressText.text + "#");
					}else{						
						trackPartsProgressive.Add (i.ToString () + "#" + (myImage.sprite.name) + "#-1#");					
					}
				}
			}
		}

		// Orders the AI parts by number; labels 2, 0, 1 give the order 0, 1, 2, and a missing
		// number shortens the list.
		List<GameObject> listForAIFinal = new List<GameObject> ();


		for (int i = 0; i < listForAI.Count; i++){		
			foreach(GameObject go in listForAI){
				if(go.name.Contains("#" + i.ToString() + "#")){		
					listForAIFinal.Add (go);
					break;
				}
			}		
		}			

		int numberOfSartingFound = 0;


		// At least six filled slots are needed.
		if (trackPartsProgressive.Count > 5) {

			//count starting block
			foreach(string s in trackPartsProgressive ){
				if(s.Contains("starting")){
					numberOfSartingFound++;
				}
			}

			// Exactly one entry must have a sprite containing "starting"; the layout is saved
			// before the AI check, so it is kept even when setAICars fails.
			if (numberOfSartingFound == 1) {
				ES2.Save (trackPartsProgressive, "trackName_" + BBStaticData.currentNickname + "_" + localTrackID.ToString ());

				setAllCarsDirection ();				
				// The AI dropdown is zero-based, so value 0 spawns one car.
				if (setAICars (GameObject.Find ("DropdownAICarsNumber").GetComponent<Dropdown> ().value + 1, listForAIFinal)) {
					result = true;
				} else {
					result = false;
				}
				saveGeneralSettingsData ();
				GameObject.Find ("ButtonCarTesting").GetComponent<Button> ().interactable = true;
				GameObject.Find ("ButtonCarTesting").GetComponent<BBUIButtonMessageForUUI> ().enabled = true;
			} else {
				// Shown for 12 seconds.
				TextMessageOnCommandView.text = "Starting point part not found... can't save track!";			
				Invoke ("hideTextMessage", 12f);		
				// The save and test buttons pass the controller itself, which has no Button.
				if (_go.GetComponent<Button> () != null) {
					_go.GetComponent<Button> ().interactable = true;
					_go.GetComponent<BBUIButtonMessageForUUI>().enabled = true;
				}
			}


		} else {
			// With too few parts a Button sender gets a message and is re-enabled; the controller,
			// which has no Button, brings up the error canvas instead.
			if (_go != null) {
				Button senderButton = _go.GetComponent<Button>();
				if (senderButton != null) {
					TextMessageOnCommandView.text = "Not enough track parts and at the least 6...";			
					Invoke ("hideTextMessage", 12f);			
					_go.GetComponent<Button> ().interactable = true;
					_go.GetComponent<BBUIButtonMessageForUUI>().enabled = true;
				}else{
					Debug.Log ("***************************ERROR****BUTTON***********************");
					CanvasERRORStrange.SetActive (true);
					CanvasERRORStrange.transform.Find ("Panel/TextToCustomize").GetComponent<Text>().text =  "Not enough track parts and at the least 6...";
				}


			} else {
				Debug.Log ("***************************ERROR***************************");
                CanvasERRORStrange.SetActive(true);
			}

		}



		return result;

	}

    /// <summary>
    /// Checks the part numbering, links the numbered parts' "aiControl" children into a closed
    /// waypoint ring, and spawns the AI cars at the starting line; returns false if the numbering
    /// or spacing check fails.
    /// </summary>
    private bool setAICars(int aiCarsNumber, List<GameObject> listForAI)
    {
        //Checking

		GameObject[] allTRackParts = GameObject.FindGameObjectsWithTag ("trackPart");

        int successProgressive = 0;

        bool successProgressive_all = true;

        List<int> tmpProgrList = new List<int>();

        GameObject aPoint = null;
		GameObject allCrossRef = null;

		// Every trackPart name must have a '#'-separated number at index 1, as popolateTrack's
		// naming guarantees.
		for (int i = 0; i < allTRackParts.Length; i++){		

			string[] progrCode = allTRackParts [i].name.Split ('#');


			if (progrCode [1] != "-1") {
				tmpProgrList.Add (int.Parse (progrCode [1]));
			}

		}

        // Sorted numbers must equal their index; for 0, 2, 3 the check at index 1 finds 2 and
        // reports number 2. The last number is not compared.
        tmpProgrList.Sort();

        for (int x = 0; x < tmpProgrList.Count - 1; x++)
        {
            if (x == tmpProgrList[x])
            {
                successProgressive += 1;
            }
            else
            {
                successProgressive_all = false;
                print("successProgressive = false; ##############FALSE#####################>>>>>>>>>> tmpProgrList[x]] : " + tmpProgrList[x]);
                CanvasERRORStrange.SetActive(true);
                CanvasERRORStrange.transform.Find("Panel/TextToCustomize").GetComponent<Text>().text =  "Some Wrong On Track parts progressive at number : " + tmpProgrList[x] + " TrackID : " + currentTrackID.ToString ();
                break;
            }
        }


        bool isSame = true;
        int lastError = -1;

        // Each numbered part must lie within 150 units of the part with the next number; the
        // highest number wraps to part 0, closing the lap.
        for (int i = 0; i < allTRackParts.Length; i++){


			string[] progrCode = allTRackParts [i].name.Split ('#');



			int possibleNext = 0;

			int current = int.Parse (progrCode [1]);

			// For parts labelled 0 to 4 the count is 5, so part 4 keeps possibleNext 0 and is
			// compared with "#0#".
			if (current == tmpProgrList.Count - 1) {
				//WHEN is the last one in progressive 0 will be next
				//WE can leave it
			}else if (current == -1) {
				possibleNext = current;
			} else {
				current += 1;
				possibleNext = current;
			}


			foreach (GameObject go in allTRackParts) {
				
				if(possibleNext != -1){

					if (go.name.Contains ("#" + possibleNext.ToString () + "#")) {
						float dist = Vector3.Distance(allTRackParts[i].transform.position, go.transform.position);					
						if(dist > 150f){
							lastError = possibleNext;
							isSame = false;
						}
						break;
					}
				}			
			}

			if (!isSame) {				
				break;
			}

		}

		// A spacing failure reports the number of the part that was too far away.
		if (successProgressive_all && !isSame) {				
			successProgressive = lastError;
			successProgressive_all = false;
		}

		if (!successProgressive_all) {
			TextMessageOnCommandView.text = "Fail to create track progressive for AI Cars on number : " + successProgressive.ToString();
		} else {

			// startTouch walks the sorted parts from index 1, and j numbers the waypoints in order
			// as "aiControl_#j#".
			int startTouch = 1;
			int j = 0;

            List<GameObject> gosAIPositions = new List<GameObject>();



            for (int i = 0; i < listForAI.Count; i++){

                // After the last part, part 0's "aiControl" is appended with the current j, so the
                // finish line is the last waypoint.
                if (startTouch == listForAI.Count)
                {
                    

                    Transform aiControlT = listForAI[0].transform.Find("aiControl");
                    aiControlT.gameObject.name = "aiControl_#" + j.ToString() + "#";
                    gosAIPositions.Add(aiControlT.gameObject);

                }
                else
                {

                    // The direction from the previous part decides which of a curve's two controls
                    // comes first.
                    Vector3 heading = listForAI[startTouch].transform.position - listForAI[startTouch - 1].transform.position;
                    float distance = heading.magnitude;
                    Vector3 toTargetnormalized = heading / distance;

                    // Curve parts, marked by a "TURN" child, add two waypoints; "_2_3" entered
                    // moving UP adds aiControl_down then aiControl_up. A direction not listed for
                    // that curve adds none.
                    if (listForAI [startTouch].transform.Find ("TURN")) {
						StartingDirection dir = getAbsDir (toTargetnormalized);					

						if(listForAI[startTouch].name.Contains("_2_3")){

							if(dir == StartingDirection.UP){
								Transform aiControlT00 = listForAI[startTouch].transform.Find("aiControl_down");
								aiControlT00.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT00.gameObject);

                                j++;
								Transform aiControlT01 = listForAI[startTouch].transform.Find("aiControl_up");
								aiControlT01.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT01.gameObject);
								j++;
							}
							if(dir == StartingDirection.SX){
								Transform aiControlT10 = listForAI[startTouch].transform.Find("aiControl_up");
								aiControlT10.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT10.gameObject);
								j++;
								Transform aiControlT11 = listForAI[startTouch].transform.Find("aiControl_down");
								aiControlT11.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT11.gameObject);
								j++;
							}


						}

						if(listForAI[startTouch].name.Contains("_2_1")){
							if(dir == StartingDirection.DOWN){
								Transform aiControlT20 = listForAI[startTouch].transform.Find("aiControl_up");
								aiControlT20.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT20.gameObject);
								j++;
								Transform aiControlT21 = listForAI[startTouch].transform.Find("aiControl_down");
								aiControlT21.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT21.gameObject);
								j++;
							}
							if(dir == StartingDirection.DX){
								Transform aiControlT30 = listForAI[startTouch].transform.Find("aiControl_down");
								aiControlT30.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT30.gameObject);
								j++;
								Transform aiControlT31 = listForAI[startTouch].transform.Find("aiControl_up");
								aiControlT31.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT31.gameObject);
								j++;
							}
						}

						if(listForAI[startTouch].name.Contains("_2_2")){
							if(dir == StartingDirection.DOWN){
								Transform aiControlT40 = listForAI[startTouch].transform.Find("aiControl_up");
								aiControlT40.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT40.gameObject);
								j++;
								Transform aiControlT41 = listForAI[startTouch].transform.Find("aiControl_down");
								aiControlT41.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT41.gameObject);
								j++;
							}
							if(dir == StartingDirection.SX){
								Transform aiControlT50 = listForAI[startTouch].transform.Find("aiControl_down");
								aiControlT50.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT50.gameObject);
								j++;
								Transform aiControlT51 = listForAI[startTouch].transform.Find("aiControl_up");
								aiControlT51.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT51.gameObject);
								j++;
							}
						}

						if(listForAI[startTouch].name.Contains("_2_4")){
							if(dir == StartingDirection.UP){
								Transform aiControlT60 = listForAI[startTouch].transform.Find("aiControl_down");
								aiControlT60.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT60.gameObject);

                                j++;
								Transform aiControlT61 = listForAI[startTouch].transform.Find("aiControl_up");
								aiControlT61.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT61.gameObject);
								j++;
							}
							if(dir == StartingDirection.DX){
								Transform aiControlT70 = listForAI[startTouch].transform.Find("aiControl_up");
								aiControlT70.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT70.gameObject);
								j++;
								Transform aiControlT71 = listForAI[startTouch].transform.Find("aiControl_down");
								aiControlT71.gameObject.name = "aiControl_#" + j.ToString() + "#";
                                gosAIPositions.Add(aiControlT71.gameObject);
								j++;
							}
						}



						if (startTouch < listForAI.Count) {
							startTouch += 1;
						}

					}else{						
						// Straight parts add their single "aiControl".
						Transform aiControlT = listForAI[startTouch].transform.Find("aiControl");
						aiControlT.gameObject.name = "aiControl_#" + j.ToString() + "#";											
                        gosAIPositions.Add(aiControlT.gameObject);						
						j++;
						if (startTouch < listForAI.Count) {
							startTouch += 1;
						}
					}



				}			

			}

            // Links each waypoint to the next and the last back to the first; with three
            // waypoints, 0 goes to 1, 1 to 2 and 2 to 0.
            int listProgressive = 1;
            foreach (GameObject goAIPos in gosAIPositions)
            {
                if (listProgressive == gosAIPositions.Count)
                    gosAIPositions[listProgressive - 1].GetComponent<VehicleWaypoint>().nextPoint = gosAIPositions[0].GetComponent<VehicleWaypoint>();
                else
                {
                    gosAIPositions[listProgressive - 1].GetComponent<VehicleWaypoint>().nextPoint = gosAIPositions[listProgressive].GetComponent<VehicleWaypoint>();

                    listProgressive += 1;
                }
            }

			for(int i = 0;i < allTRackParts.Length; i++){

				string[] s = allTRackParts [i].name.Split ('#');

				int currentPart = int.Parse (s [1]);


				if(currentPart != -1){
					// On success successProgressive is the highest number, so this finds part
					// "#0#", whose start line holds the AI grid; on failure allCrossRef stays null
					// and no car spawns.
					if (currentPart == successProgressive)
					{
						foreach (GameObject go in allTRackParts)
						{
							if (go.name.Contains("#0#"))
							{
								if (currentPart + 1 == 8){
									print ("888888888888");							
								}
								allCrossRef = go;
								break;
							}
						}
					}
					else{

						foreach (GameObject go in allTRackParts)
						{
							if (go.name.Contains("#" + (currentPart + 1).ToString () + "#"))
							{
								break;
							}
						}
					}
				}

			}

		}




        // AI cars aim first at waypoint 0, the first control on part "#1#".
        foreach (GameObject goPosForCarAI in allTRackParts)
        {
            if (goPosForCarAI.name.Contains("#1#"))
            {
                aPoint = goPosForCarAI;
                break;
            }
        }



        // Turns startingDirection into the look direction of the new AI cars.
        Vector3 startingAIPosition = Vector3.zero;
        if (startingDirection == StartingDirection.SX)
        {
            startingAIPosition = new Vector3(-1, 0, 0);
        }
        else if (startingDirection == StartingDirection.DX)
        {
            startingAIPosition = new Vector3(1, 0, 0);
        }
        else if (startingDirection == StartingDirection.DOWN)
        {
            startingAIPosition = new Vector3(0, 0, -1);
        }
        else if (startingDirection == StartingDirection.UP)
        {
            startingAIPosition = new Vector3(0, 0, 1);
        }

		// AI cars use the same model index as the player car.
		int carCodeFordirection = GameObject.Find ("DropdownTestCar").GetComponent<Dropdown> ().value;

        for (int i = 0; i < aiCarsNumber; i++)
        {

			if (allCrossRef != null) {

				Debug.Log ("---------------------------------------->>>>>>>>%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%startingAIPosition : " + allCrossRef.name);


				// An existing car with this index stops a duplicate; the lookup matches the name
				// given below only when the prefab at that index is named "trackCarAICode_" plus
				// the index.
				GameObject existingAICar = GameObject.Find ( i.ToString () + "_trackCarAICode_" + carCodeFordirection.ToString() + "(Clone)#" + i.ToString () + "#");						

				if(existingAICar == null){

					// Car i spawns one unit above "startLine/CrossingAI_i" on part 0, so that part
					// needs a child for each car index.
					Vector3 posRadar = allCrossRef.transform.Find("startLine/CrossingAI_" + i.ToString ()).position;
					posRadar = new Vector3(posRadar.x, posRadar.y + 1, posRadar.z);

					Quaternion rot = Quaternion.LookRotation (startingAIPosition);

					GameObject newAICar = Instantiate (toInstantiateAICars [carCodeFordirection], posRadar, rot);
					newAICar.name =  i.ToString () + "_" + newAICar.name + "#" + i.ToString () + "#";

					AiCarsOnRace aiC = new AiCarsOnRace ();
					aiC.carID = i;
					aiC.started = false;
					aiC.lapDoneCounter = 0;
					aiCarsListOnRace.Add (aiC);


					// The "#i#" in the name is how gotCarPassingStartingLine finds this car's lap
					// entry.
					newAICar.GetComponent<FollowAI>().target = aPoint.transform.Find("aiControl_#0#");										

					newAICar.GetComponent<FollowAI>().speed = getAICarsSpeed();
					newAICar.GetComponent<Rigidbody>().drag = getPerformanceReduction (BBStaticData.currentRacePerformanceReduction);


					newAICar.GetComponent<FlipControl> ().enabled = false;


					if (newAICar.GetComponent<StuntDetect> ()) {
						newAICar.GetComponent<StuntDetect> ().enabled = false;
					}

					if (newAICar.GetComponent<VehicleDebug> ()) {
						newAICar.GetComponent<VehicleDebug> ().enabled = false;
					}


					Material tempMatIA = null;

					// With no chosen color the AI cars are red, code 3; model 16 keeps its own
					// body material.
					if (BBStaticData.currentComputerCarColor == null) {
						tempMatIA = getMaterialByCode (3);
					} else {
						tempMatIA = BBStaticData.currentComputerCarColor;
					}

					if (carCodeFordirection != 16) {
						newAICar.transform.Find ("body").GetComponent<MeshRenderer> ().material = tempMatIA;
					}


				}				

			}
        }

        return successProgressive_all;
    }


    /// <summary>
    /// Spawns the selected player car at the start position popolateTrack stored, applies the
    /// toggles, points the camera at it and decides whether the voting panel shows.
    /// </summary>
    public void SpawnVehicle (int vehicle) {

        GameObject spawningCar = null;

        spawningCar = vehiclesMobile [vehicle];


        Debug.Log ("SpawnVehicle ------------------------------------->>>>>>>>>>>>>>>>>>>vehiclesMobile[vehicle] : " + vehiclesMobile[vehicle].name);

        spawnPoint = BBStaticData.carStartAtPosition;
				newVehicle = Instantiate(spawningCar, spawnPoint, Quaternion.LookRotation (spawnRot, GlobalControl.worldUpDir));
				newVehicle.GetComponent<Rigidbody>().drag = getPerformanceReduction (BBStaticData.currentRacePerformanceReduction);
				newVehicle.GetComponent<FlipControl> ().enabled = false;


				Material tempMat = null;

				if (BBStaticData.currentPlayerCarColor == null) {
					tempMat = getMaterialByCode (3);
				} else {
					tempMat = BBStaticData.currentPlayerCarColor;
				}

				if (vehicle != 16) {
					newVehicle.transform.Find ("body").GetComponent<MeshRenderer> ().material = tempMat;
				}



			// Automatic gearing hides the on-screen gear buttons.
			autoShift = GameObject.Find("TogglePlayerCarAutoGear").GetComponent<Toggle>().isOn;

			if(autoShift){								
				mobileButtonGearDown.SetActive(false);
				mobileButtonGearUp.SetActive(false);
			}

			assist = GameObject.Find("TogglePlayerCarAssistant").GetComponent<Toggle>().isOn;

			stuntMode = GameObject.Find("TogglePlayerCarStuntMode").GetComponent<Toggle>().isOn;

			cam.stayFlat = GameObject.Find("TogglePlayerCarFlatCamera").GetComponent<Toggle>().isOn;
				
				// Must follow Instantiate, since it turns the new car toward part "#1#".
				settingBasedOnDirection ();
				
				cam.target = newVehicle.transform;
				cam.Initialize();
				
				vp = newVehicle.GetComponent<VehicleParent>();
				trans = newVehicle.GetComponentInChildren<Transmission>();
				// With automatic gearing the brake also reverses; a continuous transmission gets
				// brake-reverse in manual mode as well.
				if(trans) {
					trans.automatic = autoShift;
					newVehicle.GetComponent<VehicleParent>().brakeIsReverse = autoShift;
					if(trans is GearboxTransmission) {
						gearbox = trans as GearboxTransmission;
					} else if(trans is ContinuousTransmission) {
						varTrans = trans as ContinuousTransmission;
						if (!autoShift) {										
							vp.brakeIsReverse = true;
						}
					}
				}
				
				if(newVehicle.GetComponent<VehicleAssist>()) {
					newVehicle.GetComponent<VehicleAssist>().enabled = assist;				
				}
				
				// With stunt mode off, stunt detection is disabled and stunter stays unset, so
				// Update shows no stunts.
				if(newVehicle.GetComponent<StuntDetect>()) {
					if(stuntMode) {
						stunter = newVehicle.GetComponent<StuntDetect>();
					} else {
						newVehicle.GetComponent<StuntDetect>().enabled = false;
					}
				}
				
				engine = newVehicle.GetComponentInChildren<Motor>();
				propertySetter = newVehicle.GetComponent<PropertyToggleSetter>();

				stuntText.gameObject.SetActive(stuntMode);
				scoreText.gameObject.SetActive(stuntMode);
	
	panelVoting = GameObject.Find("panelVoteMoveing");

	// Voting shows only in play mode, for another author's track not yet rated this session.
	if (BBStaticData.currentGameIsForPlay) {
		if(BBStaticData.currentNickname == PlayerPrefs.GetString("PlayerNickName") || BBStaticData.currentNickname == string.Empty){
			panelVoting.SetActive (false);
		}else{
			if (BBStaticData.listOfRatedGamesCarRace.Contains (BBStaticData.currentNickname)) {
				panelVoting.SetActive (false);
			} else {
				panelVoting.SetActive (true);			
			}
		}
	}else{
		panelVoting.SetActive (false);
	}


	}


	/// <summary>
	/// Ends the race once: it stops every "enemy" car and shows the mobile win or lose panel.
	/// </summary>
	private void executeReaceEnds(bool playerWon){

		if (!isRaceStarted) {
			return;
		}

		isRaceStarted = false;

		GameObject[] listEnemy = GameObject.FindGameObjectsWithTag ("enemy");

		foreach (GameObject go in listEnemy) {
			go.GetComponent<FollowAI>().canMove = false;
		}

		if (playerWon) {			
			panelPlayerWonMobile.SetActive (true);
		} else {			
			panelPlayerLoseMobile.SetActive (true);
		}
	}

	/// <summary>
	/// Starting-line trigger for every car; the player's first crossing starts the clock and each
	/// later one finishes a lap.
	/// </summary>
	public void gotCarPassingStartingLine (GameObject _go)
			{
				if(_go.tag == "Player")
				{						

					if (isRaceStarted)
					{
						lapsCounter += 1;
						// The crossing that reaches the lap total ends the race as a win, so that
						// lap's time is not shown.
						if (lapsCounter == BBStaticData.currentRaceLapsNumber)
						{							
							executeReaceEnds(true);
						}
						else
						{
							// Crossings at 0, 62 and 120 seconds give lap 1 = 62 and lap 2 = 58,
							// making the best lap 58.
							if (lapsCounter == 1){
								lastLapTime = currentTime;											
								tempTimeForTime = lastLapTime;
								bestLapTime = currentTime;
							}else{								
								lastLapTime = currentTime - tempTimeForTime;									
								tempTimeForTime += lastLapTime;

								if (lastLapTime < bestLapTime){
									bestLapTime = lastLapTime;
								}
							}

							TextLapsCounter.text = lapsCounter.ToString ();
							TextLastLapTime.text = BBStaticData.formatTime (lastLapTime);
							TextBestLapTime.text = BBStaticData.formatTime (bestLapTime);
					
						}
					}
					else
					{
						startTime = Time.time;
						isRaceStarted = true;
						// If startRealRace has not cached the total text, it is only looked up
						// here and gets its text on a later start.
						if(TextLapsCounterTotal){
							TextLapsCounterTotal.text = BBStaticData.currentRaceLapsNumber.ToString();
						}else{
							TextLapsCounterTotal = GameObject.Find ("TextLapsCounterTotal").GetComponent<Text> ();
						}
					}

				}else{//IS AI					
					
					// The '#' around the index keeps car 1 from matching car 11. The first
					// crossing only marks the car started, and the first AI car to finish all laps
					// ends the race as a loss.
					for(int i = 0; i < aiCarsListOnRace.Count; i++){
						if (_go.name.Contains ("#" + i.ToString () + "#")) {
							Debug.Log ("aiCarsListOnRace : " + _go.name + " : " + aiCarsListOnRace[i].started);
							if(aiCarsListOnRace [i].started){
								int lapsDone = aiCarsListOnRace [i].lapDoneCounter;
								lapsDone += 1;
								aiCarsListOnRace [i].lapDoneCounter = lapsDone;
								if (lapsDone == BBStaticData.currentRaceLapsNumber) {
									executeReaceEnds (false);
								}
							}else{
								aiCarsListOnRace [i].started = true;
							}
							break;
						}
					}




				}


			}

	/// <summary>
	/// Refreshes the race clock while racing and the HUD once a car exists.
	/// </summary>
	void Update () {
				
		if (isRaceStarted) {			
			currentTime = Time.time - startTime;
			TextCurrentTime.text = BBStaticData.formatTime (currentTime);
			TextCurrentTimeForLap.text = BBStaticData.formatTime (currentTime - tempTimeForTime);
		}

		if (vp) {
			// 2.23694 converts metres per second to miles per hour.
			speedText.text = (vp.velMag * 2.23694f).ToString("0") + " MPH";
			
			if(trans) {
				if(gearbox) {
					// Gear 0 reads "R", 1 reads "N", and higher gears drop by one, so gear 3 reads
					// "2".
					gearText.text = "Gear: " + (gearbox.currentGear == 0 ? "R" : gearbox.currentGear == 1 ? "N" : (gearbox.currentGear-1).ToString());
				} else if(varTrans) {
					gearText.text = "Ratio: " + varTrans.currentRatio.ToString("0.00");
				}
			}
			
			if(engine) {
				rpmMeter.value = engine.targetPitch / (engine.maxPitch - engine.minPitch);
				// Boost is drawn only when the engine has any, which keeps the division off zero.
				if(engine.maxBoost > 0) {
					boostMeter.value = engine.boost / engine.maxBoost;
				}
			}
			
			
			if (stuntMode && stunter) {
				// The stunt string is held for 2 seconds after it clears, then blanked.
				stuntEndTime = string.IsNullOrEmpty(stunter.stuntString) ? Mathf.Max(0, stuntEndTime-Time.deltaTime) : 2f;
				if (stuntEndTime == 0) {
					stuntText.text = string.Empty;
				} else if (!string.IsNullOrEmpty(stunter.stuntString)) {
					stuntText.text = stunter.stuntString;
				}
				
				scoreText.text = "Score: " + stunter.score.ToString("n0");
			}
		}
	}



	/// <summary>
	/// Turns the new player car to face part "#1#" and shows the starting part's grid props for
	/// that direction, enabling their renderers and collider.
	/// </summary>
	private void settingBasedOnDirection(){

		GameObject partNumberOne = null;

		GameObject[] allTRackParts = GameObject.FindGameObjectsWithTag ("trackPart");
		foreach (GameObject goPosForCarAI in allTRackParts) {
			if (goPosForCarAI.name.Contains ("#1#")) {
				partNumberOne = goPosForCarAI;
				break;
			}
		}



		// Requires a part named "#1#". If none exists, partNumberOne is null and the spawn fails.
		newVehicle.transform.LookAt (partNumberOne.transform);



		Vector3 heading = partNumberOne.transform.position - newVehicle.transform.position;
		float distance = heading.magnitude;
		Vector3 toTargetnormalized = heading / distance;

		// Axes are tested in the order +x, −x, −z, +z, and the first over 0.5 wins; (0.6, 0, 0.8)
		// picks DX.
		if (toTargetnormalized.x > 0.5f){			
			foreach (GameObject go in allTRackParts) {
				if (go.name.Contains ("starting")) {
					MeshRenderer[] mrW = go.transform.Find("startingPosDX").GetComponentsInChildren<MeshRenderer>();						
					foreach(MeshRenderer mr in mrW){
						mr.enabled = true;
					}					
					go.transform.Find("startingPosDX").GetComponentInChildren<BoxCollider>().enabled = true;
					break;			
				}
			}
		}else if (toTargetnormalized.x < -0.5f){
			foreach (GameObject go in allTRackParts) {
				if (go.name.Contains ("starting")) {
					MeshRenderer[] mrW = go.transform.Find("startingPosSX").GetComponentsInChildren<MeshRenderer>();						
					foreach(MeshRenderer mr in mrW){
						mr.enabled = true;
					}

					go.transform.Find("startingPosSX").GetComponentInChildren<BoxCollider>().enabled = true;
					break;			
				}
			}			
		}else if (toTargetnormalized.z < -0.5f){
			foreach (GameObject go in allTRackParts) {
				if (go.name.Contains ("starting")) {
					MeshRenderer[] mrW = go.transform.Find("startingPosDOWN").GetComponentsInChildren<MeshRenderer>();						
					foreach(MeshRenderer mr in mrW){
						mr.enabled = true;
					}					
					go.transform.Find("startingPosDOWN").GetComponentInChildren<BoxCollider>().enabled = true;
					break;			
				}
			}			
		}else if (toTargetnormalized.z > 0.5f){
			foreach (GameObject go in allTRackParts) {
				if (go.name.Contains ("starting")) {
					MeshRenderer[] mrW = go.transform.Find("startingPosUP").GetComponentsInChildren<MeshRenderer>();						
					foreach(MeshRenderer mr in mrW){
						mr.enabled = true;
					}					
					go.transform.Find("startingPosUP").GetComponentInChildren<BoxCollider>().enabled = true;
					break;			
				}
			}			
		}

	}

	/// <summary>
	/// Sets startingDirection from the vector between the starting part and part "#1#"; both must
	/// exist.
	/// </summary>
	private void setAllCarsDirection(){
		
		GameObject allCrossRef = null;
		GameObject allStartLine = null;

		GameObject[] allTRackParts = GameObject.FindGameObjectsWithTag ("trackPart");


		foreach (GameObject go in allTRackParts) {

			if (go.name.Contains ("#1#")) {
				allCrossRef = go;	
				break;
			}
		}

		foreach (GameObject go in allTRackParts) {

			if (go.name.Contains ("starting")) {
				allStartLine = go;	
				break;
			}
		}
			


		Vector3 heading = allCrossRef.transform.position - allStartLine.transform.position;
		float distance = heading.magnitude;
		Vector3 toTargetnormalized = heading / distance;

		// All four tests run, so a later one overrides an earlier one: (0.6, 0, 0.8) ends as UP,
		// and a vector with no component over 0.5 keeps the previous value.
		if (toTargetnormalized.x > 0.5f) {						
			startingDirection = StartingDirection.DX;
		}

		if (toTargetnormalized.x < -0.5f) {						
			startingDirection = StartingDirection.SX;			
		}

		if (toTargetnormalized.z < -0.5f) {						
			startingDirection = StartingDirection.DOWN;			
		}

		if (toTargetnormalized.z > 0.5f) {						
			startingDirection = StartingDirection.UP;			
		}

	}

	/// <summary>
	/// Each AI car calls this separately, so cars get different speeds within the chosen band; the
	/// level is also stored in BBStaticData.
	/// </summary>
	private float getAICarsSpeed(){
		int val = GameObject.Find ("DropdownAICarsMinMaxSpeed").GetComponent<Dropdown> ().value;

		BBStaticData.currentAISpeedlevel = val;


		float speedReturn = 0;
		// Dropdown values 0 to 8 map to bands between 0.6 and 1; value 0 always gives 0.6 and any
		// other value gives 0.
		switch(val){
		case 0:
			speedReturn = Random.Range (0.6f, 0.6f);
			break;
		case 1:
			speedReturn = Random.Range (0.6f, 0.8f);
			break;
		case 2:
			speedReturn = Random.Range (0.6f, 0.9f);
			break;
		case 3:
			speedReturn = Random.Range (0.6f, 1f);
			break;
		case 4:
			speedReturn = Random.Range (0.7f, 0.8f);
			break;
		case 5:
			speedReturn = Random.Range (0.7f, 0.9f);
			break;
		case 6:
			speedReturn = Random.Range (0.7f, 1f);
			break;
		case 7:
			speedReturn = Random.Range (0.8f, 1f);
			break;
		case 8:
			speedReturn = 1f;
			break;
		}	
		return speedReturn;	
	}

	/// <summary>
	/// Button names carry the id after '#'; the texture is applied on the next popolateTrack.
	/// </summary>
	private void setGroundTexture (GameObject _go){
		string[] aStringID = _go.name.Split ('#');
		BBStaticData.currentGroundMaterial = int.Parse (aStringID [1]);		
		scrollViewGroundTexture.SetActive (false);
	}

	/// <summary>
	/// Applies the sky box named after '#' in the object name; setGeneralSettingsData calls it with
	/// a temporary object named "sky#&lt;id&gt;".
	/// </summary>
	private void setSkyBox(GameObject _go){

		string[] aStringID = _go.name.Split ('#');

		// Id "0" leaves sky, light and stored id unchanged.
		if(aStringID[1] == "0"){
			return;
		}

		bool wantAmbientLightReAssing = true;

		Material toSet = null;
		Color floorColor = Color.white;
		Color equatorColor = Color.blue;

		// Ids 1 to 8 pick skyBoxList entries 0 to 7; ids 1 to 5 also set the light color, and ids
		// 6 to 8 leave it.
		switch (aStringID [1]) {
			case "1":				
				toSet = skyBoxList [0];
				floorColor = BBStaticData.hexToColor ("fceaa0");
				equatorColor = BBStaticData.hexToColor ("5d524c");
				break;
			case "2" :
				toSet = skyBoxList [1];	
				floorColor = BBStaticData.hexToColor ("c9c69d");
				equatorColor = BBStaticData.hexToColor ("6a6e6d");
				break;
			case "3":
				toSet = skyBoxList [2];
				floorColor = BBStaticData.hexToColor ("cbc8c1");
				equatorColor = BBStaticData.hexToColor ("5987a1");
				break;
			case "4":
				toSet = skyBoxList [3];
				floorColor = BBStaticData.hexToColor ("ea5125");
				equatorColor = BBStaticData.hexToColor ("202d24");
				break;
			case "5":
				toSet = skyBoxList [4];						
				floorColor = BBStaticData.hexToColor ("adb8ba");
				equatorColor = BBStaticData.hexToColor ("394f74");
				break;
			case "6":
				toSet = skyBoxList [5];
				wantAmbientLightReAssing = false;
				break;
			case "7":
				toSet = skyBoxList [6];
				wantAmbientLightReAssing = false;
				break;
			case "8":
				toSet = skyBoxList [7];
				wantAmbientLightReAssing = false;
				break;
		}
		if (toSet != null) {
			RenderSettings.skybox = toSet;
		}

		// The light is tinted only when the light-color option is on; ids with no case change
		// nothing here.
		if (BBStaticData.wantLightColor && wantAmbientLightReAssing) {
			sceneLight.color = floorColor;

		}

		// Any id other than "0" is stored for saving, even one that matched no case.
		BBStaticData.skyBoxId = aStringID [1];
		scrollViewSkyBox.SetActive (false);
	}


	/// <summary>
	/// Stores the toggle state that setSkyBox reads before tinting the light.
	/// </summary>
	public void onChangeLightColor (Toggle toggle){
		BBStaticData.wantLightColor = toggle.isOn;
	}

	/// <summary>
	/// Stores the chosen option's text; the recolor happens when a test drive starts.
	/// </summary>
	public void setAllOthersModelColor(Dropdown dp){
		BBStaticData.currentRendererColor = dp.options [dp.value].text;
	}

	/// <summary>
	/// Swaps the color of every renderer under "CratedTrackComplete" by loading a same-named
	/// material in the chosen color from Resources.
	/// </summary>
	public void executeSetAllOthersModelColor(string _col){

		//first capital

		string lowerCaseColor = _col.ToLower ();

		string colorCode = lowerCaseColor;

		// The six known colors are capitalized to match material names; any other text passes
		// through in lower case.
		switch (lowerCaseColor) {
			case  "blue" :				
				colorCode = "Blue";
				break;
			case "green":
				colorCode = "Green";
				break;
			case "orange":
				colorCode = "Orange";
				break;
			case "red":
				colorCode = "Red";
				break;
			case "white":
				colorCode = "White";
				break;
			case "yellow":
				colorCode = "Yellow";
				break;
		}

		GameObject mainPrefabHolder = GameObject.Find ("CratedTrackComplete");
		MeshRenderer[] allRenderer = mainPrefabHolder.GetComponentsInChildren<MeshRenderer> ();

		Debug.Log ("+++++++++++++++++++++++++++++++++++++++++executeSetAllOthersModelColor ----->> allRenderer : " + allRenderer.Length + " col : " + colorCode);

		foreach (MeshRenderer singleMR in allRenderer) {

			string materialName = singleMR.material.name;
			string[] materialNameArray = materialName.Split ('-');


			string firstCode = string.Empty;			
			string materialToSet = string.Empty;

			Material m = null;


			// A colored name such as "Game-Concept-Metal-Red" keeps its third dash piece "Metal"
			// and loads "Game-Concept-Metal-Blue" when blue is chosen.
			if(materialName.Contains("Blue") || materialName.Contains("Green") || materialName.Contains("Orange") || materialName.Contains("Red") || materialName.Contains("White") || materialName.Contains("Yellow")){
				if(materialName.Contains("Transparent")){
					firstCode = materialNameArray [5];
					materialToSet = "Game-Concept-Texture-06-Transparent-" + colorCode + "-1024";
					m = Resources.Load (materialToSet) as Material;
					singleMR.material = m;
				}else{
					firstCode = materialNameArray [2];
					materialToSet = "Game-Concept-" + firstCode + "-" + colorCode;
					m = Resources.Load (materialToSet) as Material;
					singleMR.material = m;
				}


			}else{

				// Uncolored "Texture" materials take the fourth dash piece, and transparent ones
				// always load the fixed transparent material in the chosen color.
				if (materialName.Contains ("Transparent")) {
					materialToSet = "Game-Concept-Texture-06-Transparent-" + colorCode + "-1024";					
					m = Resources.Load (materialToSet) as Material;
					singleMR.material = m;
				} else if (materialName.Contains ("Texture")) {
					firstCode = materialNameArray [3];
					materialToSet = "Game-Concept-" + firstCode + "-" + colorCode;					
					m = Resources.Load (materialToSet) as Material;
					singleMR.material = m;
				}

			}

			// High-performance play hides every renderer whose object name contains "Fence" or
			// "Tires".
			if (BBStaticData.playInHighPerformance) {
				if (singleMR.gameObject.name.Contains ("Fence") || singleMR.gameObject.name.Contains ("Tires")) {
					singleMR.enabled = false;
				}
			} else {
				if (singleMR.gameObject.name.Contains ("Fence") || singleMR.gameObject.name.Contains ("Tires")) {
					singleMR.enabled = true;
				}
			}


		}

	}


	/// <summary>
	/// Saves every setting as "key#value" under the settings key for currentTrackID;
	/// setGeneralSettingsData reads the same keys back.
	/// </summary>
	private void saveGeneralSettingsData(){

		List<string> configCodes = new List<string> ();

		string toStore = "currentTrackId#" + currentTrackID.ToString ();
		configCodes.Add (toStore);

		toStore = "useCarCode#" + GameObject.Find("DropdownTestCar").GetComponent<Dropdown>().value.ToString ();
		configCodes.Add (toStore);

		toStore = "AICarsNumber#" + GameObject.Find("DropdownAICarsNumber").GetComponent<Dropdown>().value.ToString ();
		configCodes.Add(toStore);

		toStore = "AIMinMaxSpeed#" + GameObject.Find("DropdownAICarsMinMaxSpeed").GetComponent<Dropdown>().value.ToString();
		configCodes.Add(toStore);

		toStore = "rendererColor#" + BBStaticData.currentRendererColor;
		configCodes.Add(toStore);

		// The light flag goes before the sky box, whose restore reads it.
		toStore = "wantAmbientLightColor#" + GameObject.Find ("ToggleAmbientLightColor").GetComponent<Toggle> ().isOn.ToString();
		configCodes.Add (toStore);

		toStore = "skyBoxId#" + BBStaticData.skyBoxId;
		configCodes.Add (toStore);

		// bool.ToString gives "True" or "False", the exact strings setGeneralSettingsData compares
		// against.
		toStore = "carAutoShift#" + GameObject.Find ("TogglePlayerCarAutoGear").GetComponent<Toggle> ().isOn.ToString();
		configCodes.Add (toStore);

		toStore = "carAssist#" + GameObject.Find ("TogglePlayerCarAssistant").GetComponent<Toggle> ().isOn.ToString();
		configCodes.Add (toStore);

		toStore = "carStuntMode#" + GameObject.Find ("TogglePlayerCarStuntMode").GetComponent<Toggle> ().isOn.ToString();
		configCodes.Add (toStore);

		toStore = "camStayFlat#" + GameObject.Find ("TogglePlayerCarFlatCamera").GetComponent<Toggle> ().isOn.ToString();
		configCodes.Add (toStore);


		// An unset color is stored as "red", which getMaterialIDByColorName maps to its default 3,
		// red.
		if (BBStaticData.currentPlayerCarColor == null) {
			toStore = "playerCarColor#" + "red";
		} else {
			toStore = "playerCarColor#" + BBStaticData.currentPlayerCarColor.name;
		}

		configCodes.Add (toStore);


		if (BBStaticData.currentComputerCarColor == null) {
			toStore = "compuretCarColor#" + "red";
		} else {
			toStore = "compuretCarColor#" + BBStaticData.currentComputerCarColor.name;
		}

		configCodes.Add (toStore);


		toStore = "groundTexture#" + BBStaticData.currentGroundMaterial;
		configCodes.Add (toStore);

		toStore = "raceLapsNumber#" + BBStaticData.currentRaceLapsNumber;
		configCodes.Add (toStore);

		toStore = "performanceRed#" + BBStaticData.currentRacePerformanceReduction;
		configCodes.Add (toStore);

		ES2.Save (configCodes, "trackGeneralSettings_" + BBStaticData.currentNickname + "_" +  currentTrackID.ToString());

	}	

	/// <summary>
	/// Restores the settings saved for currentTrackID into the dropdowns, toggles and BBStaticData;
	/// a missing key changes nothing and unknown entries are skipped.
	/// </summary>
	private void setGeneralSettingsData(){

		string key = "trackGeneralSettings_" + BBStaticData.currentNickname + "_" + currentTrackID.ToString ();
		List<string> dataGeneral = new List<string> ();

		if (ES2.Exists (key)) {			

			dataGeneral = ES2.LoadList<string> (key);

			foreach (string s in dataGeneral) {
				string[] splitted = s.Split ('#');

				switch (splitted [0]) {
					case "useCarCode":
						GameObject.Find ("DropdownTestCar").GetComponent<Dropdown> ().value = int.Parse (splitted [1]);
						break;
					case "AICarsNumber":
						GameObject.Find ("DropdownAICarsNumber").GetComponent<Dropdown> ().value = int.Parse (splitted [1]);
						break;
					case "AIMinMaxSpeed":
						GameObject.Find ("DropdownAICarsMinMaxSpeed").GetComponent<Dropdown> ().value = int.Parse (splitted [1]);
						break;
					case "rendererColor":
						BBStaticData.currentRendererColor = splitted [1];						
						Dropdown rendererColorDropDown = GameObject.Find ("DropdownRendererColor").GetComponent<Dropdown>();
						for(int i = 0; i < rendererColorDropDown.options.Count; i++){
							if (rendererColorDropDown.options [i].text == splitted [1]) {
								rendererColorDropDown.value = i;
								break;
							}
						}
						break;
					// The sky box is applied through setSkyBox using a temporary named object,
					// destroyed right after.
					case "skyBoxId":
						GameObject go = new GameObject ();
						go.name = "sky#" + splitted [1];
						setSkyBox (go);
						Destroy (go);
						break;
					case "wantAmbientLightColor":
						// Only "False" turns the toggle off; any other value turns it and the
						// light-color flag on.
						if (splitted [1] == "False") {
							GameObject.Find ("ToggleAmbientLightColor").GetComponent<Toggle> ().isOn = false;
						} else {
							BBStaticData.wantLightColor = true;
							GameObject.Find ("ToggleAmbientLightColor").GetComponent<Toggle> ().isOn = true;
						}
						break;
					case "currentTrackId":
						GameObject.Find ("DropdownLoadTrack").GetComponent<Dropdown> ().value = int.Parse (splitted [1]);
						break;
					case "carAutoShift":
						bool autoShiftOn = false;
						if (splitted [1] == "True") {
							autoShiftOn = true;
						}
						GameObject.Find ("TogglePlayerCarAutoGear").GetComponent<Toggle> ().isOn = autoShiftOn;
						break;
					case "carAssist":
						bool assistOn = false;
						if (splitted [1] == "True") {
							assistOn = true;
						}
						GameObject.Find ("TogglePlayerCarAssistant").GetComponent<Toggle> ().isOn = assistOn;
						break;
					case "carStuntMode":
						bool stuntModeOn = false;
						if (splitted [1] == "True") {
							stuntModeOn = true;
						}
						GameObject.Find ("TogglePlayerCarStuntMode").GetComponent<Toggle> ().isOn = stuntModeOn;
						break;
					case "camStayFlat":
						bool stayFlatOn = false;
						if (splitted [1] == "True") {
							stayFlatOn = true;
						}
						GameObject.Find ("TogglePlayerCarFlatCamera").GetComponent<Toggle> ().isOn = stayFlatOn;
						break;
					// The stored material name is turned into a color index, which sets both the
					// material and the color dropdown.
					case "playerCarColor":
						BBStaticData.currentPlayerCarColor = getMaterialByCode (getMaterialIDByColorName (splitted [1]));
						GameObject.Find ("DropDownColorPlayerCar").GetComponent<Dropdown> ().value = getMaterialIDByColorName (splitted [1]);
						break;
					case "compuretCarColor":
						BBStaticData.currentComputerCarColor = getMaterialByCode (getMaterialIDByColorName (splitted [1]));
						GameObject.Find ("DropDownColorComputerCar").GetComponent<Dropdown> ().value = getMaterialIDByColorName (splitted [1]);
						break;
					case "groundTexture":
						BBStaticData.currentGroundMaterial = int.Parse( splitted [1]);
						break;
					case "raceLapsNumber":
						BBStaticData.currentRaceLapsNumber = int.Parse( splitted [1]);
						GameObject.Find ("DropdownLapsNumber").GetComponent<Dropdown> ().value = getValueForRaceLaps (BBStaticData.currentRaceLapsNumber);
						break;
					case "performanceRed":
						BBStaticData.currentRacePerformanceReduction = int.Parse( splitted [1]);
						GameObject.Find ("DropdownReducePerformance").GetComponent<Dropdown> ().value = getPerformanceReductionValueForDrop (BBStaticData.currentRacePerformanceReduction);
						break;
				}
			}

		}
	}

	/// <summary>
	/// Returns the first axis over 0.5 in the order +x, −x, −z, +z, and DOWN when none is; (0.4,
	/// 0.8, 0.4) gives DOWN.
	/// </summary>
	private StartingDirection getAbsDir(Vector3 direction){
		StartingDirection returnDir = StartingDirection.DOWN;
		if (direction.x > 0.5f) {
			returnDir = StartingDirection.DX;
			return returnDir;
		}  else
		if (direction.x < -0.5f){
			returnDir = StartingDirection.SX;
			return returnDir;
		} else
		if (direction.z < -0.5f){
			returnDir = StartingDirection.DOWN;
			return returnDir;
		} else
		if (direction.z > 0.5f){
			returnDir = StartingDirection.UP;	
			return returnDir;
		}

		return returnDir;
	}

	public void gotDropDownChangePlayerCarColor(Dropdown dp){
		BBStaticData.currentPlayerCarColor = getMaterialByCode(dp.value);
	}

	public void gotDropDownChangeComputerCarColor(Dropdown dp){
		BBStaticData.currentComputerCarColor = getMaterialByCode(dp.value);
	}

	/// <summary>
	/// Codes 0 to 5 give blue, green, orange, red, white and yellow in color dropdown order; other
	/// codes give null.
	/// </summary>
	private Material getMaterialByCode(int code){
		Material returnCode = null;
		switch (code) {
		case 0:
			returnCode = Resources.Load("enemyMat_blue") as Material;
			break;
		case 1:
			returnCode = Resources.Load("enemyMat_green") as Material;
			break;
		case 2:
			returnCode = Resources.Load("enemyMat_orange") as Material;
			break;
		case 3:
			returnCode = Resources.Load("enemyMat_red") as Material;
			break;
		case 4:
			returnCode = Resources.Load("enemyMat_white") as Material;
			break;
		case 5:
			returnCode = Resources.Load("enemyMat_yellow") as Material;
			break;
		}

		return returnCode;
	}

	/// <summary>
	/// Inverse of getMaterialByCode; any unknown name, including "red", gives 3.
	/// </summary>
	private int getMaterialIDByColorName(string matname){

		int returnCode = 3;

		switch (matname) {
		case "enemyMat_blue":
			returnCode = 0;
			break;
		case "enemyMat_green":
			returnCode = 1;
			break;
		case "enemyMat_orange":
			returnCode = 2;
			break;
		case "enemyMat_red":
			returnCode = 3;
			break;
		case "enemyMat_white":
			returnCode = 4;
			break;
		case "enemyMat_yellow":
			returnCode = 5;
			break;
		}
		return returnCode;
	}

	/// <summary>
	/// Codes 0 to 4 load ground tile materials; other codes give null.
	/// </summary>
	private Material getGrounMaterial(int code){
		
		Material returnMat = null;

		switch (code) {
		case 0:
			returnMat = Resources.Load("groungTiles_0") as Material;
			break;
		case 1:
			returnMat = Resources.Load("groungTiles_1") as Material;
			break;
		case 2:
			returnMat = Resources.Load("groungTiles_2") as Material;
			break;
		case 3:
			returnMat = Resources.Load("groungTiles_3") as Material;
			break;
		case 4:
			returnMat = Resources.Load("groungTiles_4") as Material;
			break;
		}

		return returnMat;
	}

	/// <summary>
	/// Dropdown index to lap count: 0 to 4 give 1 to 5 laps, 5 gives 10 and 6 gives 20.
	/// </summary>
	public void onChangeLapsNumber(Dropdown dp){
		int howMany = 1;
		switch (dp.value) {
		case 0:
			howMany = 1;
			break;
		case 1:
			howMany = 2;
			break;
		case 2:
			howMany = 3;
			break;
		case 3:
			howMany = 4;
			break;
		case 4:
			howMany = 5;
			break;
		case 5:
			howMany = 10;
			break;
		case 6:
			howMany = 20;
			break;
		}

		BBStaticData.currentRaceLapsNumber = howMany;		
	}

	/// <summary>
	/// Inverse of onChangeLapsNumber; a count with no case selects index 1, which is two laps.
	/// </summary>
	private int getValueForRaceLaps(int Val){
	
		int returnVal = 1;

		switch (Val) {
			case 1:
				returnVal = 0;
				break;
			case 2:
				returnVal = 1;
				break;
			case 3:
				returnVal = 2;
				break;
			case 4:
				returnVal = 3;
				break;
			case 5:
				returnVal = 4;
				break;
			case 10:
				returnVal = 5;
				break;
			case 20:
				returnVal = 6;
				break;
		}
		return returnVal;
	}

	/// <summary>
	/// The dropdown index is stored directly; getPerformanceReduction turns it into drag at spawn
	/// time.
	/// </summary>
	public void onChangePerformanceReduction(Dropdown dp){
		BBStaticData.currentRacePerformanceReduction = dp.value;	
	}

	/// <summary>
	/// The returned values are Rigidbody drag. Values 8 and 9 give the same drag.
	/// </summary>
	private float getPerformanceReduction(int val){
		switch (val) {
		case 0:
			return 0.0f;
		case 1:
			return 0.01f;
		case 2:
			return 0.02f;
		case 3:
			return 0.03f;
		case 4:
			return 0.04f;
		case 5:
			return 0.05f;
		case 6:
			return 0.06f;
		case 7:
			return 0.07f;
			case 8:
			case 9:
				return 0.08f;
			case 10:
				return 0.09f;
		default :
			return 0.00f;			
		}	
	}

	/// <summary>
	/// Values 0 to 10 map to the same dropdown index; anything else gives 0.
	/// </summary>
	private int getPerformanceReductionValueForDrop(int val){
		switch (val) {
		case 0:
			return 0;
		case 1:
			return 1;
		case 2:
			return 2;
		case 3:
			return 3;
		case 4:
			return 4;
		case 5:
			return 5;
		case 6:
			return 6;
		case 7:
			return 7;
			case 8:
				return 8;
			case 9:
				return 9;
			case 10:
				return 10;
		default :
			return 0;			
		}	
	}

	/// <summary>
	/// Downloads the file through ES2Web, saves it locally under the same name and loads it as a
	/// texture; on an error it logs and passes null to the callback.
	/// </summary>
	private IEnumerator getImageTexture(string _file, System.Action<Texture2D> retValue){

		string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + _file;

		Debug.Log ("getImageTexture ---------->> : " + myURL);
		
		ES2Web web = new ES2Web (myURL);
		yield return StartCoroutine (web.Download ());
		if (web.isError) {
			Debug.LogError (web.errorCode + ":" + web.error);
			retValue (null);
			yield break;
		}
		// The image is read back from the saved local copy, so a failed save leaves nothing to
		// load.
		web.SaveToFile (_file);

		Texture2D texture = ES2.LoadImage(_file);

		retValue (texture);
	}
	
	


	
}
