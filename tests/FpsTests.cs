// The FPS level editor and its play mode (scene FPSScene0): the console and its word checks, the
// saved records and their replay, the panels, the build, and playing a level.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test opens scene FPSScene0 through OpenEditor and drives it with typed console commands or
/// panel clicks. It then checks three things: the ES2 records keyed by Id, the console log slots,
/// and the objects in the scene. The later tests press ButtonPlayGamePanel to run the level itself.
/// </summary>
public class FpsTests : GameTest
{
	/// <summary>
	/// Suffix of every ES2 key for the game under test: scene, game type, level, game name and
	/// nick. Opening level 1 instead of 0 gives _FPSScene0_FPS_1_Game1_alice, as the multilevel
	/// test expects, so each level keeps its own records.
	/// </summary>
	const string Id = "_FPSScene0_FPS_0_Game1_alice";

	// Opens the editor as the games list does: the statics, then "loading".
	void OpenEditor(bool forPlay = false, int level = 0)
	{
		SetNick("alice");
		Start();
		BBStaticData.currentScenename = "FPSScene0";
		BBStaticData.currentGameName = "Game1";
		// The level becomes the third field of the key suffix. MakeTwoLevels passes 0 and then 1
		// to write two separate levels.
		BBStaticData.creatinglevelCode = level;
		BBStaticData.creatingGameType = BBStaticData.GameType.FPS;
		BBStaticData.currentPlayerNick = "alice";
		// With forPlay true the scene goes straight into play, with the develop canvas off and a
		// fade screen first, as ASavedGameOpensStraightIntoPlay checks.
		BBStaticData.currentGameIsForPlay = forPlay;
		BBStaticData.playingOtherGame = false;
		BBStaticData.currentMultilevelLevel = 0;
		BBStaticData.currentMultilevelTotalLevels = 0;
		// A fresh bullet-count object, so counts left by an earlier open do not show through. The
		// level's saved bullet records are expected to fill it again when the scene opens.
		BBStaticData.playerBulletsNumbers = new BBStaticData.PlayerBulletsNumbers();
		BBStaticData.sceneToLoad = "FPSScene0";
		// The scene is reached through "loading" with sceneToLoad already set. The frames step
		// that follows lets the load finish before any object is looked up.
		UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
		Do("frames 3");
	}

	/// <summary>
	/// Each command is typed into the console input and submitted with Return, so several commands
	/// run in the order given.
	/// </summary>
	void Type(params string[] commands) { foreach (string c in commands) Do("type InputFieldSendMessage " + c, "key Return"); }
	/// <summary>
	/// In these tests slot 1 holds the reply to the last command. A build with two missing parts
	/// fills slots 1 and 2, and commands dropped without a reply leave their echoes newest first
	/// from slot 0.
	/// </summary>
	string Log(int slot) { return Get<Text>("TextReceiveLog_" + slot).text; }

	/// <summary>
	/// Colour of a placeholder's code label: green once a record holds that position, red when it
	/// is free or has been removed.
	/// </summary>
	Color Code(string placeholder) { return Find(placeholder).transform.Find("TextCode").GetComponent<Text>().color; }
	/// <summary>
	/// Settings label of a placeholder, for example "deagle : green" after a set player, or "n.a :
	/// n.a : n.a" for a removed soldier.
	/// </summary>
	string Settings(string placeholder) { return Find(placeholder).transform.Find("TextCodeSettings").GetComponent<Text>().text; }
	string Label(string button) { return Find(button).GetComponentInChildren<Text>().text; }
	/// <summary>
	/// Reads a saved list whose key is the prefix plus Id, for example "enemyList_" + Id.
	/// </summary>
	List<string> Saved(string prefix) { return ES2.LoadList<string>(prefix + Id); }

	[Fact]
	public void ATypedCommandPlacesABuildingAndSavesIt()
	{
		OpenEditor();
		Type("create building 5 red");
		Assert.Equal("[SUCCESS][Command Executed]", Log(1));
		Assert.Equal(Color.green, Code("building_5"));
		// A placed building hides the placeholder's Cube and turns on the renderer of the real
		// building object, which takes the colour's material.
		Assert.False(Find("building_5").transform.Find("Cube").gameObject.activeSelf);
		Assert.True(Get<MeshRenderer>("_Building_code#5").enabled);
		Assert.Equal("Game-Concept-01-Red", Get<MeshRenderer>("_Building_code#5").sharedMaterial.name);
		Assert.Equal(new[] { "_Building_code#5#red#01" }, Saved("bulildingList_"));
		// A misspelt keyword is named in the error, and the building list keeps its single record.
		Type("create bulding 6 red");
		Assert.Equal("[ERROR][Wrong Command]-> bulding", Log(1));
		Assert.Single(Saved("bulildingList_"));
	}

	/// <summary>
	/// Each case starts a fresh editor, and the list file must equal the comma-split records.
	/// "range 10 12" expands to one record for each of 10, 11 and 12, and "4/5" gives one soldier
	/// record per position. General settings always lead with the isMultilevelGame entry.
	/// </summary>
	[Theory]
	[InlineData("create building range 10 12 blue", "bulildingList_", "_Building_code#10#blue#01,_Building_code#11#blue#02,_Building_code#12#blue#03")]
	[InlineData("create enemy 3 rifle blue walk", "enemyList_", "_enemy_code#3#rifle#blue#walk")]
	[InlineData("create enemy 4/5 gun red run", "enemyList_", "_enemy_code#4#gun#red#run,_enemy_code#5#gun#red#run")]
	[InlineData("create enemy tank 2 green 10", "enemyList_", "_enemy_tank_code#2#green#10")]
	[InlineData("create enemy helicopter 1 red 5", "enemyList_", "_enemy_helicopter_code#1#red#5")]
	[InlineData("set player bullets mp5k 128", "generalSettingsList_", "isMultilevelGame#0#0,_general_WeaponBulletsNum_#mp5k#128")]
	[InlineData("set enemies damage 5", "generalSettingsList_", "isMultilevelGame#0#0,_general_enemyBulletDamage#5")]
	[InlineData("set skybox 3", "generalSettingsList_", "isMultilevelGame#0#0,_setting_skybox_#3")]
	[InlineData("set shadows soft", "generalSettingsList_", "isMultilevelGame#0#0,_setting_shadows_#soft")]
	[InlineData("set quality good", "generalSettingsList_", "isMultilevelGame#0#0,_setting_quality_#good")]
	[InlineData("set global color yellow", "generalSettingsList_", "isMultilevelGame#0#0,globalColorSetting#yellow")]
	public void EveryCommandFormIsSaved(string command, string file, string records)
	{
		OpenEditor();
		Type(command);
		// A refused command would put an ERROR reply in slot 1.
		Assert.DoesNotContain("ERROR", Log(1));
		Assert.Equal(records.Split(','), Saved(file));
	}

