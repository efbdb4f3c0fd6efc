// The toy war (BBToyWarGameController in "ToyWar"): create, save and test with its enemies and
// score, load and delete, play mode with the levels in order, others' games with the icon and the
// rating, the navigation, and the level checks and the saved level format.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test reaches ToyWar through the menus and reads levels from ES2 files named
/// "ToyWarSavedDataGeneralInfo_&lt;nick&gt;_&lt;n&gt;".
/// </summary>
public class ToyWarTests : GameTest
{
	public ToyWarTests()
	{
		// These statics outlive scene loads and tests, so play-mode flags, the level number and
		// the rated list are reset here; otherwise an earlier test's play mode or rating would
		// carry over.
		BBStaticDataToyWar.isCurrentGameForPlay = BBStaticDataToyWar.imPlayingLevelsGame = false;
		BBStaticDataToyWar.currentNickName = string.Empty;
		BBStaticDataToyWar.CurrentGameForPlayLevelNumber = 0;
		BBStaticData.listOfRatedGamesToyWar.Clear();
		BBStaticData.tempNumberOfDraggedParts = 0;
	}

	// The editor, reached through the wizard as a player does.
	void OpenEditor(string nick = "alice")
	{
		SetNick(nick);
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonEditGame", "click ButtonEditToyWar", "frames 3");
		// The editor is expected to open in the ToyWar scene.
		Assert.Equal("ToyWar", Scene);
	}

	// A level: the player on 5, a bunny on 7, a tree on 8, passed at a score over 15; then back to an empty editor.
	void CreateLevel(string enemy = "ZomBunny#3", int target = 15)
	{
		// ButtonResetLevel clears the board after Create, so each call adds one level and the next
		// call starts from an empty board.
		Do("drag Player#0 \"SlotTrak (5)\"", "drag " + enemy + " \"SlotTrak (7)\"", "drag Tree#4 \"SlotTrak (8)\"",
			"slide SliderPointToReachForNextlevel " + target, "click ButtonCreateNewLevel", "click ButtonResetLevel", "frames 3");
	}

	static List<string> Level(string nick, int n) { return ES2.LoadList<string>("ToyWarSavedDataGeneralInfo_" + nick + "_" + n); }
	string Text(string name) { return Get<Text>(name).text; }
	/// <summary>
	/// Returns null when the slot holds no card.
	/// </summary>
	string CardOn(int slot) { BBDragHandler card = Find("SlotTrak (" + slot + ")").GetComponentInChildren<BBDragHandler>(); return card == null ? null : card.name; }
	/// <summary>
	/// The voting panel sits inside the player clone's canvas, so it can only be looked up once the
	/// player has spawned.
	/// </summary>
	GameObject Voting() { return Find("Player(Clone)").transform.Find("CanvasBBCommand/PanelVoting").gameObject; }
	/// <summary>
	/// EnemyManager has one component per enemy prefab on the same object; First throws if no
	/// component has that enemy.
	/// </summary>
	EnemyManager Manager(string enemy) { return Find("EnemyManager").GetComponents<EnemyManager>().First(m => m.enemy.name == enemy); }

