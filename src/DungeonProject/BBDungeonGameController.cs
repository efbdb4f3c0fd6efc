/*
 * Builds, saves, loads and plays grid dungeon levels. The user drags cards onto board slots named
 * "SlotTrak (n)". popolateGameBase turns those cards into a list of '%'/'#' tagged text lines,
 * saves them with ES2 as "dungeonDataFile_<nick>_<level>", and spawns the player, zombies and
 * props on planes named "__BBPlaneOnly (n)". The loadSavedData overloads read such lines back onto
 * the board. Buttons are routed by GameObject name through gotButtonClick, and setButtons turns
 * editor actions on or off. Cross-scene state (play flag, nickname, level indexes, damage and
 * sensitivity) lives in static BBStaticData. Deaths show a win or lose panel, and two coroutines
 * publish or unpublish level files 0 to 5 on a web server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace DungeonProject
{
		/// <summary>
		/// Scene objects are assigned in the Inspector; the private Button and Text fields are
		/// instead looked up by GameObject name on first use and cached.
		/// </summary>
		public class BBDungeonGameController : MonoBehaviour
		{


				/// <summary>
				/// Holds the demo level as one string whose records are separated by '&amp;'; only
				/// the LoadDEMOButton case reads it.
				/// </summary>
				public BBScriptableDemoData demoDataOnScriptable;
				public GameObject shaderChanger;
				public GameObject mobileController;
				public GameObject canvasDuringGame;
				/// <summary>
				/// Board root: its BBDragHandler children are the cards the user has placed, read
				/// by canCreateNewGame and popolateGameBase.
				/// </summary>
				public GameObject PaneltableGameContainerRoot;
				/// <summary>
				/// Palette root: both loaders clone its cards onto board slots, matching them by
				/// exact sprite name.
				/// </summary>
				public GameObject PanelToDragContainerRoot;
				public GameObject cameraDevelop;
				public Canvas canvasDevelop;
				public GameObject playerImage;
				public GameObject playerToActivate;
				/// <summary>
				/// Zombie prefabs indexed by the number after '_' in a ZOMBI card's sprite name; an
				/// index above 2 makes the spawned zombie crawl.
				/// </summary>
				public GameObject[] zombiToActivate;
				/// <summary>
				/// Prop prefabs indexed by the number in parentheses in a prop card's sprite name.
				/// </summary>
				public GameObject[] toInstantiateList;
				private string currentNickName;
				/// <summary>
				/// Level index used in the save file name and the HUD. It is set from the dropdown,
				/// from onCreateNewLevelId, or in play mode from
				/// BBStaticData.lastlevelPlayedForPlay.
				/// </summary>
				private int currentLevel;
				/// <summary>
				/// Index a newly created level is saved under: the number of level files
				/// setDropDownLevels found, e.g. files 0 and 1 give 2.
				/// </summary>
				private int onCreateNewLevelId;
				public GameObject panelWON;
				public GameObject panelLOSE;
				public Dropdown DropdownLevelsController;
				/// <summary>
				/// Filled lazily by setButtons, so they stay null until it first runs.
				/// </summary>
				Button ButtonDeleteLastLevel;
				Button ButtonLoadDataFromFile;
				Button ButtonSaveAndTryGame;
				Button ButtonCreateNewLevel;
				Button ButtonLoadDemo;
				Text TextMessageOnCommandView;
				Text TextEnemiesAlive;


				/// <summary>
				/// Switches from editor view to game view, then fills the HUD. The alive count is
				/// taken from objects tagged "enemy" at this moment, so this must run after the
				/// zombies are instantiated.
				/// </summary>
				void goOnGame ()
				{


						cameraDevelop.SetActive (false);
						playerToActivate.SetActive (true);
						canvasDevelop.enabled = false;
						mobileController.SetActive (true);
						shaderChanger.SetActive (true);
						canvasDuringGame.SetActive (true);



						// Looked up once and cached; en_gotEnemyDie shares the same cached
						// reference.
						if (!TextEnemiesAlive) {
								TextEnemiesAlive = GameObject.Find ("TextEnemiesAlive").GetComponent<Text> ();
						}


						// count the enemies 
						GameObject[] enemyList = GameObject.FindGameObjectsWithTag ("enemy");
						TextEnemiesAlive.text = enemyList.Length.ToString ();





						GameObject.Find ("TextCurrentLevelNum").GetComponent<Text> ().text = "Level : " + currentLevel.ToString ();
						GameObject.Find ("TextNickname").GetComponent<Text> ().text = currentNickName;




				}

				/// <summary>
				/// Dispatches on the clicked object's name, so renaming a button in the scene
				/// silently drops its action; unmatched names do nothing.
				/// </summary>
				void gotButtonClick (GameObject _go)
				{

						switch (_go.name) {
						//save button
						case "ButtonSaveAndTestLevel":
								// The selected option index becomes the level number in the file
								// name.
								currentLevel = DropdownLevelsController.value;

								// Spawns the level from the board cards, overwrites that level's
								// file and enters play.
								popolateGameBase ();


								break;

						//load from file
						case "ButtonLoadLevel":

								currentLevel = DropdownLevelsController.value;
								// Only lays the saved level out on the board; playing it still
								// needs Save and Test.
								loadSavedData ();

								break;


						//load DEMO
						case "LoadDEMOButton":
							
							// Keeps only pieces longer than five characters. Empty pieces left by
							// a leading, trailing or doubled '&' therefore never reach the parser,
							// which indexes fields after '%'.
							List<string> demoLines=new List<string>();
							string[] splittedData=demoDataOnScriptable.demoDataDungeonGame.Split('&');
							foreach (var item in splittedData) {
								if(item.Length>5){
									demoLines.Add(item);
								}
								Debug.Log ("demo data ---> : "+item );
							}
							
							// The list overload reads nothing from disk and only lays out the
							// board; nothing is saved until Save and Test.
							loadSavedData(demoLines);
								break;



						case "ButtonMenuOnPanelWon":
								gotMainMenu ();
								break;
						case "ButtonRepeatOnPanelWon":
								gotReloadButton ();
								break;



						case "ButtonMenuOnPanelLOSE":
								gotMainMenu ();
								break;
						case "ButtonRepeatOnPanelLOSE":
								gotReloadButton ();
								break;





						case "ButtonMainMenu":
								gotMainMenu ();
								break;

						case "ButtonResetLevel":
								gotReloadButton ();
								break;

						case "ButtonCreateNewLevel":
								// A new level needs a "soldier" card on the board, because the
								// player's start plane comes from it.
								if (canCreateNewGame ()) {
										// Uses the next free index from setDropDownLevels, so
										// existing level files are not overwritten.
										currentLevel = onCreateNewLevelId;
										popolateGameBase ();
								} else {
										TextMessageOnCommandView.text = "Insufficent data on create game panel, Please insert...";
								}
								break;
						case "ButtonCloseOnPanelOnGame":
								// In play mode closing goes back to the menu; in the editor it
								// reloads the scene, which clears the board.
								if (BBStaticData.isGameForPlay) {
										gotMainMenu ();
								} else {
										gotReloadButton ();
								}
								break;

						case "ButtonDeleteLastLevel":
								// Index of the last dropdown option, e.g. three options give 2.
								// After the delete, the scene reloads through "loading" so
								// setDropDownLevels rescans the files.
								int toRemoveLevel = DropdownLevelsController.options.Count - 1;
								string fileToDelete = ("dungeonDataFile_" + currentNickName + "_" + toRemoveLevel);
								if (ES2.Exists (fileToDelete)) {
										ES2.Delete (fileToDelete);
								}
				
								global::BBStaticData.sceneToLoad = SceneManager.GetActiveScene ().name;
								SceneManager.LoadSceneAsync ("loading");
								break;



						case "ButtonPublish":
								// The button is disabled for the whole upload; publishGame turns
								// it back on only when publishing fails.
								_go.GetComponent<Button> ().interactable = false;
								_go.GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
								StartCoroutine (publishGame ());
								break;

						case "ButtonUNPublish":
								// Nothing turns this button back on after the coroutine ends.
								_go.GetComponent<Button> ().interactable = false;
								_go.GetComponent<BBUIButtonMessageForUUI> ().enabled = false;
								StartCoroutine (unPublishGame ());
								break;
						}
				}

				/// <summary>
				/// Frees and shows the cursor, then reloads the active scene by name through the
				/// "loading" scene with an async load.
				/// </summary>
				void gotReloadButton ()
				{
						Cursor.lockState = CursorLockMode.None;
						Cursor.visible = true;
			
						global::BBStaticData.sceneToLoad = SceneManager.GetActiveScene ().name;
						SceneManager.LoadSceneAsync ("loading");
				}

				/// <summary>
				/// A build flagged by CompiledGameMailMenu.isCompiledGame loads scene index 0
				/// directly; otherwise "MainMenu" is reached through the loading scene. Both paths
				/// load synchronously.
				/// </summary>
				void gotMainMenu ()
				{
						
						Cursor.lockState = CursorLockMode.None;
						Cursor.visible = true;
			
						if (CompiledGameMailMenu.isCompiledGame) {
				
								SceneManager.LoadScene (0);
						} else {
								global::BBStaticData.sceneToLoad = "MainMenu";
								SceneManager.LoadScene ("loading");
						}
				}

				/// <summary>
				/// Runs before Start. It resolves the nickname, fills the level dropdown, and in
				/// play mode loads and spawns the level so Start can go straight into the game.
				/// </summary>
				void Awake ()
				{

						Cursor.lockState = CursorLockMode.None;
						Cursor.visible = true;

						Debug.Log ("***************QUALITY************* : " + QualitySettings.GetQualityLevel ());

						TextMessageOnCommandView = GameObject.Find ("TextMessageOnCommandView").GetComponent<Text> ();
						
						if (BBStaticData.isGameForPlay) {
								currentNickName = BBStaticData.currentNickName;
						} else {
								currentNickName = PlayerPrefs.GetString ("PlayerNickName");
						}


						// Needs currentNickName set first, since every file name checked includes
						// it; in the editor it also resets currentLevel to 0.
						setDropDownLevels ();





						//check the run case and play >>>>>>>>>>>>>
						if (BBStaticData.isGameForPlay) {
				
								currentNickName = BBStaticData.currentNickName;
								// Set after setDropDownLevels, so this level index is the one play
								// mode loads.
								currentLevel = BBStaticData.lastlevelPlayedForPlay;
				
								canvasDevelop.enabled = false;
								// Order matters: loadSavedData puts cards on the board, and
								// popolateGameBase reads only those cards to spawn the level and
								// re-save it. popolateGameBase also calls goOnGame.
								loadSavedData ();
								popolateGameBase ();
				
						} else {
								currentNickName = PlayerPrefs.GetString ("PlayerNickName");
						}



						print ("[Awake] currentNick : " + currentNickName + " \ncurrentLevel : " + currentLevel + " \nisForPlay : " + BBStaticData.isGameForPlay + " \nnumberOfTotalLevelesPlayedForPlay : " + BBStaticData.numberOfTotalLevelesPlayedForPlay + " \nlast played : " + BBStaticData.lastlevelPlayedForPlay);
				}





				/// <summary>
				/// The "Cancel" input acts like the in-game close button: menu in play mode, reload
				/// in the editor.
				/// </summary>
				void Update ()
				{
						// CHECK TO BACK TO THE PREVIOUS SCENE
						if (CrossPlatformInputManager.GetButtonDown ("Cancel")) {
								if (BBStaticData.isGameForPlay) {
										gotMainMenu ();
								} else {
										gotReloadButton ();
								}
						}
	
				}
		
				/// <summary>
				/// Hides the in-game canvas for editing; in play mode goOnGame shows it again
				/// straight away, after Awake has already spawned the level.
				/// </summary>
				void Start ()
				{
		
						canvasDuringGame.SetActive (false);


						if (BBStaticData.isGameForPlay) {
								goOnGame ();
						}
				}

				/// <summary>
				/// Returns true as soon as one board card's sprite is named exactly "soldier". The
				/// loop breaks on the first match, so contt is only ever 0 or 1, and an empty board
				/// returns false.
				/// </summary>
				bool canCreateNewGame ()
				{
		
						bool toReturn = false;


						BBDragHandler[] toPopoulateHandler = PaneltableGameContainerRoot.GetComponentsInChildren<BBDragHandler> ();
			
						int contt = 0;
						for (int i = 0; i < toPopoulateHandler.Length; i++) {


								if (toPopoulateHandler [i].gameObject.GetComponent<Image> ().sprite.name == "soldier") {
										contt++;
										break;
								}
								
								
						}
			
			
						if (contt > 0) {
								
								toReturn = true;
						}
			
						return toReturn;
				}




				/// <summary>
				/// Turns the board into a playable level. It writes three GENCONF lines from the
				/// sliders, then one line per card while spawning the player, zombies and props on
				/// planes named "__BBPlaneOnly (n)" for slot n. The list then overwrites this
				/// level's ES2 file and play begins. Example: "%ZOMBI%POS#7#TYPE#2" split on '%'
				/// gives ZOMBI at index 1, and split on '#' gives slot 7 at index 1 and type 2 at
				/// index 3.
				/// </summary>
				void popolateGameBase ()
				{


						//create new date from panels
						List<string> toSave = new List<string> ();

			
						BBDragHandler[] toPopoulateHandler = PaneltableGameContainerRoot.GetComponentsInChildren<BBDragHandler> ();
						

						//prepare General configuration for level
						float playerDamageValue = GameObject.Find ("SliderPlayerDamageToApply").GetComponent<Slider> ().value;
						// The int cast truncates, e.g. 12.7 becomes 12 in BBStaticData, while the
						// saved line keeps the float text.
						BBStaticData.playerDamageToApply = (int)playerDamageValue;
						// E.g. "%GENCONF%#PlayerDamageToApply#12.7" split on '#' gives the key at
						// index 1 and the value at index 2, which is where the loaders look.
						toSave.Add ("%GENCONF%#PlayerDamageToApply#" + playerDamageValue);
						
						
						float zombiDamageValue = GameObject.Find ("SliderZombiDamageToApply").GetComponent<Slider> ().value;
						BBStaticData.zombiDamageToApply = (int)zombiDamageValue;
						toSave.Add ("%GENCONF%#ZombiDamageToApply#" + zombiDamageValue);


						float lookAtSensitivityValue = GameObject.Find ("SliderLookAtSensitivity").GetComponent<Slider> ().value;
						global::BBStaticData.lookAtSensitivity = lookAtSensitivityValue;
						toSave.Add ("%GENCONF%#LookAtSensitivity#" + lookAtSensitivityValue);

						for (int i = 0; i < toPopoulateHandler.Length; i++) {


								//PLAYER
								if (toPopoulateHandler [i].gameObject.GetComponent<Image> ().sprite.name == "soldier") {
					


										// The slot number comes from the bracketed part of the
										// enclosing slot's name, e.g. "SlotTrak (14)" gives "14",
										// which also names the plane "__BBPlaneOnly (14)".
										string tmpSlotNumberPilayer = RalneNia.BBStaticData.getValueBetweenChar ('(', ')', slotNameOf (toPopoulateHandler [i]));
										
										GameObject platformTostartPlayer = GameObject.Find ("__BBPlaneOnly (" + tmpSlotNumberPilayer.ToString () + ")");
										// Only the start position is set here; goOnGame activates
										// the player object.
										playerToActivate.transform.position = platformTostartPlayer.transform.position;
										
										
										string dataE = "%PLAYER%POS#" + tmpSlotNumberPilayer;
										toSave.Add (dataE);
					
					
								}

								//ZOMBI
								else if (toPopoulateHandler [i].gameObject.GetComponent<Image> ().sprite.name.Contains ("ZOMBI")) {
					

										string tmpSlotNumberZombi = RalneNia.BBStaticData.getValueBetweenChar ('(', ')', slotNameOf (toPopoulateHandler [i]));
					
				
										// The type is the text after the first '_', e.g. "ZOMBI_3"
										// gives 3. That indexes zombiToActivate and, being above
										// 2, selects crawl.
										string[] splittedData = toPopoulateHandler [i].gameObject.GetComponent<Image> ().sprite.name.Split ('_');
				
										string zombiType = splittedData [1];
				
										int zombiIntType = int.Parse (zombiType);
				
										GameObject platformTostartZombi = GameObject.Find ("__BBPlaneOnly (" + tmpSlotNumberZombi + ")");
										
										// Zombies are left unparented, unlike props, which become
										// children of their plane.
										GameObject toIntantiate = Instantiate (zombiToActivate [int.Parse (zombiType)], platformTostartZombi.transform.position, Quaternion.identity);
					
				
										if (zombiIntType > 2) {
												toIntantiate.GetComponent<AnimatedEnemyController> ().walkMode = AnimatedEnemyController.WalkMode.crawl;
										} else {
												toIntantiate.GetComponent<AnimatedEnemyController> ().walkMode = AnimatedEnemyController.WalkMode.walk;
										}
					
				
				
										string data = "%ZOMBI%POS#" + tmpSlotNumberZombi + "#TYPE#" + zombiType;
										toSave.Add (data);

											
					
								} else {



										// Any card that is neither "soldier" nor ZOMBI is treated
										// as a prop, so its sprite name must hold a bracketed
										// number for int.Parse.
										string tmpSlotNumber = RalneNia.BBStaticData.getValueBetweenChar ('(', ')', slotNameOf (toPopoulateHandler [i]));
					
					
										// E.g. a sprite named "wall(4)" gives "4", so
										// toInstantiateList[4] is spawned.
										string tmpSlotPrefabToLoadNumber = RalneNia.BBStaticData.getValueBetweenChar ('(', ')', toPopoulateHandler [i].gameObject.GetComponent<Image> ().sprite.name);
					
					
										int propPrefabeNumber = int.Parse (tmpSlotPrefabToLoadNumber);
					
				
										GameObject platformToStart = GameObject.Find ("__BBPlaneOnly (" + tmpSlotNumber.ToString () + ")");
					
										GameObject toIntantiate = Instantiate (toInstantiateList [propPrefabeNumber], platformToStart.transform.position, Quaternion.identity);

										toIntantiate.transform.SetParent (platformToStart.transform);

										// The spawned prop takes the rotation stored on its own
										// BBGetRotation component instead of the identity used at
										// Instantiate.
										toIntantiate.transform.rotation = toIntantiate.GetComponent<BBGetRotation> ().rot;

										// The full sprite name is saved so the loaders can find
										// the palette card with exactly that name.
										string dataP = "%PROP%IMAGE#" + toPopoulateHandler [i].gameObject.GetComponent<Image> ().sprite.name + "#POS#" + tmpSlotNumber;
										toSave.Add (dataP);
					
					
								}
				
						}

				

						// Replaces any earlier file for this nickname and level.
						string fileToSave = ("dungeonDataFile_" + currentNickName + "_" + currentLevel);
						ES2.Save (toSave, fileToSave);
						Debug.Log ("------------fileToSave >>>>>>>>>>>>> : " + fileToSave);
			
						// Called last, once every zombie exists, so the enemy count in the HUD is
						// complete.
						goOnGame ();
				}


				// The board slot "SlotTrak (n)" a card sits in, directly or on a prop card: the slot number is
				// read from it, as a card dragged there keeps its palette name (the loaders name theirs
				// "propImage(n)" after the slot).
				string slotNameOf (BBDragHandler card)
				{
						Transform t = card.transform;
						while (t.parent != null && !t.name.StartsWith ("SlotTrak")) {
								t = t.parent;
						}
						return t.name;
				}

				/// <summary>
				/// Lays a level onto the editor board in four passes over the same lines: props,
				/// zombies, the player, then slider values. Zombie and player cards are nested
				/// inside the prop card "propImage(n)" in slot n, so props must be placed before
				/// the other passes run. Each line needs a '%' before its record type, since index
				/// 1 of that split is read.
				/// </summary>
				void loadSavedData (List<string> _data)
				{
						
						
						BBDragHandler[] toPopoulateHandler = PanelToDragContainerRoot.GetComponentsInChildren<BBDragHandler> ();
			
						List<string> data = _data;
			
						string[] splittedData;
						//first load props on their position
						string spriteNameToSearch = string.Empty;	
						for (int i = 0; i < data.Count; i++) {
				
								Debug.Log ("data : " + data [i]);
				
								string[] splittedFirst = data [i].Split ('%');
				
								string tableRoot = splittedFirst [1];
				
								switch (tableRoot) {
								case "PROP":	
										splittedData = data [i].Split ('#');
										spriteNameToSearch = splittedData [1];

										// Clones the palette card whose sprite name matches and
										// renames the clone "propImage(n)"; later passes and
										// slotNameOf rely on that name.
										foreach (var item in toPopoulateHandler) {
						
												string name = item.gameObject.GetComponent<Image> ().sprite.name;
												if (name == spriteNameToSearch) {
						
														GameObject slot = GameObject.Find ("SlotTrak (" + splittedData [3] + ")");
														GameObject imgInstantiated = Instantiate (item.gameObject, slot.transform.position, Quaternion.identity);

														imgInstantiated.transform.SetParent (slot.transform);
														imgInstantiated.name = "propImage(" + splittedData [3] + ")";
														// SetParent keeps the world transform, so the local
														// scale is reset to 1 after parenting to the slot.
														imgInstantiated.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
							
														imgInstantiated.GetComponent<CanvasGroup> ().blocksRaycasts = true;
						
						
												}
										}
					
					
					
					
					
					
										break;
				

								}
								
								
						}
			
			
						for (int i = 0; i < data.Count; i++) {
				
				
								string[] splittedFirst = data [i].Split ('%');
				
								string tableRoot = splittedFirst [1];
								string zombiType = string.Empty;
								string sSlot = string.Empty;
				
				
								switch (tableRoot) {
					
								case "ZOMBI":	
										splittedData = data [i].Split ('#');
										zombiType = splittedData [3];
										sSlot = splittedData [1];
					
										// Needs the prop card the first pass put in slot n; a
										// zombie line for a slot with no saved prop finds nothing
										// to attach to.
										GameObject slotToAttach = GameObject.Find ("SlotTrak (" + sSlot + ")").transform.Find ("propImage(" + sSlot + ")").gameObject;
										Debug.Log ("-----------1-------------------->> : " + slotToAttach.GetComponent<Image> ().sprite.name + ""); 
						//Instantiate  change the sprite >>>>


										GameObject containerMenu = GameObject.Find ("PanelPartsEnemiesAndPlayer");
										GameObject spriteToInstan = null;
										BBDragHandler[] enemyMenuHandlers = containerMenu.GetComponentsInChildren<BBDragHandler> ();
										foreach (BBDragHandler item in enemyMenuHandlers) {
						
												// Takes the first enemy palette card whose sprite
												// name contains "ZOMBI_" followed by the saved type.
												if (item.gameObject.GetComponent<Image> ().sprite.name.Contains ("ZOMBI_" + zombiType)) {
														spriteToInstan = item.gameObject;
														break;
												}
						
												
										}


										GameObject imgInstantiatedZmbi = Instantiate (spriteToInstan, slotToAttach.transform.position, Quaternion.identity);

										// A fixed 110x110 size and zero local position centre the
										// zombie card on the prop card.
										imgInstantiatedZmbi.GetComponent<RectTransform> ().sizeDelta = new Vector2 (110, 110);
										imgInstantiatedZmbi.transform.SetParent (slotToAttach.transform);
										imgInstantiatedZmbi.name = "propImage(" + sSlot + ")";
										imgInstantiatedZmbi.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);

										// Hides the card's own image and enables the Image found
										// under its child "Image". Passing true also searches
										// inactive objects, but only the component is enabled, not
										// its GameObject.
										imgInstantiatedZmbi.GetComponent<Image>().enabled=false;
										imgInstantiatedZmbi.transform.Find("Image").GetComponentInChildren<Image>(true).enabled=true;

										// The drag handler is turned off so a loaded zombie cannot
										// be moved, while raycasts still reach it.
										imgInstantiatedZmbi.GetComponent<BBDragHandler> ().enabled = false;
										imgInstantiatedZmbi.GetComponent<CanvasGroup> ().blocksRaycasts = true;

					
										break;
				

								}
				
								
								
						}
						
			
			
						for (int i = 0; i < data.Count; i++) {
				
				
								string[] splittedFirst = data [i].Split ('%');
				
								string tableRoot = splittedFirst [1];
				
				
								switch (tableRoot) {
					
					
								case "PLAYER":	
										splittedData = data [i].Split ('#');
				
										Debug.Log ("Player splittedData : " + splittedData [1]);
					
										// The single player card from "SlotPlayerToDrag" is moved,
										// not cloned, into the prop card at the saved slot. When
										// saving, slotNameOf walks up from it to find "SlotTrak
										// (n)".
										GameObject slotToAttachPlayer = GameObject.Find ("SlotTrak (" + splittedData [1] + ")").transform.Find ("propImage(" + splittedData [1] + ")").gameObject;

										var playerCard = GameObject.Find ("SlotPlayerToDrag").GetComponentInChildren<BBDragHandler> ();

										playerCard.gameObject.transform.SetParent (slotToAttachPlayer.transform);
										playerCard.gameObject.transform.localPosition = new Vector3 (0, 0, 0);

										
										playerCard.gameObject.name = "propImage(" + splittedData [1] + ")";
										
										
										break;
				

								}
				
								
								
						}
			
			
						for (int i = 0; i < data.Count; i++) {
				
				
								string[] splittedFirst = data [i].Split ('%');
				
								string tableRoot = splittedFirst [1];
				
								switch (tableRoot) {
					
					
								case "GENCONF":	
										splittedData = data [i].Split ('#');
					
					
										// Keys are matched with Contains and values read with
										// float.Parse; setting Slider.value also raises the
										// slider's onValueChanged event.
										if (splittedData [1].Contains ("PlayerDamageToApply")) {
												GameObject.Find ("SliderPlayerDamageToApply").GetComponent<Slider> ().value = float.Parse (splittedData [2]);
										}
					
					
										if (splittedData [1].Contains ("ZombiDamageToApply")) {
												GameObject.Find ("SliderZombiDamageToApply").GetComponent<Slider> ().value = float.Parse (splittedData [2]);
										}


										if (splittedData [1].Contains ("LookAtSensitivity")) {
												GameObject.Find ("SliderLookAtSensitivity").GetComponent<Slider> ().value = float.Parse (splittedData [2]);
										}
					
										break;
				

								}
				
								
								
						}
			
			
						GameObject moveMenuBottom = GameObject.Find ("PanelHideShowmenuOnGameContainer");
						// The hide/show menu is only toggled when that panel exists in the scene.
						if (moveMenuBottom) {
								moveMenuBottom.GetComponent<GallaDexUtility.BBUIDragAndHide> ().gotButtonController ();
						}
			
						// After loading, only Save and Test stays enabled, so the loaded board has
						// to be saved to be played.
						setButtons (false, false, true, false, false);
				}

				/// <summary>
				/// Same four passes as the list overload, but it reads the lines itself. A compiled
				/// build takes the list at currentLevel in the first entry of the
				/// CompiledScriptableContainer resource; otherwise it loads the ES2 file for this
				/// nickname and level.
				/// </summary>
				void loadSavedData ()
				{
			
			
						BBDragHandler[] toPopoulateHandler = PanelToDragContainerRoot.GetComponentsInChildren<BBDragHandler> ();
			
						string fileToLoad = string.Empty;
			
						List<string> data;
			
						if (CompiledGameMailMenu.isCompiledGame) {
								CompiledScriptableContainer cst = Resources.Load ("CompiledScriptableContainer") as CompiledScriptableContainer;

								// currentLevel indexes the compiled level lists directly, so it
								// must be below their count.
								data = cst.zombiDataList [0].gameDataListsContainer [currentLevel].gameDataLists;

						
						} else {
								fileToLoad = ("dungeonDataFile_" + currentNickName + "_" + currentLevel);
								data = ES2.LoadList<string> (fileToLoad);
				
						}


						string[] splittedData;
						//first load props on their position
						string spriteNameToSearch = string.Empty;	
						for (int i = 0; i < data.Count; i++) {
				
				
								string[] splittedFirst = data [i].Split ('%');
				
								string tableRoot = splittedFirst [1];
				
								switch (tableRoot) {
					
								case "PROP":	
										splittedData = data [i].Split ('#');
										spriteNameToSearch = splittedData [1];
										foreach (var item in toPopoulateHandler) {
						
												string name = item.gameObject.GetComponent<Image> ().sprite.name;
												if (name == spriteNameToSearch) {
						
														GameObject slot = GameObject.Find ("SlotTrak (" + splittedData [3] + ")");
														GameObject imgInstantiated = Instantiate (item.gameObject, slot.transform.position, Quaternion.identity);
														imgInstantiated.transform.SetParent (slot.transform);
														imgInstantiated.name = "propImage(" + splittedData [3] + ")";
														imgInstantiated.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
							
														imgInstantiated.GetComponent<CanvasGroup> ().blocksRaycasts = true;
						
						
												}
						
										}
										break;
				

								}
								
								
						}
			
			
						for (int i = 0; i < data.Count; i++) {
				
				
								string[] splittedFirst = data [i].Split ('%');
				
								string tableRoot = splittedFirst [1];
								string zombiType = string.Empty;
								string sSlot = string.Empty;
				
				
								switch (tableRoot) {
					
								case "ZOMBI":	
										splittedData = data [i].Split ('#');
										zombiType = splittedData [3];
										sSlot = splittedData [1];
					
										// As in the list overload, the zombie card attaches to the
										// prop card the first pass placed in this slot.
										GameObject slotToAttach = GameObject.Find ("SlotTrak (" + sSlot + ")").transform.Find ("propImage(" + sSlot + ")").gameObject;



						//Instantiate  change the sprite >>>>


										GameObject containerMenu = GameObject.Find ("PanelPartsEnemiesAndPlayer");
										GameObject spriteToInstan = null;
										BBDragHandler[] enemyMenuHandlers = containerMenu.GetComponentsInChildren<BBDragHandler> ();
										foreach (BBDragHandler item in enemyMenuHandlers) {
						
												if (item.gameObject.GetComponent<Image> ().sprite.name.Contains ("ZOMBI_" + zombiType)) {
														spriteToInstan = item.gameObject;
														break;
												}
						
												
										}


										GameObject imgInstantiatedZmbi = Instantiate (spriteToInstan, slotToAttach.transform.position, Quaternion.identity);
										imgInstantiatedZmbi.GetComponent<RectTransform> ().sizeDelta = new Vector2 (110, 110);
										imgInstantiatedZmbi.transform.SetParent (slotToAttach.transform);
										imgInstantiatedZmbi.name = "propImage(" + sSlot + ")";
										imgInstantiatedZmbi.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);

										imgInstantiatedZmbi.GetComponent<Image>().enabled=false;
										imgInstantiatedZmbi.transform.Find("Image").GetComponentInChildren<Image>(true).enabled=true;

										imgInstantiatedZmbi.GetComponent<BBDragHandler> ().enabled = false;
										imgInstantiatedZmbi.GetComponent<CanvasGroup> ().blocksRaycasts = true;

					
										break;
				

								}
				
								
								
						}
						
			
			
						for (int i = 0; i < data.Count; i++) {
				
				
								string[] splittedFirst = data [i].Split ('%');
				
								string tableRoot = splittedFirst [1];
				
				
								switch (tableRoot) {
					
					
								case "PLAYER":	
										splittedData = data [i].Split ('#');
				
										Debug.Log ("Player splittedData : " + splittedData [1]);
					
										// The player card is moved into the saved slot's prop card
										// and takes its "propImage(n)" name.
										GameObject slotToAttachPlayer = GameObject.Find ("SlotTrak (" + splittedData [1] + ")").transform.Find ("propImage(" + splittedData [1] + ")").gameObject;
										var playerCard = GameObject.Find ("SlotPlayerToDrag").GetComponentInChildren<BBDragHandler> ();

										playerCard.gameObject.transform.SetParent (slotToAttachPlayer.transform);
										playerCard.gameObject.transform.localPosition = new Vector3 (0, 0, 0);

										playerCard.gameObject.name = "propImage(" + splittedData [1] + ")";
										
										
										break;
				

								}
				
								
								
						}
			
			
						for (int i = 0; i < data.Count; i++) {
				
				
								string[] splittedFirst = data [i].Split ('%');
				
								string tableRoot = splittedFirst [1];
				
				
								switch (tableRoot) {
					
					
								case "GENCONF":	
										splittedData = data [i].Split ('#');
					
					
										if (splittedData [1].Contains ("PlayerDamageToApply")) {
												GameObject.Find ("SliderPlayerDamageToApply").GetComponent<Slider> ().value = float.Parse (splittedData [2]);
										}
					
					
										if (splittedData [1].Contains ("ZombiDamageToApply")) {
												GameObject.Find ("SliderZombiDamageToApply").GetComponent<Slider> ().value = float.Parse (splittedData [2]);
										}

										if (splittedData [1].Contains ("LookAtSensitivity")) {
												GameObject.Find ("SliderLookAtSensitivity").GetComponent<Slider> ().value = float.Parse (splittedData [2]);
										}
					
										break;
				

								}
				
								
								
						}
			


			
						GameObject moveMenuBottom = GameObject.Find ("PanelHideShowmenuOnGameContainer");
						if (moveMenuBottom) {
								moveMenuBottom.GetComponent<GallaDexUtility.BBUIDragAndHide> ().gotButtonController ();
						}
			
			
						setButtons (false, false, true, false, false);
				}



				/// <summary>
				/// Waits half a second of scaled time, then recounts the objects tagged "enemy"; an
				/// enemy still tagged at that moment is still counted.
				/// </summary>
				IEnumerator en_gotEnemyDie (string enemyName)
				{

						yield return new WaitForSeconds (0.5f);


						if (!TextEnemiesAlive) {
								TextEnemiesAlive = GameObject.Find ("TextEnemiesAlive").GetComponent<Text> ();
						}

						// count the enemies 
						GameObject[] enemyList = GameObject.FindGameObjectsWithTag ("enemy");
						TextEnemiesAlive.text = enemyList.Length.ToString ();


						Debug.Log ("gotEnemyDie : " + enemyName + " enemy : " + enemyList.Length);
				
						// won once: a second death reported within the wait finds the panel shown
						if (enemyList.Length < 1 && !panelWON.activeSelf) {
								panelWON.SetActive (true);
								Cursor.lockState = CursorLockMode.None;
								Cursor.visible = true;
				
				
								if (BBStaticData.isGameForPlay) {
					
										// Levels are zero-based, e.g. with 3 levels, winning index
										// 2 ends the run. Otherwise the index advances, and the
										// repeat button's reload makes Awake load the next level.
										if (BBStaticData.lastlevelPlayedForPlay == BBStaticData.numberOfTotalLevelesPlayedForPlay - 1) {
												panelWON.transform.Find ("TextBigMessage").GetComponent<Text> ().text = "All Levels Done\n Great!";
												panelWON.transform.Find ("ButtonRepeatOnPanelWon").gameObject.SetActive (false);
												
										} else {
												panelWON.transform.Find ("ButtonRepeatOnPanelWon/Text").GetComponent<Text> ().text = "Next Level";
												BBStaticData.lastlevelPlayedForPlay++;
										}
								}
				
				

								// Time almost stops: at 0.001, a 0.5 second WaitForSeconds would
								// take about 500 real seconds.
								Time.timeScale = 0.001f;
						}
						
				}

				void gotEnemyDie (string enemyName)
				{
						// Each death report starts its own delayed recount.
						StartCoroutine (en_gotEnemyDie (enemyName));
				}

				/// <summary>
				/// Losing slows time to near zero the same way winning does and frees the cursor
				/// for the lose panel's buttons.
				/// </summary>
				void gotPlayerDie ()
				{
						Time.timeScale = 0.001f;
						panelLOSE.SetActive (true);
						Cursor.lockState = CursorLockMode.None;
						Cursor.visible = true;
				}




		

				void saveStringList (List<string> dataList, string fileName)
				{
						// Writes one line per entry to a file under
						// Application.persistentDataPath, replacing any file of that name.
						File.WriteAllLines (Application.persistentDataPath + "/" + fileName, dataList.ToArray ());
				}






				/// <summary>
				/// Shows the value in the slider's child "TextSlider". Only look sensitivity is
				/// also stored right away in BBStaticData and PlayerPrefs; the damage sliders are
				/// read when the level is saved.
				/// </summary>
				public void onSliderValueChange (Slider slid)
				{
			
						slid.transform.Find ("TextSlider").GetComponent<Text> ().text = slid.value.ToString ();
			
						switch (slid.name) {
						case "SliderLookAtSensitivity":
				
								global::BBStaticData.lookAtSensitivity = slid.value;
				
								PlayerPrefs.SetFloat ("LookAtSensitivityValue", global::BBStaticData.lookAtSensitivity);
				
								break;
				
				
						}
			



			
				}

				/// <summary>
				/// Checks level indexes 0 to 5 for this nickname's ES2 files and appends one option
				/// per file found, with the index as its text. Options are added to whatever the
				/// dropdown already holds. It also sets onCreateNewLevelId and the button states
				/// from the count.
				/// </summary>
				void setDropDownLevels ()
				{

						int loadedNumber = 0;
						
						if (DropdownLevelsController == null) {
								DropdownLevelsController = GameObject.Find ("DropdownLevelsController").GetComponent<Dropdown> ();
						}
						// Only indexes 0 to 5 are checked, matching the six indexes handled by
						// publish and unpublish.
						for (int i = 0; i < 6; i++) {
				
				
								string toCheck = "dungeonDataFile_" + currentNickName + "_" + i;
								Debug.Log ("setDropDownLevels toCheck before check : " + toCheck + "");
					
								Debug.Log ("setDropDownLevels toCheck : " + toCheck + "");
								if (ES2.Exists (toCheck)) {
										loadedNumber++;
										Debug.Log ("setDropDownLevels toCheck **************Exists******** : " + toCheck + "");
										Dropdown.OptionData tmpOpt = new Dropdown.OptionData ();
										tmpOpt.text = i.ToString ();
										DropdownLevelsController.options.Add (tmpOpt);
										GameObject.Find ("ButtonDeleteLastLevel").GetComponent<Button> ().interactable = true;	
										GameObject.Find ("ButtonDeleteLastLevel").GetComponent<BBUIButtonMessageForUUI> ().enabled = true;	
								}
				
						}
			
		

			
						// With no saved levels, only Create New and Load Demo are enabled, and the
						// first level gets id 0.
						if (DropdownLevelsController.options.Count < 1) {
			
								onCreateNewLevelId = 0;
								if (!BBStaticData.isGameForPlay) {
										currentLevel = 0;
								}
				
								setButtons (false, false, false, true,true);
						} else {
				
								// The next id is the count found, e.g. files 0, 1 and 2 give 3.
								onCreateNewLevelId = DropdownLevelsController.options.Count;
								if (!BBStaticData.isGameForPlay) {
										currentLevel = 0;
								}
				
								DropdownLevelsController.value = 0;
				
								// a level past id 5 would be saved where the scan above and publish never look
								setButtons (true, true, false, onCreateNewLevelId < 6,true);
				
								BBStaticData.numberOfTotalLevelesPlayedForPlay = loadedNumber;
				
						}
			
						DropdownLevelsController.RefreshShownValue ();
						GameObject.Find ("TextNewLevelOnCreate").GetComponent<Text> ().text = "On Create New Level Code = " + onCreateNewLevelId;
			
						// en_gotEnemyDie compares against this count to detect the last level.
						BBStaticData.numberOfTotalLevelesPlayedForPlay = loadedNumber;
				}

				/// <summary>
				/// Each flag sets both a Button's interactable state and its
				/// BBUIButtonMessageForUUI component. The argument order is delete, load,
				/// save-and-test, create, demo.
				/// </summary>
				void setButtons (bool DeleteLastLevel, bool LoadDataFromFile, bool SaveAndTryGame, bool CreateNewLevel, bool loadDemo)
				{
			
			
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
				/// Sends a web delete for all six level names 0 to 5, one at a time, whether or not
				/// each file exists. Each result is only logged; the game entry is then removed
				/// through BBStaticData.deleteToyWarGame.
				/// </summary>
				IEnumerator unPublishGame ()
				{
						int x = 0;
				
						// delete multiple 6 files 
						while (x <6) {
						
								string toCheck = "dungeonDataFile_" + PlayerPrefs.GetString ("PlayerNickName") + "_" + x;
						
						
								string myURL = ("http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + toCheck);		
								{
										ES2Web web = new ES2Web (myURL + "&tag=" + toCheck);		// pass over the url and the tag you want to identify it by on the strings list
										yield return StartCoroutine (web.Delete ());
										Debug.Log ("web.Delete : " + toCheck + " res : " + web.text + " web error : " + web.error);
								}
						
								GameObject.Find ("TextMessageOnCommandView").GetComponent<Text> ().text = "Try To UnPublish : " + toCheck;
						
								x++;
						}
				
				
				
						//delete the game 
				
						global::BBStaticData.GameType gameType = global::BBStaticData.GameType.DUZOMBI;
						// Waits for the game entry removal to finish before showing "Done...".
						yield return StartCoroutine (global::BBStaticData.deleteToyWarGame (gameType, PlayerPrefs.GetString ("PlayerNickName"), 0));
						GameObject.Find ("TextMessageOnCommandView").GetComponent<Text> ().text = "Done...";
				}

				/// <summary>
				/// Uploads each existing level file 0 to 5 in order and stops at the first error.
				/// If the last upload succeeded, it uploads the icon when present, inserts the game
				/// record and reports the outcome in TextMessageOnCommandView.
				/// </summary>
				IEnumerator publishGame ()
				{

						// Stays false when no level file exists at all, which takes the failure
						// branch.
						bool uploadFileSuccess = false;
			
						string toCheckPrefix = "dungeonDataFile_" + PlayerPrefs.GetString ("PlayerNickName") + "_";


						string _gameType = string.Empty;
						string _table = string.Empty;


						string personalIconFile = string.Empty;
			
						_gameType = global::BBStaticData.GameType.DUZOMBI.ToString ();
						_table = "zombi_dun";
			
						//image to upload
						personalIconFile = global::BBStaticData.GameType.DUZOMBI.ToString () + "_gameIcon_" + PlayerPrefs.GetString ("PlayerNickName") + ".png";
			
			
			
			

						//edit 6 file level
						for (int i = 0; i <6; i++) {
				
								string toCheck = toCheckPrefix + i;
								Debug.Log ("tocheck : " + toCheck);
								
								if (ES2.Exists (toCheck)) {
					
										List<string> fileSaved = ES2.LoadList<string> (toCheck);
						
										string myURL = ("http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + toCheck);		
										{
												ES2Web web = new ES2Web (myURL + "&tag=" + toCheck);		// pass over the url and the tag you want to identify it by on the strings list
												yield return StartCoroutine (web.Upload<string> (fileSaved));
												Debug.Log ("web.Upload : " + toCheck + " res : " + web.text + " web error : " + web.error);
												if (string.IsNullOrEmpty (web.error)) {
														uploadFileSuccess = true;
												} else {
														// a level missing on the server: the game is not published
														uploadFileSuccess = false;
														break;
												}
							
										}
								}
				
				
				
						}
			
			
			
			
			
						//if success , insert in game table the icon and the files
						if (uploadFileSuccess) {
				
								//upload personal icon
								if (ES2.Exists (personalIconFile)) {
										Texture2D tex = ES2.LoadImage (personalIconFile);
										ES2Web web = new ES2Web ("http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + personalIconFile);
										// The icon upload result is only logged; it does not
										// affect publishing.
										yield return StartCoroutine (web.UploadImage (tex));
										Debug.Log ("=========================== personalIconFile Result---> : " + "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + personalIconFile);
				
				
								}
					
				
				
				
				
								//insert new game in server >>>>>
						
								global::BBStaticData.PlayerGameTableAllRows allData = new global::BBStaticData.PlayerGameTableAllRows ();
						
						
								allData.name = PlayerPrefs.GetString ("PlayerNickName");
								allData.country = PlayerPrefs.GetString ("countryCode");
								allData.description = string.Empty;
								// The record names level 0's file as its identifier.
								allData.es2FileIdentifier = toCheckPrefix + "0";
								allData.gameIcon = "NULL";
								allData.gameName = "Zombi";
								allData.gameType = _gameType;
								allData.levelCode = "0";
								allData.sceneName = SceneManager.GetActiveScene ().name;
								allData.uniqueId = PlayerPrefs.GetString ("iniqueIdentifier");
								allData.userIcon = "0";
						
								allData.isMultilevel = "0";
						
						
						
						
						
								// The insert coroutine is started but not waited on; its callback
								// shows success, or on failure shows the error and re-enables the
								// publish button.
								StartCoroutine (global::BBStaticData.insertNewToyWarGame (_table, toCheckPrefix + "0", allData, (value2) => {
						
										/* now we can check some values*/
										bool insertNewGameStatus = value2;
						
						
										Debug.Log ("insertNewGame Result---> : " + insertNewGameStatus);
						
										if (insertNewGameStatus) {
												Debug.Log ("PUBLISH GAME SUCCESS ...");
												TextMessageOnCommandView.text = "PUBLISH GAME SUCCESS ...";
										} else {
												Debug.Log ("CREATE GAME FAIL Try Again...");
												TextMessageOnCommandView.text = "PUBLISH GAME FAIL ...";
												TextMessageOnCommandView.color = Color.red;
												GameObject.Find ("ButtonPublish").GetComponent<Button> ().interactable = true;
												GameObject.Find ("ButtonPublish").GetComponent<BBUIButtonMessageForUUI> ().enabled = true;
										}
								
								}));
				
				
				
				
				
				
				
						}else{
							// No upload succeeded, or the last one failed, so the publish button
							// is turned back on for another attempt.
							TextMessageOnCommandView.text = "FAIL To Publish, Try Again...";
							TextMessageOnCommandView.color = Color.red;
							GameObject.Find ("ButtonPublish").GetComponent<Button> ().interactable = true;
							GameObject.Find ("ButtonPublish").GetComponent<BBUIButtonMessageForUUI> ().enabled = true;
						}
			
				}



		
		}
}