	[Fact]
	public void SetPlayerSavesItsRecordAndMarksTheOtherPositionsRed()
	{
		OpenEditor();
		// Before any set command, the player record already holds position 0, gun, red and 200.
		Assert.Equal("_player_code#0#gun#red#200", ES2.Load<string>("playerData_" + Id));
		Type("set player 2 deagle green 300");
		Assert.Equal("_player_code#2#deagle#green#300", ES2.Load<string>("playerData_" + Id));
		// Position 2 now holds the player, and position 0, which held the default, turns red.
		Assert.Equal(Color.green, Code("PlayerPositionList_2"));
		Assert.Equal(Color.red, Code("PlayerPositionList_0"));
		Assert.Equal("deagle : green", Settings("PlayerPositionList_2"));
		// The PC weapon list is the object name of the chosen weapon followed by the knife. Deagle
		// plus BallisticKnife is one example; the later tests show STW-25 and MP5KA4 in the same
		// first place.
		Assert.Equal(new[] { "Deagle", "BallisticKnife" }, Get<BBProtocolController>("GameController").weaponsListPC);
		// a position with no placeholder is refused and not saved
		Type("set player 50 rpg red 300");
		Assert.Equal("[ERROR][Position Not Found] : 50", Log(1));
		Assert.Equal("_player_code#2#deagle#green#300", ES2.Load<string>("playerData_" + Id));
	}

	/// <summary>
	/// Each command carries one word that no allowed list holds: a misspelt or capitalised keyword,
	/// position 71, the colour pink, or a life of 250. The error names that word, and neither the
	/// building file nor the enemy file is created.
	/// </summary>
	[Theory]
	[InlineData("create bulding 5 red", "bulding")]
	[InlineData("Create building 5 red", "Create")]
	[InlineData("create building 71 red", "71")]
	[InlineData("create enemy 3 rifle pink walk", "pink")]
	[InlineData("set player 2 deagle green 250", "250")]
	public void AWordNoListHoldsIsRefused(string command, string word)
	{
		OpenEditor();
		Type(command);
		Assert.Equal("[ERROR][Wrong Command]-> " + word, Log(1));
		Assert.False(ES2.Exists("bulildingList_" + Id) || ES2.Exists("enemyList_" + Id));
	}

	[Fact]
	public void OneWordOrSevenWordsAreDroppedSilently()
	{
		OpenEditor();
		// A one-word and a seven-word command get only the server echo and no reply. Slot 0
		// therefore holds the later echo and slot 1 the earlier, and nothing is saved.
		Type("create");
		Type("create building range 1 2 red 5");
		Assert.Equal("[Server]->[create building range 1 2 red 5]", Log(0));
		Assert.Equal("[Server]->[create]", Log(1));
		Assert.False(ES2.Exists("bulildingList_" + Id));
	}

	[Fact]
	public void AShortCommandOrAWordForANumberIsRefused()
	{
		OpenEditor();
		// Commands with too few words are repeated whole in the error.
		foreach (string command in new[] { "create building 5", "show building", "remove enemy tank" }) {
			Type(command);
			Assert.Equal("[ERROR][Wrong Command]-> " + command, Log(1));
		}
		Type("set enemies damage red");
		// A word where a number is due: the error names the setting and the word. The general list
		// then keeps only its opening entry.
		Assert.Equal("[ERROR][Wrong Command]-> enemies damage : red", Log(1));
		Assert.Equal(new[] { "isMultilevelGame#0#0" }, Saved("generalSettingsList_"));
	}

	[Fact]
	public void RemoveFormsDropOnlyTheirRecord()
	{
		OpenEditor();
		// One record of each kind sits at position 1, beside others that must survive the
		// removals.
		Type("create building 10 red", "create building 1 blue", "create enemy 13 gun red run", "create enemy 1 rifle blue walk",
			"create enemy tank 1 green 10", "create enemy helicopter 1 red 5");
		// soldier 2 may stand beside tank 2, and an unknown weapon is refused
		Type("create enemy tank 2 green 10");
		Type("create enemy 2 gun red run");
		Type("create enemy 3 deagle red run");
		Assert.Equal("[ERROR][Wrong Command]-> enemy weapon : deagle", Log(1));
		// Each remove form drops only its own kind at position 1. Building 10, soldier 13, tank 2
		// and soldier 2 stay, in the order they were created.
		Type("remove building 1");
		Type("remove enemy 1");
		Type("remove enemy tank 1");
		Type("remove enemy helicopter 1");
		Assert.Equal(new[] { "_Building_code#10#red#01" }, Saved("bulildingList_"));
		Assert.Equal(new[] { "_enemy_code#13#gun#red#run", "_enemy_tank_code#2#green#10", "_enemy_code#2#gun#red#run" }, Saved("enemyList_"));
		// Removal puts each placeholder back: building renderer off and code red, soldier settings
		// n.a, red materials on the soldier and tank bodies, and a red code on the helicopter.
		Assert.False(Get<MeshRenderer>("_Building_code#1").enabled);
		Assert.Equal(Color.red, Code("building_1"));
		Assert.Equal("n.a : n.a : n.a", Settings("fakeCharacterEnemy_1"));
		Assert.Equal("fakeEnemyMatRed", Find("fakeCharacterEnemyBody_1").GetComponentInChildren<MeshRenderer>().sharedMaterial.name);
		Assert.Equal("Game-Concept-04-Red", Find("fakeTankEnemyBody_1").GetComponent<MeshRenderer>().sharedMaterial.name);
		Assert.Equal(Color.red, Code("fakehelicopterEnemy_1"));
		// A second remove finds no record for that position and reports it as not found.
		Type("remove building 1");
		Assert.Equal("[ERROR][Position Not Found] : 1", Log(1));
	}

