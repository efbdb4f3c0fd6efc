// The new FPS levels (BBNewFPSGameController in "NewIsleAutumn" and "NewDesert"): create, load, the
// demo, delete, save and test with its soldiers, publish and others' games, play mode, the saved line
// format and the enemy settings parsed from the pieces' names.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using GarviLia;
using RensaLor;
using Xunit;
using Weapon = RensaLor.BBEnemyControllerRoot.WeaponsInUse;

/// <summary>
/// Each test drives the game through the same menu clicks a player uses, then checks the scene
/// objects and the ES2 files the game writes. Level files are named
/// "newFpsISLEFileName_&lt;nick&gt;_&lt;n&gt;" or "newFpsDESERTFileName_&lt;nick&gt;_&lt;n&gt;".
/// </summary>
public class NewFpsTests : GameTest
{
	/// <summary>
	/// The soldier's clone name, quoted the same way the slot names are quoted in the Do commands,
	/// so a "send" reaches the first soldier found under that name.
	/// </summary>
	const string Soldier = "\"NewFpsEnemy(Clone)\"";

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. It sets both
	/// static damages back to zero, because statics outlive scene loads and earlier tests. Tests
	/// that need damage get it from a level's SET lines, for example ENEDAM 25 in the save-and-test
	/// case.
	/// </summary>
	public NewFpsTests() { GarviLiaStaticData.bulletDamageEnemyToPlayer = GarviLiaStaticData.bulletDamagePlayerToEnemy = 0; }

	// The editor, reached through the wizard as a player does.
	void OpenEditor(string button = "ButtonEditNewFpsIsle", string nick = "alice")
	{
		// The nick is set before Start, so the editor's files carry it, as in "..._alice_0".
		SetNick(nick);
		Start();
		// The closing "frames 3" lets the editor scene come up before callers look up its objects.
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonEditGame", "click " + button, "frames 3");
	}

	/// <summary>
	/// Writes a level straight to alice's isle files in the editor's own format: one "E#slot#piece"
	/// line per piece, then "SET#key#value" lines. Saving levels 0 and 1 makes the editor offer
	/// code 2 for the next level.
	/// </summary>
	static void SaveLevel(int n, params string[] lines) { ES2.Save(new List<string>(lines), "newFpsISLEFileName_alice_" + n); }
	string Text(string name) { return Get<Text>(name).text; }
	/// <summary>
	/// Unity's FindObjectsOfType skips inactive objects, so this counts only the live soldiers in
	/// the scene.
	/// </summary>
	static BBEnemyController[] Soldiers() { return UnityEngine.Object.FindObjectsOfType<BBEnemyController>(); }

	/// <summary>
	/// Both kinds of board write the same line format; only the file prefix, ISLE or DESERT,
	/// differs.
	/// </summary>
	[Theory]
	[InlineData("ButtonEditNewFpsIsle", "newFpsISLEFileName_alice_0")]
	[InlineData("ButtonEditNewFpsDesert", "newFpsDESERTFileName_alice_0")]
	public void CreateSavesTheBoardPiecesAndTheSettings(string editButton, string file)
	{
		OpenEditor(editButton);
		Do("click ButtonCreateNewLevel");
		// Creating with an empty board is refused, nothing is written, and Save and Test stays
		// disabled until a level exists.
		Assert.Equal("Insufficent data on create game panel, Please insert...", Text("TextMessageOnCommandView"));
		Assert.False(ES2.Exists(file));
		Assert.False(Get<Button>("ButtonSaveAndTestLevel").interactable);
		// The number in "SlotTrak (n)" becomes the middle field of the piece's line: "SlotTrak
		// (2)" gives "E#2#enemy_soldier_MP5KA4_stand_move".
		Do("drag enemy_soldier_MP5KA4_stand_move \"SlotTrak (2)\"", "drag enemy_soldier_RPG_prone_still \"SlotTrak (7)\"",
			"slide SliderEnemyDamageToApply 30", "slide SliderPlayerDamageToApply 40", "toggle ToggleUseFirstPersonPlayer on", "click ButtonCreateNewLevel");
		// Pieces come first in slot order, then ENEDAM, PLADAM and USEFIRSTP; the toggle's state
		// is written as "True".
		Assert.Equal(new[] { "E#2#enemy_soldier_MP5KA4_stand_move", "E#7#enemy_soldier_RPG_prone_still", "SET#ENEDAM#30", "SET#PLADAM#40", "SET#USEFIRSTP#True" },
			ES2.LoadList<string>(file));
		Assert.True(Get<Button>("ButtonSaveAndTestLevel").interactable);
		Assert.Equal("30", Find("SliderEnemyDamageToApply").transform.Find("TextSlider").GetComponent<Text>().text);
	}

