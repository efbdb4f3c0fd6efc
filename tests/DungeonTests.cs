// The zombie dungeon (BBDungeonGameController in "DungeonCompleteScene"): create, save and test,
// load, the demo, delete, the sliders, publish and unpublish, play mode, the zombies, and the
// level format with its four parsing passes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DungeonProject;
using Xunit;
using DP = DungeonProject.BBStaticData;

public class DungeonTests : GameTest
{
	/// <summary>
	/// The demo level is one string joined with '&amp;'; split, it serves both as a saved level and
	/// as the expected result of a save.
	/// </summary>
	static readonly string[] DemoLevel = new BBScriptableDemoData().demoDataDungeonGame.Split('&');

	/// <summary>
	/// The play-state fields are static, so they keep their values from earlier tests in the same
	/// process; each test starts from non-play mode, no nick and level counters at zero.
	/// </summary>
	public DungeonTests()
	{
		DP.isGameForPlay = false;
		DP.currentNickName = string.Empty;
		DP.lastlevelPlayedForPlay = DP.numberOfTotalLevelesPlayedForPlay = 0;
	}

	// The editor, reached through the wizard as a player does.
	void OpenEditor(string nick = "alice")
	{
		SetNick(nick);
		Start();
		// Choosing "no" for multiplayer, then edit and the zombie editor, leads into
		// DungeonCompleteScene with the editor panels open.
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonEditGame", "click ButtonEditZombi", "frames 3");
		Assert.Equal("DungeonCompleteScene", Scene);
	}

	// A room: floor on 0 with the soldier, stairs on 6 with a walker, a barrel on 10 with a crawler.
	void PlaceRoom()
	{
		// Pieces are dragged onto slots first, because the soldier and the zombie cards are then
		// dropped onto a piece and not onto a bare slot.
		Do("drag prop_floor(0) \"SlotTrak (0)\"", "drag prop_stairs(3) \"SlotTrak (6)\"", "drag prop_barrel(4) \"SlotTrak (10)\"",
			"drag soldierCard prop_floor(0)", "drag zombi_1 prop_stairs(3)", "drag zombi_3 prop_barrel(4)");
	}

	/// <summary>
	/// Levels are kept per nick and level number under the key
	/// dungeonDataFile_&lt;nick&gt;_&lt;n&gt;, for example dungeonDataFile_alice_1 for alice's
	/// second level.
	/// </summary>
	static List<string> Level(string nick, int n) { return ES2.LoadList<string>("dungeonDataFile_" + nick + "_" + n); }
	string Text(string name) { return Get<Text>(name).text; }
	GameObject[] Zombies() { return Object.FindObjectsOfType<AnimatedEnemyController>().Select(z => z.gameObject).ToArray(); }
	/// <summary>
	/// Sends one ApplyDamage of 1 to each zombie; since a hit deals the level's player damage, a
	/// level with player damage 100 loses every zombie in one call.
	/// </summary>
	void KillAll() { foreach (GameObject z in Zombies()) z.SendMessage("ApplyDamage", 1f); }

	[Fact]
	public void CreateWithoutASoldierShowsItsMessage()
	{
		OpenEditor();
		// A zombie is placed but no soldier, so create refuses and writes no level file.
		Do("drag prop_floor(0) \"SlotTrak (0)\"", "drag zombi_0 prop_floor(0)", "click ButtonCreateNewLevel");
		Assert.Equal("Insufficent data on create game panel, Please insert...", Text("TextMessageOnCommandView"));
		Assert.False(ES2.Exists("dungeonDataFile_alice_0"));
	}