	[Fact]
	public void CreateSavesTheLayoutAndTheSettings()
	{
		OpenEditor();
		Do("drag Player#0 \"SlotTrak (5)\"", "drag ZomBunny#3 \"SlotTrak (7)\"", "drag Tree#4 \"SlotTrak (8)\"", "slide SliderSpawnTimeBear 7",
			"toggle ToggleWantInfiniteSpawnBunny on", "choose DropDownColorPlayer 2", "slide SliderPointToReachForNextlevel 15", "click ButtonCreateNewLevel");
		List<string> level = Level("alice", 0);
		// 20 setting lines come first, then one line per slot, so a slot's line sits at index 20 +
		// slot: slot 0 at 20, slot 5 at 25.
		Assert.Equal(20 + BBStaticDataToyWar.maxNumberOfSlotToInsertParts, level.Count);
		// The Bear's defaults are DamageTime 10, SpawnNumberTime 10 and TimeAttakTime 1; SpawnTime
		// holds the slid 7.
		Assert.Equal(new[] { "DamageTime$Bear$10", "SpawnNumberTime$Bear$10", "SpawnTime$Bear$7", "TimeAttakTime$Bear$1", "WantInfiniteSpawn$Bear$False" }, level.Take(5));
		Assert.Contains("WantInfiniteSpawn$Bunny$True", level);
		Assert.Equal(new[] { "DamagePerShoot$Player$20", "TimeBetweenBullets$Player$0.15", "Color$Player$2", "toReachForNextLev$Player$15", "CameraHowFar$Player$4",
			"onGamePart$0$NULL$-1" }, level.Skip(15).Take(6));
		// Empty slots are saved as "NULL$-1"; a card such as "ZomBunny#3" is saved as
		// "ZomBunny$3".
		Assert.Equal(new[] { "onGamePart$5$Player$0", "onGamePart$6$NULL$-1", "onGamePart$7$ZomBunny$3", "onGamePart$8$Tree$4" }, level.Skip(25).Take(4));
		Assert.Equal("0", Get<Dropdown>("DropdownLoadLevels").captionText.text);
		Assert.True(Get<Button>("ButtonSaveAndTestLevel").interactable);
		// Infinite spawn for an enemy disables that enemy's spawn-number slider.
		Assert.False(Get<Slider>("SliderSpawnNumberTimeBunny").interactable);
		Assert.Equal("7", Find("SliderSpawnTimeBear").GetComponentInChildren<Text>().text);
	}

	/// <summary>
	/// Each pair lacks a player or an enemy: two enemies, a player with a tree, an enemy with a
	/// rock.
	/// </summary>
	[Theory]
	[InlineData("ZomBunny#3", "ZomBear#2")]
	[InlineData("Player#0", "Tree#4")]
	[InlineData("Hellephant#1", "Rock#5")]
	public void ABoardWithoutAPlayerAndAnEnemyIsRefused(string first, string second)
	{
		OpenEditor();
		Do("drag " + first + " \"SlotTrak (0)\"", "drag " + second + " \"SlotTrak (1)\"", "click ButtonCreateNewLevel");
		Assert.Equal("CAN NOT Create Game, Needs One Player & One Enemy...", Text("TextMessageOnCommandView"));
		Assert.False(ES2.Exists("ToyWarSavedDataGeneralInfo_alice_0"));
		Assert.Empty(Get<Dropdown>("DropdownLoadLevels").options);
		// The refusal disables the button's message component, and no player is spawned.
		Assert.False(Get<BBUIButtonMessageForUUI>("ButtonSaveAndTestLevel").enabled);
		Assert.Null(Find("Player(Clone)"));
	}