	[Fact]
	public void LoadPutsALevelOnTheBoardWithItsSettingsAndSavesItBackAlike()
	{
		SaveLevel(0, "E#3#enemy_soldier_deagle_crounch_move", "SET#ENEDAM#5", "SET#PLADAM#70", "SET#USEFIRSTP#True");
		OpenEditor();
		// With only level 0 saved, the next level's code is 1.
		Assert.Equal("On Create New Level Code = 1", Text("TextNewLevelOnCreate"));
		// Dropdown index 0 is level 0.
		Do("choose DropdownLoadLevels 0", "click ButtonLoadLevel");
		// A loaded piece becomes the first child of its slot and is named after its whole saved
		// line.
		Assert.Equal("E#3#enemy_soldier_deagle_crounch_move", Find("SlotTrak (3)").transform.GetChild(0).name);
		Assert.Equal(5f, Get<Slider>("SliderEnemyDamageToApply").value);
		Assert.Equal(70f, Get<Slider>("SliderPlayerDamageToApply").value);
		Assert.True(Get<Toggle>("ToggleUseFirstPersonPlayer").isOn);
		// Loading hides the menu panel and disables Load.
		Assert.True(Get<BBUIDragAndHide>("PanelHideShowmenuOnGameContainer").isHidden);
		Assert.False(Get<Button>("ButtonLoadLevel").interactable);
		// the loaded piece moves to another slot: the line follows the slot it sits in
		Do("drag \"E#3#enemy_soldier_deagle_crounch_move\" \"SlotTrak (4)\"", "click ButtonSaveAndTestLevel");
		// Save and Test rewrites the loaded level 0 in place rather than creating level 1, and the
		// piece's line now carries slot 4.
		Assert.Equal(new[] { "E#4#enemy_soldier_deagle_crounch_move", "SET#ENEDAM#5", "SET#PLADAM#70", "SET#USEFIRSTP#True" },
			ES2.LoadList<string>("newFpsISLEFileName_alice_0"));
	}

	/// <summary>
	/// The isle demo places 3 pieces with the third-person player; the desert demo places 4 with
	/// the first-person player.
	/// </summary>
	[Theory]
	[InlineData("ButtonEditNewFpsIsle", 3, false)]
	[InlineData("ButtonEditNewFpsDesert", 4, true)]
	public void TheDemoFillsTheBoardOfItsKind(string editButton, int pieces, bool firstPerson)
	{
		OpenEditor(editButton);
		Do("click LoadDEMOButton");
		Assert.Equal(pieces, Find("PaneltableGameContainer").GetComponentsInChildren<BBDragHandler>().Length);
		Assert.Equal(firstPerson, Get<Toggle>("ToggleUseFirstPersonPlayer").isOn);
		Do("click ButtonSaveAndTestLevel");
		// Each demo piece yields one soldier, and USEFIRSTP decides which one of PlayerFPS and
		// PlayerTouch is active.
		Assert.Equal(pieces, Soldiers().Length);
		Assert.Equal(firstPerson, Find("PlayerFPS").activeSelf);
		Assert.Equal(!firstPerson, Find("PlayerTouch").activeSelf);
	}