	[Fact]
	public void CreateSavesTheBoardAndStartsTheLevel()
	{
		OpenEditor();
		PlaceRoom();
		Do("slide SliderZombiDamageToApply 30", "slide SliderLookAtSensitivity 2.5", "click ButtonCreateNewLevel");
		// The three %GENCONF% settings come first: player damage keeps its default 25 because only
		// the zombie damage and sensitivity sliders were moved. Then slots follow in order 0, 6
		// and 10, each with a %PROP% line and then whatever stands on it. The card zombi_1 gives
		// TYPE#1 and zombi_3 gives TYPE#3.
		Assert.Equal(new[] { "%GENCONF%#PlayerDamageToApply#25", "%GENCONF%#ZombiDamageToApply#30", "%GENCONF%#LookAtSensitivity#2.5",
			"%PROP%IMAGE#floor(0)#POS#0", "%PLAYER%POS#0", "%PROP%IMAGE#stairs(3)#POS#6", "%ZOMBI%POS#6#TYPE#1",
			"%PROP%IMAGE#barrel(4)#POS#10", "%ZOMBI%POS#10#TYPE#3" }, Level("alice", 0));
		Assert.Equal(30, DP.zombiDamageToApply);
		// The sensitivity lives in the global BBStaticData, not in DungeonProject.BBStaticData
		// (aliased DP), so both classes must be checked.
		Assert.Equal(2.5f, global::BBStaticData.lookAtSensitivity);
		Assert.True(Find("Player").activeInHierarchy);
		Assert.False(Find("CameraDevelop").activeInHierarchy);
		// Two zombies were placed, so the counter starts at "2".
		Assert.Equal("2", Text("TextEnemiesAlive"));
		Assert.Equal("Level : 0", Text("TextCurrentLevelNum"));
		Assert.Equal("alice", Text("TextNickname"));
	}

	[Fact]
	public void SaveAndTestBuildsTheLevelAndZombiesWalkOrCrawl()
	{
		OpenEditor();
		Do("click LoadDEMOButton", "click ButtonSaveAndTestLevel");
		Assert.Equal(DemoLevel.Length, Level("alice", 0).Count);
		Assert.Equal(Find("__BBPlaneOnly (0)").transform.position, Find("Player").transform.position);
		Transform stairs = Find("__BBPlaneOnly (6)").transform.Find("stairs(Clone)");
		// The stairs piece is turned 270 degrees around Y, while the barrel sits at (10, 0, 10),
		// which is slot 10's plane position.
		Assert.Equal(Quaternion.Euler(0, 270, 0), stairs.rotation);
		Assert.Equal(new Vector3(10, 0, 10), Find("__BBPlaneOnly (10)").transform.Find("barrel(Clone)").position);
		GameObject walker = Find("Zombi_1(Clone)"), crawler = Find("Zombi_3(Clone)");
		Assert.Equal(AnimatedEnemyController.WalkMode.walk, walker.GetComponent<AnimatedEnemyController>().walkMode);
		Assert.Equal(AnimatedEnemyController.WalkMode.crawl, crawler.GetComponent<AnimatedEnemyController>().walkMode);
		Vector3 w0 = walker.transform.position, c0 = crawler.transform.position;
		// In 2 seconds the walker covers about 3 units (about 1.5 per second) and the crawler
		// about 1 (about 0.5 per second); the ranges leave a tenth either side for frame timing.
		Do("wait 2");
		Assert.InRange(Vector3.Distance(w0, walker.transform.position), 2.8f, 3.2f);
		Assert.InRange(Vector3.Distance(c0, crawler.transform.position), 0.9f, 1.1f);
		// A smaller distance from the world origin shows the walker moving toward it and not away.
		Assert.True(walker.transform.position.magnitude < w0.magnitude);
	}

	[Fact]
	public void EachDeathLowersTheCountAndTheLastWins()
	{
		OpenEditor();
		// a hit takes the level's player damage, 50, whatever the weapon sends
		Do("click LoadDEMOButton", "slide SliderPlayerDamageToApply 50", "click ButtonSaveAndTestLevel", "send Zombi_1(Clone) ApplyDamage 1", "wait 1");
		Assert.Equal("2", Text("TextEnemiesAlive"));
		Do("send Zombi_1(Clone) ApplyDamage 1", "wait 1");
		Assert.Equal("1", Text("TextEnemiesAlive"));
		Assert.False(Find("PanelWON").activeSelf);
		// The crawler gets its two hits in the same step; the last death opens the won panel.
		Do("send Zombi_3(Clone) ApplyDamage 1", "send Zombi_3(Clone) ApplyDamage 1", "wait 1");
		Assert.Equal("0", Text("TextEnemiesAlive"));
		Assert.True(Find("PanelWON").activeSelf);
		// The end panels slow time to 0.001 and do not stop it fully; repeat sets it back to 1 and
		// reloads the scene.
		Assert.Equal(0.001f, Time.timeScale);
		Do("click ButtonRepeatOnPanelWon", "frames 3");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("DungeonCompleteScene", Scene);
	}

