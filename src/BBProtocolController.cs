/*
 * Turns typed editor commands into level changes and keeps each level's layout on disk with Easy
 * Save 2. A message is split on spaces, and each word is checked against a rule for its place in
 * the command. The words are then dispatched to handlers that find placeholder objects in the
 * scene by name and mark them green when placed or red when removed. The handlers also update four
 * records: the building list, the enemy list, a single player string and a general settings list.
 * Each record is saved under a BBStaticData file name with
 * BBGameController.currentGamePostFixIdentifier appended. Start reloads these records and replays
 * them onto the scene, so the named placeholders must already exist when it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Needs a BBGameController on the same GameObject, because Start gets it with GetComponent and
/// almost every handler reports through its gotInfomessage.
/// </summary>
public class BBProtocolController : MonoBehaviour {

	/// <summary>
	/// Each entry has the form "_Building_code#&lt;position&gt;#&lt;colour&gt;#&lt;material
	/// id&gt;". The whole list is saved again after every change.
	/// </summary>
	public List<string> buildingCreatedList = new List<string>();
	/// <summary>
	/// Holds three kinds of record: soldiers as "_enemy_code#pos#weapon#colour#move", tanks as
	/// "_enemy_tank_code#pos#colour#shootSec" and helicopters as
	/// "_enemy_helicopter_code#pos#colour#shootSec". Replay tells them apart only by the substrings
	/// "tank" and "helicopter".
	/// </summary>
	public List<string> enemyCreatedList = new List<string>();
	/// <summary>
	/// Holds one record, "_player_code#position#weapon#colour#life". Start writes a default record
	/// when none is saved.
	/// </summary>
	public string playerDataToSave = string.Empty;
	/// <summary>
	/// Holds entries such as "_setting_skybox_#n", "_general_WeaponBulletsNum_#weapon#count",
	/// "_general_enemyBulletDamage#n", "globalColorSetting#col" and "isMultilevelGame#flag#max".
	/// Most writers first remove an entry that matches the setting's key, then append the new one.
	/// </summary>
	public List<string> generalSettingsCreatedList = new List<string>();
	public GameObject panelAskForBuy;

	//list of command to check
	public string[] firstCommandList;
	/// <summary>
	/// Word i of a message is checked against list i, so index 0 is the verb and index 1 the object
	/// type. Index 0 needs an exact match. Every other list accepts any word that occurs inside one
	/// of its entries.
	/// </summary>
	public string[] secondCommandList;
	public string[] thirdCommandList;
	public string[] fourthCommandList;
	public string[] fifthCommandList;
	public string[] sixthCommandList;
	//BBGameController reference
	private BBGameController _BBGameController;
	/// <summary>
	/// World position of the chosen spawn marker's body. It is set both by setPlayer and by
	/// activatePlayerData.
	/// </summary>
	public Vector3 playerPosition = Vector3.zero;
	public MeshRenderer playerMeshRenderer;
	//Materials
	public Material[] blueMaterialsList;
	/// <summary>
	/// getMaterial reads indexes 1 to 5 of every colour array and never reads index 0, so each
	/// array needs at least six entries.
	/// </summary>
	public Material[] greenMaterialsList;
	public Material[] orangMaterialsList;
	public Material[] redMaterialsList;
	public Material[] whiteMaterialsList;
	public Material[] yellowMaterialsList;
	//general settings
	public Light sceneLight;
	/// <summary>
	/// The skybox setting values "1" to "5" select entries 0 to 4 of this array.
	/// </summary>
	public Material[] skyBoxList;
	/// <summary>
	/// Loaded in Start from "&lt;nick&gt;_listOfPersonalImages". createBillboard looks in it for
	/// "tmpPersonalImage#&lt;posID&gt;".
	/// </summary>
	private List<string> listOfPersonalImages = new List<string>();
	/// <summary>
	/// Rebuilt by setPlayerWeapon every time it runs. It always ends up as one weapon name followed
	/// by "BallisticKnife".
	/// </summary>
	[HideInInspector] public List<string> weaponsListPC = new List<string>();
	/// <summary>
	/// These four lists are filled only by filterObjectsToShow, which adds to them without
	/// clearing. They let objects hidden by an earlier show command be shown again later.
	/// </summary>
	private List<GameObject> enemyList = new List<GameObject>();
	private List<GameObject> buildingList = new List<GameObject>();
	private List<GameObject> playerList = new List<GameObject>();
	private List<GameObject> billboardList = new List<GameObject>();
	/// <summary>
	/// inserting multilevel game data in the general data list
	/// </summary>
	/// <param name="data">Data.</param>
	private void setGeneralListForMultilevelGame(List<string> data)
	{
		Debug.Log("setGeneralListForMultilevelGame---------------->> IS MULTILEVEL --> : "+ PlayerPrefs.GetInt ("isMultilevelGame")+" max level PlayerPrefs : "+PlayerPrefs.GetInt ("multilevelMaxLev")+" multilevelMaxLev BBStaticData.numberOfLevelsOnPlayOtherGame : "+BBStaticData.numberOfLevelsOnPlayOtherGame);
		// Drops every entry that mentions "isMultilevelGame" and appends a fresh one from
		// PlayerPrefs, so the saved record always follows the current prefs. For example, a flag
		// of 1 and a maximum of 3 give "isMultilevelGame#1#3". Both branches append the same
		// entry.
		if (data.Count > 0) {
			for (int i = 0; i < data.Count ; i++) {
				if (data [i].Contains ("isMultilevelGame")) {
					data.RemoveAt (i);
				}
			}
			data.Add ("isMultilevelGame#"+PlayerPrefs.GetInt ("isMultilevelGame")+"#"+PlayerPrefs.GetInt ("multilevelMaxLev"));
		} else {
			data.Add ("isMultilevelGame#"+PlayerPrefs.GetInt ("isMultilevelGame")+"#"+PlayerPrefs.GetInt ("multilevelMaxLev"));
		}
		foreach (var item in data) {
			Debug.Log ("setGeneralListForMultilevelGame---------------->> : "+item);
		}
		// Saves generalSettingsCreatedList rather than the parameter. Start always passes that
		// same list, so the appended multilevel entry is what gets written.
		string completeFileName = BBStaticData.getGeneralSettingsListFileName() + _BBGameController.currentGamePostFixIdentifier;
		ES2.Save(this.generalSettingsCreatedList, completeFileName);
	}
	// Use this for initialization
	private void Start () {
		//getting game play reference
		this._BBGameController = this.GetComponent<BBGameController>();
		
		//checking if there are general settings previously saved
		Debug.Log ("[BBProtocolController][Start]-----> generalSettingsCreatedList --> : "+BBStaticData.getGeneralSettingsListFileName()+this._BBGameController.currentGamePostFixIdentifier);
		// Restores state in a fixed order: general settings, buildings, enemies, player, then
		// billboards. Saved settings are applied to the scene only when their file already exists.
		if (ES2.Exists (BBStaticData.getGeneralSettingsListFileName()+this._BBGameController.currentGamePostFixIdentifier)) {
			this.generalSettingsCreatedList = ES2.LoadList<string> (BBStaticData.getGeneralSettingsListFileName()+this._BBGameController.currentGamePostFixIdentifier);
			this.setGeneralListForMultilevelGame (this.generalSettingsCreatedList);
			this.setGeneralSettingsData (this.generalSettingsCreatedList);
		} else {
			// With no saved settings file, the list gets just the multilevel entry, and
			// setGeneralListForMultilevelGame creates the file.
			this.setGeneralListForMultilevelGame (this.generalSettingsCreatedList);
		}
		
		//checking if there are building list previously saved
		Debug.Log ("[BBProtocolController][Start]-----> buildingCreatedList --> : "+BBStaticData.getBuildingListFileName()+this._BBGameController.currentGamePostFixIdentifier);
		if (ES2.Exists (BBStaticData.getBuildingListFileName()+this._BBGameController.currentGamePostFixIdentifier)) {
			this.buildingCreatedList = ES2.LoadList<string> (BBStaticData.getBuildingListFileName()+this._BBGameController.currentGamePostFixIdentifier);
			// isDevelopRelease decides whether the marker cubes are hidden and the position texts
			// turned green during replay.
			this.activateSavedObjectsBuilding (this.buildingCreatedList, BBStaticData.isDevelopRelease);
		}
		
		//checking if there are enemy data previously saved
		Debug.Log ("[BBProtocolController][Start]-----> enemyCreatedList --> : "+BBStaticData.getEnemyListFileName()+this._BBGameController.currentGamePostFixIdentifier);
		if (ES2.Exists (BBStaticData.getEnemyListFileName()+this._BBGameController.currentGamePostFixIdentifier)) {
			this.enemyCreatedList = ES2.LoadList<string> (BBStaticData.getEnemyListFileName()+this._BBGameController.currentGamePostFixIdentifier);
			this.activateSavedObjectsEnemy (this.enemyCreatedList, BBStaticData.isDevelopRelease);
		} 
		
		//checking if there are player data previously saved
		Debug.Log ("_______________>>>playerDataToSave -> : "+BBStaticData.getPlayerDataFileName()+this._BBGameController.currentGamePostFixIdentifier);
		if (ES2.Exists (BBStaticData.getPlayerDataFileName()+this._BBGameController.currentGamePostFixIdentifier)) {
			this.playerDataToSave = ES2.Load<string> (BBStaticData.getPlayerDataFileName()+this._BBGameController.currentGamePostFixIdentifier);
			this.activatePlayerData (this.playerDataToSave, BBStaticData.isDevelopRelease);
		} else {
			// The default player is at position 0 with weapon "gun", colour "red" and life 200. It
			// is saved at once so later starts load it. "gun" matches no case in setPlayerWeapon,
			// so the weapon list becomes "ALL" plus the knife.
			string player_code = "_player_code#0#gun#red"+"#200";
			playerDataToSave = player_code;
			ES2.Save(playerDataToSave, BBStaticData.getPlayerDataFileName()+this._BBGameController.currentGamePostFixIdentifier);
			this.activatePlayerData (playerDataToSave, BBStaticData.isDevelopRelease);
		}
		
		//checking if there are billboard images for the current player nick name
		if (ES2.Exists (BBStaticData.currentPlayerNick + "_listOfPersonalImages")) {
			listOfPersonalImages = ES2.LoadList<string> (BBStaticData.currentPlayerNick + "_listOfPersonalImages");
		}
		
		//acitvate the billboard saved images
		activateBilboards ();
		//debug
		Debug.Log ("getPlayerDataFileName -> : "+playerDataToSave+" BBStaticData.currentPlayerNick : "+ BBStaticData.currentPlayerNick);
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	/// <summary>
	/// handling the command coming from the game contrtoller
	/// </summary>
	/// <param name="message">Message.</param>
	public void gotProtocolMessage(string message)
	{
		//split messge
		string[] words = message.Split(' ');
		//checking commands
		for (int i = 0; i < words.Length; i++) {
			Debug.Log("word: " + i+" : "+words[i]);
			// The words are checked in order, and the first failing word stops the whole message.
			// The error is reported only when the message does not contain "INFO". For example, in
			// "create building 5 red", "create" must equal an entry in firstCommandList,
			// "building" must occur inside an entry of secondCommandList, and "5" passes as a
			// number below 71.
			if (this.isGoodCommand (words[i], i))
				continue;
			else {
				if(message.Contains("INFO")){
					//do nothing info message will be handled by game controller				
				}else{
					this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> "+words[i]);
				}
				return;
			}
		}
		// Only messages of 2 to 6 words are forwarded. A single word, or seven or more words, can
		// pass validation and still be dropped without a message at the final else.
		string[] toExecuteCommand = null;
		if (words.Length == 3) {
			toExecuteCommand = new string[3];
			toExecuteCommand [0] = words [0];
			toExecuteCommand [1] = words [1];
			toExecuteCommand [2] = words [2];
			this._BBGameController.gotInfomessage("[SUCCESS][Command Try To Execute]-> "+words [0]+" : "+words [1]+" : "+words [2]);
		} else if (words.Length == 2) {
			toExecuteCommand = new string[2];
			toExecuteCommand [0] = words [0];
			toExecuteCommand [1] = words [1];
			this._BBGameController.gotInfomessage("[SUCCESS][Command Try To Execute]-> "+words [0]+" : "+words [1]);
		} else if(words.Length == 4){
			toExecuteCommand = new string[4];
			toExecuteCommand [0] = words [0];
			toExecuteCommand [1] = words [1];
			toExecuteCommand [2] = words [2];
			toExecuteCommand [3] = words [3];
			this._BBGameController.gotInfomessage("[SUCCESS][Command Try To Execute]-> "+words [0]+" : "+words [1]+" : "+words [2]+" : "+words [3]);
		}else if(words.Length == 5){
			toExecuteCommand = new string[5];
			toExecuteCommand [0] = words [0];
			toExecuteCommand [1] = words [1];
			toExecuteCommand [2] = words [2];
			toExecuteCommand [3] = words [3];
			toExecuteCommand [4] = words [4];
			this._BBGameController.gotInfomessage("[SUCCESS][Command Try To Execute]-> "+words [0]+" : "+words [1]+" : "+words [2]+" : "+words [3]+" : "+words [4]);
		}else if(words.Length == 6){
			toExecuteCommand = new string[6];
			toExecuteCommand [0] = words [0];
			toExecuteCommand [1] = words [1];
			toExecuteCommand [2] = words [2];
			toExecuteCommand [3] = words [3];
			toExecuteCommand [4] = words [4];
			toExecuteCommand [5] = words [5];
			this._BBGameController.gotInfomessage("[SUCCESS][Command Try To Execute]-> "+words [0]+" : "+words [1]+" : "+words [2]+" : "+words [3]+" : "+words [4] + " : "+words [5]);
		}else{
			return;
		}
		// The handlers read fixed indexes from this array, so the number of words decides which
		// shape a command must take.
		this.executeCommand (toExecuteCommand);
	}
	///Find out if the commands are good or not
	private bool isGoodCommand(string command, int commandId)
	{
		Debug.Log ("isGoodCommand isGoodCommand : " + command+" commandId : "+commandId);
		command.Trim ();
		//Check to mark a number on the map
		if (commandId == 2 && command.Contains ("/")) {
			return true;
		}
		//Check the position numbers
		if (commandId > 1) {
			int position;
			bool res = int.TryParse (command, out position);
			if (res && position < 71) {
				return true;
			}
		}
		bool tmpRet = false;
		switch (commandId) {
			// Index 0 needs an exact match against an entry of firstCommandList.
			case 0: 
			foreach (string tmp in this.firstCommandList) {
				Debug.Log("------->>>>>>>firstCommandList : "+tmp+" : "+command);
				if (tmp.Equals(command)) {
					tmpRet = true; 
					return true;
				}
			}
			break;
		case 1: 
			foreach (string tmp in this.secondCommandList) {
				// Index 1 and above use substring containment, so a word passes when it appears
				// anywhere inside an entry; for example, "build" passes if "building" is listed.
				if (tmp.Contains(command)) {
					tmpRet = true; 
					return true;
				}
			}
			break;
		case 2: 
			foreach (string tmp in this.thirdCommandList) {
				if (tmp.Contains(command)) {
					tmpRet = true; 
					return true;
				}
			}
			break;
		case 3: 
			foreach (string tmp in this.fourthCommandList) {
				if (tmp.Contains(command)) {
					tmpRet = true; 
					return true;
				}
			}
			break;
		case 4: 
			foreach (string tmp in this.fifthCommandList) {
				if (tmp.Contains(command)) {
					tmpRet = true; 
					return true;
				}
			}
			break;
		case 5: 
			foreach (string tmp in this.sixthCommandList) {
				Debug.Log("isGoodCommand : "+tmp);
				if (tmp.Contains(command)) {
					tmpRet = true; 
					return true;
				}
			}
			break;
		}	
		
		Debug.Log("------->>>>>>>isGoodCommand isGoodCommand : "+command + " commandId : "+commandId+" tmpRet : "+tmpRet);
		// tmpRet is never set to true on a path that reaches this point, so this returns false.
		return tmpRet;
	}
	/// A command with fewer words than its form needs is reported instead of read past its end.
	private bool hasWords(string[] command, int count)
	{
		if (command.Length >= count)
			return true;
		this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> "+string.Join(" ", command));
		return false;
	}
	/// <summary>
	/// Execute the received command
	/// </summary>
	/// <param name="command">Command.</param>
	private void executeCommand(string[] command)
	{
		foreach (var item in command) {
			Debug.Log ("########------->>>>>>> executeCommand : "+item);
		}



		// The accepted shapes are: "create building <pos> <col>", "create building range <start>
		// <end> <col>", "create enemy tank|helicopter <pos> <col> <shootSec>", "create enemy <pos
		// or a/b> <weapon> <col> <move>" and "create billboard <id>". The remove shapes are
		// "remove building <pos>" and "remove enemy [tank|helicopter] <pos>". Set, publish, build
		// and show commands take their forms from the cases below. An unknown word at any level
		// does nothing.
		switch (command [0]) {
		case "create":
			if (!this.hasWords (command, 3))
				break;
			switch (command [1]) {
				case "building":
				// For example, "create building range 3 7 red" creates buildings 3 through 7 in
				// red.
				if (command [2] == "range") {
					if (this.hasWords (command, 6))
						this.createBuildingRange(command [3],command [4],command [5]);
				} else if (this.hasWords (command, 4)) {
					this.createBuilding (command [2], command [3]);
				}
					break;
				case "enemy":
				if (!this.hasWords (command, 6))
					break;
				if (command [2] == "tank") {
					this.createTank (command [3], command [4], command [5]);
				} else if (command [2] == "helicopter") {
					this.createHelicopter (command [3], command [4], command [5]);
				} else if (command [2].Contains ("/")) {
					this.createEnemyRange (command [2], command [3], command [4], command [5]);
				} else {
					this.createEnemy (command [2], command [3], command [4], command [5]);
				}
					break;
				case "billboard":
					this.createBillboard (command [2]);
					break;
			}
			break;
		case "remove":
			if (!this.hasWords (command, 3))
				break;
			switch (command [1]) {
				case "building":
					this.removeBuilding (command [2]);
					break;
				case "enemy":
				if (command [2] == "tank") {
					if (this.hasWords (command, 4))
						this.removeTank (command [3]);
				} else if(command [2] == "helicopter"){
					if (this.hasWords (command, 4))
						this.removeHelicopter(command [3]);
				}else {
					this.removeEnemy (command [2]);
				}
					break;
			}
			break;
		case "set":
			if (!this.hasWords (command, 3))
				break;
			switch (command [1]) {
				case "player":
				Debug.Log ("######################------->>>>>>> executeCommand : "+command [2]);
					// "set player bullets <weapon> <num>" is chosen whenever the third word
					// contains "bullets". Any other third word is read as a spawn position.
					if (command [2].Contains ("bullets")) {
						Debug.Log ("######################--2----->>>>>>> executeCommand : "+command [2]);
						if (this.hasWords (command, 5))
							setPlayerBullets (command [3], command [4]);
					} else if (this.hasWords (command, 6)) {
						this.setPlayer (command [2], command [3], command [4], command [5]);
					}
					break;
				case "enemies":
					switch(command[2]){
					case "damage": 
						if (this.hasWords (command, 4))
							this.setEnemiesBulletDamage(command[3]);
						break;
					}
					break;
				case "skybox":
				// Runs in two steps. setGeneraSettingslDataTwo replaces the old stored skybox
				// entry and saves the list. setGeneralSettingsData is then given a one-entry list
				// so the change shows at once. Shadows and quality below follow the same pattern.
				List<string> setSky = new List<string>();
				setSky.Add("setting_skybox");
				setSky.Add(command[2]);
				this.setGeneraSettingslDataTwo (setSky);

				List<string> setSkySettingsData = new List<string>();
				setSkySettingsData.Add("_setting_skybox_"+"#"+command[2]);
				this.setGeneralSettingsData (setSkySettingsData);
					break;
				case "shadows":
				List<string> setShadow = new List<string>();
				setShadow.Add("setting_shadows");
				setShadow.Add(command[2]);
				this.setGeneraSettingslDataTwo (setShadow);

				List<string> setShadowSettingsData = new List<string>();
				setShadowSettingsData.Add("_setting_shadows_"+"#"+command[2]);
				this.setGeneralSettingsData (setShadowSettingsData);
					break;
				case "quality":
				List<string> setQuality = new List<string>();
				setQuality.Add("setting_quality");
				setQuality.Add(command[2]);
				this.setGeneraSettingslDataTwo (setQuality);

				List<string> setQualitySettingsData = new List<string>();
				setQualitySettingsData.Add("_setting_quality_"+"#"+command[2]);
				this.setGeneralSettingsData (setQualitySettingsData);
					break;
				case "global":
					switch (command [2]) {
					case "color":
							if (this.hasWords (command, 4))
								this.insertInGeneralDataListGlobalColor(command [3]);
							break;
					}
					break;
			}
			break;
		case "publish":
			switch (command [1]) {
				case "apply":
					// publishGame is a coroutine on BBGameController but runs on this component.
					// true applies the publish and false removes it.
					StartCoroutine (this._BBGameController.publishGame (true));
					break;
				case "remove":
					StartCoroutine (this._BBGameController.publishGame (false));
					break;
			}
			break;
		case "build":
			switch (command [1]) {
				case "game":
					this._BBGameController.gotBuildGame ();
					break;
			}
			break;
		case "show":
			// The second word is the object type; the third word is "all" or anything else.
			if (this.hasWords (command, 3))
				this.filterObjectsToShow(command[1], command[2]);
			break;
		}
	}

	private void createEnemyRange(string position, string weapon, string _color, string wantMove)
	{
		// Parses "a/b" as an inclusive range, so "2/4" creates soldiers 2, 3 and 4 with the same
		// weapon, colour and move flag. If either side is not a number, or the start is greater
		// than the end, nothing happens and nothing is reported.
		string[] toCheck = position.Split ('/');
		int startIndex = 0;
		int EndIndex = 0;
		bool res1 = int.TryParse(toCheck[0],out startIndex);
		bool res2 = int.TryParse(toCheck[1],out EndIndex);
		if (res1 && res2) {
			for (int i = startIndex; i < EndIndex+1; i++) {
				this.createEnemy (i.ToString(),weapon, _color, wantMove);
			}
		}
	}
	/// <summary>
	/// Inclusive range of building ids sharing one colour. Each id still goes through
	/// createBuilding's own duplicate check.
	/// </summary>
	private void createBuildingRange(string IDStart, string IDEnd, string _color)
	{
		int start = 0;
		int end = 0;
		bool res1 = int.TryParse(IDStart,out start);
		bool res2 = int.TryParse(IDEnd,out end);
		if (res1 && res2) {
			for (int i = start; i < end+1; i++) {
				this.createBuilding(i.ToString(), _color );
			}
		}
	}
	/// <summary>
	/// Removes the helicopter.
	/// </summary>
	/// <param name="position">Position.</param>
	private void removeHelicopter(string position)
	{
		// Takes the first record that contains the helicopter prefix plus the position. If there
		// is none, an error is reported and nothing changes.
		int indexToRemove = -1;
		for(int i = 0; i<  enemyCreatedList.Count; i++){
			if (enemyCreatedList [i].Contains ("_enemy_helicopter_code#"+position)) {
				indexToRemove = i;
				break;
			}
		}	
		if (indexToRemove != -1)
		{
			enemyCreatedList.RemoveAt(indexToRemove);
		}else{
			this._BBGameController.gotInfomessage("[ERROR][Remove Helicopter]-> At Pos : "+position);
			return;
		}
		// The shorter list is saved before the placeholder is looked up, so the record stays
		// removed even if the scene object is missing.
		ES2.Save(enemyCreatedList, BBStaticData.getEnemyListFileName()+this._BBGameController.currentGamePostFixIdentifier);

		GameObject fakeHelicopterEnemy = GameObject.Find("fakehelicopterEnemy_" + position);
		if (fakeHelicopterEnemy == null) {
			this._BBGameController.gotInfomessage("[ERROR][Position Not Found]-> Helicopter At : "+position);
			return;
		} else {
			// Marks the placeholder as empty: the code text turns red and every child mesh gets
			// the red material loaded from Resources.
			GameObject textCodeObj = fakeHelicopterEnemy.transform.Find("TextCode").gameObject;
			Text infoText = textCodeObj.GetComponent<Text>();
			infoText.color = Color.red;
			MeshRenderer[] rendererHelicopter = fakeHelicopterEnemy.GetComponentsInChildren<MeshRenderer> ();
			foreach (var rendItem in rendererHelicopter)
			{
				rendItem.sharedMaterial = Resources.Load("Game-Concept-04-Red") as Material;
				Debug.Log ("renderer------------>> : "+rendItem.name);
			}
			this._BBGameController.gotInfomessage("[SUCCESS][Command Executed] -> remove Helicopter");
		}
	}
	/// <summary>
	/// Removes the tank.
	/// </summary>
	/// <param name="position">Position.</param>
	private void removeTank(string position)
	{
		// Same steps as removeHelicopter, keyed by the "_enemy_tank_code#" prefix and the
		// "fakeTankEnemy_" placeholder.
		int indexToRemove = -1;
		for(int i = 0; i<  enemyCreatedList.Count; i++){
			if (enemyCreatedList [i].Contains ("_enemy_tank_code#"+position)) {
				indexToRemove = i;
				break;
			}
		}	
		if (indexToRemove != -1)
		{
			enemyCreatedList.RemoveAt(indexToRemove);
		}else{
			this._BBGameController.gotInfomessage("[ERROR][Remove Tank]-> At Pos : "+position);
			return;
		}
		ES2.Save(enemyCreatedList, BBStaticData.getEnemyListFileName()+this._BBGameController.currentGamePostFixIdentifier);
		GameObject fakeTankEnemy = GameObject.Find("fakeTankEnemy_" + position);
		if (fakeTankEnemy == null) {
			this._BBGameController.gotInfomessage("[ERROR][Position Not Found]-> Tank At : "+position);
			return;
		} else {
			GameObject textCodeObj = fakeTankEnemy.transform.Find("TextCode").gameObject;
			Text infoText = textCodeObj.GetComponent<Text>();
			infoText.color = Color.red;
			MeshRenderer[] rendererTank = fakeTankEnemy.GetComponentsInChildren<MeshRenderer> ();
			foreach (var rendItem in rendererTank)
			{
				rendItem.sharedMaterial = Resources.Load("Game-Concept-04-Red") as Material;
				Debug.Log ("renderer------------>> : "+rendItem.name);
			}
			this._BBGameController.gotInfomessage("[SUCCESS][Command Executed] -> remove Tank");
		}
	}

	/// <summary>
	/// Creates the helicopter.
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="col">Col.</param>
	/// <param name="shootSec">Shoot sec.</param>
	private void createHelicopter(string position, string col, string shootSec)
	{
		Debug.Log ("[BBProtocolController][createHelicopter] pos : "+position+" col : "+col+" shootSec : "+shootSec);
		// shootSec is stored as typed. It is not parsed anywhere in this class.
		string saveStr = "_enemy_helicopter_code#" + position+"#"+col+"#"+shootSec;
		bool foundMatch = false;
		//cross check if object already exists
		foreach (var item in enemyCreatedList) {
			if(item.Contains("_enemy_helicopter_code#"+position)){
				this._BBGameController.gotInfomessage("[ERROR][Already Exists]-> Helicopter At : "+position);
				foundMatch = true;
				break;
			}
		}
		if (foundMatch) {
			return;
		}
		// The placeholder must exist before anything is saved, so an unknown position leaves both
		// the list and the file unchanged.
		GameObject fakeHelicopterEnemy = GameObject.Find("fakehelicopterEnemy_" + position);
		if (fakeHelicopterEnemy == null) {
			this._BBGameController.gotInfomessage("[ERROR][Position Not Found]-> Helicopter At : "+position);
			return;
		} else {
			//syncing the changes in the application persistent db
			enemyCreatedList.Add (saveStr);
			ES2.Save (enemyCreatedList, BBStaticData.getEnemyListFileName()+this._BBGameController.currentGamePostFixIdentifier);
			//activating the text position 
			GameObject textCodeObj = fakeHelicopterEnemy.transform.Find("TextCode").gameObject;
			Text myText = textCodeObj.GetComponent<Text>();
			myText.color = Color.green;
			MeshRenderer[] rendererHelicopter = fakeHelicopterEnemy.GetComponentsInChildren<MeshRenderer> ();
			foreach (var rendItem in rendererHelicopter)
			{
				rendItem.sharedMaterial = Resources.Load("Game-Concept-04-Green") as Material;
				Debug.Log ("renderer------------>> : "+rendItem.name);
			}
			this._BBGameController.gotInfomessage("[SUCCESS][Command Executed]");
		}
	}

	/// <summary>
	/// Creates the tank.
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="col">Col.</param>
	/// <param name="shootSec">Shoot sec.</param>
	private void createTank(string position, string col, string shootSec)
	{
		Debug.Log ("[BBProtocolController][createTank] pos : "+position+" col : "+col+" shootSec : "+shootSec);
		// Mirrors createHelicopter, with the tank prefix and the "fakeTankEnemy_" placeholder.
		string saveStr = "_enemy_tank_code#" + position+"#"+col+"#"+shootSec;
		bool foundMatch = false;
		//cross check if object already exists
		foreach (var item in enemyCreatedList) {
			if(item.Contains("_enemy_tank_code#"+position)){
				this._BBGameController.gotInfomessage("[ERROR][Already Exists]-> Tank At : "+position);
				foundMatch = true;
				break;
			}
		}
		if (foundMatch) {
			return;
		}
		GameObject fakeTankEnemy = GameObject.Find("fakeTankEnemy_" + position);
		if (fakeTankEnemy == null) {
			this._BBGameController.gotInfomessage("[ERROR][Position Not Found]-> Tank At : "+position);
			return;
		} else {
			//syncing the changes in the application persistent db
			enemyCreatedList.Add (saveStr);
			ES2.Save (enemyCreatedList, BBStaticData.getEnemyListFileName()+this._BBGameController.currentGamePostFixIdentifier);
			//activating the text position 
			GameObject textCodeObj = fakeTankEnemy.transform.Find("TextCode").gameObject;
			Text myText = textCodeObj.GetComponent<Text>();
			myText.color = Color.green;
			MeshRenderer[] rendererTank = fakeTankEnemy.GetComponentsInChildren<MeshRenderer> ();
			foreach (var rendItem in rendererTank)
			{
				rendItem.sharedMaterial = Resources.Load("Game-Concept-04-Green") as Material;
				Debug.Log ("renderer------------>> : "+rendItem.name);
			}
			this._BBGameController.gotInfomessage("[SUCCESS][Command Executed]");
		}
	}

	/// <summary>
	/// Creates the billboard.
	/// </summary>
	/// <param name="posID">Position ID.</param>
	private void createBillboard(string posID)
	{
		// Needs "tmpPersonalImage#<posID>" in the personal image list. Without it, or with an
		// empty list, no billboard changes.
		if (listOfPersonalImages.Count > 0) 
		{
			//check in personal images saved if there is the position id then save as image for the billboard
			string targetImage = "tmpPersonalImage#"+posID;
			if (listOfPersonalImages.Contains (targetImage)) {
				//activate billboard position text
				GameObject panelPositionObj = GameObject.Find("personalBoard_"+ posID);
				GameObject textCodePositionObj = panelPositionObj.transform.Find("TextCode").GetComponent<Text>().gameObject;
				Text textPos = textCodePositionObj.GetComponent<Text>();
				textPos.color = Color.green;

				GameObject billBoard = GameObject.Find("_Billboard_code#"+posID);
				if (billBoard == null) {
					this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> No Position Found...");
				} else {
					// The texture arrives later through the coroutine callback, which gives the
					// same texture to both faces. The success message is sent before the texture
					// has loaded. The nickname comes from PlayerPrefs here, while
					// activateBilboards uses BBStaticData.currentPlayerNick.
					StartCoroutine( BBStaticData.getTextureForBillboard (posID, PlayerPrefs.GetString ("PlayerNickName"), (value) => {
						billBoard.transform.Find("_image_1").GetComponent<MeshRenderer>().material.mainTexture = value;
						billBoard.transform.Find("_image_2").GetComponent<MeshRenderer>().material.mainTexture  = value;
					}));
					this._BBGameController.gotInfomessage("[SUCCESS][Billboard]-> Done");
				}
			} else {
				this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> No Picture Saved Found...");
			}
		}else{
			this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> No Picture Saved Found...");
		}
	}

	/// <summary>
	/// Sets the player bullets.
	/// </summary>
	/// <param name="weapon">Weapon.</param>
	/// <param name="bulletsNum">Bullets number.</param>
	private void setPlayerBullets(string weapon, string bulletsNum)
	{
		// Each weapon allows three counts, checked by substring. For deagle, "100" passes because
		// it contains "10", while "5" fails and returns. The break inside an if leaves the switch
		// and goes on to saving. A weapon name not listed skips the check.
		switch (weapon) {
		case "deagle": 
			if(bulletsNum.Contains("10") || bulletsNum.Contains("20") || bulletsNum.Contains("50") ){
				break;
			}else{
				this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> Bullets Num"+bulletsNum);
				return;
			}
		case "grenade": 
			if(bulletsNum.Contains("10") || bulletsNum.Contains("20") || bulletsNum.Contains("50") ){
				break;
			}else{
				this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> Bullets Num"+bulletsNum);
				return;
			}
		case "m79": 
			if(bulletsNum.Contains("10") || bulletsNum.Contains("20") || bulletsNum.Contains("50") ){
				break;
			}else{
				this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> Bullets Num"+bulletsNum);
				return;
			}
		case "m8": 
			if(bulletsNum.Contains("10") || bulletsNum.Contains("20") || bulletsNum.Contains("50") ){
				break;
			}else{
				this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> Bullets Num"+bulletsNum);
				return;
			}
		case "mp5k": 
			if(bulletsNum.Contains("32") || bulletsNum.Contains("64") || bulletsNum.Contains("128") ){
				break;
			}else{
				this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> Bullets Num"+bulletsNum);
				return;
			}
		case "rpg": 
			if(bulletsNum.Contains("20") || bulletsNum.Contains("30") || bulletsNum.Contains("50") ){
				break;
			}else{
				this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> Bullets Num"+bulletsNum);
				return;
			}
		case "sniper": 
			if(bulletsNum.Contains("20") || bulletsNum.Contains("30") || bulletsNum.Contains("50") ){
				break;
			}else{
				this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> Bullets Num"+bulletsNum);
				return;
			}
		case "stw": 
			if(bulletsNum.Contains("20") || bulletsNum.Contains("60") || bulletsNum.Contains("120") ){
				break;
			}else{
				this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> Bullets Num"+bulletsNum);
				return;
			}
		}

		//saving
		List<string> setPlayerBulletsWeapon = new List<string>();
		setPlayerBulletsWeapon.Add("bulletForWeapon");
		setPlayerBulletsWeapon.Add(weapon);
		setPlayerBulletsWeapon.Add(bulletsNum);
		this.setGeneraSettingslDataTwo (setPlayerBulletsWeapon);
		this._BBGameController.gotInfomessage("[SUCCESS][Command Executed]");
	}
	/// <summary>
	/// Sets the general settingsl data two.
	/// </summary>
	/// <param name="data">Data.</param>
	private void setGeneraSettingslDataTwo(List<string> data)
	{
		Debug.Log ("[BBProtocolController][setGeneraSettingslData]data 0 : "+data[0]);
		// toSave is the full entry and toCheck is the key used to find the entry it replaces. For
		// example, bulletForWeapon, deagle, 20 gives toSave "_general_WeaponBulletsNum_#deagle#20"
		// and toCheck "_general_WeaponBulletsNum_#deagle". A kind not listed leaves both as
		// "NULL".
		string toSave = "NULL";
		string toCheck = "NULL";
		switch(data[0]){
		case "bulletForWeapon":
			toSave = "_general_WeaponBulletsNum_#" +data[1]+"#"+data[2];
			toCheck = "_general_WeaponBulletsNum_#"+data[1];
			break;
		case "setting_skybox":
			toSave = "_setting_skybox_#" +data[1];
			toCheck = "_setting_skybox_#";
			break;
		case "setting_shadows":
			toSave = "_setting_shadows_#" +data[1];
			toCheck = "_setting_shadows_#";
			break;
		case "setting_quality":
			toSave = "_setting_quality_#" +data[1];
			toCheck = "_setting_quality_#";
			break;
		} 
		Debug.Log ("[BBProtocolController][setGeneraSettingslData] toSave : "+toSave + " toCheck : "+toCheck);
		//check if file exists
		string completeFileName = BBStaticData.getGeneralSettingsListFileName()+this._BBGameController.currentGamePostFixIdentifier;
		// When the file exists, the last entry containing the key is removed before the new one is
		// appended. The loop does not break, so the last match wins. Without the file, the entry
		// is simply appended and the file is created.
		if (ES2.Exists (completeFileName)) {
			int indexToRemove = -1;
			for (int i = 0; i < this.generalSettingsCreatedList.Count; i++) {
				if (generalSettingsCreatedList [i].Contains (toCheck)) {
					indexToRemove = i;
				}
			}
			if(indexToRemove != -1)
			{
				this.generalSettingsCreatedList.RemoveAt(indexToRemove);
			}
			generalSettingsCreatedList.Add (toSave);
			ES2.Save(this.generalSettingsCreatedList, completeFileName);
		} else {
			generalSettingsCreatedList.Add (toSave);
			ES2.Save(this.generalSettingsCreatedList, completeFileName);
		}
		this._BBGameController.gotInfomessage("[SUCCESS][Command Executed] : "+toCheck);
	}

	/// <summary>
	/// Sets the enemies bullet damage.
	/// </summary>
	/// <param name="enemyBulletDamage">Enemy bullet damage.</param>
	private void setEnemiesBulletDamage(string enemyBulletDamage)
	{
		Debug.Log ("[BBProtocolController][setEnemiesBulletDamage]damage : "+enemyBulletDamage);
		// A word that is no number is refused before anything is saved.
		int damage;
		if (!int.TryParse (enemyBulletDamage, out damage)) {
			this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> enemies damage : "+enemyBulletDamage);
			return;
		}
		// Uses the same replace-then-append pattern as setGeneraSettingslDataTwo, keyed by any
		// entry containing "enemyBulletDamage".
		string toSave = "_general_enemyBulletDamage#" + enemyBulletDamage;
		string completeFileName = BBStaticData.getGeneralSettingsListFileName()+this._BBGameController.currentGamePostFixIdentifier;
		Debug.Log ("[BBProtocolController][setEnemiesBulletDamage]damage : "+enemyBulletDamage + " toSave : "+toSave+" completeFileName : "+completeFileName);
		if (ES2.Exists (completeFileName)) {
			int indexToRemove = -1;
			for (int i = 0; i < this.generalSettingsCreatedList.Count; i++) {
				if (generalSettingsCreatedList [i].Contains ("enemyBulletDamage")) {
					indexToRemove = i;
				}
			}
			if(indexToRemove != -1)
			{
				this.generalSettingsCreatedList.RemoveAt(indexToRemove);
			}
			generalSettingsCreatedList.Add (toSave);
			ES2.Save(this.generalSettingsCreatedList, completeFileName);
		} else {
			generalSettingsCreatedList.Add (toSave);
			ES2.Save(this.generalSettingsCreatedList, completeFileName);
		}
		//setting enemy bullet damage globally
		BBStaticData.bulletEnemyDamage = damage;

		this._BBGameController.gotInfomessage("[SUCCESS][Command Executed]");
	}
	private void setPlayer(string position, string weapon, string _color, string life)
	{
		Debug.Log ("()()()()()()()()()()()()()()()()()()()()()()()()()[BBProtocolController][setPlayer]position : "+position+" weapon : "+weapon+" color : "+_color+" life : "+life);

		// Colour and life are only stored here; activatePlayerData turns them into the static life
		// and body material.
		string proto_player_data = "_player_code#" + position+"#"+weapon+"#"+_color+"#"+life;

		//check if position is available to activate
		GameObject panelPositionObj = GameObject.Find("PlayerPositionList_"+ position);

		// A known position gets green texts, the active body material, the stored playerPosition
		// and the renderer reference, and the weapon list is rebuilt from the weapon.
		if (panelPositionObj == null) {
			this._BBGameController.gotInfomessage("[ERROR][Position Not Found] : "+position);
			return;
		} else {
			// Saved only for a known position, which the next Start replays.
			playerDataToSave = proto_player_data;
			ES2.Save(playerDataToSave, BBStaticData.getPlayerDataFileName()+this._BBGameController.currentGamePostFixIdentifier);
			GameObject textCodePositionObj = panelPositionObj.transform.Find ("TextCode").GetComponent<Text> ().gameObject;
			Text textPos = textCodePositionObj.GetComponent<Text> ();
			textPos.color = Color.green;

			GameObject textCodePositionSetObj = panelPositionObj.transform.Find ("TextCodeSettings").GetComponent<Text> ().gameObject;
			Text textCodePositionSet = textCodePositionSetObj.GetComponent<Text> ();
			textCodePositionSet.color = Color.green;
			textCodePositionSet.text = weapon + " : " + _color;

			//activating the body part
			Material mat = Resources.Load ("fakePlayerMatActive", typeof(Material)) as Material;
			MeshRenderer playerRend = panelPositionObj.transform.Find ("PlayerPositionListBody_" + position + "/marine").GetComponent<MeshRenderer> ();
			playerRend.sharedMaterial = mat;
			// Read from the body object found by name, which activatePlayerData instead reaches
			// through the renderer's transform.
			playerPosition = GameObject.Find ("PlayerPositionListBody_" + position).transform.position;
			this.playerMeshRenderer = playerRend;

			//set player weapon
			this.setPlayerWeapon (weapon);

			this._BBGameController.gotInfomessage("[SUCCESS][Command Executed]");
		}
		//make red all other non chosen positions
		int chosenPosition = int.Parse (position);

		for (int i = 0; i < 7; i++) {	//Range parameter 7 because there are position for player from 0-6
			Debug.Log(":::::::::::::::::::::::::::PlayerPositionList_"+i.ToString());
			if (i != chosenPosition) {
				GameObject panelPositionActive = GameObject.Find ("PlayerPositionList_" + i.ToString ());
				if (panelPositionActive != null) {
					//making position code red
					GameObject textCodePositionObjActive = panelPositionActive.transform.Find ("TextCode").GetComponent<Text> ().gameObject;
					Text textPosActive = textCodePositionObjActive.GetComponent<Text> ();
					textPosActive.color = Color.red;


					GameObject textCodePositionSetObjActive = panelPositionActive.transform.Find ("TextCodeSettings").GetComponent<Text> ().gameObject;
					Text textCodePositionSetActive = textCodePositionSetObjActive.GetComponent<Text> ();
					textCodePositionSetActive.color = Color.red;
					textCodePositionSetActive.text = weapon + " : " + _color;

					//making color all buttons to red
					GameObject buttonPanelSetPlayerPanel = panelPositionActive.transform.Find ("ButtonPanelSet_player_"+i.ToString ()).GetComponent<Image> ().gameObject;
					Image buttonPanelSetPlayer = buttonPanelSetPlayerPanel.GetComponent<Image> ();
					buttonPanelSetPlayer.color = Color.red;
				}
			}
		}
	}

	private void removeEnemy(string position)
	{
		//getting save data of the current mission for cross checking
		int indexToRemove = -1;
		for(int i = 0; i<  this.enemyCreatedList.Count; i++){
			if (this.enemyCreatedList [i].Contains ("_enemy_code#"+position+"#")) {
				indexToRemove = i;
				break;
			}
		}	
		if (indexToRemove != -1)
		{
			this.enemyCreatedList.RemoveAt(indexToRemove);
			ES2.Save(this.enemyCreatedList, BBStaticData.getEnemyListFileName()+this._BBGameController.currentGamePostFixIdentifier);
			// Resets the placeholder: red texts, settings text "n.a : n.a : n.a", and the red body
			// material when the "/marine" body child exists.
			GameObject fakeCharacterEnemyObj = GameObject.Find("fakeCharacterEnemy_"+position);
			//change text color in red
			GameObject textCodeObj = fakeCharacterEnemyObj.transform.FindChild("TextCode").gameObject;
			Text myText = textCodeObj.GetComponent<Text>();
			myText.color = Color.red;
			//change code text settings color and text in default
			GameObject textCodeSettObj = fakeCharacterEnemyObj.transform.FindChild("TextCodeSettings").gameObject;
			Text textCodeSett = textCodeSettObj.GetComponent<Text>();
			textCodeSett.color = Color.red;
			textCodeSett.text = "n.a : n.a : n.a";
			//remove body of the enemy from the scene
			Material mat = Resources.Load ("fakeEnemyMatRed", typeof(Material)) as Material;
			Transform enemyBodyPart = fakeCharacterEnemyObj.transform.Find("fakeCharacterEnemyBody_"+position+"/marine");
			if(enemyBodyPart != null)
			{
				MeshRenderer bodyMesh = enemyBodyPart.GetComponent<MeshRenderer>();
				bodyMesh.sharedMaterial = mat;
			}
		}else{
			//not found
			this._BBGameController.gotInfomessage("[ERROR][Position Not Found] : "+position);
			return;
		}
	}
	private void removeBuilding(string position)
	{
		//set into the data base 
		
		//MISSION  _Building

		//getting save data of the current mission for cross checking
		int indexToRemove = -1;
		// Removes the first building record for the position, saves, hides the building mesh,
		// shows the marker "Cube" under "building_<pos>" again and turns its code text red.
		for(int i = 0; i<  this.buildingCreatedList.Count; i++){
			if (this.buildingCreatedList [i].Contains ("_Building_code#"+position+"#")) {
				indexToRemove = i;
				break;
			}
		}	
		if (indexToRemove != -1)
		{
			this.buildingCreatedList.RemoveAt(indexToRemove);
			ES2.Save(this.buildingCreatedList, BBStaticData.getBuildingListFileName()+this._BBGameController.currentGamePostFixIdentifier);
			GameObject building = GameObject.Find("_Building_code#"+position);
			building.GetComponent<MeshRenderer>().enabled = false;


			GameObject buttonPanelObj = GameObject.Find("building_"+ position);

				GameObject cubeObj = buttonPanelObj.transform.FindChild("Cube").gameObject;
				cubeObj.SetActive (true);

			GameObject textObj = buttonPanelObj.transform.Find("TextCode").gameObject;
			Text myText = textObj.GetComponent<Text>();
			myText.color = Color.red;
		}else{
			//not found
			this._BBGameController.gotInfomessage("[ERROR][Position Not Found] : "+position);
			return;
		}
	}
	private void createBuilding(string position, string _color)
	{
		//creating building from proto
		//checking material
		GameObject cubeToCheckMat = GameObject.Find("_Building_code#" + position);
		string matName = cubeToCheckMat.GetComponent<MeshRenderer>().sharedMaterials[0].name;
		string[] splitName = matName.Split ('-');
		Debug.Log ("[BBProtocolController][createBuilding] mat 0: "+splitName[0]);
		Debug.Log ("[BBProtocolController][createBuilding] mat 1: "+splitName[1]);
		Debug.Log ("[BBProtocolController][createBuilding] mat 2: "+splitName[2]);
		Debug.Log ("[BBProtocolController][createBuilding] pos : "+position+" color : "+_color+" matID : "+splitName[2]);

		string proto_building_data = "_Building_code#" + position+"#"+_color+"#"+splitName[2];
		bool foundMatch = false;
		//cross check if object already exists
		foreach (var item in buildingCreatedList) {
			Debug.Log ("buildingCreatedList------------------------> : "+item);
			//splitted[0]: Building
			//splittes[1]: PositionID ex.(0-21)
			string[] splitted = item.Split('#');
			if(splitted[1] == position){
				foundMatch = true;
				break;
			}
		}	

		// Saves the new record first, then gives the building its colour and material id and shows
		// its mesh.
		if (foundMatch == false) {
			//syncing the changes in the application persistent db
			buildingCreatedList.Add (proto_building_data);
			ES2.Save (buildingCreatedList, BBStaticData.getBuildingListFileName()+this._BBGameController.currentGamePostFixIdentifier);
			GameObject buildingGameObj = GameObject.Find("_Building_code#"+position);
			buildingGameObj.GetComponent<MeshRenderer>().sharedMaterial = this.getMaterial(_color, splitName[2]);
			buildingGameObj.GetComponent<MeshRenderer>().enabled = true;

			//activate the panel position and colored red cube
			GameObject buttonPanelObj = GameObject.Find("building_"+ position);
			// Only development builds hide the marker cube and turn the position text green.
			if(BBStaticData.isDevelopRelease){
				buttonPanelObj.transform.FindChild("Cube").gameObject.SetActive (false);
				//activating the text position 
				GameObject textCodeObj = buttonPanelObj.transform.FindChild("TextCode").gameObject;
				Text myText = textCodeObj.GetComponent<Text>();
				myText.color = Color.green;
			}
			this._BBGameController.gotInfomessage("[SUCCESS][Command Executed]");
		} else {
			this._BBGameController.gotInfomessage("[WARNING][Object Already Exists]");
		}
	}

	private void createEnemy(string position, string weapon, string _color, string wantMove)
	{
		//creating enemy from proto
		//weapon can be rpg, rifle, gun
		Debug.Log ("[BBProtocolController][createEnemy] pos : "+position+" weapon : "+weapon+" color : "+_color+" wantMove : "+wantMove);
		if (weapon == "rpg" || weapon == "rifle" || weapon == "gun") {
			//all good
		} else {
			this._BBGameController.gotInfomessage("[ERROR][Wrong Command]-> enemy weapon : "+weapon);
			return;
		}
		// The record keeps weapon, colour and move flag as typed.
		string proto_enemy_data = "_enemy_code#" + position+"#"+weapon+"#"+_color+"#"+wantMove;
		bool foundMatch = false;
		//cross check if object already exists
		foreach (var item in enemyCreatedList) {
			//splitted[0]: Enemy
			//splittes[1]: PositionID ex.(0-31)
			string[] splitted = item.Split('#');
			if(splitted[0] == "_enemy_code" && splitted[1] == position){
				foundMatch = true;
				break;
			}
		}	

		if (foundMatch == false) {
			// A missing placeholder produces a warning and nothing is saved.
			GameObject fakeCharacterEnemyObj = GameObject.Find("fakeCharacterEnemy_"+position);
			if (fakeCharacterEnemyObj == null) {
				this._BBGameController.gotInfomessage("[WARNING][Not Found Position] : "+position);
				return;
			} else {
				//syncing the changes in the application persistent db
				enemyCreatedList.Add (proto_enemy_data);
				ES2.Save (enemyCreatedList, BBStaticData.getEnemyListFileName()+this._BBGameController.currentGamePostFixIdentifier);
				//activating the text position 
				GameObject textCodeObj = fakeCharacterEnemyObj.transform.FindChild("TextCode").gameObject;
				Text myText = textCodeObj.GetComponent<Text>();
				myText.color = Color.green;
				//change code text color and text in default
				GameObject textCodeSettObj = fakeCharacterEnemyObj.transform.FindChild("TextCodeSettings").gameObject;
				Text textCodeSett = textCodeSettObj.GetComponent<Text>();
				textCodeSett.color = Color.green;
				// Shows the settings as "weapon : colour : move".
				textCodeSett.text = weapon + " : " + _color + " : " + wantMove;
				//activating the body part
				Material mat = Resources.Load ("fakeEnemyMat", typeof(Material)) as Material;
				MeshRenderer enemyBody = fakeCharacterEnemyObj.transform.Find("fakeCharacterEnemyBody_"+position+"/marine").GetComponent<MeshRenderer>();
				enemyBody.sharedMaterial = mat;
				this._BBGameController.gotInfomessage("[SUCCESS][Command Executed]");
			}
		} else {
			this._BBGameController.gotInfomessage("[WARNING][Object Already Exists]");
		}
	}
	private Material getMaterial(string col, string matId)
	{
		Debug.Log ("getMaterial : "+col+" : "+matId);
		// The colour picks an array and "01" to "05" pick indexes 1 to 5. For example, ("blue",
		// "03") gives blueMaterialsList[3]. Any other colour or id, such as ("pink", "02"), falls
		// through to whiteMaterialsList[1].
		switch (col) {
		case "red": 
			switch (matId) {
			case "01":
				return redMaterialsList [1]; 
			case "02":
				return redMaterialsList [2]; 
			case "03":
				return redMaterialsList [3]; 
			case "04":
				return redMaterialsList [4]; 
			case "05":
				return redMaterialsList [5]; 
			}
			break;
		case "blue":
			switch (matId) {
			case "01":
				return blueMaterialsList [1]; 
			case "02":
				return blueMaterialsList [2]; 
			case "03":
				return blueMaterialsList [3]; 
			case "04":
				return blueMaterialsList [4]; 
			case "05":
				return blueMaterialsList [5]; 
			}
			break;
		case "green":
			switch (matId) {
			case "01":
				return greenMaterialsList [1]; 
			case "02":
				return greenMaterialsList [2]; 
			case "03":
				return greenMaterialsList [3]; 
			case "04":
				return greenMaterialsList [4]; 
			case "05":
				return greenMaterialsList [5]; 
			}
			break;
		case "orange":
			switch (matId) {
			case "01":
				return orangMaterialsList [1]; 
			case "02":
				return orangMaterialsList [2]; 
			case "03":
				return orangMaterialsList [3]; 
			case "04":
				return orangMaterialsList [4]; 
			case "05":
				return orangMaterialsList [5]; 
			}
			break;
		case "white":
			switch (matId) {
			case "01":
				return whiteMaterialsList [1]; 
			case "02":
				return whiteMaterialsList [2]; 
			case "03":
				return whiteMaterialsList [3]; 
			case "04":
				return whiteMaterialsList [4]; 
			case "05":
				return whiteMaterialsList [5]; 
			}
			break;
		case "yellow":
			switch (matId) {
			case "01":
				return yellowMaterialsList [1]; 
			case "02":
				return yellowMaterialsList [2]; 
			case "03":
				return yellowMaterialsList [3]; 
			case "04":
				return yellowMaterialsList [4]; 
			case "05":
				return yellowMaterialsList [5]; 
			}
			break;
		}
		return whiteMaterialsList [1]; 
	}
	private void activateBilboards()
	{
		// Checks ten stored images, ids 0 to 9, named "<nick>#PersImgId#tmpPersonalImage#<i>.png".
		// Each one found turns its panel text green and starts loading the texture onto both faces
		// of "_Billboard_code#<i>".
		for (int i = 0; i < 10; i++) {

			
			string fileToCheck = BBStaticData.currentPlayerNick + "#PersImgId#"+"tmpPersonalImage#"+i.ToString()+".png";
			if (ES2.Exists(fileToCheck))
			{
				Debug.Log (">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> activateBilboards EXISTS  fileToCheck : "+fileToCheck);
				//activate billboard position text
				GameObject panelPositionObj = GameObject.Find("personalBoard_"+ i.ToString());
				GameObject textCodePositionObj = panelPositionObj.transform.Find("TextCode").GetComponent<Text>().gameObject;
				Text textPos = textCodePositionObj.GetComponent<Text>();
				textPos.color = Color.green;

				GameObject billBoard = GameObject.Find("_Billboard_code#"+i.ToString());
				StartCoroutine( BBStaticData.getTextureForBillboard (i.ToString(), BBStaticData.currentPlayerNick, (value) => {
					billBoard.transform.Find("_image_1").GetComponent<MeshRenderer>().material.mainTexture = value;
					billBoard.transform.Find("_image_2").GetComponent<MeshRenderer>().material.mainTexture  = value;
				}));
			}else{
				//no image found...
			}
		}
	}
	private void activateSavedObjectsBuilding(List<string> objList, bool isForDevelop)
	{
		//Building
		foreach (var item in objList) {
			// Split fields: [1] position, [2] colour, [3] material id. The mesh collider is
			// enabled here along with the mesh.
			string[] splitString = item.Split ('#');
			string objToFind = "_Building_code#" + splitString [1];
			GameObject obj = GameObject.Find (objToFind);
			obj.GetComponent<MeshRenderer> ().sharedMaterial = this.getMaterial (splitString [2], splitString [3]);
			obj.GetComponent<MeshRenderer> ().enabled = true;
			obj.GetComponent<MeshCollider> ().enabled = true;
			//activate the panel position and colored red cube
			GameObject buttonPanelObj = GameObject.Find ("building_" + splitString [1]);
			if (isForDevelop) {
				buttonPanelObj.transform.FindChild ("Cube").gameObject.SetActive (false);
				//activating the text position 
				GameObject textCodeObj = buttonPanelObj.transform.FindChild ("TextCode").gameObject;
				Text myText = textCodeObj.GetComponent<Text> ();
				myText.color = Color.green;
			}
		}
		// A second pass over panels 0 to 70 turns a button green with the label "Remove" wherever
		// the code text is already green. Outside development builds the first pass does not turn
		// the text green, so the buttons keep their state.
		for (int i = 0; i < 71; i++) { //Range 71 because there are 71 building
			GameObject panelPositionActive = GameObject.Find ("building_" + i.ToString ());

			if (panelPositionActive != null) {
				Color mainPOsColor = panelPositionActive.transform.Find ("TextCode").GetComponent<Text> ().color;
				if (mainPOsColor == Color.green) {
					GameObject buttonPanelSetBuildingPanel = panelPositionActive.transform.Find ("ButtonPanelSet_building_" + i.ToString ()).gameObject;
					if (buttonPanelSetBuildingPanel != null) {
						buttonPanelSetBuildingPanel.GetComponent<Image> ().color = Color.green;
						buttonPanelSetBuildingPanel.GetComponentInChildren<Text> ().text = "Remove";
					}
				}
			}
		}
	}

	private void activateSavedObjectsEnemy(List<string> objList, bool isForDevelop)
	{
	//for each data check if there are types and activete the objects
		foreach (var item in objList) {
			// Records are sorted by substring: neither "tank" nor "helicopter" means a soldier,
			// then helicopter, then tank. A placeholder that cannot be found is skipped without a
			// message.
			if (!item.Contains ("tank") && !item.Contains ("helicopter")) {
				string[] splitString = item.Split ('#');
				string objToFind = "fakeCharacterEnemy_" + splitString [1];
				GameObject fakeCharacterEnemyObj = GameObject.Find (objToFind);
				if (fakeCharacterEnemyObj != null) {
					//change text color in green
					GameObject textCodeObj = fakeCharacterEnemyObj.transform.FindChild ("TextCode").gameObject;
					Text myText = textCodeObj.GetComponent<Text> ();
					myText.color = Color.green;
					Debug.Log ("________________-------------------->> activateSavedObjectsEnemy : " + item);
					//change code text settings color and text
					GameObject textCodeSettObj = fakeCharacterEnemyObj.transform.FindChild ("TextCodeSettings").gameObject;
					Text textCodeSett = textCodeSettObj.GetComponent<Text> ();
					textCodeSett.color = Color.green;
					// Fields 2 to 4 of a soldier record are weapon, colour and move flag, shown in
					// the same layout createEnemy uses.
					textCodeSett.text = splitString [2] + " : " + splitString [3] + " : " + splitString [4];
					//activating the body part
					Material mat = Resources.Load ("fakeEnemyMat", typeof(Material)) as Material;
					MeshRenderer bodyMesh = fakeCharacterEnemyObj.transform.Find ("fakeCharacterEnemyBody_" + splitString [1] + "/marine").GetComponent<MeshRenderer> ();
					bodyMesh.sharedMaterial = mat;
				}
			} else if (item.Contains ("helicopter")) {
				//activate helicopter
				string[] splitString = item.Split ('#');
				string objToFind = "fakehelicopterEnemy_" + splitString [1];
				GameObject fakeHelicopterEnemy = GameObject.Find (objToFind);
				if (fakeHelicopterEnemy != null) {
					//change text color in green
					GameObject textCodeObj = fakeHelicopterEnemy.transform.Find("TextCode").gameObject;
					Text myText = textCodeObj.GetComponent<Text>();
					myText.color = Color.green;
					MeshRenderer[] rendererHelicopter = fakeHelicopterEnemy.GetComponentsInChildren<MeshRenderer> ();
					foreach (var rendItem in rendererHelicopter)
					{
						rendItem.sharedMaterial = Resources.Load("Game-Concept-04-Green") as Material;
						Debug.Log ("renderer------------>> : "+rendItem.name);
					}
				}
			} else if (item.Contains ("tank")) {
				//activate tank
				string[] splitString = item.Split ('#');
				string objToFind = "fakeTankEnemy_" + splitString [1];
				GameObject fakeTankEnemy = GameObject.Find (objToFind);
				if (fakeTankEnemy != null) {
					//change text color in green
					GameObject textCodeObj = fakeTankEnemy.transform.Find("TextCode").gameObject;
					Text myText = textCodeObj.GetComponent<Text>();
					myText.color = Color.green;
					MeshRenderer[] rendererTank = fakeTankEnemy.GetComponentsInChildren<MeshRenderer> ();
					foreach (var rendItem in rendererTank)
					{
						rendItem.sharedMaterial = Resources.Load("Game-Concept-04-Green") as Material;
						Debug.Log ("renderer------------>> : "+rendItem.name);
					}
				}
			}
		}
		// Soldier panels 0 to 31 whose code text is green get a green "Remove" button. The two
		// passes below do the same for helicopters 0 to 8 and tanks 0 to 8.
		for (int i = 0; i < 32; i++) { //Range 32 because there are enemies from 0-31
			GameObject panelPositionActive = GameObject.Find("fakeCharacterEnemy_"+i.ToString());
			if (panelPositionActive != null) {
				Color mainPOsColor = panelPositionActive.transform.Find ("TextCode").GetComponent<Text> ().color;
				//if position is green we have an enemy
				if (mainPOsColor == Color.green) {
					//making color all buttons to green
					Transform buttonPanelSetEnemyPanel = panelPositionActive.transform.Find ("ButtonPanelSet_enemy_soldier_" + i.ToString ());
					if (buttonPanelSetEnemyPanel != null) {
						buttonPanelSetEnemyPanel.GetComponent<Image> ().color = Color.green;
						buttonPanelSetEnemyPanel.GetComponentInChildren<Text> ().text = "Remove";
					}
				}
			}
		}
		for (int i = 0; i < 9; i++) { //Range 9 because there are enemies Heli from 0-8
			GameObject panelPositionActive = GameObject.Find("fakehelicopterEnemy_"+i.ToString());
			if (panelPositionActive != null) {
				Color mainPOsColor = panelPositionActive.transform.Find ("TextCode").GetComponent<Text> ().color;
				//if position is green we have an enemy
				if (mainPOsColor == Color.green) {
					//making color all buttons to green
					Transform buttonPanelSetEnemyPanel = panelPositionActive.transform.Find ("ButtonPanelSet_enemy_heli_" + i.ToString ());
					if (buttonPanelSetEnemyPanel != null) {
						buttonPanelSetEnemyPanel.GetComponent<Image> ().color = Color.green;
						buttonPanelSetEnemyPanel.GetComponentInChildren<Text> ().text = "Remove";
					}
				}
			}
		}
		for (int i = 0; i < 9; i++) { //Range 9 because there are enemies tank from 0-8
			GameObject panelPositionActive = GameObject.Find("fakeTankEnemy_"+i.ToString());
			if (panelPositionActive != null) {
				Color mainPOsColor = panelPositionActive.transform.Find ("TextCode").GetComponent<Text> ().color;
				//if position is green we have an enemy
				if (mainPOsColor == Color.green) {
					//making color all buttons to green
					Transform buttonPanelSetEnemyPanel = panelPositionActive.transform.Find ("ButtonPanelSet_enemy_tank_" + i.ToString ());
					if (buttonPanelSetEnemyPanel != null) {
						buttonPanelSetEnemyPanel.GetComponent<Image> ().color = Color.green;
						buttonPanelSetEnemyPanel.GetComponentInChildren<Text> ().text = "Remove";
					}
				}
			}
		}
	}
	private void activatePlayerData(string data, bool isForDevelop)
	{
		//data format { "_player_code#"+position+"#"+weapon+"#"+_color+"#"+life }
		string[] splitString = data.Split ('#');
		Debug.Log("=============================================date : "+data);
		//check if position is available to activate
		GameObject panelPositionObj = GameObject.Find("PlayerPositionList_"+ splitString[1]);
		// Life is parsed from field 4 and becomes both the current and the total life; the default
		// record gives 200 for each.
		BBStaticData.currentPlayerLife = int.Parse(splitString [4]); //the actual player life
		BBStaticData.currentTotalPlayerLife = BBStaticData.currentPlayerLife; //the total player life limit
		GameObject textCodeObj = panelPositionObj.transform.Find("TextCode").GetComponent<Text>().gameObject;
		Text textCode = textCodeObj.GetComponent<Text>();
		textCode.color = Color.green;
		//change code text settings color and text in default
		GameObject textCodeSettObj = panelPositionObj.transform.Find("TextCodeSettings").GetComponent<Text>().gameObject;
		Text textCodeSett = textCodeSettObj.GetComponent<Text>();
		textCodeSett.color = Color.green;
		textCodeSett.text = splitString [2] + " : " + splitString[3];

		///Activating the body part
		Material mat = Resources.Load ("fakePlayerMatActive", typeof(Material)) as Material;
		MeshRenderer playerRend = panelPositionObj.transform.Find ("PlayerPositionListBody_"+splitString[1]+"/marine").GetComponent<MeshRenderer>();
		playerRend.sharedMaterial = mat;
		playerPosition = playerRend.gameObject.transform.position;
		this.playerMeshRenderer = playerRend;

		//set player weapons
		this.setPlayerWeapon (splitString[2]);

		///Set player body color
		Material playerBodyMaterial = null; 
		// Each colour loads its own "enemyMat_<colour>" material. Any other colour leaves null,
		// which is still stored as the player body material.
		switch (splitString [3]) {
		case "blue": 
			playerBodyMaterial = Resources.Load ("enemyMat_blue") as Material;
			break;
		case "green":
			playerBodyMaterial = Resources.Load ("enemyMat_green") as Material;
			break;
		case "orange":
			playerBodyMaterial = Resources.Load ("enemyMat_orange") as Material;
			break;
		case "red":
			playerBodyMaterial = Resources.Load ("enemyMat_red") as Material;
			break;
		case "white":
			playerBodyMaterial = Resources.Load ("enemyMat_white") as Material;
			break;
		case "yellow":
			playerBodyMaterial = Resources.Load ("enemyMat_yellow") as Material;
			break;
		}
		BBStaticData.playerBodyMaterial = playerBodyMaterial;

		//make color all buttons to green
		Transform buttonPanelPlayerPanel = panelPositionObj.transform.Find("ButtonPanelSet_player_"+splitString[1]);
		if (buttonPanelPlayerPanel != null) {
			Image buttonPanelSetPlayer = buttonPanelPlayerPanel.GetComponent<Image> ();
			buttonPanelSetPlayer.color = Color.green;
		}
	}

	/// <summary>
	/// acctivating the settings that were saved on file at the application start 
	/// </summary>
	/// <param name="Data">Data.</param>
	private void setGeneralSettingsData(List<string> Data)
	{
		// Every entry is tested against each substring check in turn. Start passes the whole saved
		// list, while the set commands pass a single entry to apply one change at once.
		Debug.Log ("====================setGeneralSettingsData=========================data[0] : "+Data[0]);
		for (int i = 0; i < Data.Count; i++) {
			///Checking generic enemy bullet amount
			if (Data[i].Contains ("enemyBulletDamage")) {
				string[] splitStr = Data[i].Split('#');
				BBStaticData.bulletEnemyDamage = int.Parse(splitStr[1]);
			}
			///Checking Weapons Bullets setting
			if (Data[i].Contains ("WeaponBulletsNum")) {
				//setup the player weapon
				this.setPlayerWeaponBullets(Data[i]);
			}

			///Checking Skybox Setting
			if (Data[i].Contains ("_setting_skybox_")) {
				string[] splitStr = Data[i].Split('#');
				Material sky = null;
				Color lightCol = Color.white;
				Color ambientCol = Color.blue;
				// Values "1" to "5" each pick a skybox with a paired light colour and ambient
				// colour. Any other value keeps the current skybox but still sets the light to
				// white and the ambient to blue.
				switch (splitStr [1]) {
				case "1":
					sky = this.skyBoxList [0];
					lightCol = BBStaticData.hexToColor ("fceaa0");
					ambientCol = BBStaticData.hexToColor ("5d524c");
					break;
				case "2":
					sky = this.skyBoxList [1];
					lightCol = BBStaticData.hexToColor ("c9c69d");
					ambientCol = BBStaticData.hexToColor ("6a6e6d");
					break;
				case "3":
					sky = this.skyBoxList [2];
					lightCol = BBStaticData.hexToColor ("cbc8c1");
					ambientCol = BBStaticData.hexToColor ("5987a1");
					break;
				case "4":
					sky = this.skyBoxList [3];
					lightCol = BBStaticData.hexToColor ("ea5125");
					ambientCol = BBStaticData.hexToColor ("202d24");
					break;
				case "5":
					sky = this.skyBoxList [4];
					lightCol = BBStaticData.hexToColor ("adb8ba");
					ambientCol = BBStaticData.hexToColor ("394f74");
					break;
				}
				if (sky != null) {
					RenderSettings.skybox = sky;
				}
				this.sceneLight.color = lightCol;
				RenderSettings.ambientLight = ambientCol;
			}
			///Checking Shadows
			if (Data[i].Contains ("_setting_shadows_")) {
				string[] splitStr = Data[i].Split('#');
				// Values other than "none", "soft" and "hard" leave the light's shadows unchanged.
				switch (splitStr[1]) {
				case "none":
					this.sceneLight.shadows = LightShadows.None;
					break;
				case "soft":
					this.sceneLight.shadows = LightShadows.Soft;
					break;
				case "hard":
					this.sceneLight.shadows = LightShadows.Hard;
					break;
				}
			}
			///Checking Quality
			if (Data[i].Contains ("_setting_quality_")) {
				string[] splitStr = Data[i].Split('#');
				switch (splitStr[1]) {
				case "faster":
					QualitySettings.SetQualityLevel (0);
					break;
				case "simple":
					QualitySettings.SetQualityLevel (2);
					break;
				case "good":
					QualitySettings.SetQualityLevel (3);
					break;
				}
				// Reports the quality level in effect after the switch.
				this._BBGameController.gotInfomessage("[SUCCESS][Command Executed] Graphic Quality : "+QualitySettings.GetQualityLevel());
			}
			//Global colors
			if (Data[i].Contains ("globalColorSetting")) {
				string[] splitStr = Data[i].Split('#');
				this._BBGameController.setAllOthersModelColor(splitStr[1]);
			}
		}
	}
	private void setPlayerWeaponBullets(string data)
	{
		// Field 1 is the weapon and field 2 the count. A weapon name not listed leaves every count
		// unchanged.
		string[] splitStr = data.Split('#');
		switch(splitStr[1])
		{
		case "deagle":
			BBStaticData.playerBulletsNumbers.deagle = int.Parse(splitStr[2]);
			break;
		case "grenade":
			BBStaticData.playerBulletsNumbers.grenade = int.Parse(splitStr[2]);
			break;
		case "m79":
			BBStaticData.playerBulletsNumbers.m79 = int.Parse(splitStr[2]);
			break;
		case "m8":
			BBStaticData.playerBulletsNumbers.m8 = int.Parse(splitStr[2]);
			break;
		case "mp5k":
			BBStaticData.playerBulletsNumbers.mp5k = int.Parse(splitStr[2]);
			break;
		case "rpg":
			BBStaticData.playerBulletsNumbers.rpg = int.Parse(splitStr[2]);
			break;
		case "sniper":
			BBStaticData.playerBulletsNumbers.sniper = int.Parse(splitStr[2]);
			break;
		case "stw":
			BBStaticData.playerBulletsNumbers.stw = int.Parse(splitStr[2]);
			break;
		}
		Debug.Log ("setPlayerWeaponBullets deagle : "+BBStaticData.playerBulletsNumbers.deagle);
	}
	private void setPlayerWeapon(string wepName)
	{
		// For example, "m8" gives ["M87T", "BallisticKnife"], while a name not listed, such as
		// "gun", gives ["ALL", "BallisticKnife"].
		this.weaponsListPC.Clear ();
		switch (wepName) {
		case "deagle":
			this.weaponsListPC.Add ("Deagle");
			break;
		case "grenade":
			this.weaponsListPC.Add ("M67");
			break;
		case "m8":
			this.weaponsListPC.Add ("M87T");
			break;
		case "mp5k":
			this.weaponsListPC.Add ("MP5KA4");
			break;
		case "rpg":
			this.weaponsListPC.Add ("RPG");
			break;
		case "sniper":
			this.weaponsListPC.Add ("Blaser R93");
			break;
		case "stw":
			this.weaponsListPC.Add ("STW-25");
			break;
		case "m79":
			this.weaponsListPC.Add ("M79");
			break;
		default: 
			this.weaponsListPC.Add ("ALL");
			break;
		}
		this.weaponsListPC.Add ("BallisticKnife");
		foreach (var item in this.weaponsListPC) {
			Debug.Log ("$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$ : "+item + " : "+weaponsListPC.Count);
		}
	}
	///
	/// Insert in data array list for general data buildings and other objects the color to all objects on the scene
	//only for buildings enabled poor lighted one
	private void insertInGeneralDataListGlobalColor(string col)
	{
		// Unlike the other setters, this one does not check whether the file exists first. It
		// removes existing colour entries, appends the new one, saves, and applies the colour at
		// once through BBGameController.
		string globalColorInfo = "globalColorSetting#" + col;
		string completeFileName = BBStaticData.getGeneralSettingsListFileName()+this._BBGameController.currentGamePostFixIdentifier;
		int found = -1;
		for (int i = 0; i < this.generalSettingsCreatedList.Count; i++) {
			if (this.generalSettingsCreatedList [i].Contains ("globalColorSetting")) {
				found = i;
				this.generalSettingsCreatedList.RemoveAt (found);
				Debug.Log ("insertInGeneralDataListGlobalColor $$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$ removed at : "+found + " : "+col);
			}
		}
		generalSettingsCreatedList.Add (globalColorInfo);
		ES2.Save(this.generalSettingsCreatedList, completeFileName);
		this._BBGameController.gotInfomessage("[SUCCESS][Command Executed] Global Color setting : "+col);
		this._BBGameController.setAllOthersModelColor(col);
	}
	//filter the objects to show/hide 
	private void filterObjectsToShow(string type, string allOrOnly)
	{
		//Filter with all or only
		bool isActive = true;
		// "all" shows objects; any other word hides every group before the chosen type is shown
		// again.
		if (allOrOnly == "all") {
			isActive = true;
		} else {
			isActive = false;
		}
		Debug.Log("++++++++++++++++++++++----------> filterObjectsToShow type : "+type+" allOrOnly : "+allOrOnly+" avtive : "+isActive);

		// Scans names from index 0 upward and stops at the first missing index, so the numbering
		// must have no gaps. GameObject.Find skips inactive objects, so objects hidden by an
		// earlier call are reached only through the remembered lists.
		for (int i = 0; i < 100; i++) {
			//Range 100 because there are at most 100 enemies
			GameObject fakeEnemy = GameObject.Find ("fakeCharacterEnemy_" + i.ToString ());
			if (fakeEnemy != null) {
				this.enemyList.Add (fakeEnemy);
				fakeEnemy.SetActive (isActive);
			} else {
				break;
			}
		}
		for (int i = 0; i < 100; i++) {
			//Range 100 because there are at most 100 billboards
			GameObject fakeBillboard = GameObject.Find ("personalBoard_" + i.ToString());
			if (fakeBillboard != null) {
				this.billboardList.Add (fakeBillboard);
				fakeBillboard.SetActive (isActive);
			} else {
				break;
			}
		}
		for (int i = 0; i < 100; i++) {
			//Range 100 because there are at most 100 buildings
			GameObject fakeBuilding = GameObject.Find ("building_" + i.ToString ());
			if (fakeBuilding != null) {
				this.buildingList.Add (fakeBuilding);
				fakeBuilding.SetActive (isActive);
			} else {
				break;
			}
		}
		for (int i = 0; i < 100; i++) {
			//Range 100 because there are at most 100 player positions
			GameObject fakePlayerPosition = GameObject.Find ("PlayerPositionList_" + i.ToString());
			if (fakePlayerPosition != null) {
				this.playerList.Add (fakePlayerPosition);
				fakePlayerPosition.SetActive (isActive);
			} else {
				break;
			}
		}
		// "all" re-activates everything remembered so far, including objects that could no longer
		// be found by name.
		if (isActive) {
			foreach (var item in this.buildingList) {
				item.SetActive(true);
			}
			foreach (var item in this.enemyList) {
				item.SetActive(true);
			}
			foreach (var item in this.playerList) {
				item.SetActive(true);
			}
			foreach (var item in this.billboardList) {
				item.SetActive(true);
			}
		}else{
			// Only the chosen type's remembered objects are shown again. For example, "show enemy
			// only" leaves just the soldiers visible, while a type not listed leaves all four
			// groups hidden.
			switch(type){
			case "building":
				foreach (var item in this.buildingList) {
					item.SetActive(true);
				}
				break;
			case "enemy":
				foreach (var item in this.enemyList) {
					item.SetActive(true);
				}
				break;
			case "player":
				foreach (var item in this.playerList) {
					item.SetActive(true);
				}
				break;
			case "billboard":
				foreach (var item in this.billboardList) {
					item.SetActive(true);
				}
				break;
			}
		}
		Debug.Log ("++++++++++++++++++++++----2------> filterObjectsToShow type : "+type+" allOrOnly : "+allOrOnly+" avtive : "+isActive+" buildingList : "+buildingList.Count);
	}
}