	[Fact]
	public void DeleteLastLevelRemovesTheHighestLevel()
	{
		SaveLevel(0, "E#0#enemy_soldier_deagle_stand_still", "SET#ENEDAM#1");
		SaveLevel(1, "E#1#enemy_soldier_deagle_stand_still", "SET#ENEDAM#1");
		OpenEditor();
		// Two saved levels, 0 and 1, give code 2.
		Assert.Equal("On Create New Level Code = 2", Text("TextNewLevelOnCreate"));
		// Only the highest level, 1, is removed; the scene is still NewIsleAutumn afterwards and
		// the code drops back to 1.
		Do("click ButtonDeleteLastLevel", "frames 3");
		Assert.Equal("NewIsleAutumn", Scene);
		Assert.True(ES2.Exists("newFpsISLEFileName_alice_0"));
		Assert.False(ES2.Exists("newFpsISLEFileName_alice_1"));
		Assert.Equal("On Create New Level Code = 1", Text("TextNewLevelOnCreate"));
	}

	[Fact]
	public void SaveAndTestArmsTheSoldiersAndTheirShotsKillThePlayer()
	{
		OpenEditor();
		Do("drag enemy_soldier_MP5KA4_crounch_still \"SlotTrak (1)\"", "drag enemy_soldier_blaster_prone_move \"SlotTrak (6)\"",
			"slide SliderEnemyDamageToApply 25", "toggle ToggleUseFirstPersonPlayer on", "click ButtonCreateNewLevel", "click ButtonSaveAndTestLevel");
		Assert.True(Find("PlayerFPS").activeSelf);
		Assert.False(Find("PlayerTouch").activeSelf);
		// In play the develop canvas is hidden and the mobile FPS commands are shown.
		Assert.False(Find("CanvasDevelop").activeSelf);
		Assert.True(Find("MobileCommandsFPS").activeInHierarchy);
		BBEnemyController[] soldiers = Soldiers();
		Assert.Equal(2, soldiers.Length);
		BBEnemyControllerRoot mp5 = soldiers[0].GetComponent<BBEnemyControllerRoot>();
		// The soldier stands where the marker for its slot sits: slot 1 maps to "__fakeEnemy_(1)".
		Assert.Equal(Find("__fakeEnemy_(1)").transform.position, mp5.transform.position);
		Assert.Equal(Weapon.MP5KA4, mp5.weaponsInUse);
		// Only the model of the soldier's own weapon is active.
		Assert.True(mp5.transform.Find("MP5KA4").gameObject.activeSelf);
		Assert.False(mp5.transform.Find("RPG").gameObject.activeSelf);
		// the MP5 in reach fires every 0.5 s at 25 a shot: the player's 100 last four shots
		Do("wait 1.1");
		// The range allows for when the first shot lands: one to three shots of 25 leave 75 down
		// to 25.
		Assert.InRange(BBEnemyController.playerLife, 25f, 75f);
		Assert.False(Find("PanelPlayerLose").activeSelf);
		// By 2.6 s in all, enough shots have landed to use up the 100, so the lose panel shows.
		Do("wait 1.5");
		Assert.True(Find("PanelPlayerLose").activeSelf);
		Do("click ButtonMenuOnPanelLose", "frames 3");
		// The lose panel's menu button leads to MainMenu.
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void ThePlayersShotsKillTheSoldiersAndTheLastShowsTheWonPanel()
	{
		OpenEditor();
		// The isle demo holds 3 soldiers, as the demo theory shows.
		Do("click LoadDEMOButton", "click ButtonSaveAndTestLevel", "wait 3.1");
		Assert.Equal("3", Text("TextTankEnemyLeft"));
		// The header shows level 0 and the maker's nick.
		Assert.Equal("Level : 0 / ", Text("TextCurrentLevel"));
		Assert.Equal("Made By : alice", Text("TextCurrentNick"));
		// a hit takes the level's player damage, 50, whatever the weapon sends
		Do("send " + Soldier + " ApplyDamage 1", "wait 2.1");
		// One hit of 50 does not kill. The second hit does, so the count goes from 3 to 2 only
		// after the second send.
		Assert.Equal("3", Text("TextTankEnemyLeft"));
		Do("send " + Soldier + " ApplyDamage 1", "wait 2.1");
		Assert.Equal("2", Text("TextTankEnemyLeft"));
		// Four more hits, two for each of the last two soldiers, bring the count to 0 and show the
		// won panel.
		for (int i = 0; i < 4; i++) Do("send " + Soldier + " ApplyDamage 1");
		Do("wait 2.1");
		Assert.Equal("0", Text("TextTankEnemyLeft"));
		Assert.True(Find("PanelPlayerWon").activeSelf);
		Assert.False(Find("PanelPlayerLose").activeSelf);
		// In the editor's test run the won button reads Repeat, while play mode with a later level
		// reads "Next Level".
		Assert.Equal("Repeat", Find("ButtonRepeatOnPanelWon").GetComponentInChildren<Text>().text);
	}

	// name → weapon, stance, move; a walking soldier out of its weapon's reach closes in at its
	// stance's pace (1.5, 0.75, 0.3 m/s) from spot 0, 25 m away
	[Theory]
	[InlineData("grenade_stand_move", Weapon.M67, BBEnemyController.MainAction.Stand, BBEnemyController.MoveAction.Walk, 3f)]
	[InlineData("m87tpomp_crounch_move", Weapon.M87T, BBEnemyController.MainAction.Crouch, BBEnemyController.MoveAction.Walk, 1.5f)]
	[InlineData("m87tpomp_prone_move", Weapon.M87T, BBEnemyController.MainAction.Prone, BBEnemyController.MoveAction.Walk, 0.6f)]
	[InlineData("M79Launcher_stand_move", Weapon.M79, BBEnemyController.MainAction.Stand, BBEnemyController.MoveAction.Walk, 0f)]
	[InlineData("grenade_stand_still", Weapon.M67, BBEnemyController.MainAction.Stand, BBEnemyController.MoveAction.Idle, 0f)]
	[InlineData("MP5KA4_crounch_still", Weapon.MP5KA4, BBEnemyController.MainAction.Crouch, BBEnemyController.MoveAction.Idle, 0f)]
	[InlineData("deagle_prone_still", Weapon.Deagle, BBEnemyController.MainAction.Prone, BBEnemyController.MoveAction.Idle, 0f)]
	[InlineData("blaster_stand_still", Weapon.BlaserR93, BBEnemyController.MainAction.Stand, BBEnemyController.MoveAction.Idle, 0f)]
	[InlineData("RPG_prone_move", Weapon.RPG, BBEnemyController.MainAction.Prone, BBEnemyController.MoveAction.Walk, 0f)]
	public void ASoldiersSettingsComeFromItsPieceName(string piece, Weapon weapon, BBEnemyController.MainAction stance, BBEnemyController.MoveAction move, float walked)
	{
		// Enemy damage 0 keeps the soldier's shots from ending the game while it is watched. The
		// walked distances are pace times the 2 s wait: 1.5 gives 3, 0.75 gives 1.5, 0.3 gives
		// 0.6. The walking M79 and RPG rows expect 0, which under the rule above means 25 m
		// already lies within their reach.
		SaveLevel(0, "E#0#enemy_soldier_" + piece, "SET#ENEDAM#0", "SET#PLADAM#50", "SET#USEFIRSTP#False");
		OpenEditor();
		// Play Selected plays the chosen level, level 0, without going through Create.
		Do("click ButtonPlaySelected");
		BBEnemyControllerRoot root = Find("NewFpsEnemy(Clone)").GetComponent<BBEnemyControllerRoot>();
		Assert.Equal(weapon, root.weaponsInUse);
		Assert.Equal(stance, root.mainAction);
		Assert.Equal(move, root.moveAction);
		Vector3 start = root.transform.position;
		Do("wait 2");
		// A tolerance of 0.1 m either way.
		Assert.InRange(Vector3.Distance(start, root.transform.position), walked - 0.1f, walked + 0.1f);
	}

	[Fact]
	public void PublishedLevelsPlayFromOthersGamesUntilUnpublished()
	{
		// Alice has two levels: level 0 with two soldiers and level 1 with one.
		SaveLevel(0, "E#0#enemy_soldier_deagle_stand_still", "E#1#enemy_soldier_deagle_stand_still", "SET#ENEDAM#0");
		SaveLevel(1, "E#2#enemy_soldier_RPG_stand_still", "SET#ENEDAM#0");
		OpenEditor();
		Do("click ButtonPublishGame", "frames 3");
		Assert.Equal("PUBLISH GAME SUCCESS ...", Text("TextMessageOnCommandView"));
		// Publishing puts alice's level files in the server's es2 folder, level 1 included.
		Assert.True(File.Exists(Path.Combine(serverDir, "es2", "newFpsISLEFileName_alice_1")));

		// bob, on his own machine, finds alice's game among the others' isle games and plays it
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(dataDir, "bob"));
		SetNick("bob");
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayOthersGame", "click ButtonNewFPSIsleViewOthers", "frames 3",
			"click gameItemButt_NEWFPSISLE_0_NewIsleAutumn_ISLE_alice", "frames 10");
		Assert.Equal("NewIsleAutumn", Scene);
		Assert.True(ES2.Exists("newFpsISLEFileName_alice_1"));
		// Bob's folder now holds alice's level 1 as well, yet two soldiers show, so play starts
		// with level 0.
		Assert.Equal(2, Soldiers().Length);

		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		OpenEditor();
		Do("click ButtonUNPublishGame", "frames 8");
		Assert.Equal("Done...", Text("TextMessageOnCommandView"));
		// Unpublishing removes the level files from the server's es2 folder and alice's row from
		// the newfps_isle table.
		Assert.False(File.Exists(Path.Combine(serverDir, "es2", "newFpsISLEFileName_alice_0")));
		Assert.DoesNotContain("alice", File.ReadAllText(Path.Combine(serverDir, "tables", "newfps_isle.txt")));
	}

	[Fact]
	public void PlayModeGoesThroughTheLevelsInOrderWithTheirSettings()
	{
		// Level 0 uses the first-person player and level 1 the third-person one; PLADAM 100 makes
		// each hit a kill.
		SaveLevel(0, "E#0#enemy_soldier_deagle_stand_still", "E#1#enemy_soldier_deagle_stand_still", "SET#ENEDAM#0", "SET#PLADAM#100", "SET#USEFIRSTP#True");
		SaveLevel(1, "E#2#enemy_soldier_RPG_stand_still", "SET#ENEDAM#0", "SET#PLADAM#100", "SET#USEFIRSTP#False");
		SetNick("alice");
		Start();
		// Play mode is reached through Play Game, not through the editor.
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayGame", "click ButtonPlayNewFPSIsle", "frames 4");
		Assert.True(Find("PlayerFPS").activeSelf);
		Assert.Equal(2, Soldiers().Length);
		// the level's player damage, 100, kills at one hit; both fall within the wait: the level is won once
		Do("send " + Soldier + " ApplyDamage 1", "send " + Soldier + " ApplyDamage 1", "wait 2.1");
		Assert.True(Find("PanelPlayerWon").activeSelf);
		// After level 0 is won, the static points at level 1 as the next level to play.
		Assert.Equal(1, GarviLiaStaticData.lastlevelPlayedForPlay);
		Assert.Equal("Next Level", Find("ButtonRepeatOnPanelWon").GetComponentInChildren<Text>().text);
		Do("click ButtonRepeatOnPanelWon", "frames 3");
		// Level 1 loads with its own settings: the touch player and an RPG soldier.
		Assert.True(Find("PlayerTouch").activeSelf);
		Assert.Equal(Weapon.RPG, Soldiers()[0].GetComponent<BBEnemyControllerRoot>().weaponsInUse);
		Do("send " + Soldier + " ApplyDamage 1", "wait 2.1");
		Assert.True(Find("PanelPlayerWon").activeSelf);
		// The last level is won, so there is no next level and the button is hidden.
		Assert.False(Find("ButtonRepeatOnPanelWon").activeSelf);
	}
}