	[Fact]
	public void ZombieAttacksKillThePlayerAndShowTheLostPanel()
	{
		OpenEditor();
		Do("click LoadDEMOButton", "click ButtonSaveAndTestLevel");
		// the walker reaches the player after about 6.5 s; 20 a bite takes the player's 100 in five bites
		Do("wait 9");
		// The 20 to 80 range means one to four bites so far; three more seconds bring the fifth
		// and open the lost panel.
		Assert.InRange(AnimatedEnemyController.playerLife, 20f, 80f);
		Assert.False(Find("PanelLOSE").activeSelf);
		Do("wait 3");
		Assert.True(Find("PanelLOSE").activeSelf);
		Assert.Equal(0.001f, Time.timeScale);
		Do("click ButtonMenuOnPanelLOSE", "frames 3");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void LoadPutsASavedLevelBackOnTheBoard()
	{
		ES2.Save(new List<string>(DemoLevel), "dungeonDataFile_alice_0");
		OpenEditor();
		// With a saved level present, load is on and save-and-test is off; after loading the
		// states swap, and create is off too.
		Assert.True(Get<Button>("ButtonLoadLevel").interactable);
		Assert.False(Get<Button>("ButtonSaveAndTestLevel").interactable);
		Do("click ButtonLoadLevel");
		Transform slot6 = Find("SlotTrak (6)").transform;
		Assert.Equal("stairs(3)", slot6.Find("propImage(6)").GetComponent<Image>().sprite.name);
		// The zombie's image is nested under the piece image with the same name, so the path is
		// propImage(6)/propImage(6). Its own Image is disabled while its child "Image" is shown.
		GameObject zombi = slot6.Find("propImage(6)/propImage(6)").gameObject;
		Assert.Equal("ZOMBI_1", zombi.GetComponent<Image>().sprite.name);
		Assert.False(zombi.GetComponent<Image>().enabled);
		Assert.True(zombi.transform.Find("Image").GetComponent<Image>().enabled);
		Assert.Equal("soldier", Find("SlotTrak (0)").transform.Find("propImage(0)/propImage(0)").GetComponent<Image>().sprite.name);
		// The sliders take the demo level's settings, 40, 20 and 2, and the sensitivity is also
		// written to PlayerPrefs.
		Assert.Equal(40, Get<Slider>("SliderPlayerDamageToApply").value);
		Assert.Equal(20, Get<Slider>("SliderZombiDamageToApply").value);
		Assert.Equal(2, Get<Slider>("SliderLookAtSensitivity").value);
		Assert.Equal(2f, PlayerPrefs.GetFloat("LookAtSensitivityValue"));
		Assert.True(Get<GallaDexUtility.BBUIDragAndHide>("PanelHideShowmenuOnGameContainer").isHidden);
		Assert.True(Get<Button>("ButtonSaveAndTestLevel").interactable);
		Assert.False(Get<Button>("ButtonCreateNewLevel").interactable);
		// saved again unchanged
		Do("click ButtonSaveAndTestLevel");
		// Both sides are sorted because the save may write the same lines in another order than
		// the demo.
		Assert.Equal(DemoLevel.OrderBy(l => l), Level("alice", 0).OrderBy(l => l));
	}

	[Fact]
	public void SlidersShowTheirValueAndSetTheSensitivity()
	{
		OpenEditor();
		Do("slide SliderLookAtSensitivity 3.5", "slide SliderPlayerDamageToApply 50");
		// Each slider's child TextSlider shows its value, for example "3.5" for 3.5.
		Assert.Equal("3.5", Find("SliderLookAtSensitivity").transform.Find("TextSlider").GetComponent<Text>().text);
		Assert.Equal("50", Find("SliderPlayerDamageToApply").transform.Find("TextSlider").GetComponent<Text>().text);
		Assert.Equal(3.5f, global::BBStaticData.lookAtSensitivity);
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("LookAtSensitivityValue"));
	}