	[Fact]
	public void SaveAndTestSpawnsThePlacedEnemiesAndTheScoreMustPassTheTarget()
	{
		OpenEditor();
		Do("drag Player#0 \"SlotTrak (5)\"", "drag ZomBunny#3 \"SlotTrak (7)\"", "drag Tree#4 \"SlotTrak (8)\"", "slide SliderPointToReachForNextlevel 10",
			"click ButtonCreateNewLevel", "click ButtonSaveAndTestLevel");
		Assert.False(Find("CanvasDevelop").activeSelf);
		Assert.False(Find("Main Camera").activeSelf);
		Assert.Single(Engine.Named("Player(Clone)"));
		Assert.True(Find("Player(Clone)").activeInHierarchy);
		// Positions follow the slot on x at ten units a slot: slot 5 gives 50 for the player and
		// slot 7 gives 70 for the bunnies.
		Assert.Equal(new Vector3(50, 0, 0), Find("Player(Clone)").transform.position);
		Assert.Single(Find("Plane (8)").GetComponentsInChildren<MeshRenderer>());
		// the prefab list holds all three enemies; only the placed kind spawns
		Assert.True(Manager("ZomBunny").enabled);
		Assert.False(Manager("ZomBear").enabled);
		Assert.False(Manager("Hellephant").enabled);
		Assert.Equal("By : alice", Text("TextNickNameOnGame"));
		Assert.False(Voting().activeSelf);

		// After 6.1 s of spawning, two bunnies have spawned at the slot 7 spot.
		Do("wait 6.1");
		Assert.Equal(2, Manager("ZomBunny").enemyCounter);
		GameObject[] bunnies = Engine.Named("ZomBunny(Clone)");
		Assert.Equal(2, bunnies.Length);
		Assert.Equal(new Vector3(70, 0, 0), bunnies[0].transform.position);

		// Each Death lowers the counter and adds 10 to the score. A score of 10 does not pass the
		// target of 10; the second death makes it 20, and the level is won.
		Do("send \"ZomBunny(Clone)\" Death", "frames 1");
		Assert.Equal(1, Manager("ZomBunny").enemyCounter);
		Assert.Equal("Score: 10", Text("ScoreText"));
		Assert.False(Find("PanelWon").activeInHierarchy);

		Do("send \"ZomBunny(Clone)\" Death", "frames 1");
		Assert.True(Find("PanelWon").activeInHierarchy);
		// Winning hides the player, removes the manager and leaves no object tagged "enemy".
		Assert.False(Find("Player(Clone)").activeSelf);
		Assert.Null(Find("EnemyManager"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("enemy"));
		// In an editor test the won panel's button returns to the ToyWar editor.
		Do("click ButtonGameOverWONGoToMainMenu", "frames 3");
		Assert.Equal("ToyWar", Scene);
		Assert.True(Find("CanvasDevelop").activeSelf);
	}

	[Fact]
	public void LoadPutsTheCardsAndSettingsBackOnTheBoard()
	{
		OpenEditor();
		Do("toggle ToggleWantInfiniteSpawnHellephant on", "slide SliderCameraHowFar 6.5");
		// Level 0 gets Hellephant, target 40, and the toggle and camera distance set before; level
		// 1 gets a bear and target 15.
		CreateLevel("Hellephant#1", 40);
		CreateLevel("ZomBear#2");
		Assert.Equal("On Create New Level ID : 2", Text("TextNewTrackIDCode"));
		Assert.Equal(new[] { "0", "1" }, Get<Dropdown>("DropdownLoadLevels").options.Select(o => o.text));
		// The reset after each Create leaves slot 5 empty before Load.
		Assert.Null(CardOn(5));

		Do("choose DropdownLoadLevels 0", "click ButtonLoadLevel");
		Assert.Equal("Player#0", CardOn(5));
		Assert.Equal("Hellephant#1", CardOn(7));
		Assert.Equal("Tree#4", CardOn(8));
		Assert.Equal("Untagged", Find("SlotTrak (8)").GetComponentInChildren<BBDragHandler>().tag);
		Assert.Equal(40, Get<Slider>("SliderPointToReachForNextlevel").value);
		Assert.Equal(6.5f, Get<Slider>("SliderCameraHowFar").value);
		Assert.True(Get<Toggle>("ToggleWantInfiniteSpawnHellephant").isOn);
		Assert.False(Get<Slider>("SliderSpawnNumberTimeHellephant").interactable);
		// Loading disables Create and hides the settings panel.
		Assert.False(Get<Button>("ButtonCreateNewLevel").interactable);
		Assert.True(Get<GallaDexUtility.BBUIDragAndHide>("PanelSettings").isHidden);

		Do("click ButtonSaveAndTestLevel");
		// Save and Test from a loaded level spawns the loaded enemy kind.
		Assert.True(Manager("Hellephant").enabled);
		Assert.False(Manager("ZomBunny").enabled);
	}

	[Fact]
	public void NoLevelIsCreatedPastTheTenTheEditorLists()
	{
		OpenEditor();
		// Eleven tries save only levels 0 to 9, and Create is disabled once the tenth exists.
		for (int i = 0; i < 11; i++) CreateLevel();
		Assert.False(ES2.Exists("ToyWarSavedDataGeneralInfo_alice_10"));
		Assert.False(Get<Button>("ButtonCreateNewLevel").interactable);
	}

	[Fact]
	public void DeleteRemovesTheLastLevelUntilNoneIsLeft()
	{
		OpenEditor();
		CreateLevel();
		CreateLevel();
		Do("click ButtonDeleteLastLevel", "frames 3");
		Assert.False(ES2.Exists("ToyWarSavedDataGeneralInfo_alice_1"));
		Assert.True(ES2.Exists("ToyWarSavedDataGeneralInfo_alice_0"));
		Assert.Single(Get<Dropdown>("DropdownLoadLevels").options);
		// The second delete removes level 0; the third finds nothing to delete, and the scene
		// stays ToyWar.
		Do("click ButtonDeleteLastLevel", "frames 3", "click ButtonDeleteLastLevel");
		Assert.False(ES2.Exists("ToyWarSavedDataGeneralInfo_alice_0"));
		Assert.Equal("NOT Found Level To Delete...", Text("TextMessageOnCommandView"));
		Assert.Equal("ToyWar", Scene);
	}

	[Fact]
	public void PlayModePlaysTheLevelsInOrderAndStartsAgainFromTheMainMenu()
	{
		OpenEditor();
		// With a target of 5, a single death worth 10 passes each level.
		CreateLevel("ZomBear#2", 5);
		CreateLevel("Hellephant#1", 5);
		Do("click ButtonMainMenu", "frames 3", "click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayGame", "click ButtonPlayToyWar", "frames 3", "wait 0.6");
		Assert.Equal("ToyWar", Scene);
		// Play mode both disables and deactivates the develop canvas.
		Assert.False(Get<Canvas>("CanvasDevelop").enabled);
		Assert.False(Find("CanvasDevelop").activeSelf);
		Assert.Equal("0", Text("TextCurrentLevelNumber"));
		Assert.False(Voting().activeSelf);
		Assert.True(Manager("ZomBear").enabled);

		// Winning level 0 in play mode sends the won button on to level 1, still in ToyWar.
		Do("wait 3", "send \"ZomBear(Clone)\" Death", "click ButtonGameOverWONGoToMainMenu", "frames 3", "wait 0.6");
		Assert.Equal("ToyWar", Scene);
		Assert.Equal("1", Text("TextCurrentLevelNumber"));
		Assert.True(Manager("Hellephant").enabled);
		Do("wait 3", "send \"Hellephant(Clone)\" Death", "click ButtonGameOverWONGoToMainMenu", "frames 3");
		// After the last level the same button leads to MainMenu and clears imPlayingLevelsGame.
		Assert.Equal("MainMenu", Scene);
		Assert.False(BBStaticDataToyWar.imPlayingLevelsGame);

		// left in the middle: the next game starts at its first level
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayGame", "click ButtonPlayToyWar", "frames 3", "wait 0.6",
			"wait 3", "send \"ZomBear(Clone)\" Death", "click ButtonGameOverWONGoToMainMenu", "frames 3", "wait 0.6", "click ButtonExitOnGameHUD", "frames 3");
		Assert.Equal("MainMenu", Scene);
		// Having left at level 1, the next game starts again at level 0.
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayGame", "click ButtonPlayToyWar", "frames 3", "wait 0.6");
		Assert.Equal("0", Text("TextCurrentLevelNumber"));
	}