	[Fact]
	public void SettingsTakeEffectAtOnce()
	{
		OpenEditor();
		Type("set skybox 4");
		// The skybox setting swaps the skybox and also changes the scene light colour.
		Assert.Equal("Skybox_4", RenderSettings.skybox.name);
		Assert.Equal(BBStaticData.hexToColor("ea5125"), Get<Light>("SceneLight").color);
		Type("set shadows hard");
		Assert.Equal(LightShadows.Hard, Get<Light>("SceneLight").shadows);
		Type("set quality simple");
		// The reply to a quality setting gives the quality level number.
		Assert.Equal("[SUCCESS][Command Executed] Graphic Quality : 2", Log(1));
		Type("set enemies damage 10");
		Assert.Equal(10, BBStaticData.bulletEnemyDamage);
		Type("set global color orange");
		// The global colour reaches the materials of the other scene models at once, without a
		// reopen.
		Assert.Equal(new[] { "Game-Concept-02-Orange", "Game-Concept-03-Orange", "Game-Concept-Texture-06-Transparent-Orange-1024", "Game-Concept-07-Orange" },
			Find("OtherModelsOnScene").GetComponentsInChildren<MeshRenderer>().Select(r => r.material.name));
		Type("set skybox 2");
		Type("set global color red");
		// Each setting keeps a single entry, and setting it again moves it to the end. Trace:
		// skybox 4, shadows, quality, damage, orange; then skybox 2 drops the skybox 4 entry and
		// is appended; then red replaces orange at the end.
		Assert.Equal(new[] { "isMultilevelGame#0#0", "_setting_shadows_#hard", "_setting_quality_#simple", "_general_enemyBulletDamage#10", "_setting_skybox_#2", "globalColorSetting#red" },
			Saved("generalSettingsList_"));
	}

	[Fact]
	public void PublishingANeverBuiltGameSaysSo()
	{
		OpenEditor();
		// With no enemy recorded the publish is refused. The error may land in either of the first
		// two slots after the wait, so both are checked.
		Type("publish apply");
		Do("wait 1");
		Assert.Contains("[ERROR]Game NOT Published... No Enemy Found", new[] { Log(0), Log(1) });
	}

	[Fact]
	public void ShowFiltersAndTheBillboard()
	{
		OpenEditor();
		// "enemy only" hides buildings and player positions and keeps the soldier placeholders
		// shown.
		Type("show enemy only");
		Assert.False(Find("building_0").activeSelf);
		Assert.True(Find("fakeCharacterEnemy_31").activeSelf);
		Assert.False(Find("PlayerPositionList_6").activeSelf);
		Type("show building all");
		// "all" shows buildings, personal boards and player positions again.
		Assert.True(Find("building_70").activeSelf && Find("personalBoard_9").activeSelf && Find("PlayerPositionList_6").activeSelf);
		// a billboard shows the personal image saved for its slot
		Type("create billboard 2");
		Assert.Equal("[ERROR][Wrong Command]-> No Picture Saved Found...", Log(1));
		// The list entry and the PNG name share the tmpPersonalImage#2 part, saved under nick
		// alice. The editor is then opened again, after both files are written.
		ES2.Save(new List<string> { "tmpPersonalImage#2" }, "alice_listOfPersonalImages");
		Texture2D image = new Texture2D(3, 2);
		image.SetPixel(1, 1, Color.yellow);
		ES2.SaveImage(image, "alice#PersImgId#tmpPersonalImage#2.png");
		OpenEditor();
		Type("create billboard 2");
		// Frames pass after the command, before the billboard's texture is read.
		Do("frames 2");
		Assert.Equal(Color.green, Code("personalBoard_2"));
		Texture2D shown = (Texture2D)Find("_Billboard_code#2").transform.Find("_image_1").GetComponent<MeshRenderer>().material.mainTexture;
		// Width 3 and the yellow pixel show that the billboard uses the saved image itself.
		Assert.Equal(3, shown.width);
		Assert.Equal(Color.yellow, shown.GetPixel(1, 1));
	}

	[Fact]
	public void ReopeningTheGameReplaysItsRecords()
	{
		OpenEditor();
		// One record of every kind, so the reopen can check each kind being replayed.
		Type("create building 5 red", "create enemy 3 rifle blue walk", "create enemy tank 2 green 10", "create enemy helicopter 1 red 5",
			"set player 4 stw yellow 500", "set player bullets stw 60", "set skybox 3", "set global color white");
		// Escape leaves for MainMenu and ends this editor session.
		Do("key Escape", "frames 3");
		Assert.Equal("MainMenu", Scene);
		// The bullet counts are reset, so the stw value of 60 checked below can only come from
		// replaying the saved bullets record.
		BBStaticData.playerBulletsNumbers = new BBStaticData.PlayerBulletsNumbers();
		OpenEditor();
		// A replayed building gets both its renderer and its collider turned on.
		Assert.True(Get<MeshRenderer>("_Building_code#5").enabled);
		Assert.True(Get<MeshCollider>("_Building_code#5").enabled);
		Assert.Equal("Game-Concept-01-Red", Get<MeshRenderer>("_Building_code#5").sharedMaterial.name);
		// Each position held by a record has a green panel button labelled Remove.
		foreach (string button in new[] { "ButtonPanelSet_building_5", "ButtonPanelSet_enemy_soldier_3", "ButtonPanelSet_enemy_tank_2", "ButtonPanelSet_enemy_heli_1" }) {
			Assert.Equal(Color.green, Get<Image>(button).color);
			Assert.Equal("Remove", Label(button));
		}
		Assert.Equal("rifle : blue : walk", Settings("fakeCharacterEnemy_3"));
		Assert.Equal(Color.green, Code("PlayerPositionList_4"));
		// The player record sets life 500, the yellow body material and the STW-25 PC weapon. The
		// bullets record sets stw to 60.
		Assert.Equal(500, BBStaticData.currentTotalPlayerLife);
		Assert.Equal("enemyMat_yellow", BBStaticData.playerBodyMaterial.name);
		Assert.Equal(new[] { "STW-25", "BallisticKnife" }, Get<BBProtocolController>("GameController").weaponsListPC);
		Assert.Equal(60, BBStaticData.playerBulletsNumbers.stw);
		Assert.Equal("Skybox_3", RenderSettings.skybox.name);
		Assert.Equal("Game-Concept-02-White", Find("Prop_0").GetComponent<MeshRenderer>().material.name);
	}

	[Fact]
	public void TheMultilevelEntryFollowsThePrefsOnEachOpen()
	{
		OpenEditor();
		Type("set skybox 1");
		// The prefs for a two-level game are set after the first open, so only the next open sees
		// them.
		PlayerPrefs.SetInt("isMultilevelGame", 1);
		PlayerPrefs.SetInt("multilevelMaxLev", 2);
		OpenEditor();
		// the controller read the file before it was rewritten, so the total follows on the next open
		Assert.Equal(0, BBStaticData.currentMultilevelTotalLevels);
		// The entry is dropped and rewritten with the pref values 1 and 2, after the skybox
		// record.
		Assert.Equal(new[] { "_setting_skybox_#1", "isMultilevelGame#1#2" }, Saved("generalSettingsList_"));
		OpenEditor();
		Assert.Equal(2, BBStaticData.currentMultilevelTotalLevels);
	}