	[Fact]
	public void DeleteRemovesTheLastLevelAndReloads()
	{
		ES2.Save(new List<string>(DemoLevel), "dungeonDataFile_alice_0");
		ES2.Save(new List<string>(DemoLevel), "dungeonDataFile_alice_1");
		OpenEditor();
		// With levels 0 and 1 saved the next new level would be 2. Delete removes only the highest
		// one, so the code drops to 1 and level 0 stays.
		Assert.Equal("On Create New Level Code = 2", Text("TextNewLevelOnCreate"));
		Do("click ButtonDeleteLastLevel", "frames 4");
		Assert.False(ES2.Exists("dungeonDataFile_alice_1"));
		Assert.True(ES2.Exists("dungeonDataFile_alice_0"));
		Assert.Equal("DungeonCompleteScene", Scene);
		Assert.Equal("On Create New Level Code = 1", Text("TextNewLevelOnCreate"));
	}

	[Fact]
	public void PublishedGamePlaysFromOthersGamesAndUnpublishRemovesIt()
	{
		ES2.Save(new List<string>(DemoLevel), "dungeonDataFile_alice_0");
		OpenEditor();
		Do("click ButtonPublish", "frames 3");
		Assert.Equal("PUBLISH GAME SUCCESS ...", Text("TextMessageOnCommandView"));
		Assert.False(Get<Button>("ButtonPublish").interactable);
		// Publishing copies the level file into the server's es2 folder and turns the publish
		// button off.
		Assert.True(File.Exists(Path.Combine(serverDir, "es2", "dungeonDataFile_alice_0")));

		// bob plays it from the wizard: the files come down and the level starts in play mode
		File.Delete(Path.Combine(dataDir, "dungeonDataFile_alice_0"));
		SetNick("bob");
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayOthersGame", "click ButtonZombiDungeonViewOthers", "frames 3",
			"click gameItemButt_DUZOMBI_0_DungeonCompleteScene_Zombi_alice", "frames 8");
		Assert.Equal("DungeonCompleteScene", Scene);
		Assert.True(DP.isGameForPlay);
		Assert.Equal("alice", Text("TextNickname"));
		Assert.Equal("2", Text("TextEnemiesAlive"));
		// In play mode the editor canvas is disabled while the nick shown is the author's.
		Assert.False(Get<Canvas>("CanvasDevelop").enabled);