	[Fact]
	public void AnotherPlayersGameShowsTheIconAndIsRatedOnce()
	{
		OpenEditor("bob");
		CreateLevel("ZomBunny#3", 5);
		// Bob's two local levels are copied to the server's es2 folder, and his game is registered
		// by posting straight to table.php.
		CreateLevel("ZomBunny#3", 5);
		string es2 = Path.Combine(serverDir, "es2");
		Directory.CreateDirectory(es2);
		foreach (int n in new[] { 0, 1 })
			File.Copy(Path.Combine(dataDir, "ToyWarSavedDataGeneralInfo_bob_" + n), Path.Combine(es2, "ToyWarSavedDataGeneralInfo_bob_" + n));
		// A 4×4 icon, so its width can be checked once it is shown.
		File.WriteAllBytes(Path.Combine(es2, "TOYWAR_gameIcon_bob.png"), new Texture2D(4, 4).EncodeToPNG());
		using (HttpClient http = new HttpClient())
			http.PostAsync(Http("/table.php"), new FormUrlEncodedContent(new Dictionary<string, string> { { "action", "insert" }, { "table", "playerstoywargames" },
				{ "f_name", "bob" }, { "f_gameType", "TOYWAR" }, { "f_levelCode", "0" }, { "f_sceneName", "ToyWar" }, { "f_gameName", "War" } })).Result.EnsureSuccessStatusCode();

		SetNick("carol");
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayOthersGame", "click ButtonToyWarViewOthers", "frames 3",
			"click gameItemButt_TOYWAR_0_ToyWar_War_bob", "frames 15", "wait 0.6");
		Assert.Equal("ToyWar", Scene);
		Assert.Equal("By : bob", Text("TextNickNameOnGame"));
		RawImage icon = Get<RawImage>("RawImagePersonalIcon");
		Assert.True(icon.enabled);
		Assert.Equal(4, icon.texture.width);
		// Voting is offered here, in another player's game, unlike the editor test and own play
		// mode seen above.
		Assert.True(Voting().activeInHierarchy);

