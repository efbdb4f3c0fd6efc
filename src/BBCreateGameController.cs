/*
 * Drives the game-creation form. When the form is enabled, it loads the player's saved games and
 * works out the next level code for the current game type. It then either locks the form with a
 * message or enables the create button. A create click checks the fields, posts the nickname, then
 * inserts a row for the new game or level. Only after a successful insert are the name, level and
 * scene kept, so that the start-edit click can pass them to BBStaticData and load the "loading"
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using Ionic.Zip;

public class BBCreateGameController : MonoBehaviour {
	public InputField InputGameType;
	public Dropdown DropdownYourIcon;
	public InputField InputFieldGameDescription;
	public InputField InputGameLevelCode;
	public InputField InputFieldGameName;
	public InputField InputFieldGameNickName;
	public Text TextMessageInfo;
	public GameObject ButtonCreateGame;
	public GameObject ButtonStartEdit;
	public Toggle ToggleIsMultilevel;

	/// <summary>
	/// These three are set only after a successful insert and read by executeStartEdit; until then
	/// they hold an empty string and zero.
	/// </summary>
	private string _GameName = string.Empty;
	private string _currentSceneName = string.Empty;
	private int _levelCode ;

	public InputField InputFieldConsigli;


	// Use this for initialization
	void OnEnable () {

		// The button stays off until the games list has arrived and passed the level checks, so
		// nothing can be created from a half-filled form.
		ButtonCreateGame.GetComponent<Button> ().interactable = false;

		BBStaticData.PlayerGameTableAllRows[] retVal;


		// Holds the level codes of saved rows whose gameType matches the type being created, used
		// to pick the next code.
		List<int> levelCode = new List<int>();

		// These end up holding the name and description of the last row of this type, and are
		// copied into the locked fields below.
		string tmpGameName = string.Empty;
		string tmpGamedescription = string.Empty;

		// Becomes true if a saved row of this type has a flag other than "0".
		bool tmpIsMultilevel = false;

			StartCoroutine (BBStaticData.getLocalPlayerGamesList ((value) => {
					retVal = value;
			
					Debug.Log ("getLocalPlayerGamesList retVal isNull : " + (retVal == null));
					if (retVal != null) {
						for (int i = 0; i < retVal.Length; i++) {
							Debug.Log ("retVal name: " + retVal [i].name);
							Debug.Log ("retVal gameType: " + retVal [i].gameType);
							Debug.Log ("retVal country: " + retVal [i].country);
							Debug.Log ("retVal gameIcon: " + retVal [i].gameIcon);
							Debug.Log ("retVal description: " + retVal [i].description);
							Debug.Log ("retVal sceneName: " + retVal [i].sceneName);
							Debug.Log ("retVal levelCode: " + retVal [i].levelCode);
							Debug.Log ("retVal uniqueId: " + retVal [i].uniqueId);
							Debug.Log ("retVal gameName: " + retVal [i].gameName);
							Debug.Log ("retVal userIcon: " + retVal [i].userIcon);
							Debug.Log ("retVal es2FileIdentifier: " + retVal [i].es2FileIdentifier);
							Debug.Log ("retVal isMultilevel: " + retVal [i].isMultilevel);
							Debug.Log ("----------------------------");

							// Only rows of the type being created give the next code, the
							// multilevel flag and the name and description that get locked.
							if (retVal [i].gameType != BBStaticData.creatingGameType.ToString ()) {
								continue;
							}

							tmpGameName = retVal [i].gameName;
							tmpGamedescription = retVal [i].description;

							if (retVal [i].isMultilevel != "0") {
								tmpIsMultilevel = true;
							}


							if (retVal [i].gameType == BBStaticData.creatingGameType.ToString ()) {
								// int.Parse throws here if a stored levelCode is not a whole
								// number.
								levelCode.Add (int.Parse (retVal [i].levelCode));
							}
						}

					}

					int maxlevelVal = 0;

					if (retVal != null) {
						// The next code is the highest existing code plus one, so codes 0 and 2
						// give 3. Mathf.Max of an empty array returns 0, so rows only of other
						// types give 1, and with no rows at all maxlevelVal stays 0.
						maxlevelVal = Mathf.Max (levelCode.ToArray ());
						maxlevelVal++;

						Debug.Log ("------------0-----maxlevelVal%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%-----------" + " : " + maxlevelVal + " : " + 6);

						// A highest existing code of 6 or more makes the next one pass 6, so the
						// form is locked and the callback stops with the create button still off.
						if (maxlevelVal > 6) {

							InputFieldGameName.interactable = false;
							InputFieldGameName.text = tmpGameName;

							ToggleIsMultilevel.interactable = false;

							InputFieldGameDescription.text = tmpGamedescription;
							InputFieldGameDescription.interactable = false;


							ButtonCreateGame.GetComponent<Button> ().interactable = false;
							ButtonCreateGame.GetComponent<BBUIButtonMessageForUUI> ().enabled = false;

							TextMessageInfo.text = "Max Levels Allowed is : " + 6.ToString();
							TextMessageInfo.color = Color.yellow;
							return;
						}
					}


							// IS A MULTILEVEL GAME!!!
					if (tmpIsMultilevel) {
			
						// maxlevelVal is 0 only when the list came back null.
						if (maxlevelVal == 0) {
				
							InputFieldGameName.interactable = true;
							Debug.Log ("------------0----------------");
				
						} else {
				
							Debug.Log ("-----------no 0-----------------");

							// A new level joins the existing multilevel game, so its name and
							// description are fixed and the toggle is forced on.
							InputFieldGameName.interactable = false;
							InputFieldGameName.text = tmpGameName;

							ToggleIsMultilevel.isOn = true;
							ToggleIsMultilevel.interactable = false;

							InputFieldGameDescription.text = tmpGamedescription;
							InputFieldGameDescription.interactable = false;
				
							ButtonCreateGame.transform.Find("Text").GetComponent<Text>().text = "Create New Level";
							// executeInsertNewGame overwrites this with the code it actually
							// inserts.
							PlayerPrefs.SetInt("multilevelMaxLev",maxlevelVal);
						}
			
					} else {
			// IS NOT A MULTILEVEL GAME!!!
				
				
						Debug.Log ("-------------tmpIsMultilevel-------- : " + tmpIsMultilevel + " levelCodeList : " + levelCode.Count);
						// A single-level game allows one level of this type, and any existing one
						// blocks creation.
						if (levelCode.Count > 0) {
				
							InputFieldGameName.interactable = false;
							InputFieldGameName.text = tmpGameName;
				
							ToggleIsMultilevel.interactable = false;
				
							InputFieldGameDescription.text = tmpGamedescription;
							InputFieldGameDescription.interactable = false;
				
							ButtonCreateGame.GetComponent<Button> ().interactable = false;
							ButtonCreateGame.GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
				
							TextMessageInfo.text = "Not Multi Level Game Max One Level Allowed! You Can Delete And Create New One...";
							TextMessageInfo.color = Color.yellow;
							return;
						}
					}
			


					// This is the code offered for the new row; executeInsertNewGame reads it back
					// from this field and parses it.
					InputGameLevelCode.text = maxlevelVal.ToString ();


						


						InputGameType.text = BBStaticData.creatingGameType.ToString ();


						// A saved nickname is reused and cannot be edited, and the insert step
						// then skips its length and EXIST/COMERROR checks.
						if ((PlayerPrefs.HasKey ("PlayerNickName"))) {
							InputFieldGameNickName.text = PlayerPrefs.GetString ("PlayerNickName");
							InputFieldGameNickName.interactable = false;
						}

						TextMessageInfo.text = string.Empty;


						ButtonCreateGame.GetComponent<Button> ().interactable = true;



				}));
	}







	void Start () {
		
	}
	void Update () {
		
	}



	/// <summary>
	/// Dispatches on the clicked object's name; names not listed are ignored.
	/// </summary>
	void gotButtonCommand(GameObject _go)
	{
		Debug.Log ("gotButtonCommand : " + _go.name);


		switch (_go.name) {

		case  "ButtonCreateGame":

			Debug.Log ("----->> : " + DropdownYourIcon.value.ToString());

			executeInsertNewGame ();
			break;

		case "ButtonExitToHome":
			Application.LoadLevel ("MainMenu");

			break;

		case "ButtonStartEdit":
			executeStartEdit ();
			break;
		}
	}



	/// <summary>
	/// ButtonStartEdit is only activated after a successful insert, so the fields read here have
	/// been set by then.
	/// </summary>
	void executeStartEdit()
	{

		BBStaticData.currentScenename = _currentSceneName;
		BBStaticData.creatinglevelCode = _levelCode;
		BBStaticData.currentGameName = _GameName;
		BBStaticData.currentPlayerNick = PlayerPrefs.GetString ("PlayerNickName");

		BBStaticData.sceneToLoad = _currentSceneName;
		SceneManager.LoadSceneAsync ("loading");


	}



	void executeInsertNewGame () {

		string sceneToLoad = string.Empty;





		// Only FPS maps to a scene; other types leave the scene name empty.
		if (BBStaticData.creatingGameType.ToString() == "FPS") {

				sceneToLoad = "FPSScene0";

		}

		string nick = InputFieldGameNickName.text;
		string gameDescription = InputFieldGameDescription.text;
		string GameName = InputFieldGameName.text;
		bool haveNick = false;
		string es2FileGamesIdentifier = string.Empty;

			
			// Checks run in order: the nickname needs 3 characters only when none is saved, the
			// description needs 10 and the name 3. The first failure shows its message and stops.
			if (!PlayerPrefs.HasKey ("PlayerNickName")) {
				// VERIFICA IL NIKNAME È LUNGO ALMENO 3 CARATTERI
				if (nick.Length < 3) {
					TextMessageInfo.text = "[ERROR] > NickName Is Too Short Min 3 Characters...";
					return;
				}
			} else {
				haveNick = true;
			}

			if (gameDescription.Length < 10) {
				TextMessageInfo.text = "[ERROR] > Game Description Is Too Short Min 10 Characters...";
				return;
			}


			if (GameName.Length < 3) {
				TextMessageInfo.text = "[ERROR] > Game Name Is Too Short Min 3 Characters...";
				return;
			}

			TextMessageInfo.text = string.Empty;

			// Create is disabled once the fields pass, so that repeat clicks cannot send a second
			// request; a refused nickname or a failed insert enables it again for the retry its
			// message asks for.
			ButtonCreateGame.GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
			ButtonCreateGame.GetComponent<Button> ().interactable = false;





			string nickRetval = string.Empty;
		// The nickname is posted even when one is saved; its EXIST and COMERROR replies only stop
		// the flow for a new nickname.
		StartCoroutine (BBStaticData.postNickname (nick ,(value)=> {
			nickRetval = value;
				if (!haveNick) {


						if (nickRetval.Contains ("EXIST")) {
							TextMessageInfo.text = "[ERROR] > NickName Already Exisits Please Change It...";
							ButtonCreateGame.GetComponent<BBUIButtonMessageForUUI> ().enabled = true;
							ButtonCreateGame.GetComponent<Button> ().interactable = true;
							return; 
						}

						if (nickRetval.Contains ("COMERROR")) {
								TextMessageInfo.text = "[ERROR] > Saveing nickname On Web Comunication...";
							ButtonCreateGame.GetComponent<BBUIButtonMessageForUUI> ().enabled = true;
							ButtonCreateGame.GetComponent<Button> ().interactable = true;
							return; 
						}


			}




				string multilevelStr = "0";

				if (ToggleIsMultilevel.isOn) {
					multilevelStr = "1";
					PlayerPrefs.SetInt ("isMultilevelGame", 1);
				} else {
					PlayerPrefs.SetInt ("isMultilevelGame", 0);
				}

						// Built from the nickname, so nick "abc" gives
						// "completeBuildNamesList_abc".
						es2FileGamesIdentifier = "completeBuildNamesList_" + nick;

						BBStaticData.PlayerGameTableAllRows PlayerGameTableAllRows;

						PlayerGameTableAllRows = new BBStaticData.PlayerGameTableAllRows ();

						PlayerGameTableAllRows.name = nick;
						PlayerGameTableAllRows.country = PlayerPrefs.GetString ("countryCode");

						PlayerGameTableAllRows.description = gameDescription;

						PlayerGameTableAllRows.es2FileIdentifier = es2FileGamesIdentifier;
						PlayerGameTableAllRows.gameIcon = "NULL";
						PlayerGameTableAllRows.gameName = GameName;


						// Game type and level code come from the fields OnEnable filled and are
						// not recomputed here.
						PlayerGameTableAllRows.gameType = InputGameType.text;
						PlayerGameTableAllRows.levelCode = InputGameLevelCode.text;
						PlayerGameTableAllRows.sceneName = sceneToLoad;

						PlayerGameTableAllRows.uniqueId = PlayerPrefs.GetString ("iniqueIdentifier");
						PlayerGameTableAllRows.userIcon = DropdownYourIcon.value.ToString ();
						PlayerGameTableAllRows.isMultilevel = multilevelStr;


						// This is saved before the insert result is known, so it holds this code
						// even if the insert fails.
						PlayerPrefs.SetInt ("multilevelMaxLev", int.Parse (PlayerGameTableAllRows.levelCode));


						StartCoroutine (BBStaticData.insertNewGame (PlayerGameTableAllRows, (inserted) => {
			
							bool resp = inserted;
							Debug.Log ("insertNewGame Result---> : " + resp);
			
							// On success, start edit replaces create and the values are kept for
							// executeStartEdit. On failure a message shows and create works again.
							if (resp) {
				
								TextMessageInfo.text = "SUCCESS New Game Created...";
								TextMessageInfo.color = Color.green;
								ButtonCreateGame.SetActive (false);

								ButtonStartEdit.SetActive (true);

								_GameName = GameName;
								_levelCode = int.Parse (InputGameLevelCode.text);
								_currentSceneName = sceneToLoad;

			
							} else {
				
								TextMessageInfo.text = "CREATE GAME FAIL Try Again...";
								ButtonCreateGame.GetComponent<BBUIButtonMessageForUUI> ().enabled = true;
								ButtonCreateGame.GetComponent<Button> ().interactable = true;
							}


						}));


					
			}));

	}
}