	[Fact]
	public void ThePanelsSendTheCommands()
	{
		OpenEditor();
		Do("click ButtonPanelSet_building_7");
		// A placeholder button opens the building panel for its position, here 7.
		Assert.Equal("Pos ID : 7", Find("PanelSettingsBuildings").transform.Find("Text_position").GetComponent<Text>().text);
		// Choosing a colour saves the record, relabels the button Remove and closes the panel.
		Do("click BuildingColor_green");
		Assert.Equal(new[] { "_Building_code#7#green#03" }, Saved("bulildingList_"));
		Assert.Equal("Remove", Label("ButtonPanelSet_building_7"));
		Assert.False(Find("PanelSettingsBuildings").activeSelf);
		// Clicking a button labelled Remove deletes the record and turns the button red.
		Do("click ButtonPanelSet_building_7");
		Assert.Empty(Saved("bulildingList_"));
		Assert.Equal(Color.red, Get<Image>("ButtonPanelSet_building_7").color);

		// Each panel is opened from its placeholder button, then dropdown choices and the set
		// button save one enemy record. The expected records show which word each dropdown index
		// picked.
		Do("click ButtonPanelSet_enemy_soldier_4", "choose DropdownWeapon 2", "choose DropdownColor 5", "choose DropdownMove 2", "click ButtonSetEnemySoldier");
		Do("click ButtonPanelSet_enemy_heli_3", "choose DropdownColor 1", "choose DropdownHELIFireRate 2", "click ButtonSetEnemyHeli");
		Do("click ButtonPanelSet_enemy_tank_6", "choose DropdownTANKFireRate 0", "click ButtonSetEnemyTank");
		Assert.Equal(new[] { "_enemy_code#4#rpg#yellow#run", "_enemy_helicopter_code#3#green#50", "_enemy_tank_code#6#blue#5" }, Saved("enemyList_"));
		// The tank's button now reads Remove, so clicking it drops the tank and leaves 2 records.
		Do("click ButtonPanelSet_enemy_tank_6");
		Assert.Equal(2, Saved("enemyList_").Count);
		// The player panel rewrites the player record, and the PC weapon list follows the new
		// weapon.
		Do("click ButtonPanelSet_player_5", "choose DropdownPlayerWeapon 4", "choose DropdownColor 3", "choose DropdownPlayerLife 4", "click ButtonSetPlayer");
		Assert.Equal("_player_code#5#mp5k#red#1000", ES2.Load<string>("playerData_" + Id));
		Assert.Equal(new[] { "MP5KA4", "BallisticKnife" }, Get<BBProtocolController>("GameController").weaponsListPC);

		// In the general panel the damage, colour and skybox choices each save a record, and the
		// skybox button also closes the panel.
		Do("click ButtonOpenPanelGeneralSettings", "choose DropdownEnemyDamage 1", "choose DropdownColor 4", "click ButtonShowSkyBoxPanel", "click ButtonSkyBox#1");
		Assert.Equal(new[] { "isMultilevelGame#0#0", "_general_enemyBulletDamage#5", "globalColorSetting#white", "_setting_skybox_#2" }, Saved("generalSettingsList_"));
		Assert.False(Find("PanelGeneralSettings").activeSelf);
		// reopened, the panel shows the saved colour; a change closes it two seconds later
		Do("click ButtonOpenPanelGeneralSettings");
		Assert.Equal(4, Get<Dropdown>("DropdownColor").value);
		Do("choose DropdownColor 0", "wait 2.1");
		Assert.False(Find("PanelGeneralSettings").activeSelf);
		// Blue, at index 0, is appended last.
		Assert.Equal("globalColorSetting#blue", Saved("generalSettingsList_").Last());
	}

	[Fact]
	public void ConsoleTools()
	{
		OpenEditor();
		// Help opens with the full command list hidden.
		Do("click ButtonHelp");
		Assert.True(Find("PanelGeneralHelp").activeSelf);
		Assert.False(Find("ScrollViewAllCommand").activeSelf);
		// The button name holds the command's words split by '#'. Clicking it closes help and puts
		// the words in the input with a leading space.
		Do("click OnHelp#create#enemy#tank#0#red#10");
		Assert.False(Find("PanelGeneralHelp").activeSelf);
		Assert.Equal(" create enemy tank 0 red 10", Get<InputField>("InputFieldSendMessage").text);
		// Return runs the copied text as a normal command.
		Do("key Return");
		Assert.Equal(new[] { "_enemy_tank_code#0#red#10" }, Saved("enemyList_"));
		// A Copy button fills the input the same way but leaves the command list open.
		Do("click Copy#set#skybox#1");
		Assert.Equal(" set skybox 1", Get<InputField>("InputFieldSendMessage").text);
		Assert.True(Find("ScrollViewAllCommand").activeSelf);

		// Hiding the console shows the drag-button panel and relabels the button. A second click
		// brings the console back.
		Do("click ButtonHidePanel");
		Assert.False(Find("DevelopPanel").activeSelf);
		Assert.True(Find("DragButtonsPanelImage").activeSelf);
		Assert.Equal("Show Console", Label("ButtonHidePanel"));
		Do("click ButtonHidePanel");
		Assert.True(Find("DevelopPanel").activeSelf);
		// Scene view swaps to the player camera, hides the console and disables the hide button.
		// The second click undoes all three.
		Do("click ButtonViewScenePanel");
		Assert.False(Find("CameraDevelop").activeSelf || Find("DevelopPanel").activeSelf);
		Assert.True(Find("CameraPlayer").activeSelf);
		Assert.False(Get<Button>("ButtonHidePanel").interactable);
		Do("click ButtonViewScenePanel");
		Assert.True(Find("CameraDevelop").activeSelf && Find("DevelopPanel").activeSelf && Get<Button>("ButtonHidePanel").interactable);

		// The tilt slider writes its text and the deviceTiltFactor pref. The horizontal slider
		// moves the develop camera to x 40.
		Do("slide SliderTILT 2.5", "slide SliderMoveHorizontal 40");
		Assert.Equal("2.5", Get<Text>("SliderTiltText").text);
		Assert.Equal(2.5f, PlayerPrefs.GetFloat("deviceTiltFactor"));
		Assert.Equal(40f, Find("CameraDevelop").transform.position.x);
		Do("toggle ToggleDontShowAgainStartingHelp on", "click ButtonCloseStartingHelp");
		Assert.False(Find("PanelStartingHelp").activeSelf);
		// tiltValue is set to 1, so 2.5 after the reopen can only come from the saved pref. The
		// starting help stays hidden because of the toggle.
		BBStaticData.tiltValue = 1f;
		OpenEditor();
		Assert.Equal(2.5f, BBStaticData.tiltValue);
		Assert.False(Find("PanelStartingHelp").activeSelf);
	}

	[Fact]
	public void BuildNamesTheMissingRecords()
	{
		OpenEditor();
		// With nothing placed, the build lists each missing part on its own slot and writes no
		// build names list.
		Type("build game");
		Assert.Equal("[ERROR][Game not ready to build] missing : Enemies", Log(1));
		Assert.Equal("[ERROR][Game not ready to build] missing : Building", Log(2));
		Assert.False(ES2.Exists("completeBuildNamesList_alice_FPS"));
	}