		Do("click ButtonRating_4", "frames 2");
		Assert.False(Voting().activeSelf);
		// The rated nick is stored, so the panel is not offered again on level 1.
		Assert.Contains("bob", BBStaticData.listOfRatedGamesToyWar);
		Do("wait 3", "send \"ZomBunny(Clone)\" Death", "click ButtonGameOverWONGoToMainMenu", "frames 3", "wait 0.6");
		Assert.Equal("1", Text("TextCurrentLevelNumber"));
		Assert.False(Voting().activeSelf);
		string votes = File.ReadAllText(Path.Combine(serverDir, "tables", "ratings.txt"));
		// Exactly one rating line for bob, holding the value 4.
		Assert.Single(votes.Split('\n'), l => l.Contains("nick=bob"));
		Assert.Contains("value=4", votes);
	}

	/// <summary>
	/// Exiting an editor test returns to ToyWar, while exiting play mode goes to MainMenu.
	/// </summary>
	[Theory]
	[InlineData(false, "ToyWar")]
	[InlineData(true, "MainMenu")]
	public void ExitFromTheGameGoesBackThroughLoading(bool forPlay, string scene)
	{
		OpenEditor();
		CreateLevel();
		if (forPlay) {
			Do("click ButtonMainMenu", "frames 3", "click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayGame", "click ButtonPlayToyWar", "frames 3", "wait 0.6");
		} else {
			Do("choose DropdownLoadLevels 0", "click ButtonLoadLevel", "click ButtonSaveAndTestLevel");
		}
		Do("click ButtonExitOnGameHUD");
		// Exit first opens "loading" with sceneToLoad set; the target scene follows a few frames
		// later.
		Assert.Equal("loading", Scene);
		Assert.Equal(scene, BBStaticData.sceneToLoad);
		Do("frames 3");
		Assert.Equal(scene, Scene);
	}

	[Fact]
	public void AnUnknownSettingInALevelIsSkipped()
	{
		SetNick("alice");
		// "Speed" is an unknown key and "Robot" an unknown enemy; both lines are skipped, while
		// the Bear line and both cards still load.
		ES2.Save(new List<string> { "Speed$Player$9", "DamageTime$Robot$5", "DamageTime$Bear$44", "onGamePart$2$Player$0", "onGamePart$3$ZomBear$2" },
			"ToyWarSavedDataGeneralInfo_alice_0");
		Start();
		// Load without a choice uses the dropdown's first entry, level 0.
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonEditGame", "click ButtonEditToyWar", "frames 3", "click ButtonLoadLevel");
		Assert.Equal(44, Get<Slider>("SliderDamageTimeBear").value);
		Assert.Equal("Player#0", CardOn(2));
		Assert.Equal("ZomBear#2", CardOn(3));
		Assert.True(Get<Button>("ButtonSaveAndTestLevel").interactable);
	}

	/// <summary>
	/// Builds a server URL from the GAME_SERVER variable.
	/// </summary>
	string Http(string path) { return System.Environment.GetEnvironmentVariable("GAME_SERVER") + path; }
}
