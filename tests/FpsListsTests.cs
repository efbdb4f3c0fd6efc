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

	void Rows(params string[] rows) { ServerFile("tables/playersgames.txt", string.Concat(rows)); }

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
		Do("click ButtonCreateNewGameFPS", "frames 2", "choose DropdownYourIcon " + icon, "type InputFieldGameName " + name, "type InputFieldGameDescription " + description, "click ButtonCreateGame", "frames 3");
	}

	string Info { get { return Get<Text>("TextMessageInfo").text; } }

	[Fact]
	public void CreateStoresTheGameAndStartsTheEditor()
	{
		OpenGames();
		Create("Castle", "\"A castle full of enemies\"", 3);
		Assert.Equal("SUCCESS New Game Created...", Info);
		Assert.Contains("name=alice&gameType=FPS&country=US&gameIcon=NULL&description=A+castle+full+of+enemies&sceneName=FPSScene0&levelCode=0", ServerRows);
		Assert.Contains("gameName=Castle&userIcon=3&es2FileIdentifier=completeBuildNamesList_alice&isMultilevel=0", ServerRows);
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
		Assert.Equal("", ServerRows);
		Do("type InputFieldGameName Castle", "type InputFieldGameDescription \"A castle full of enemies\"", "click ButtonCreateGame", "frames 3");
		Assert.Equal("SUCCESS New Game Created...", Info);
	}

	[Fact]
	public void AFailedInsertAsksForARetry()
	{
		OpenGames();
		StopServer();
		Create("Castle", "\"A castle full of enemies\"");
		Assert.Equal("CREATE GAME FAIL Try Again...", Info);
		Assert.True(Get<Button>("ButtonCreateGame").interactable);
		StartServer();
		Do("click ButtonCreateGame", "frames 3");
		Assert.Equal("SUCCESS New Game Created...", Info);
	}

	// The next level code and the locks the player's saved games put on the form.
	[Theory]
	[InlineData("0", new[] { 0 }, false, "Not Multi Level Game Max One Level Allowed! You Can Delete And Create New One...", null)]
	[InlineData("1", new[] { 0, 2 }, true, "", "3")]
	[InlineData("1", new[] { 0, 6 }, false, "Max Levels Allowed is : 6", null)]
	public void SavedGamesSetTheNextLevel(string multilevel, int[] levels, bool open, string info, string code)
	{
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
		Assert.Contains("TextOnPanel: Castle By: alice Type : FPS Level : 0", Printed);
		Assert.Contains("TextOnPanel: Tower By: alice Type : FPS Level : 1 - Multilevel -", Printed);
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
		Assert.Equal(4, BBStaticData.creatinglevelCode);
		Assert.Equal("Tower", BBStaticData.currentGameName);
		Assert.Equal("alice", BBStaticData.currentPlayerNick);
		Assert.Contains("Loading scene : FPSScene0", Printed);
	}

	static List<string> LevelFiles(string level) { return BBStaticData.gameFileNamePrefixList.Select(p => p + "_FPSScene0_FPS_" + level + "_Castle_alice").ToList(); }

	[Theory]
	[InlineData("0", "gameItemButt_FPS_1_FPSScene0_Castle_alice")]
	[InlineData("1", "MgameItemButt_FPS_1_FPSScene0_Castle_alice")]
	public void DeleteRemovesTheRowsAndTheLocalFiles(string multilevel, string item)
	{
		Rows(Row("alice", "Castle", 0, multilevel), Row("alice", "Castle", 1, multilevel), Row("alice", "Other", 0));
		OpenGames();
		foreach (string f in LevelFiles("0").Concat(LevelFiles("1")).Concat(new[] { "alice_listOfPersonalImages" })) ES2.Save(new List<string> { "x" }, f);
		Do("click ButtonEditExsistingGameFPS", "frames 2", "toggle ToggleDelete on", "click " + item);
		Assert.True(Find("AlertDeletingGame").activeInHierarchy);
		Assert.Equal(item, Get<Text>("TextDeletingData").text);
		Assert.False(Find("gameItemButt_FPS_0_FPSScene0_Other_alice").GetComponentInChildren<Button>().interactable);
		Do("click ButtonAlertDeletingGame", "frames 2");
		Assert.Equal("Delete Game Success", Get<Text>("TextAlertDeleteGameResult").text);
		Assert.False(Find("AlertDeletingGame").activeInHierarchy);
		Assert.Null(Find(item));
		Assert.DoesNotContain("levelCode=1", ServerRows);
		Assert.Contains("gameName=Other", ServerRows);
		Assert.Equal(multilevel == "1", !ServerRows.Contains("gameName=Castle"));
		Assert.All(LevelFiles("1"), f => Assert.False(ES2.Exists(f)));
		Assert.Equal(multilevel == "1", LevelFiles("0").All(f => !ES2.Exists(f)));
		Assert.False(ES2.Exists("alice_listOfPersonalImages"));
	}

	[Fact]
	public void AFailedDeleteSaysSoAndKeepsTheFiles()
	{
		Rows(Row("alice", "Castle", 0));
		OpenGames();
		LevelFiles("0").ForEach(f => ES2.Save(new List<string> { "x" }, f));
		Do("click ButtonEditExsistingGameFPS", "frames 2", "toggle ToggleDelete on", "click gameItemButt_FPS_0_FPSScene0_Castle_alice");
		StopServer();
		Do("click ButtonAlertDeletingGame", "frames 2");
		StartServer();
		Assert.Equal("Delete Game Fail...", Get<Text>("TextAlertDeleteGameResult").text);
		Assert.Equal(Color.red, Get<Text>("TextAlertDeleteGameResult").color);
		Assert.All(LevelFiles("0"), f => Assert.True(ES2.Exists(f)));
		Assert.Contains("gameName=Castle", ServerRows);
	}
}