	[Theory]
	[InlineData(true, "[SUCCESS]Saveing Builded Game...")]
	[InlineData(false, "[ERROR]Saveing Builded Game...")]
	public void BuildSavesTheCompleteListAndReportsTheServer(bool listed, string answer)
	{
		// The server table holds this game's row only in the listed case, which decides whether
		// the build save reply is a success or an error.
		if (listed)
			ServerFile("tables/playersgames.txt", "name=alice&gameName=Game1&gameType=FPS&levelCode=0&isBuilded=0&isPublished=0\n");
		OpenEditor();
		Type("create building 5 red");
		Type("create enemy 3 rifle blue walk");
		// The build starts from the general settings panel.
		Do("click ButtonOpenPanelGeneralSettings", "click ButtonBuildGame", "frames 3");
		Assert.Equal(answer, Log(0));
		// Key of the complete build list, from nick, game name, level, type and scene, spelt
		// exactly as it is saved.
		string name = "completeBuildList_alice_Game1 _0_FPS_FPSScene0";
		Assert.Equal(new[] { name }, ES2.LoadList<string>("completeBuildNamesList_alice_FPS"));
		// The build list runs: multilevel entry, buildings, enemies, player, then the game's
		// metadata.
		Assert.Equal(new[] { "isMultilevelGame#0#0", "_Building_code#5#red#01", "_enemy_code#3#rifle#blue#walk", "_player_code#0#gun#red#200",
			"_nickname#alice", "_gameName#Game1", "_gameSceneToLoadName#FPSScene0", "_gameLeve#0", "_gameType#FPS", "_gamePublishName#Game1",
			"_gameIconFileName#FPS_gameIcon_alice.png" }, ES2.LoadList<string>(name));
		// The game icon is saved 256 pixels wide.
		Assert.Equal(256, ES2.LoadImage("FPS_gameIcon_alice.png").width);
		if (listed)
			Assert.Contains("isBuilded=1", System.IO.File.ReadAllText(System.IO.Path.Combine(serverDir, "tables", "playersgames.txt")));
	}

	/// <summary>
	/// Sorting by name and then x gives a fixed order: helicopter, soldiers, tank. The two soldiers
	/// are ordered by their x position.
	/// </summary>
	GameObject[] Enemies() { return GameObject.FindGameObjectsWithTag("enemy").OrderBy(e => e.name).ThenBy(e => e.transform.position.x).ToArray(); }

	// A bullet or rocket of the enemies, made where it can hit nothing else.
	string Shot(string prefab, Vector3 at)
	{
		// The shot is named by its instance ID, so a touch command can name this one object among
		// others made from the same prefab.
		GameObject shot = (GameObject)Object.Instantiate(Resources.Load<GameObject>(prefab), at, Quaternion.identity);
		shot.name = "TestShot" + shot.GetInstanceID();
		return shot.name;
	}

	[Fact]
	public void PlayTestSpawnsTheRecordsAndStopRestoresTheEditor()
	{
		OpenEditor();
		// Soldiers 0 and 1, tank 1 and helicopter 2, with the player at position 3.
		Type("create enemy 0 rpg red stopped", "create enemy 1 gun green run", "create enemy tank 1 green 5",
			"create enemy helicopter 2 blue 10", "set player 3 gun red 200");
		// Play puts the player on position 3's body and hides that body's renderer. The enemy
		// count is 4, and the editor UI and placeholders are hidden.
		Do("click ButtonPlayGamePanel", "frames 2");
		Assert.True(Find("Player").activeSelf);
		Assert.Equal(Find("PlayerPositionListBody_3").transform.position, Find("Player").transform.position);
		Assert.False(Find("PlayerPositionListBody_3").GetComponentInChildren<MeshRenderer>().enabled);
		Assert.Equal("4", Get<Text>("TextEnemyNumber").text);
		Assert.False(Find("DevelopPanel").activeSelf || Find("CanvasOnScene").activeSelf || Find("building_0").activeSelf);
		GameObject[] e = Enemies();
		Assert.Equal(new[] { "enemyHelicopter(Clone)", "enemySoldier(Clone)", "enemySoldier(Clone)", "enemyTank(Clone)" }, e.Select(g => g.name));
		// The sort puts soldier 0, the rpg soldier, at index 1, standing where its placeholder
		// body was.
		BBEnemyControllerNew rpg = e[1].GetComponent<BBEnemyControllerNew>();
		Assert.Equal(Find("fakeCharacterEnemyBody_0").transform.position, e[1].transform.position);
		Assert.Equal(BBEnemyControllerNew.WeaponToUse.RPG, rpg._WeaponToUse);
		Assert.True(rpg.weapon_RPG.activeSelf);
		Assert.Equal("RocketMissileSoldierEnemy", e[1].GetComponent<PrefabShooter>().m_bulletPrefab.name);
		// The rpg soldier fires rockets, with a pause of 8 between shots.
		Assert.Equal(8f, e[1].GetComponent<PrefabShooter>().m_firingPause);
		Assert.Equal("enemyMat_red", e[1].transform.Find("marine").GetComponent<SkinnedMeshRenderer>().sharedMaterial.name);
		Assert.Equal(BBEnemyControllerNew.MoveingMode.run, e[2].GetComponent<BBEnemyControllerNew>()._moveingMode);
		Assert.True(e[2].GetComponent<BBEnemyControllerNew>().weapon_gun.activeSelf);
		// The helicopter uses the same controller type as the tank. Both get a fire rate and a nav
		// speed within a range.
		BBTankController tank = e[3].GetComponent<BBTankController>(), heli = e[0].GetComponent<BBTankController>();
		Assert.Equal(5f, tank.shootFrequence);
		Assert.InRange(tank.navController.speed, 0.5f, 1.5f);
		Assert.InRange(heli.navController.speed, 0.3f, 1f);
		Assert.Equal("Game-Concept-04-Green", e[3].GetComponentInChildren<MeshRenderer>().sharedMaterial.name);
		Assert.Equal("Game-Concept-01-Blue", e[0].GetComponentInChildren<MeshRenderer>().sharedMaterial.name);

		// A second click stops play: the enemies are gone, the editor UI and placeholder renderers
		// come back, and the player is hidden.
		Do("click ButtonPlayGamePanel", "frames 1");
		Assert.Empty(Enemies());
		Assert.True(Find("DevelopPanel").activeSelf && Find("CanvasOnScene").activeSelf && Find("building_0").activeSelf);
		Assert.True(Find("fakeCharacterEnemyBody_0").GetComponentInChildren<MeshRenderer>().enabled);
		Assert.False(Find("Player").activeSelf);
		// A third click spawns all 4 enemies again from the records.
		Do("click ButtonPlayGamePanel", "frames 2");
		Assert.Equal(4, Enemies().Length);
	}

