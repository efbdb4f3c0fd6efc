/*
 * Runs an in-scene level editor and player for a two-map FPS game. Each level is a list of
 * '#'-separated strings saved through ES2 under the key prefix + nickname + "_" + level id (0 to
 * 5): "E#slot#sprite" lines place an enemy and "SET#KEY#value" lines hold the damages and the
 * player choice. Buttons reach gotButtonClick by object name: createDataStrings saves the board,
 * loadDataInPanel rebuilds it, and popolateDataOnGame spawns enemies before goOnPlayGame swaps the
 * editor view for the game view. Awake must set the prefix before Start scans the saved levels;
 * enemy and player deaths then drive the won and lost panels and the level counter kept in
 * GarviLiaStaticData.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using RensaLor;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
namespace GarviLia
{
		public class BBNewFPSGameController : MonoBehaviour {

				/// <summary>
				/// Holds the demo levels as single strings; LoadDEMOButton splits them on '&amp;'
				/// into level lines.
				/// </summary>
				public BBScriptableDemoData demoDataOnScriptableOJ;

				/// <summary>
				/// Picks the map variant. Awake copies it to the static data and derives the save
				/// prefix from it, and it also selects the demo string, the compiled level list and
				/// the server table.
				/// </summary>
				public GarviLiaStaticData.NewFPSType newFpsTypeGame;
				public GameObject enemyPrefab;
				/// <summary>
				/// Only one of the two players is switched on by goOnPlayGame, chosen by
				/// GarviLiaStaticData.useFirstPersonPlayer.
				/// </summary>
				public GameObject _playerFPS;
				public GameObject _playerTouch;
				public GameObject cameraPlayerTouch;
				public GameObject cameraDevelop;
				public GameObject canvasDevelop;
				public GameObject canvasOnGame;
				public GameObject mobileCommandsFPS;
				public GameObject mobileCommandsTOUCH;
				public GameObject panelPlayerWon;
				public GameObject panelPlayerLose;
				/// <summary>
				/// Recomputed on every goOnPlayGame from the static flag, so its initial value is
				/// never used there.
				/// </summary>
				bool usePlayerTouch = true;
				/// <summary>
				/// Level id used in every save and load key. It is set from the dropdown, from
				/// onCreateNewLevelId, or in play mode from lastlevelPlayedForPlay.
				/// </summary>
				int currentLevel;
				/// <summary>
				/// Next free level id, equal to the number of saved levels that were found; for
				/// example, saved levels 0 and 1 give 2.
				/// </summary>
				int onCreateNewLevelId;
				public Dropdown DropdownLoadLevels;
				public GameObject _Radar;
				/// <summary>
				/// These buttons are looked up lazily on the first setButtons call and cached here.
				/// </summary>
				Button ButtonDeleteLastLevel;
				Button ButtonLoadDataFromFile;
				Button ButtonSaveAndTryGame;
				Button ButtonCreateNewLevel;
				Button ButtonLoadDemo;
				Text TextMessageOnCommandView;
				string currentNickName = "bbtest";
				/// <summary>
				/// Switches from editing to playing. It reads useFirstPersonPlayer, which
				/// createDataStrings, applySetting or loadDataInPanel set beforehand, so it must
				/// run after the level data is applied. The touch player also gets its own camera,
				/// while the FPS player uses none of the scene cameras listed here.
				/// </summary>
				void goOnPlayGame(){
						Debug.Log("GarviLiaStaticData.useFirstPersonPlayer : " + GarviLiaStaticData.useFirstPersonPlayer);
						
						if (GarviLiaStaticData.useFirstPersonPlayer) {
								usePlayerTouch = false;
						} else {
								usePlayerTouch = true;
						}
						if (usePlayerTouch) {
								_playerTouch.SetActive (true);
								cameraPlayerTouch.SetActive (true);
						} else {
								_playerFPS.SetActive (true);
						}
						cameraDevelop.SetActive (false);
						canvasDevelop.SetActive (false);
						_Radar.SetActive (true);
						canvasOnGame.SetActive (true);
						if (usePlayerTouch) {
								mobileCommandsTOUCH.SetActive (true);
								GameObject textTouchToMove = GameObject.Find ("TextTouchOnTerrainToMove");
								if (textTouchToMove) {
										// The touch hint removes itself 8 seconds after play
										// starts.
										Destroy (textTouchToMove, 8f);
								}
						} else {
								mobileCommandsFPS.SetActive (true);
						}
						StartCoroutine (setInfoAtGameStart ());
				}
				/// <summary>
				/// Receives the clicked GameObject and dispatches on its name; a name that matches
				/// no case does nothing.
				/// </summary>
				void gotButtonClick(GameObject _go){
						switch(_go.name){
						case "exit":
							gotMainMenu();
							break;
						case "ButtonMenuOnPanelLose":
						case "ButtonMenuOnPanelWon":
						case "ButtonMainMenu":
								gotMainMenu ();
								break;
						case "ButtonRepeatOnPanelLose":
						case "ButtonRepeatOnPanelWon":
						case "ButtonResetLevel":
								gotReloadButton ();
								break;
						// Saves the board under currentLevel first, then reads that same key back,
						// so the test plays exactly what was just written.
						case "ButtonSaveAndTestLevel":
								createDataStrings ();
								popolateDataOnGame ();
								goOnPlayGame ();
								StartCoroutine (setInfoAtGameStart ());
								break;
						// The option's index, not its text, becomes the level id. The two match
						// only while the saved levels run 0, 1, 2 without gaps.
						case "ButtonLoadLevel":
								currentLevel = DropdownLoadLevels.value;
								loadDataInPanel ();
								GameObject.Find ("PanelHideShowmenuOnGameContainer").GetComponent<BBUIDragAndHide> ().gotButtonController ();
								// Argument order is delete, load, save-and-test, create, demo;
								// after a load, only delete and save-and-test stay usable.
								setButtons (true, false, true, false, false);
								break;
						case "ButtonPlaySelected":
								popolateDataOnGame ();
								goOnPlayGame ();
								break;
						// Needs at least one piece on the board. The level is then saved under the
						// next free id and save-and-test is enabled.
						case "ButtonCreateNewLevel":
								if (canCreateNewGame ()) {
										currentLevel = onCreateNewLevelId;
										createDataStrings ();
										setButton (GameObject.Find ("ButtonSaveAndTestLevel"), true);
								} else {
										TextMessageOnCommandView.text = "Insufficent data on create game panel, Please insert...";
								}
								break;
						case "ButtonUNPublishGame":
							// The button is disabled for the duration of the upload. publishGame
							// turns it back on only on failure, and unPublishGame never does.
							_go.GetComponent<Button>().interactable = false;
							_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
							StartCoroutine(unPublishGame());
							break;
						case "ButtonPublishGame":
							_go.GetComponent<Button>().interactable = false;
							_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
							StartCoroutine(publishGame());
							break;
						// Demo lines fill the editor panel only and are not written to storage.
						// Create is disabled, so save-and-test stores the demo under the current
						// currentLevel.
						case "LoadDEMOButton":
							// when the user push this button the demo ia loaded and can see new fps game play here on unity3d
							List<string> demoLines = new List<string>();
							string[] datdDemos = null;
							if (newFpsTypeGame == GarviLiaStaticData.NewFPSType.ISLE) {
								datdDemos = demoDataOnScriptableOJ.demoDataNewFpsGameISLE.Split('&');
							}
							if (newFpsTypeGame == GarviLiaStaticData.NewFPSType.DESERT) {
								datdDemos = demoDataOnScriptableOJ.demoDataNewFpsGameFOREST.Split('&');
							}
							foreach(string str in datdDemos){
								// Drops empty or short fragments, such as the empty string
								// produced by a trailing '&'.
								if(str.Length > 5){
									demoLines.Add(str);
								}
								Debug.Log("demo data ---> : " + str);
							}
							loadDataInPanel(demoLines);
							GameObject.Find ("PanelHideShowmenuOnGameContainer").GetComponent<BBUIDragAndHide> ().gotButtonController ();
							setButtons (true, false, true, false, false);
							break;
                        case "ButtonDeleteLastLevel":
                            // Assumes the highest saved id equals option count minus one; for
                            // example, three options delete level 2.
                            int ln = DropdownLoadLevels.options.Count - 1;
                            if (ES2.Exists(GarviLiaStaticData.currentFileSaveingData + currentNickName + "_" + ln.ToString()))
                            {
                                ES2.Delete(GarviLiaStaticData.currentFileSaveingData + currentNickName + "_" + ln.ToString());
                            }

                            // Reloads the current scene through the "loading" scene so that Start
                            // rebuilds the dropdown without the deleted level.
                            BBStaticData.sceneToLoad = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
                            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("loading");
                            break;
						}
				}
				/// <summary>
				/// In play mode the nickname comes from the static data set for the game being
				/// played, otherwise from the local PlayerPrefs. It then fixes the save prefix that
				/// every key in this class begins with.
				/// </summary>
				void Awake(){

						if (GarviLiaStaticData.isGameForPlay) {
								
								currentNickName = GarviLiaStaticData.currentNickName;
						} else {
								currentNickName = PlayerPrefs.GetString ("PlayerNickName");
						}
						GarviLiaStaticData.newFPSType = newFpsTypeGame;

						if (newFpsTypeGame == GarviLiaStaticData.NewFPSType.ISLE) {
								GarviLiaStaticData.currentFileSaveingData = "newFpsISLEFileName_";
						}
						if (newFpsTypeGame == GarviLiaStaticData.NewFPSType.DESERT) {
								GarviLiaStaticData.currentFileSaveingData = "newFpsDESERTFileName_";
						}
				}
				// Use this for initialization
				void Start () {
						// Scans the saved levels before anything else. In play mode it hides the
						// editor canvas and immediately plays level lastlevelPlayedForPlay.
						TextMessageOnCommandView = GameObject.Find ("TextMessageOnCommandView").GetComponent<Text> ();
						setDropDownLevels ();

						if (GarviLiaStaticData.isGameForPlay) {
								Debug.Log("START----->>>GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay : " + GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay);
								Debug.Log("START----->>>GarviLiaStaticData.lastlevelPlayedForPlay : " + GarviLiaStaticData.lastlevelPlayedForPlay);
								// In play mode setDropDownLevels has left currentLevel unchanged,
								// so the value set here is the one that gets played.
								canvasDevelop.GetComponent<Canvas>().enabled = false;
								currentLevel = GarviLiaStaticData.lastlevelPlayedForPlay;
								popolateDataOnGame ();
								goOnPlayGame ();
						}
				}
				/// <summary>
				/// Frees the cursor, which the FPS player may lock, and reloads this scene. After a
				/// win, lastlevelPlayedForPlay has already been advanced, so Start plays the next
				/// level; after a loss, gotPlayerDie has reset it to 0.
				/// </summary>
				void gotReloadButton(){
						Cursor.lockState = CursorLockMode.None;
						Cursor.visible = true;
						BBStaticData.sceneToLoad = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
						UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("loading");

				}
				void gotMainMenu(){
						Cursor.lockState = CursorLockMode.None;
						Cursor.visible = true;
					// A compiled build returns to build index 0, while the editor build goes
					// through the "loading" scene with MainMenu as the target.
					if(CompiledGameMailMenu.isCompiledGame == false){
						BBStaticData.sceneToLoad="MainMenu";
					
				SceneManager.LoadScene("loading");
					}else{
						
						SceneManager.LoadScene(0);
					}
				}
				/// <summary>
				/// Turns a level's lines into live enemies. A compiled game reads them from the
				/// CompiledScriptableContainer resource, using the desert list for DESERT and the
				/// forest list for any other type; otherwise it reads the ES2 key. If the key or
				/// the list entry is absent, nothing is spawned and no setting changes.
				/// </summary>
				void popolateDataOnGame(){
					Debug.Log ("popolateDataOnGame -------------->>>> toLoad : " + GarviLiaStaticData.currentFileSaveingData + currentNickName + "_" + currentLevel.ToString ());
				
				string toLoad = GarviLiaStaticData.currentFileSaveingData + currentNickName + "_" + currentLevel.ToString ();
						List<string> dataList = new List<string> ();
					if(CompiledGameMailMenu.isCompiledGame == true){
						bool shellLoadCompiledOrNot = false;
						CompiledScriptableContainer cSc = Resources.Load("CompiledScriptableContainer") as CompiledScriptableContainer;
						if(newFpsTypeGame == GarviLiaStaticData.NewFPSType.DESERT){
							// Bounds check on the level index; for example, a list of 3 levels
							// accepts ids 0 to 2.
							if((cSc.tpsDesertDataList[0].gameDataListsContainer.Count -1)>=currentLevel){
								dataList = cSc.tpsDesertDataList[0].gameDataListsContainer[currentLevel].gameDataLists;
								shellLoadCompiledOrNot = true;
							}
						}else{
							if((cSc.tpsForestDataList[0].gameDataListsContainer.Count -1)>=currentLevel){
								dataList = cSc.tpsForestDataList[0].gameDataListsContainer[currentLevel].gameDataLists;
								shellLoadCompiledOrNot = true;
							}
						}
						if(shellLoadCompiledOrNot){
							foreach(string dt in dataList){
								// Only "SET#..." lines begin with 'S', because piece lines are
								// written starting with "E#".
								if (dt [0] == 'S') {//is setting 
									applySetting (dt.Split ('#'));
									continue;
								}
								string[] loadIdString = dt.Split ('#');
								// The slot number ties the board to the scene; for example,
								// "E#4#..." spawns at the position of "__fakeEnemy_(4)".
								GameObject fakeEnemy = GameObject.Find ("__fakeEnemy_(" + loadIdString [1] + ")");
								GameObject newEnemy = Instantiate (enemyPrefab, fakeEnemy.transform.position, Quaternion.identity);
								// Field 2 is the palette sprite name, which setEnemyData splits on
								// '_'.
								setEnemyData (newEnemy, loadIdString [2]);
							}
						}
					}else{
					if (ES2.Exists (toLoad)) {
							dataList = ES2.LoadList<string> (toLoad);
							foreach (string dt in dataList) {
									if (dt [0] == 'S') {//is setting 
											applySetting (dt.Split ('#'));
											continue;
									}
									string[] loadIdString = dt.Split ('#');
									GameObject fakeEnemy = GameObject.Find ("__fakeEnemy_(" + loadIdString [1] + ")");
									GameObject newEnemy = Instantiate (enemyPrefab, fakeEnemy.transform.position, Quaternion.identity);
									setEnemyData (newEnemy, loadIdString [2]);
							}
					}

					}
				}
				// A level's settings line for the game about to start: when played, no editor panel
				// loads them, so the damages and the player to use come from here.
				void applySetting(string[] sNames){
						// Any other key, such as LOOKATSENSI, is ignored. float.Parse uses the
						// current culture, as does the slider's ToString in createDataStrings.
						switch (sNames [1]) {
						case "PLADAM":
								GarviLiaStaticData.bulletDamagePlayerToEnemy = float.Parse (sNames [2]);
								break;
						case "ENEDAM":
								GarviLiaStaticData.bulletDamageEnemyToPlayer = float.Parse (sNames [2]);
								break;
						case "USEFIRSTP":
								GarviLiaStaticData.useFirstPersonPlayer = bool.Parse (sNames [2]);
								break;
						}
				}
				/// <summary>
				/// Rebuilds the editor from the given lines. Settings update both the UI controls
				/// and the static values; each piece line clones the palette piece whose sprite
				/// name matches field 2 into board slot "SlotTrak (n)". A line whose sprite matches
				/// no palette piece adds nothing.
				/// </summary>
				void loadDataInPanel(List<string> data){
						GameObject PanelPartsEnemiesAndPlayer = GameObject.Find ("PanelPartsEnemiesAndPlayer");
						BBDragHandler[] drags = PanelPartsEnemiesAndPlayer.GetComponentsInChildren<BBDragHandler> ();
						GameObject PaneltableGameContainer = GameObject.Find ("PaneltableGameContainer");
						BBDragHandler[] dropTraks = PaneltableGameContainer.GetComponentsInChildren<BBDragHandler> ();

						List<string> dataList = data;
						foreach (string dt in dataList) {
								if (dt [0] == 'S') {// is a setting 
										string[] sNames = dt.Split ('#');
										switch (sNames [1]) {
										case "LOOKATSENSI":
												break;
										case "PLADAM":
												GameObject.Find ("SliderPlayerDamageToApply").GetComponent<Slider> ().value = float.Parse (sNames [2]);
												GarviLiaStaticData.bulletDamagePlayerToEnemy = float.Parse (sNames [2]);
												break;
										case "ENEDAM":
												GameObject.Find ("SliderEnemyDamageToApply").GetComponent<Slider> ().value = float.Parse (sNames [2]);
												GarviLiaStaticData.bulletDamageEnemyToPlayer = float.Parse (sNames [2]);
												break;
										case "USEFIRSTP":
												GameObject.Find ("ToggleUseFirstPersonPlayer").GetComponent<Toggle> ().isOn = bool.Parse (sNames [2]);
												GarviLiaStaticData.useFirstPersonPlayer = bool.Parse (sNames [2]);
												break;

										}
								} else {//is a track piece name
										string[] partsNames = dt.Split ('#');
										GameObject trak = GameObject.Find ("SlotTrak (" + partsNames [1] + ")");
										// Only the first palette piece with a matching sprite is
										// cloned, because of the break.
										foreach (BBDragHandler dph in drags) {
												if (dph.gameObject.GetComponent<Image>().sprite.name == partsNames [2]) {
														// The clone keeps its BBDragHandler, so
														// createDataStrings and canCreateNewGame find it
														// under the board later.
														GameObject cloned = Instantiate (dph.gameObject, trak.transform.position, Quaternion.identity);
														cloned.transform.SetParent (trak.transform);
														cloned.name = dt;
														break;
												}
										}
								}
						}
				}
				/// <summary>
				/// Same rebuild as the list overload, but it reads the lines from the ES2 key for
				/// currentLevel, which the load button takes from the dropdown.
				/// </summary>
				void loadDataInPanel(){

						GameObject PanelPartsEnemiesAndPlayer = GameObject.Find ("PanelPartsEnemiesAndPlayer");
						BBDragHandler[] drags = PanelPartsEnemiesAndPlayer.GetComponentsInChildren<BBDragHandler> ();
						GameObject PaneltableGameContainer = GameObject.Find ("PaneltableGameContainer");
						BBDragHandler[] dropTraks = PaneltableGameContainer.GetComponentsInChildren<BBDragHandler> ();

						List<string> dataList = ES2.LoadList<string> (GarviLiaStaticData.currentFileSaveingData + currentNickName + "_" + currentLevel.ToString ());
						foreach (string dt in dataList) {
								if (dt [0] == 'S') {// is a setting 
										string[] sNames = dt.Split ('#');
										switch (sNames [1]) {
										case "LOOKATSENSI":
												break;
										case "PLADAM":

												GameObject.Find ("SliderPlayerDamageToApply").GetComponent<Slider> ().value = float.Parse (sNames [2]);
												GarviLiaStaticData.bulletDamagePlayerToEnemy = float.Parse (sNames [2]);
												break;
										case "ENEDAM":
												GameObject.Find ("SliderEnemyDamageToApply").GetComponent<Slider> ().value = float.Parse (sNames [2]);
												GarviLiaStaticData.bulletDamageEnemyToPlayer = float.Parse (sNames [2]);
												break;
										case "USEFIRSTP":
												GameObject.Find ("ToggleUseFirstPersonPlayer").GetComponent<Toggle> ().isOn = bool.Parse (sNames [2]);
												GarviLiaStaticData.useFirstPersonPlayer = bool.Parse (sNames [2]);
												break;

										}
								} else {//is a track piece name
										string[] partsNames = dt.Split ('#');
										GameObject trak = GameObject.Find ("SlotTrak (" + partsNames [1] + ")");
										foreach (BBDragHandler dph in drags) {
												if (dph.gameObject.GetComponent<Image>().sprite.name == partsNames [2]) {
														GameObject cloned = Instantiate (dph.gameObject, trak.transform.position, Quaternion.identity);
														cloned.transform.SetParent (trak.transform);
														cloned.name = dt;
														break;
												}
										}
								}
						}
				}
				/// <summary>
				/// Serializes the board and overwrites the ES2 key for currentLevel. Piece lines
				/// come first, then three SET lines; for example, a piece with sprite p in
				/// "SlotTrak (7)" gives "E#7#p".
				/// </summary>
				void createDataStrings(){
						List<string> dataList = new List<string> ();
						GameObject PaneltableGameContainer = GameObject.Find ("PaneltableGameContainer");
						BBDragHandler[] dropTraks = PaneltableGameContainer.GetComponentsInChildren<BBDragHandler> ();
						foreach (BBDragHandler dish in dropTraks) {
								// trak and name: the board slot "SlotTrak (n)" holding the piece gives n, as a
								// piece dragged there keeps its palette name
								string stringDataFormat = "E#" + RalneNia.BBStaticData.getValueBetweenChar ('(', ')', dish.transform.parent.name) + "#" + dish.GetComponent<Image> ().sprite.name;
								dataList.Add (stringDataFormat);
						}
						// Setting lines start with "SET", so loaders recognize them by their first
						// character 'S'.
						string settingLine = "SET#ENEDAM#" + GameObject.Find ("SliderEnemyDamageToApply").GetComponent<Slider> ().value.ToString ();
						dataList.Add (settingLine);
						settingLine = "SET#PLADAM#" + GameObject.Find ("SliderPlayerDamageToApply").GetComponent<Slider> ().value.ToString ();
						dataList.Add (settingLine);
						settingLine = "SET#USEFIRSTP#" + GameObject.Find ("ToggleUseFirstPersonPlayer").GetComponent<Toggle> ().isOn.ToString ();
						// Sets the flag directly as well, so a following goOnPlayGame sees the
						// choice even without reading the file back.
						GarviLiaStaticData.useFirstPersonPlayer = GameObject.Find ("ToggleUseFirstPersonPlayer").GetComponent<Toggle> ().isOn;
						dataList.Add (settingLine);
						ES2.Save (dataList, GarviLiaStaticData.currentFileSaveingData + currentNickName + "_" + currentLevel.ToString ());
						foreach (string ddt in dataList) {
								Debug.Log ("createDataStrings ------>> dta : " + ddt);
						}
				}
				/// <summary>
				/// Reads a sprite name split on '_' at indices 2, 3 and 4 as weapon, stance and
				/// movement, so it needs at least five parts. For example, "a_b_blaster_stand_move"
				/// gives BlaserR93, Stand and Walk.
				/// </summary>
				void setEnemyData(GameObject enemy,string enemyData){
						// 1#emeny_=====Blaster_===crounch_====move_TAG
						string[] enemyParts = enemyData.Split ('_');
						string weapon = enemyParts [2];
						string action = enemyParts [3];
						string moveAction = enemyParts [4];
						BBEnemyControllerRoot ec = enemy.GetComponent<BBEnemyControllerRoot> ();
						// Matching is case-sensitive; a token matching no case leaves the prefab's
						// value unchanged.
						switch (weapon) {
						case "blaster":
							ec.weaponsInUse = BBEnemyControllerRoot.WeaponsInUse.BlaserR93;
								break;
						case "deagle":
							ec.weaponsInUse = BBEnemyControllerRoot.WeaponsInUse.Deagle;
							break;
						case "grenade":
						ec.weaponsInUse = BBEnemyControllerRoot.WeaponsInUse.M67;
							break;
						case "M79Launcher":
						ec.weaponsInUse = BBEnemyControllerRoot.WeaponsInUse.M79;
							break;
						case "m87tpomp":
						ec.weaponsInUse = BBEnemyControllerRoot.WeaponsInUse.M87T;
							break;
						case "MP5KA4":
						ec.weaponsInUse = BBEnemyControllerRoot.WeaponsInUse.MP5KA4;
							break;
						case "RPG":
						ec.weaponsInUse = BBEnemyControllerRoot.WeaponsInUse.RPG;
								break;
						}
						switch (action) {
						case "stand":
								ec.mainAction = BBEnemyController.MainAction.Stand;
								break;
						case "crounch":
								ec.mainAction = BBEnemyController.MainAction.Crouch;
								break;
						case "prone":
								ec.mainAction = BBEnemyController.MainAction.Prone;
								break;
						}

						switch (moveAction) {
						case "move":
								ec.moveAction = BBEnemyController.MoveAction.Walk;
								break;
						case "still":
								ec.moveAction = BBEnemyController.MoveAction.Idle;
								break;

						}
						// Called only after weapon, stance and movement are set.
						ec.activateEnemy();
				}
				/// <summary>
				/// Toggles both the Button and its message component, so a disabled button also
				/// sends no click message.
				/// </summary>
				void setButton(GameObject butt,bool wantEnabled){
						butt.GetComponent<Button>().interactable = wantEnabled;
						butt.GetComponent<BBUIButtonMessageForUUI> ().enabled = wantEnabled;
				}
				/// <summary>
				/// Probes level ids 0 to 5 and adds one option per existing key, with the id as its
				/// text. It also records the saved count that the win logic compares against. In
				/// play mode it probes the author's levels, because currentNickName was taken from
				/// the static data.
				/// </summary>
				void setDropDownLevels(){
					int savedLevelCount = 0;
					if(DropdownLoadLevels == null){
						DropdownLoadLevels = GameObject.Find("DropdownLoadLevels").GetComponent<Dropdown>();
					}
						for (int i = 0; i < 6; i++) {
								string toCheck = GarviLiaStaticData.currentFileSaveingData + currentNickName + "_" + i.ToString ();
								Debug.Log ("setDropDownLevels toCheck before check : " +  toCheck);
								Debug.Log ("setDropDownLevels toCheck : " + toCheck);
								if (ES2.Exists (toCheck)) {
								savedLevelCount++;
										Debug.Log ("setDropDownLevels toCheck **************Exists******** : " + toCheck);
										var option = new Dropdown.OptionData ();
										option.text = i.ToString ();
										DropdownLoadLevels.options.Add (option);
										GameObject.Find ("ButtonDeleteLastLevel").GetComponent<Button>().interactable = true;
										GameObject.Find ("ButtonDeleteLastLevel").GetComponent<BBUIButtonMessageForUUI> ().enabled = true;
								}
						}
						// No saved levels: the new id is 0 and only create and demo are usable.
						if (DropdownLoadLevels.options.Count < 1) {
								onCreateNewLevelId = 0;
						if (GarviLiaStaticData.isGameForPlay == false) {
							currentLevel = 0;
						}
								setButtons (false, false, false, true,true);
						} else {
								// For example, saved levels 0, 1 and 2 give new id 3; create stays
								// enabled only while that id is below 6.
								onCreateNewLevelId = DropdownLoadLevels.options.Count;
						if (GarviLiaStaticData.isGameForPlay == false) {
								currentLevel = 0;
						}
								DropdownLoadLevels.value = 0;
								// a level past id 5 would be saved where the scan above and publish never look
								setButtons (true, true, false, onCreateNewLevelId < 6,true);
							GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay = savedLevelCount;
						}
						DropdownLoadLevels.RefreshShownValue ();
						GameObject.Find ("TextNewLevelOnCreate").GetComponent<Text> ().text = "On Create New Level Code = " + onCreateNewLevelId.ToString ();
					GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay = savedLevelCount;
				}
				/// <summary>
				/// Each flag sets both interactable and the message component of its button. Order:
				/// delete, load, save-and-test, create, demo.
				/// </summary>
				void setButtons(bool DeleteLastLevel,bool LoadDataFromFile,bool SaveAndTryGame,bool CreateNewLevel,bool loadDemo){
						if (ButtonDeleteLastLevel == null) {
								ButtonDeleteLastLevel = GameObject.Find ("ButtonDeleteLastLevel").GetComponent<Button> ();
						}
						if (ButtonLoadDataFromFile == null) {
								ButtonLoadDataFromFile = GameObject.Find ("ButtonLoadLevel").GetComponent<Button> ();
						}
						if (ButtonSaveAndTryGame == null) {
								ButtonSaveAndTryGame = GameObject.Find ("ButtonSaveAndTestLevel").GetComponent<Button> ();
						}
						if (ButtonCreateNewLevel == null) {
								ButtonCreateNewLevel = GameObject.Find ("ButtonCreateNewLevel").GetComponent<Button> ();
						}
						if (ButtonLoadDemo == null) {
								ButtonLoadDemo = GameObject.Find ("LoadDEMOButton").GetComponent<Button> ();
						}
						ButtonDeleteLastLevel.interactable = DeleteLastLevel;
						ButtonDeleteLastLevel.gameObject.GetComponent<BBUIButtonMessageForUUI> ().enabled = DeleteLastLevel;
						ButtonLoadDataFromFile.interactable = LoadDataFromFile;
						ButtonLoadDataFromFile.gameObject.GetComponent<BBUIButtonMessageForUUI> ().enabled = LoadDataFromFile;
						ButtonSaveAndTryGame.interactable = SaveAndTryGame;
						ButtonSaveAndTryGame.gameObject.GetComponent<BBUIButtonMessageForUUI> ().enabled = SaveAndTryGame;
						ButtonCreateNewLevel.interactable = CreateNewLevel;
						ButtonCreateNewLevel.gameObject.GetComponent<BBUIButtonMessageForUUI> ().enabled = CreateNewLevel;
						ButtonLoadDemo.interactable = loadDemo;
						ButtonLoadDemo.gameObject.GetComponent<BBUIButtonMessageForUUI> ().enabled = loadDemo;
				}
				/// <summary>
				/// True once at least one piece sits on the board.
				/// </summary>
				bool canCreateNewGame(){
						bool ret = false;
						GameObject PaneltableGameContainer = GameObject.Find ("PaneltableGameContainer");
						BBDragHandler[] dropTraks = PaneltableGameContainer.GetComponentsInChildren<BBDragHandler> ();

						ret = dropTraks.Length > 0;
						return ret;
				}
				/// <summary>
				/// Sends a server delete for every level id 0 to 5, whether or not it exists
				/// locally, and waits for each one. It then removes the game's table entry. Errors
				/// are only logged, and the message ends with "Done..." either way.
				/// </summary>
				IEnumerator unPublishGame(){
					for (int i = 0; i < 6; i++) {
						// Uses the PlayerPrefs nickname, not currentNickName, as publishGame does.
						string toCheck = GarviLiaStaticData.currentFileSaveingData + PlayerPrefs.GetString ("PlayerNickName") + "_" + i.ToString ();
						string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename="+toCheck;
						ES2Web web = new ES2Web (myURL + "&tag=" + toCheck);
						yield return StartCoroutine (web.Delete ());
						Debug.Log("web.Delete : " +toCheck + " res : "+ web.text + " web error : " + web.error);
						GameObject.Find ("TextMessageOnCommandView").GetComponent<Text> ().text = "Try To UnPublish : " + toCheck;
					}
					// DESERT stays the default if the map type matches neither case.
					BBStaticData.GameType gt = BBStaticData.GameType.NEWFPSDESERT;

					switch(newFpsTypeGame){
					case GarviLiaStaticData.NewFPSType.DESERT:
						gt = BBStaticData.GameType.NEWFPSDESERT;
						break;
					case GarviLiaStaticData.NewFPSType.ISLE:
						gt = BBStaticData.GameType.NEWFPSISLE;
						break;
					}

					yield return StartCoroutine (BBStaticData.deleteToyWarGame (gt, PlayerPrefs.GetString ("PlayerNickName"), 0));
					GameObject.Find ("TextMessageOnCommandView").GetComponent<Text> ().text = "Done...";

				}
				/// <summary>
				/// Uploads every saved level in turn, and the first upload error stops the loop and
				/// fails the publish. With no saved levels the flag stays false, which also counts
				/// as a failure. After success it uploads the icon if one exists, then inserts the
				/// game row; only the insert's outcome reaches the message text.
				/// </summary>
				IEnumerator publishGame(){
					bool uploadFileSuccess = false;
						string toCheckPrefix = GarviLiaStaticData.currentFileSaveingData + PlayerPrefs.GetString ("PlayerNickName") + "_";
						string _gameType = string.Empty;
						string _table = string.Empty;
						string personalIconFile = string.Empty;
						switch (newFpsTypeGame) {
						case GarviLiaStaticData.NewFPSType.DESERT:
								_gameType = BBStaticData.GameType.NEWFPSDESERT.ToString();
								_table = "newfps_forest";
								personalIconFile = BBStaticData.GameType.NEWFPSDESERT.ToString () + "_gameIcon_" + PlayerPrefs.GetString ("PlayerNickName") + ".png";
								break;
						case GarviLiaStaticData.NewFPSType.ISLE:
								_gameType = BBStaticData.GameType.NEWFPSISLE.ToString();
								_table = "newfps_isle";
								personalIconFile = BBStaticData.GameType.NEWFPSISLE.ToString () + "_gameIcon_" + PlayerPrefs.GetString ("PlayerNickName") + ".png";
								break;
						}
						for (int i = 0; i < 6; i++) {
								string toCheck = toCheckPrefix + i.ToString ();
								Debug.Log("tocheck : " + toCheck);
								if (ES2.Exists (toCheck)) {
			
										List<string> fileSaved = ES2.LoadList<string>(toCheck);

										string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + toCheck;
										ES2Web web = new ES2Web (myURL + "&tag=" + toCheck);
										yield return StartCoroutine (web.Upload (fileSaved));
										Debug.Log("web.Upload : " +toCheck + " res : "+ web.text + " web error : " + web.error);
					
										if(string.IsNullOrEmpty(web.error)){
				
												uploadFileSuccess = true;
										} else {
												// a level missing on the server: the game is not published
												uploadFileSuccess = false;
												break;
										}
								}

						}

						// The icon upload's outcome does not affect the insert that follows.
						if (uploadFileSuccess) {
								if (ES2.Exists (personalIconFile)) {
										Texture2D tex = ES2.LoadImage (personalIconFile);
										ES2Web web = new ES2Web ("http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + personalIconFile);
										yield return StartCoroutine (web.UploadImage (tex));
										Debug.Log ("=========================== personalIconFile Result---> : " + "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + personalIconFile);
								}
								BBStaticData.PlayerGameTableAllRows allData = default(BBStaticData.PlayerGameTableAllRows);
								allData.name = PlayerPrefs.GetString ("PlayerNickName");
								allData.country = PlayerPrefs.GetString ("countryCode");
								allData.description = string.Empty;
								// The row points at level 0's key; the other level keys share the
								// same prefix.
								allData.es2FileIdentifier = toCheckPrefix + "0";
								allData.gameIcon = "NULL";
								allData.gameName = newFpsTypeGame.ToString ();
								allData.gameType = _gameType;
								allData.levelCode = "0";
								allData.sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name;
								allData.uniqueId = PlayerPrefs.GetString ("iniqueIdentifier");
								allData.userIcon = "0";
								allData.isMultilevel = "0";

								// The insert reports back through the callback. On failure it
								// re-enables the publish button, while on success the button stays
								// disabled.
								StartCoroutine (BBStaticData.insertNewToyWarGame (_table, toCheckPrefix + "0", allData, (bool value2) => {
										bool insertNewGameStatus = value2;
										Debug.Log ("insertNewGame Result---> : " + insertNewGameStatus);
										if (insertNewGameStatus) {
												Debug.Log ("PUBLISH GAME SUCCESS ...");
												TextMessageOnCommandView.text = "PUBLISH GAME SUCCESS ...";
										} else {
												Debug.Log ("CREATE GAME FAIL Try Again...");
												TextMessageOnCommandView.text = "PUBLISH GAME FAIL ...";
												TextMessageOnCommandView.color = Color.red;
												setButton (GameObject.Find ("ButtonPublishGame"), true);
										}
								}));
						} else {
								TextMessageOnCommandView.text = "FAIL To Publish, Try Again...";
								TextMessageOnCommandView.color = Color.red;
								setButton (GameObject.Find ("ButtonPublishGame"), true);
					}
				}
				void saveStringList(List<string> dataList,string fileName){
						// Writes one line per entry to a file under persistentDataPath, replacing
						// any existing file.
						System.IO.File.WriteAllLines (Application.persistentDataPath + "/"+fileName, dataList.ToArray ());
				}
				public void onSliderValueChange(Slider slid){
						// Mirrors the slider value into its child "TextSlider" label.
						slid.transform.Find ("TextSlider").GetComponent<Text> ().text = slid.value.ToString ();

				}
				/// <summary>
				/// Counts the objects tagged "enemy" 2 seconds after a death and updates the
				/// counter. On a win in play mode it advances lastlevelPlayedForPlay; for example,
				/// with 3 levels, clearing level 2 makes it 3, which equals the total, so the
				/// repeat button is hidden. Otherwise the button becomes "Next Level" and reloads
				/// into the advanced level.
				/// </summary>
				IEnumerator _gotEnemyDie(GameObject enemyDead){
						yield return new WaitForSeconds (2f);

						GameObject[] enemylist = GameObject.FindGameObjectsWithTag ("enemy");
						GameObject.Find ("TextTankEnemyLeft").GetComponent<Text> ().text = enemylist.Length.ToString ();
						// once a level: the last kills, each counting 2 s later, would each move to a next level
						if (enemylist.Length < 1 && !panelPlayerWon.activeSelf) {
								
								panelPlayerWon.SetActive (true);
								if (GarviLiaStaticData.isGameForPlay) {
										Debug.Log("GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay : " + GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay);
										Debug.Log("GarviLiaStaticData.lastlevelPlayedForPlay : " + GarviLiaStaticData.lastlevelPlayedForPlay);
										GarviLiaStaticData.lastlevelPlayedForPlay++;
										if (GarviLiaStaticData.lastlevelPlayedForPlay == GarviLiaStaticData.numberOfTotalLevelesPlayedForPlay) {
												panelPlayerWon.transform.Find ("ButtonRepeatOnPanelWon").gameObject.SetActive (false);
										} else {
												panelPlayerWon.transform.Find ("ButtonRepeatOnPanelWon").GetComponentInChildren<Text> ().text = "Next Level";
										}
								}
						}
				}
				/// <summary>
				/// Starts the delayed count, so the caller is not held up by the 2-second wait.
				/// </summary>
				void gotEnemyDie(GameObject enemyDead){
						StartCoroutine (_gotEnemyDie (enemyDead));
				}

				void gotPlayerDie(){
						// Restarts progress at level 0, so repeating after a loss begins the
						// played game from its first level.
						GarviLiaStaticData.lastlevelPlayedForPlay = 0;
						panelPlayerLose.SetActive (true);
				}
				/// <summary>
				/// Fills the in-game labels 3 seconds after play starts. The level text ends in " /
				/// " with no total, and the flag uses the local player's countryCode, not the
				/// author's.
				/// </summary>
				IEnumerator setInfoAtGameStart(){
						yield return new WaitForSeconds (3f);
						GameObject[] enemylist = GameObject.FindGameObjectsWithTag ("enemy");
						GameObject.Find ("TextTankEnemyLeft").GetComponent<Text> ().text = enemylist.Length.ToString ();
						GameObject.Find ("TextCurrentLevel").GetComponent<Text> ().text = "Level : " + currentLevel.ToString () + " / ";
						GameObject.Find ("TextCurrentNick").GetComponent<Text> ().text = "Made By : " + currentNickName;
						GameObject.Find("RawImageCountry").GetComponent<RawImage>().texture = BBStaticData.getTextureByCountryCode(PlayerPrefs.GetString("countryCode"));
				}
		}
}
