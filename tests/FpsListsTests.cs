// The FPS games scene "LoadPlayGame": create a game, list, edit and delete your games; the
// published and built games lists, ratings, and the download and play of another player's game.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FpsListsTests : GameTest
{
	// A row of the server's games table, as BBStaticData.insertNewGame writes it.
	static string Row(string nick, string game, int level, string multilevel = "0", string extra = "")
	{
		return "name=" + nick + "&gameType=FPS&country=IT&gameIcon=NULL&description=A+long+description&sceneName=FPSScene0&levelCode=" + level
			+ "&uniqueId=U1&gameName=" + game + "&userIcon=2&es2FileIdentifier=completeBuildNamesList_" + nick + "&isMultilevel=" + multilevel
			+ "&isBuilded=0&isPublished=0" + extra + "\n";
	}

	/// <summary>
	/// Writes all the given rows as the whole players' games table, so each test starts from
	/// exactly these rows.
	/// </summary>
	void Rows(params string[] rows) { ServerFile("tables/playersgames.txt", string.Concat(rows)); }

	/// <summary>
	/// Gives "" when the table file does not exist, so a test where nothing was stored can compare
	/// with "".
	/// </summary>
	string ServerRows { get { string f = Path.Combine(serverDir, "tables", "playersgames.txt"); return File.Exists(f) ? File.ReadAllText(f) : ""; } }

	// From the main menu through "loading" to LoadPlayGame.
	void OpenGames(string nick = "alice")
	{
		SetNick(nick);
		Start();
		Do("click ButtonClassicMenu", "click ButtonManageGames", "frames 3");
		Assert.Equal("LoadPlayGame", Scene);
	}

	void Create(string name, string description, int icon = 0)
	{
		// The icon index is chosen in the dropdown, and the create test then finds it stored as
		// userIcon (3 gives userIcon=3).
		Do("click ButtonCreateNewGameFPS", "frames 2", "choose DropdownYourIcon " + icon, "type InputFieldGameName " + name, "type InputFieldGameDescription " + description, "click ButtonCreateGame", "frames 3");
	}

	string Info { get { return Get<Text>("TextMessageInfo").text; } }

	[Fact]
	public void CreateStoresTheGameAndStartsTheEditor()
	{
		OpenGames();
		// The description is quoted so that its spaces stay in one typed value; the stored row has
		// '+' for each space and no quotes.
		Create("Castle", "\"A castle full of enemies\"", 3);
		Assert.Equal("SUCCESS New Game Created...", Info);
		// The created row carries country US, while rows made by Row carry IT.
		Assert.Contains("name=alice&gameType=FPS&country=US&gameIcon=NULL&description=A+castle+full+of+enemies&sceneName=FPSScene0&levelCode=0", ServerRows);
		Assert.Contains("gameName=Castle&userIcon=3&es2FileIdentifier=completeBuildNamesList_alice&isMultilevel=0", ServerRows);
		// After a successful create the create button is hidden and the start edit button leads to
		// the editor with the new game's scene, name, nick and level 0.
		Assert.False(Find("ButtonCreateGame").activeInHierarchy);
		Do("click ButtonStartEdit", "frames 2");
		Assert.Equal("FPSScene0", BBStaticData.sceneToLoad);
		Assert.Equal("FPSScene0", BBStaticData.currentScenename);
		Assert.Equal("Castle", BBStaticData.currentGameName);
		Assert.Equal("alice", BBStaticData.currentPlayerNick);
		Assert.Equal(0, BBStaticData.creatinglevelCode);
		Assert.Contains("Loading scene : FPSScene0", Printed);
	}

	[Theory]
	[InlineData("Gm", "\"A castle full of enemies\"", "[ERROR] > Game Name Is Too Short Min 3 Characters...")]
	[InlineData("Castle", "Short", "[ERROR] > Game Description Is Too Short Min 10 Characters...")]
	public void ATooShortFieldStoresNothingAndCanBeMended(string name, string description, string error)
	{
		OpenGames();
		Create(name, description);
		Assert.Equal(error, Info);
		// A rejected form writes nothing to the table, and fixing the fields lets the same form
		// succeed.
		Assert.Equal("", ServerRows);
		Do("type InputFieldGameName Castle", "type InputFieldGameDescription \"A castle full of enemies\"", "click ButtonCreateGame", "frames 3");
		Assert.Equal("SUCCESS New Game Created...", Info);
	}

	[Fact]
	public void AFailedInsertAsksForARetry()
	{
		OpenGames();
		// With the server stopped the insert fails, yet the create button stays on, so the same
		// click works once the server is back.
		StopServer();
		Create("Castle", "\"A castle full of enemies\"");
		Assert.Equal("CREATE GAME FAIL Try Again...", Info);
		Assert.True(Get<Button>("ButtonCreateGame").interactable);
		StartServer();
		Do("click ButtonCreateGame", "frames 3");
		Assert.Equal("SUCCESS New Game Created...", Info);
	}

	[Fact]
	public void ATakenNickCanBeChangedForARetry()
	{
		// Bob is already in the nicknames table; the start panel's "no" path leaves the nick field
		// to be typed in the create form.
		ServerFile("tables/nicknames.txt", "name=bob&country=IT\n");
		Start();
		Do("click ButtonNewStartPanelNO", "click ButtonClassicMenu", "click ButtonManageGames", "frames 3", "click ButtonCreateNewGameFPS", "frames 2", "type InputFieldGameNickName bob");
		Create("Castle", "\"A castle full of enemies\"");
		Assert.Equal("[ERROR] > NickName Already Exisits Please Change It...", Info);
		Do("type InputFieldGameNickName zed", "click ButtonCreateGame", "frames 3");
		Assert.Equal("SUCCESS New Game Created...", Info);
	}

	// A multilevel game of another kind neither opens a new level of this kind nor lends its name.
	[Fact]
	public void OnlyGamesOfThisKindLockTheForm()
	{
		// Alice's multilevel TOYWAR game does not count here; only her single-level FPS Castle
		// locks the form and fills in its name.
		Rows(Row("alice", "Castle", 0), Row("alice", "Soldiers", 0, "1").Replace("gameType=FPS", "gameType=TOYWAR"));
		OpenGames();
		Do("click ButtonCreateNewGameFPS", "frames 2");
		Assert.Equal("Not Multi Level Game Max One Level Allowed! You Can Delete And Create New One...", Info);
		Assert.Equal("Castle", Get<InputField>("InputFieldGameName").text);
	}

	// The next level code and the locks the player's saved games put on the form.
	[Theory]
	[InlineData("0", new[] { 0 }, false, "Not Multi Level Game Max One Level Allowed! You Can Delete And Create New One...", null)]
	[InlineData("1", new[] { 0, 2 }, true, "", "3")]
	[InlineData("1", new[] { 0, 6 }, false, "Max Levels Allowed is : 6", null)]
	public void SavedGamesSetTheNextLevel(string multilevel, int[] levels, bool open, string info, string code)
	{
		// A single-level game with level 0 allows no more levels. A multilevel game with levels 0
		// and 2 opens level 3, one above the highest and not the count of levels. A multilevel
		// game with a level 6 has reached the maximum.
		Rows(levels.Select(l => Row("alice", "Castle", l, multilevel)).ToArray());
		OpenGames();
		Do("click ButtonCreateNewGameFPS", "frames 2");
		Assert.Equal(info, Info);
		Assert.Equal(open, Get<Button>("ButtonCreateGame").interactable);
		Assert.Equal("Castle", Get<InputField>("InputFieldGameName").text);
		Assert.False(Get<InputField>("InputFieldGameName").interactable);
		if (!open) return;
		Assert.Equal(code, Get<InputField>("InputGameLevelCode").text);
		Assert.Equal("Create New Level", Find("ButtonCreateGame").GetComponentInChildren<Text>().text);
		Assert.True(Get<Toggle>("ToggleIsMultilevel").isOn);
		Do("click ButtonCreateGame", "frames 3");
		// The new row gets levelCode=3, and PlayerPrefs keep 3 as the highest level and 1 as the
		// multilevel flag.
		Assert.Contains("levelCode=3&uniqueId=", ServerRows);
		Assert.Equal(3, PlayerPrefs.GetInt("multilevelMaxLev"));
		Assert.Equal(1, PlayerPrefs.GetInt("isMultilevelGame"));
	}

	[Fact]
	public void TheListShowsYourGamesOnly()
	{
		Rows(Row("alice", "Castle", 0), Row("bob", "Desert", 0), Row("alice", "Tower", 1, "1"));
		OpenGames();
		Do("click ButtonEditExsistingGameFPS", "frames 2", "show");
		// Tower is multilevel, so its text gets the "- Multilevel -" suffix and its item name an
		// "M" prefix; bob's Desert is not listed for alice.
		Assert.Contains("TextOnPanel: Castle By: alice Type : FPS Level : 0", Printed);
		Assert.Contains("TextOnPanel: Tower By: alice Type : FPS Level : 1 - Multilevel -", Printed);
		// Item names are gameItemButt_<type>_<level>_<scene>_<game>_<nick>, which lets tests click
		// a game by name.
		Assert.NotNull(Find("gameItemButt_FPS_0_FPSScene0_Castle_alice"));
		Assert.NotNull(Find("MgameItemButt_FPS_1_FPSScene0_Tower_alice"));
		Assert.DoesNotContain("Desert", Printed);
		Assert.Equal("", Get<Text>("TextAlertDeleteGameResult").text);
	}

	[Fact]
	public void WithNoGamesTheListSaysSo()
	{
		Rows(Row("bob", "Desert", 0));
		OpenGames();
		Do("click ButtonEditExsistingGameFPS", "frames 2");
		Assert.Equal("No Data Found...", Get<Text>("TextAlertDeleteGameResult").text);
		Assert.Empty(GameObject.FindGameObjectsWithTag("scrollViewItem"));
	}

	[Fact]
	public void AnItemOpensItsGameInTheEditor()
	{
		Rows(Row("alice", "Tower", 4, "1"));
		OpenGames();
		Do("click ButtonEditExsistingGameFPS", "frames 2", "click MgameItemButt_FPS_4_FPSScene0_Tower_alice", "frames 2");
		Assert.Equal("FPSScene0", BBStaticData.sceneToLoad);
		Assert.Equal("FPSScene0", BBStaticData.currentScenename);
		// The level code 4 comes from the clicked item and is passed on as the level being
		// created.
		Assert.Equal(4, BBStaticData.creatinglevelCode);
		Assert.Equal("Tower", BBStaticData.currentGameName);
		Assert.Equal("alice", BBStaticData.currentPlayerNick);
		Assert.Contains("Loading scene : FPSScene0", Printed);
	}

	/// <summary>
	/// Builds each local file name of a level by joining every prefix in gameFileNamePrefixList
	/// with _FPSScene0_FPS_&lt;level&gt;_Castle_alice.
	/// </summary>
	static List<string> LevelFiles(string level) { return BBStaticData.gameFileNamePrefixList.Select(p => p + "_FPSScene0_FPS_" + level + "_Castle_alice").ToList(); }

	[Theory]
	[InlineData("0", "gameItemButt_FPS_1_FPSScene0_Castle_alice")]
	[InlineData("1", "MgameItemButt_FPS_1_FPSScene0_Castle_alice")]
	public void DeleteRemovesTheRowsAndTheLocalFiles(string multilevel, string item)
	{
		Rows(Row("alice", "Castle", 0, multilevel), Row("alice", "Castle", 1, multilevel), Row("alice", "Other", 0));
		OpenGames();
		// Local files for both Castle levels and alice's personal images list are saved first, so
		// the test can see which of them delete removes.
		foreach (string f in LevelFiles("0").Concat(LevelFiles("1")).Concat(new[] { "alice_listOfPersonalImages" })) ES2.Save(new List<string> { "x" }, f);
		Do("click ButtonEditExsistingGameFPS", "frames 2", "toggle ToggleDelete on", "click " + item);
		Assert.True(Find("AlertDeletingGame").activeInHierarchy);
		Assert.Equal(item, Get<Text>("TextDeletingData").text);
		// While the delete alert is open the other items' buttons are off; in the single-level
		// case they come back on afterwards.
		Assert.False(Find("gameItemButt_FPS_0_FPSScene0_Other_alice").GetComponentInChildren<Button>().interactable);
		Do("click ButtonAlertDeletingGame", "frames 2");
		Assert.Equal("Delete Game Success", Get<Text>("TextAlertDeleteGameResult").text);
		Assert.False(Find("AlertDeletingGame").activeInHierarchy);
		Assert.Null(Find(item));
		if (multilevel == "0") Assert.True(Find("gameItemButt_FPS_0_FPSScene0_Other_alice").GetComponentInChildren<Button>().interactable);
		Assert.DoesNotContain("levelCode=1", ServerRows);
		Assert.Contains("gameName=Other", ServerRows);
		// Deleting a level of a multilevel game removes every Castle row and the level 0 files
		// too. In the single-level case only level 1's row and files go and level 0 stays.
		Assert.Equal(multilevel == "1", !ServerRows.Contains("gameName=Castle"));
		Assert.All(LevelFiles("1"), f => Assert.False(ES2.Exists(f)));
		Assert.Equal(multilevel == "1", LevelFiles("0").All(f => !ES2.Exists(f)));
		// The personal images list is removed in both cases.
		Assert.False(ES2.Exists("alice_listOfPersonalImages"));
	}

	[Fact]
	public void AFailedDeleteSaysSoAndKeepsTheFiles()
	{
		Rows(Row("alice", "Castle", 0));
		OpenGames();
		LevelFiles("0").ForEach(f => ES2.Save(new List<string> { "x" }, f));
		Do("click ButtonEditExsistingGameFPS", "frames 2", "toggle ToggleDelete on", "click gameItemButt_FPS_0_FPSScene0_Castle_alice");
		// The server is stopped between opening the alert and confirming it, so the delete fails;
		// the result text turns red and no file or row is removed.
		StopServer();
		Do("click ButtonAlertDeletingGame", "frames 2");
		StartServer();
		Assert.Equal("Delete Game Fail...", Get<Text>("TextAlertDeleteGameResult").text);
		Assert.Equal(Color.red, Get<Text>("TextAlertDeleteGameResult").color);
		Assert.All(LevelFiles("0"), f => Assert.True(ES2.Exists(f)));
		Assert.Contains("gameName=Castle", ServerRows);
	}

	// ---------------------------------------------------------------- sharing

	const string Es2Url = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=";
	/// <summary>
	/// The lines of one saved FPS level. After download they are split by prefix into separate
	/// local lists for buildings, enemies, player and general settings.
	/// </summary>
	static readonly string[] DesertLevel = { "isMultilevelGame#0#0", "_general_enemyBulletDamage#5", "_Building_code#3#red#01", "_enemy_tank_code#2#green#10", "_player_code#1#deagle#red#200", "_nickname#bob" };

	/// <summary>
	/// Drains an enumerator by calling MoveNext until it ends, so an upload or download runs to
	/// completion inside the test without frames passing.
	/// </summary>
	static void Run(System.Collections.IEnumerator e) { while (e.MoveNext()) { } }

	// A published level: its row and its file, uploaded through ES2.php as the editor does.
	static string Published(string nick, string game, int level, string multilevel, params string[] lines)
	{
		// The file is named published_<nick>_<game>_<level>_FPS_FPSScene0 and is uploaded only
		// when lines are given. A row made without lines points to a file the server does not
		// have, which the 404 and missing level tests rely on.
		string file = "published_" + nick + "_" + game + "_" + level + "_FPS_FPSScene0";
		if (lines.Length > 0) Run(new ES2Web(Es2Url + file + "&tag=" + file).Upload(lines.ToList()));
		// The row's file identifier is switched to the published file and both the build and
		// publish flags are set to 1.
		return Row(nick, game, level, multilevel).Replace("completeBuildNamesList_" + nick, file).Replace("isBuilded=0&isPublished=0", "isBuilded=1&isPublished=1");
	}

	/// <summary>
	/// Editor commands are typed into the message field and sent with Return.
	/// </summary>
	void Type(string command) { Do("type InputFieldSendMessage \"" + command + "\"", "key Return"); }
	/// <summary>
	/// Reads the ten receive log fields, index 0 first.
	/// </summary>
	string[] Log { get { return Enumerable.Range(0, 10).Select(i => Get<Text>("TextReceiveLog_" + i).text).ToArray(); } }
	/// <summary>
	/// Server file names are escaped because they contain '#', for example the personal image
	/// names.
	/// </summary>
	string ServerFilePath(string name) { return Path.Combine(serverDir, "es2", System.Uri.EscapeDataString(name)); }

	[Fact]
	public void PublishUploadsTheLevelAndItsImagesAndUnpublishTakesItBack()
	{
		OpenGames("erin");
		Create("Fort", "\"A fort full of enemies\"");
		Do("click ButtonStartEdit", "frames 5");
		foreach (string c in new[] { "create building 5 red", "create enemy tank 2 green 10", "set player 2 deagle green 300", "build game" }) Type(c);
		// A personal image for slot 3 is saved locally, so publishing has an image to upload along
		// with the level.
		ES2.SaveImage(new Texture2D(4, 4), "erin#PersImgId#tmpPersonalImage#3.png");
		Do("frames 5", "click ButtonOpenPanelGeneralSettings", "click ButtonPublishGame", "wait 2");
		Assert.Contains("[SUCCESS]Game Published...", Log);
		Assert.Contains("[SUCCESS]Done... : erin#PersImgId#tmpPersonalImage#3.png", Log);
		Assert.Contains("es2FileIdentifier=published_erin_Fort_0_FPS_FPSScene0&isMultilevel=0&isBuilded=1&isPublished=1", ServerRows);
		Assert.True(File.Exists(ServerFilePath("erin#PersImgId#tmpPersonalImage#3.png")));
		// the ES2 round trip: uploaded list, downloaded, saved, loaded
		ES2Web web = new ES2Web(Es2Url + "published_erin_Fort_0_FPS_FPSScene0");
		Run(web.Download());
		// The downloaded list is saved under "copy" and must equal the published list, enemy line
		// included.
		web.SaveToFile("copy");
		Assert.Equal(ES2.LoadList<string>("published_erin_Fort_0_FPS_FPSScene0"), ES2.LoadList<string>("copy"));
		Assert.Contains("_enemy_tank_code#2#green#10", ES2.LoadList<string>("copy"));
		Do("click ButtonOpenPanelGeneralSettings", "click ButtonUNPublishGame", "frames 3");
		// Unpublish clears the file identifier and the publish flag but keeps isBuilded=1.
		Assert.Contains("es2FileIdentifier=&isMultilevel=0&isBuilded=1&isPublished=0", ServerRows);
	}

	// Level 1 of erin's multilevel game Fort (level 0 on the server, never built) is built, then
	// published from the editor opened again: level 0 is refused, level 1 goes up.
	[Fact]
	public void PublishSaysWhichLevelHasNoBuild()
	{
		Rows(Row("erin", "Fort", 0, "1"));
		OpenGames("erin");
		// Fort is multilevel with level 0 on the server, so create opens level 1, which is then
		// built.
		Do("click ButtonCreateNewGameFPS", "frames 2", "click ButtonCreateGame", "frames 3", "click ButtonStartEdit", "frames 5");
		foreach (string c in new[] { "create building 5 red", "create enemy tank 2 green 10", "set player 2 deagle green 300", "build game" }) Type(c);
		Do("frames 5", "key Escape", "frames 3", "click ButtonClassicMenu", "click ButtonManageGames", "frames 3",
			"click ButtonEditExsistingGameFPS", "frames 2", "click MgameItemButt_FPS_1_FPSScene0_Fort_erin", "frames 5");
		Type("publish apply");
		Do("wait 1");
		// Both outcomes land in the first two log slots: one level goes up, while the level
		// without a build is refused for having no enemy.
		Assert.Equal(new[] { "[SUCCESS]Game Published...", "[ERROR]Game NOT Published... No Enemy Found" }, Log.Take(2));
		// Only the level 1 row gets the published identifier, and no file for level 0 reaches the
		// server.
		Assert.Contains("es2FileIdentifier=published_erin_Fort_1_FPS_FPSScene0", ServerRows.Split('\n').Single(r => r.Contains("levelCode=1")));
		Assert.False(File.Exists(ServerFilePath("published_erin_Fort_0_FPS_FPSScene0")));
	}

	// Level 1 of a new multilevel game, published in its editor's first opening, takes its own builds.
	[Fact]
	public void PublishFromALevelsFirstOpeningTakesThatLevelsBuilds()
	{
		OpenGames();
		// Level 0 of the new multilevel game "war" is built with building 56; level 1 is then
		// created, built with building 10 and published in its first opening.
		Do("click ButtonCreateNewGameFPS", "frames 2", "toggle ToggleIsMultilevel on", "type InputFieldGameName war", "type InputFieldGameDescription \"a war game for all\"",
			"click ButtonCreateGame", "frames 3", "click ButtonStartEdit", "frames 5");
		foreach (string c in new[] { "create building 56 red", "create enemy 3 rifle blue walk", "create enemy tank 2 green 10", "build game" }) Type(c);
		Do("frames 5", "key Escape", "frames 3", "click ButtonClassicMenu", "click ButtonManageGames", "frames 3",
			"click ButtonCreateNewGameFPS", "frames 2", "click ButtonCreateGame", "frames 3", "click ButtonStartEdit", "frames 5");
		foreach (string c in new[] { "create building 10 red", "create enemy 4 rifle blue walk", "create enemy helicopter 2 green 10", "build game", "publish apply" }) Type(c);
		Do("wait 2");
		List<string> published = ES2.LoadList<string>("published_alice_war_1_FPS_FPSScene0");
		Assert.Contains("_Building_code#10#red#01", published);
		// The published level 1 file holds building 10 and not level 0's building 56.
		Assert.DoesNotContain("_Building_code#56#red#01", published);
		Assert.True(File.Exists(ServerFilePath("published_alice_war_1_FPS_FPSScene0")));
	}

	void AllGames(string filter = null)
	{
		OpenGames();
		Do("click ButtonDownloadOtherGame");
		// With a filter, the nick filter toggle is switched on and the text typed before the data
		// are fetched.
		if (filter != null) Do("toggle ToggleFilterUserName on", "type InputFieldFilterUserName " + filter);
		Do("click ButtonGetData", "frames 3");
	}

	[Fact]
	public void AllGamesListsThePublishedOnesWithFlagAndAvatar()
	{
		Rows(Published("bob", "Desert", 0, "0"), Published("carol", "Tower", 0, "1"), Published("carol", "Tower", 1, "1"),
			Published("alice", "Castle", 0, "0"), Row("dave", "Draft", 0));
		AllGames();
		// Dave's unbuilt draft is absent and carol's two Tower levels show as one multilevel item,
		// so four published rows give three items in this order.
		Assert.Equal(new[] { "MgameItemButt_FPS_0_FPSScene0_Tower_carol", "gameItemButt_FPS_0_FPSScene0_Desert_bob", "gameItemButt_FPS_0_FPSScene0_Castle_alice" },
			GameObject.FindGameObjectsWithTag("scrollViewItem").Select(g => g.name));
		GameObject bob = Find("gameItemButt_FPS_0_FPSScene0_Desert_bob");
		Assert.Equal("Desert By: bob Type : FPS Level : 0", bob.transform.Find("TextOnPanel").GetComponent<Text>().text);
		// The flag comes from the row's country IT and the avatar from its user icon 2.
		Assert.Equal("flag_IT", bob.transform.Find("ImageCountry").GetComponent<RawImage>().texture.name);
		Assert.Equal("playerAvatar_2", bob.transform.Find("ImageGameIcon").GetComponent<RawImage>().texture.name);
		Assert.Equal("Tower By: carol Type : FPS Level : Multilevel", Find("MgameItemButt_FPS_0_FPSScene0_Tower_carol").transform.Find("TextOnPanel").GetComponent<Text>().text);
		Button own = Find("gameItemButt_FPS_0_FPSScene0_Castle_alice").GetComponentInChildren<Button>();
		Assert.Equal("Your", own.GetComponentInChildren<Text>().text);
		// Alice's own game is labelled "Your" and cannot be downloaded; the fetch button is off
		// after fetching.
		Assert.False(own.interactable);
		Assert.False(Get<Button>("ButtonGetData").interactable);
		// The filtered list keeps all four published rows, both Tower levels included, although
		// only three items are shown.
		Assert.Equal(4, Get<BBLoadGamesController>("LoadGamesController").allGamesFilteredList.Count);
	}

	[Theory]
	[InlineData("bo", new[] { "Tower", "Desert" })]
	[InlineData("zz", new[] { "Tower" })]
	public void TheNickFilterLeavesMultilevelGamesIn(string filter, string[] games)
	{
		Rows(Published("bob", "Desert", 0, "0"), Published("carol", "Tower", 0, "1"), Published("alice", "Castle", 0, "0"));
		AllGames(filter);
		// Index 4 of the split name is the game, for example "Desert" in
		// gameItemButt_FPS_0_FPSScene0_Desert_bob. "bo" keeps bob's Desert and drops alice's
		// Castle, "zz" drops both, and multilevel Tower stays in either case.
		Assert.Equal(games, GameObject.FindGameObjectsWithTag("scrollViewItem").Select(g => g.name.Split('_')[4]));
		// The filtered list holds the same games in the reverse of the shown order.
		Assert.Equal(games.Reverse(), Get<BBLoadGamesController>("LoadGamesController").allGamesFilteredList.Select(r => r.gameName));
	}

	[Fact]
	public void AnotherPlayersGameIsDownloadedAndPlayed()
	{
		Rows(Published("bob", "Desert", 0, "0", DesertLevel));
		// A personal image for bob's slot 1 is uploaded, so the download must bring it along with
		// the level.
		Run(new ES2Web(Es2Url + "bob#PersImgId#tmpPersonalImage#1.png").UploadImage(new Texture2D(8, 8)));
		AllGames();
		Do("click gameItemButt_FPS_0_FPSScene0_Desert_bob", "frames 2");
		// During the download the loading background is shown and the download buttons are hidden.
		Assert.True(Find("ImageLoadingBackGround").activeInHierarchy);
		Assert.False(Find("ButtonsOnDownloadGame").activeInHierarchy);
		Do("frames 12");
		const string id = "_FPSScene0_FPS_0_Desert_bob";
		Assert.Equal(new[] { "_Building_code#3#red#01" }, ES2.LoadList<string>("bulildingList_" + id));
		Assert.Equal(new[] { "_enemy_tank_code#2#green#10" }, ES2.LoadList<string>("enemyList_" + id));
		Assert.Equal("_player_code#1#deagle#red#200", ES2.Load<string>("playerData_" + id));
		// The general settings list holds the bullet damage before the multilevel line, the
		// reverse of their order in the file.
		Assert.Equal(new[] { "_general_enemyBulletDamage#5", "isMultilevelGame#0#0" }, ES2.LoadList<string>("generalSettingsList_" + id));
		Assert.True(ES2.Exists("bob#PersImgId#tmpPersonalImage#1.png"));
		Assert.True(BBStaticData.playingOtherGame && BBStaticData.currentGameIsForPlay);
		Assert.Equal("bob", BBStaticData.currentPlayerNick);
		Assert.Equal("Desert", BBStaticData.currentGameName);
		Do("frames 5");
		Assert.Equal("FPSScene0", Scene);
		Assert.True(Get<MeshRenderer>("_Building_code#3").enabled);
		// the billboard of slot 1 shows the picture downloaded with the game
		Assert.Equal(8, Find("_Billboard_code#1").transform.Find("_image_1").GetComponent<MeshRenderer>().material.mainTexture.width);
	}

	[Fact]
	public void AMultilevelGameDownloadsEveryLevel()
	{
		Rows(Published("carol", "Tower", 0, "1", "isMultilevelGame#1#1", "_Building_code#4#red#01", "_enemy_tank_code#2#green#10", "_player_code#1#deagle#red#200"),
			Published("carol", "Tower", 1, "1", "isMultilevelGame#1#1", "_Building_code#7#red#01", "_enemy_tank_code#3#green#10", "_player_code#1#deagle#red#200"));
		AllGames();
		Do("click MgameItemButt_FPS_0_FPSScene0_Tower_carol", "frames 20");
		Assert.Equal(new[] { "_Building_code#7#red#01" }, ES2.LoadList<string>("bulildingList__FPSScene0_FPS_1_Tower_carol"));
		Assert.Equal(new[] { "_Building_code#4#red#01" }, ES2.LoadList<string>("bulildingList__FPSScene0_FPS_0_Tower_carol"));
		// Both levels come down and play starts on level 0, so only level 0's building 4 is shown.
		Assert.Equal(2, BBStaticData.numberOfLevelsOnPlayOtherGame);
		Assert.Equal("FPSScene0", Scene);
		Assert.Equal(1, BBStaticData.currentMultilevelTotalLevels);
		Assert.True(Get<MeshRenderer>("_Building_code#4").enabled);
		Assert.False(Get<MeshRenderer>("_Building_code#7").enabled);
	}

	[Fact]
	public void AMissingFileReportsTheDownloadError()
	{
		Rows(Published("bob", "Desert", 0, "0"));
		AllGames();
		Do("click gameItemButt_FPS_0_FPSScene0_Desert_bob", "frames 15");
		// The row has no file on the server, so the download gets a 404, shows the fail text,
		// saves nothing and stays in the games scene.
		Assert.Contains("Error: 404:404 Not Found", Printed);
		Assert.Equal("Download Game Fail...", Get<Text>("TextAlertDeleteGameResult").text);
		Assert.False(ES2.Exists("published_bob_Desert_0_FPS_FPSScene0"));
		Assert.False(ES2.Exists("enemyList__FPSScene0_FPS_0_Desert_bob"));
		Assert.Equal("LoadPlayGame", Scene);
	}

	// A level missing on the server stops its game's download; the next game starts once, on all its levels.
	[Fact]
	public void AGameStartsOnceAllItsLevelsAreIn()
	{
		string[] level = { "isMultilevelGame#1#2", "_enemy_tank_code#2#green#10", "_player_code#1#deagle#red#200" };
		Rows(Published("carol", "Tower", 0, "1", level), Published("carol", "Tower", 1, "1"),
			Published("dave", "Keep", 0, "1", level), Published("dave", "Keep", 1, "1", level), Published("dave", "Keep", 2, "1", level));
		AllGames();
		// Tower's level 1 has no file, so nothing of Tower is saved, not even level 0, and the
		// loading background goes away again.
		Do("click MgameItemButt_FPS_0_FPSScene0_Tower_carol", "frames 15");
		Assert.Equal("LoadPlayGame", Scene);
		Assert.False(Find("ImageLoadingBackGround").activeInHierarchy);
		Assert.False(ES2.Exists("enemyList__FPSScene0_FPS_0_Tower_carol"));
		Do("click MgameItemButt_FPS_0_FPSScene0_Keep_dave", "frames 20");
		// Keep has all three levels, so "DONE READY TO GO" is printed exactly once and play
		// starts.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Printed, "DONE READY TO GO"));
		Assert.Equal(3, BBStaticData.numberOfLevelsOnPlayOtherGame);
		Assert.Equal("FPSScene0", Scene);
	}

	// The built games of every player, played from the main menu or from the games scene.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ABuiltGameIsPlayedLocally(bool fromGamesScene)
	{
		// Tower's two levels and Castle's level 2 are built; dave's draft is not built and is
		// never listed.
		Rows(Published("carol", "Tower", 0, "1"), Published("carol", "Tower", 1, "1"), Published("alice", "Castle", 2, "0"), Row("dave", "Draft", 0));
		if (fromGamesScene) OpenGames(); else { SetNick("alice"); Start(); Do("click ButtonClassicMenu"); }
		Do("click ButtonPlayLocalgame", "frames 3");
		string[] items = GameObject.FindGameObjectsWithTag("scrollViewItem").Select(g => g.name).ToArray();
		// The games scene lists Tower 0, Tower 1 and Castle, three items; the main menu folds
		// Tower into one "M" item, two items.
		Assert.Equal(fromGamesScene ? 3 : 2, items.Length);
		// the main menu shows a multilevel game once, the games scene each of its levels
		Assert.Contains(fromGamesScene ? "gameItemButt_FPS_1_FPSScene0_Tower_carol" : "MgameItemButt_FPS_0_FPSScene0_Tower_carol", items);
		Assert.Equal("Play", Find("gameItemButt_FPS_2_FPSScene0_Castle_alice").GetComponentInChildren<Text>().text);
		Do("click gameItemButt_FPS_2_FPSScene0_Castle_alice", "frames 2");
		// Playing a built game sets both play flags and loads its scene with level code 2 taken
		// from the item.
		Assert.True(BBStaticData.currentGameIsForPlay && BBStaticData.isDevelopRelease);
		Assert.Equal(2, BBStaticData.creatinglevelCode);
		Assert.Equal("Castle", BBStaticData.currentGameName);
		Assert.Equal("alice", BBStaticData.currentPlayerNick);
		Assert.Equal("FPSScene0", BBStaticData.sceneToLoad);
		Assert.Contains("Loading scene : FPSScene0", Printed);
	}
}