		// The editor opens again as alice, so unpublishing acts on her game.
		OpenEditor();
		Do("click ButtonUNPublish", "frames 12");
		Assert.Equal("Done...", Text("TextMessageOnCommandView"));
		Assert.False(File.Exists(Path.Combine(serverDir, "es2", "dungeonDataFile_alice_0")));
		// Unpublish removes both the server file and alice's row from the zombie dungeon table.
		Assert.DoesNotContain("name=alice", File.ReadAllText(Path.Combine(serverDir, "tables", "zombi_dun.txt")));
	}

	[Fact]
	public void AnotherPlayersGameStartsAtItsFirstLevelAfterOwnPlay()
	{
		ES2.Save(new List<string>(DemoLevel), "dungeonDataFile_alice_0");
		OpenEditor();
		Do("click ButtonPublish", "frames 3");
		// bob wins the first of his two levels, goes back to the menu and opens alice's one-level game
		List<string> first = DemoLevel.Select(l => l.Replace("PlayerDamageToApply#40", "PlayerDamageToApply#100")).ToList();
		ES2.Save(first, "dungeonDataFile_bob_0");
		ES2.Save(first, "dungeonDataFile_bob_1");
		SetNick("bob");
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayGame", "click ButtonPlayZombi", "frames 4");
		KillAll();
		Do("wait 1", "click ButtonMenuOnPanelWon", "frames 3", "click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayOthersGame",
			"click ButtonZombiDungeonViewOthers", "frames 3", "click gameItemButt_DUZOMBI_0_DungeonCompleteScene_Zombi_alice", "frames 8");
		// Bob won his own level 0, yet alice's game starts at its level 0 with its own two
		// zombies.
		Assert.Equal("Level : 0", Text("TextCurrentLevelNum"));
		Assert.Equal("2", Text("TextEnemiesAlive"));
	}

	[Fact]
	public void PublishWithNoLevelFails()
	{
		OpenEditor();
		// No level is saved, so there is nothing to publish and the fail message is shown.
		Do("click ButtonPublish", "frames 3");
		Assert.Equal("FAIL To Publish, Try Again...", Text("TextMessageOnCommandView"));
	}

	[Fact]
	public void PlayModePlaysTheLevelsInOrderToAllLevelsDone()
	{
		// the player damage 100 kills at one hit
		List<string> first = DemoLevel.Select(l => l.Replace("PlayerDamageToApply#40", "PlayerDamageToApply#100")).ToList();
		// The second level drops the TYPE#3 zombie line, which leaves one zombie, and lowers the
		// zombie damage from 20 to 5, so the loaded settings can be told apart.
		List<string> second = first.Where(l => !l.Contains("TYPE#3")).Select(l => l.Replace("ZombiDamageToApply#20", "ZombiDamageToApply#5")).ToList();
		ES2.Save(first, "dungeonDataFile_alice_0");
		ES2.Save(second, "dungeonDataFile_alice_1");
		SetNick("alice");
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayGame", "click ButtonPlayZombi", "frames 4");
		Assert.Equal("Level : 0", Text("TextCurrentLevelNum"));
		Assert.Equal(20, DP.zombiDamageToApply);
		// two deaths reported together win the level once
		KillAll();
		Do("wait 1");
		Assert.Equal("Next Level", Find("ButtonRepeatOnPanelWon").transform.Find("Text").GetComponent<Text>().text);
		// Winning level 0 moves the play counter to 1 and labels the repeat button "Next Level".
		Assert.Equal(1, DP.lastlevelPlayedForPlay);
		Do("click ButtonRepeatOnPanelWon", "frames 4");
		Assert.Equal("Level : 1", Text("TextCurrentLevelNum"));
		Assert.Equal("1", Text("TextEnemiesAlive"));
		Assert.Equal(5, DP.zombiDamageToApply);
		KillAll();
		Do("wait 1");
		// After the last of the two levels the big message replaces the next level button, which
		// is hidden.
		Assert.Equal("All Levels Done\n Great!", Text("TextBigMessage"));
		Assert.False(Find("ButtonRepeatOnPanelWon").activeSelf);
		Do("click ButtonMenuOnPanelWon", "frames 3");
		Assert.Equal("MainMenu", Scene);
	}

	// The loader reads the level in four passes (pieces, zombies, the soldier, the settings), so the
	// lines may come in any order; a zombie or the soldier stands on its slot's piece.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheFourPassesReadLinesInAnyOrder(bool reversed)
	{
		List<string> level = new List<string>(DemoLevel);
		if (reversed) level.Reverse();
		else level = level.OrderBy(l => l.Contains("%PROP%") ? 1 : 0).ToList();
		ES2.Save(level, "dungeonDataFile_alice_0");
		OpenEditor();
		Do("click ButtonLoadLevel");
		// Three pieces, two zombies and the soldier make six slots whose names start with
		// propImage.
		Assert.Equal(6, Find("PaneltableGameContainer").GetComponentsInChildren<Slot>().Count(s => s.name.StartsWith("propImage")));
		Assert.Equal("ZOMBI_3", Find("SlotTrak (10)").transform.Find("propImage(10)/propImage(10)").GetComponent<Image>().sprite.name);
		Assert.Equal(20, Get<Slider>("SliderZombiDamageToApply").value);
		Do("click ButtonSaveAndTestLevel");
		Assert.Equal(DemoLevel.OrderBy(l => l), Level("alice", 0).OrderBy(l => l));
	}
}