	[Fact]
	public void EnemiesComeAndFireAtThePlayer()
	{
		OpenEditor();
		// building 66 stands between soldier 0 and player position 0, so the soldier walks
		Type("create building 66 red", "create enemy 0 rifle red walk", "create enemy tank 0 green 5", "set player 0 gun red 200");
		// The editor is opened again after the records are typed, before play starts.
		OpenEditor();
		Do("click ButtonPlayGamePanel", "wait 3");
		GameObject[] e = Enemies();
		// After 3 seconds the walking soldier is between z 20 and 29, moving at speed 1.5, and has
		// fired bullets.
		Assert.InRange(e[0].transform.position.z, 20f, 29f);
		Assert.Equal(1.5f, e[0].GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
		Assert.NotEmpty(Engine.Named("BBbullet_PFB(Clone)"));
		Vector3 tankStart = Find("fakeTankEnemyBody_0").transform.position;
		// The tank is now nearer the world origin than where its placeholder stood.
		Assert.True(Vector3.Distance(e[1].transform.position, Vector3.zero) < Vector3.Distance(tankStart, Vector3.zero));
		Do("wait 2.5");
		// By 5.5 seconds a rocket of the soldier kind exists in the scene.
		Assert.NotEmpty(Engine.Named("RocketMissileSoldierEnemy(Clone)"));
		// A bullet placed away from the enemies touches the player: 200 − 26 = 174, shown on both
		// the life value and the slider.
		Do("touch " + Shot("BBbullet_PFB", new Vector3(50, 0, -50)) + " Player");
		Assert.Equal(174, BBStaticData.currentPlayerLife);
		Assert.Equal(174f, Get<Slider>("SliderPlayerLife").value);
	}

	[Fact]
	public void TheWeaponsFollowTheLevelAndCountTheirBullets()
	{
		OpenEditor();
		// tank 0 stands in the line of fire; tank 8 does not
		Type("create enemy tank 0 red 50", "create enemy tank 8 red 50", "set player 0 deagle blue 200", "set player bullets deagle 20");
		// the bullet counts apply when the level opens
		OpenEditor();
		// The loadout is the knife, then the Deagle, and play starts on the knife.
		Do("click ButtonPlayGamePanel", "frames 1");
		WeaponManager manager = Get<WeaponManager>("Weapons");
		Assert.Equal(new[] { "BallisticKnife", "Deagle" }, manager.allWeapons.Select(w => w.name));
		Assert.Equal("Knife", Get<Text>("TextWeaponSelected").text);
		// Switching weapons takes time, hence the wait. The Deagle shows 7 in the clip and 20 in
		// reserve, from the bullets record.
		Do("key changeWep", "wait 0.6");
		Assert.Equal("Desert Eagle", Get<Text>("TextWeaponSelected").text);
		Assert.Equal("7", Get<Text>("TextBulletleft").text);
		Assert.Equal("20", Get<Text>("TextBulletClip").text);
		// One shot leaves 6 and leaves the tank in line with 80 life.
		Do("key Fire1");
		Assert.Equal("6", Get<Text>("TextBulletleft").text);
		// The tank with the lowest x is the one in the line of fire.
		GameObject tank = Enemies().OrderBy(g => g.transform.position.x).First();
		Assert.Equal(80f, tank.GetComponent<BBEnemyDamageControl>().currentLife);
		// Six more shots empty the clip and kill that tank: its tag is cleared and one enemy is
		// left. The clip reloads to 7 from the reserve, so 20 − 7 = 13.
		for (int i = 0; i < 6; i++) Do("key Fire1");
		Assert.Equal("Untagged", tank.tag);
		Assert.Equal("1", Get<Text>("TextEnemyNumber").text);
		Assert.Equal("7", Get<Text>("TextBulletleft").text);
		Assert.Equal("13", Get<Text>("TextBulletClip").text);
		// the mobile button cycles back to the knife
		Do("click ButtonChangeWeapon", "wait 0.6");
		Assert.Equal("Knife", Get<Text>("TextWeaponSelected").text);
	}

	[Theory]
	[InlineData(WeaponPickUp.PickUpStyle.Replace, "Rocket Launcher,Desert Eagle")]
	[InlineData(WeaponPickUp.PickUpStyle.Add, "Knife,Desert Eagle,Rocket Launcher")]
	public void APickupGivesItsWeaponOrItsAmmo(WeaponPickUp.PickUpStyle style, string loadout)
	{
		OpenEditor();
		Type("create enemy tank 8 red 50", "set player 0 deagle blue 200", "set player bullets deagle 20", "set player bullets rpg 20");
		OpenEditor();
		Do("click ButtonPlayGamePanel", "frames 1");
		// The pickup style is set on the player after play starts.
		Get<WeaponPickUp>("Player").pickUpStyle = style;
		// the weapon it already has gives a clip of ammo
		Do("touch \"Desert Eagle\" Player");
		// Touching the Deagle it already holds adds one clip: 20 + 7 = 27. The Deagle is also no
		// longer lying under WeaponsOnGround.
		Assert.Equal(27, Get<WeaponManager>("Weapons").allWeapons[1].machineGun.clips);
		Assert.DoesNotContain(Engine.Named("Desert Eagle"), (g => g.transform.parent != null && g.transform.parent.name == "WeaponsOnGround"));
		// F takes the touched rocket launcher. Replace swaps it in for the knife, which is left in
		// the scene root; Add appends it to the loadout.
		Do("touch \"Rocket Launcher\" Player", "key F", "wait 0.6");
		Assert.Equal(loadout.Split(','), Get<WeaponManager>("Weapons").allWeapons.Select(w => w.weaponName));
		Assert.Equal("Rocket Launcher", Get<Text>("TextWeaponSelected").text);
		// The rocket launcher starts with 20, from its bullets record, and one shot spends one and
		// spawns a player rocket.
		Assert.Equal("20", Get<Text>("TextBulletleft").text);
		Assert.Equal(style == WeaponPickUp.PickUpStyle.Replace, Engine.Named("Knife").Any(g => g.transform.parent == null));
		Do("key Fire1");
		Assert.Equal("19", Get<Text>("TextBulletleft").text);
		Assert.NotEmpty(Engine.Named("PlayerRocket(Clone)"));
	}

	[Fact]
	public void TheRemoteSwitchTakesAWeaponByName()
	{
		OpenEditor();
		// The word "all" gives the player every weapon, 9 in all.
		Type("set player 0 all blue 200");
		Type("create enemy tank 8 red 50");
		Do("click ButtonPlayGamePanel", "frames 1");
		Assert.Equal(9, Get<WeaponManager>("Weapons").allWeapons.Count);
		// The remote switch takes an object name. The label then shows that weapon's display name,
		// and only that weapon's object is active.
		Do("send Weapons swiftCommandChangeWeapon STW-25", "wait 0.6");
		Assert.Equal("Assault Rifle", Get<Text>("TextWeaponSelected").text);
		Assert.True(Find("STW-25").activeSelf);
		Assert.False(Find("BallisticKnife").activeSelf);
	}

	[Fact]
	public void TheRemoteSwitchFindsItsWeaponInTheLevelsLoadout()
	{
		OpenEditor();
		Type("set player 0 deagle blue 200", "create enemy tank 8 red 50");
		Do("click ButtonPlayGamePanel", "frames 1");
		// the loadout is the knife and the Deagle: the rocket launcher is not taken
		Do("send Weapons swiftCommandChangeWeapon RPG", "wait 0.6", "send Weapons swiftCommandChangeWeapon Deagle", "wait 0.6");
		// The Deagle is active and neither the knife nor the RPG is, so the RPG command changed
		// nothing.
		Assert.Equal("Desert Eagle", Get<Text>("TextWeaponSelected").text);
		Assert.False(Find("BallisticKnife").activeSelf || Find("RPG").activeSelf);
		// From the Deagle, the next weapon wraps back to the knife.
		Do("key changeWep", "wait 0.6");
		Assert.Equal("Knife", Get<Text>("TextWeaponSelected").text);
		Assert.False(Find("Deagle").activeSelf);
	}

	[Fact]
	public void KilledEnemiesReportAndTheLastWins()
	{
		OpenEditor();
		Type("create enemy 0 gun red stopped", "create enemy tank 1 red 5");
		// Play starts, with 2.1 seconds for the enemies to appear.
		Do("click ButtonPlayGamePanel", "wait 2.1");
		GameObject[] e = Enemies();
		// One 60 hit leaves the soldier tagged enemy. A second one kills it: the tag is cleared
		// and its collider and shooter are turned off.
		e[0].SendMessage("ApplyDamage", 60f);
		Assert.Equal("enemy", e[0].tag);
		e[0].SendMessage("ApplyDamage", 60f);
		Do("frames 1");
		Assert.Equal("Untagged", e[0].tag);
		Assert.False(e[0].GetComponent<CapsuleCollider>().enabled || e[0].GetComponent<PrefabShooter>().enabled);
		// One enemy is left, so no win panel yet.
		Assert.Equal("1", Get<Text>("TextEnemyNumber").text);
		Assert.False(Find("PanelPlayerWon").activeSelf);
		// a rocket on the tank: 101 from the hit
		Do("touch " + Shot("RocketMissileSoldierEnemy", e[1].transform.position + Vector3.up * 20) + " " + e[1].name, "frames 2");
		// The last kill shows the win panel and game-over camera and hides the player. The button
		// reads Main Menu for a single level, and 2.1 seconds later the tank object is gone.
		Assert.Equal("0", Get<Text>("TextEnemyNumber").text);
		Assert.True(Find("PanelPlayerWon").activeSelf && Find("CameraGameOver").activeSelf);
		Assert.False(Find("Player").activeSelf);
		Assert.Equal("Main Menu", Label("ButtonGameOverGoToMainMenu"));
		Do("wait 2.1");
		Assert.Null(Find("enemyTank(Clone)"));
	}

	[Theory]
	[InlineData("BBbullet_PFB", 0, 26)]
	[InlineData("RocketMissileSoldierEnemy", 30, 26)]
	[InlineData("RocketMissileSoldierEnemy", 3, 51)]
	public void WhatAShotTakesFromThePlayer(string prefab, float away, int taken)
	{
		OpenEditor();
		Type("set player 0 gun red 200");
		Do("click ButtonPlayGamePanel", "frames 1");
		Vector3 at = Find("Player").transform.position + new Vector3(away, 0, 0);
		// A bullet case (away 0) is placed 40 to the right of the player. A rocket is placed at
		// the given distance.
		Do("touch " + Shot(prefab, away == 0 ? at + Vector3.right * 40 : at) + " Player", "frames 1");
		Assert.Equal(200 - taken, BBStaticData.currentPlayerLife);
	}

	[Fact]
	public void ThePlayerDiesBelowOneLife()
	{
		OpenEditor();
		Type("create enemy 0 gun red stopped");
		Type("set player 0 gun red 100");
		OpenEditor();
		Do("click ButtonPlayGamePanel", "frames 1");
		// 100 − 60 leaves 40 with no death panel. Another 40 reaches 0: the die panel and
		// game-over camera show, the player is hidden and the slider drops to 0.
		Do("send Player playerDamage 60");
		Assert.Equal(40, BBStaticData.currentPlayerLife);
		Assert.False(Find("PanelPlayerDie").activeSelf);
		Do("send Player playerDamage 40");
		Assert.True(Find("PanelPlayerDie").activeSelf && Find("CameraGameOver").activeSelf);
		Assert.False(Find("Player").activeSelf);
		Assert.Equal(0f, Get<Slider>("SliderPlayerLife").value);
		// the soldier starts after the death: it finds no player to go for and fails at nothing
		Do("wait 3");
		Assert.DoesNotContain("NullReferenceException", Printed);
	}

	// Two levels of a multilevel game, each with one soldier.
	void MakeTwoLevels()
	{
		// The prefs mark a two-level game, with max level index 1. Each pass writes one level's
		// record, putting its soldier on the position that matches the level.
		PlayerPrefs.SetInt("isMultilevelGame", 1);
		PlayerPrefs.SetInt("multilevelMaxLev", 1);
		for (int level = 0; level < 2; level++) {
			OpenEditor(false, level);
			Type("create enemy " + level + " gun red stopped");
		}
	}

	/// <summary>
	/// 200 damage to each enemy, then two frames for the deaths to be handled.
	/// </summary>
	void KillAll() { foreach (GameObject e in Enemies()) e.SendMessage("ApplyDamage", 200f); Do("frames 2"); }

	[Fact]
	public void AMultilevelGameGoesOnToTheNextLevel()
	{
		MakeTwoLevels();
		// The game opens for play at level 0, whose only soldier stands on placeholder 0.
		OpenEditor(true);
		Do("wait 2.1");
		Assert.Equal(Find("fakeCharacterEnemyBody_0").transform.position, Enemies().Single().transform.position);
		// Clearing level 0 relabels the button Next Level and moves the level counter to 1.
		KillAll();
		Assert.Equal("Next Level", Label("ButtonGameOverGoToMainMenu"));
		Assert.Equal(1, BBStaticData.currentMultilevelLevel);
		// The button reloads FPSScene0 with the level 1 key suffix, and that level's soldier
		// stands on placeholder 1.
		Do("click ButtonGameOverGoToMainMenu", "frames 3");
		Assert.Equal("FPSScene0", Scene);
		Assert.Equal("_FPSScene0_FPS_1_Game1_alice", Get<BBGameController>("GameController").currentGamePostFixIdentifier);
		Do("wait 2.1");
		Assert.Equal(Find("fakeCharacterEnemyBody_1").transform.position, Enemies().Single().transform.position);
		// Clearing the last level relabels the button Close, and clicking it goes to MainMenu.
		KillAll();
		Assert.Equal("Close", Label("ButtonGameOverGoToMainMenu"));
		Do("click ButtonGameOverGoToMainMenu", "frames 2");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void ASavedGameOpensStraightIntoPlay()
	{
		OpenEditor();
		Type("create enemy 2 rifle red stopped");
		Type("set player 1 gun red 200");
		OpenEditor(true);
		// Opened for play: no develop canvas and no starting help, only the fade screen, with the
		// player still hidden.
		Assert.False(Find("CanvasDevelop").activeSelf || Find("PanelStartingHelp").activeInHierarchy);
		Assert.True(Find("FadeScreen").activeSelf);
		Assert.False(Find("Player").activeSelf);
		// After 2.1 seconds the player is active, the develop camera is off, the one soldier is
		// spawned and the fade screen's texture is disabled.
		Do("wait 2.1");
		Assert.True(Find("Player").activeSelf);
		Assert.False(Find("CameraDevelop").activeSelf);
		Assert.Single(Enemies());
		Assert.False(Get<GUITexture>("FadeScreen").enabled);
	}

	// An object named NAME under PARENT (the soldier scripts find their parts by name).
	static GameObject Child(string name, GameObject parent) { GameObject g = new GameObject(name); g.transform.SetParent(parent.transform, false); return g; }

	// A soldier of the player's side, set up as its code expects, goes for the nearest enemy.
	[Fact]
	public void AStaffSoldierGoesForTheNextEnemyAndIdlesWhenNoneIsLeft()
	{
		// The object stays inactive while its parts are added, since Unity runs Awake and OnEnable
		// only once it is activated.
		GameObject staff = new GameObject("Staff");
		staff.SetActive(false);
		staff.AddComponent<UnityEngine.AI.NavMeshAgent>();
		staff.AddComponent<Animation>();
		Aimer aimer = staff.AddComponent<Aimer>();
		PrefabShooter shooter = staff.AddComponent<PrefabShooter>();
		BBSoldierControl_3 soldier = staff.AddComponent<BBSoldierControl_3>();
		// Marked as the player's side, with the particle children and damage collider named as the
		// soldier script looks them up.
		soldier._SoldierType = BBSoldierControl_3.SoldierType.isPlayerStaff;
		soldier.particleRoot = staff;
		GameObject particles = Child("Particles", staff);
		foreach (string n in new[] { "Exit Smoke", "Muzzle Flash", "Smoke Torus" }) Child(n, particles);
		Child("damageColliderSoldier", staff);
		// Two enemy-tagged objects at z 10 and z 20, each with a damage collider child, so Enemy0
		// is the nearer one.
		GameObject[] enemies = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			enemies[i] = new GameObject("Enemy" + i) { tag = "enemy" };
			enemies[i].transform.position = new Vector3(0, 0, 10 + i * 10);
			Child("damageColliderSoldier", enemies[i]);
		}
		staff.SetActive(true);
		// After activation, the staff soldier gets the move command.
		staff.SendMessage("_startMoveStaff", true);
		Do("wait 10");
		// Once the first enemy is destroyed, the aimer targets the second one's damage collider.
		Object.Destroy(enemies[0]);
		Do("wait 1");
		Assert.Same(enemies[1].transform.Find("damageColliderSoldier").gameObject, aimer.m_targetObject);
		// With no enemy left, auto fire stops and the soldier plays IDLE.
		Object.Destroy(enemies[1]);
		Do("wait 1");
		Assert.False(shooter.m_autoFire);
		Assert.True(staff.GetComponent<Animation>().IsPlaying("IDLE"));
	}

	// A unit of the attack script, set up as its code expects: a helicopter moves its father.
	static followCharNew Attacker(GameObject g, followCharNew.AttakAT attack)
	{
		// Left inactive so the caller can set further fields before the scripts wake.
		g.SetActive(false);
		g.AddComponent<Aimer>();
		g.AddComponent<PrefabShooter>();
		followCharNew f = g.AddComponent<followCharNew>();
		f.autoStart = true;
		f._AttakAT = attack;
		f.moveSpeed = 10;
		f.rotationSpeed = 2;
		return f;
	}

	[Fact]
	public void AttackersWithNothingToAttackYetFlyOnOrWait()
	{
		GameObject ground = new GameObject("Ground");
		// Ground top at y 0: a collider 2 tall centred at −1. So the father at y 10 is 10 over the
		// ground.
		ground.AddComponent<BoxCollider>().size = new Vector3(2000, 2, 2000);
		ground.transform.position = new Vector3(0, -1, 0);
		GameObject father = new GameObject("HeliFather");
		father.transform.position = new Vector3(0, 10, 0);
		// The helicopter moves its father transform and aims at a level objective. The jet aims at
		// a turret enemy, and none exists.
		followCharNew heli = Attacker(Child("Heli", father), followCharNew.AttakAT.levelObjective);
		heli.isHELI = true;
		heli.HeliFatherTransform = father.transform;
		heli.choperRoot = Child("Choper", heli.gameObject);
		GameObject jet = new GameObject("Jet");
		Attacker(jet, followCharNew.AttakAT.turretEnemy);
		heli.gameObject.SetActive(true);
		jet.SetActive(true);
		// For 12 seconds neither unit has a target. Then an objective appears far ahead at z 500.
		Do("wait 12");
		GameObject objective = new GameObject("Objective") { tag = "levelObjective" };
		objective.transform.position = new Vector3(0, 0, 500);
		Do("wait 28");
		// the helicopter took the objective and flies at it 10 over the ground
		Assert.Same(objective.transform, heli.target);
		// The father moved forward along z and stayed at height 10.
		Assert.True(father.transform.position.z > 10f);
		Assert.Equal(10f, father.transform.position.y);
		// the jet found no turret and flies on, firing ahead
		Assert.True(jet.GetComponent<PrefabShooter>().m_autoFire);
		Assert.Equal(35f, jet.transform.position.y);
		// Neither unit raised a null reference while it had no target.
		Assert.DoesNotContain("NullReferenceException", Printed);
	}
}
