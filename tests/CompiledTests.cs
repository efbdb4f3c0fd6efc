// The APK request (behind the paid area) and the packaged game's launcher.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CompiledTests : GameTest
{
	/// <summary>
	/// Saves a receipt under the key "GET_APK_" plus the kind before Start, then follows the
	/// special feature and paid area buttons for that kind; every test here expects this path to
	/// end in compiledAppScene.
	/// </summary>
	void OpenRequestFor(string kind)
	{
		SetNick("alice");
		PlayerPrefs.SetString("GET_APK_" + kind, "receipt");
		Start();
		Do("click ButtonGoToSpecialFeature", "click ButtonPaidArea_" + kind, "frames 2");
		Assert.Equal("compiledAppScene", Scene);
	}

	/// <summary>
	/// Both mail fields and the name vary by case, but the version is always "2.0" and the version
	/// code "7"; the success test then finds them stored together as 2.0%3D7, where %3D is a
	/// URL-encoded '='.
	/// </summary>
	void Fill(string mail1, string mail2, string name)
	{
		Do("type InputFieldEmailOne " + mail1, "type InputFieldEmailTwo " + mail2, "type InputFieldGameName " + name,
			"type InputFieldVersion 2.0", "type InputFieldVersionCode 7");
	}

	[Fact]
	public void AnApkRequestUploadsTheLevelsAndStoresTheRequest()
	{
		// Two saved levels, 0 and 1, so the upload check further down can look for the file of the
		// second level.
		ES2.Save(new List<string> { "%PLAYER%#1" }, "dungeonDataFile_alice_0");
		ES2.Save(new List<string> { "%PLAYER%#2" }, "dungeonDataFile_alice_1");
		OpenRequestFor("ZOMBI");
		Assert.Equal(Color.green, Get<Image>("ImageCanPlayZombi").color);
		Fill("me@mail.example", "me@mail.example", "Zombie Night");
		Do("click ButtonPlayZombie", "frames 20");
		Assert.Equal("REQUEST GAME SUCCESS ...", Get<Text>("TextMessageOnCommandView").text);
		Assert.True(File.Exists(Path.Combine(serverDir, "uploads", "dungeonDataFile_alice_1")));
		string requests = File.ReadAllText(Path.Combine(serverDir, "tables", "apk_buffer.txt"));
		Assert.Contains("gameName=Zombie+Night", requests);
		Assert.Contains("description=2.0%3D7", requests);
		// After a successful request the play button is left off, so the same request cannot be
		// sent twice from this screen.
		Assert.False(Get<Button>("ButtonPlayZombie").interactable);
	}

	/// <summary>
	/// The three cases are mails that differ, a four-letter game name, and a very short mail
	/// address; each ends with the error text and no uploads folder on the server.
	/// </summary>
	[Theory]
	[InlineData("me@mail.example", "you@mail.example", "Zombie Night")]
	[InlineData("me@mail.example", "me@mail.example", "Zomb")]
	[InlineData("m@e.x", "m@e.x", "Zombie Night")]
	public void AWrongApkRequestSendsNothing(string mail1, string mail2, string name)
	{
		ES2.Save(new List<string> { "%PLAYER%#1" }, "dungeonDataFile_alice_0");
		OpenRequestFor("ZOMBI");
		Fill(mail1, mail2, name);
		Do("click ButtonPlayZombie", "frames 3");
		Assert.Equal("Please Check Inserted Data, Something Wrong...", Get<Text>("TextMessageInfo").text);
		Assert.False(Directory.Exists(Path.Combine(serverDir, "uploads")));
	}

	[Fact]
	public void WithoutALevelTheRequestIsOff()
	{
		// No dungeon file is saved for alice, so the HELI indicator turns red and its button stays
		// off; the zombie button is hidden because this request is for HELI.
		OpenRequestFor("HELI");
		Assert.Equal(Color.red, Get<Image>("ImageCanPlayHELI").color);
		Assert.False(Get<Button>("ButtonPlayHELI").interactable);
		Assert.False(Find("ButtonPlayZombie").activeSelf);
	}

	[Fact]
	public void ThePackagedGameShowsItsRequestAndStartsInPlayMode()
	{
		SetNick("alice");
		// The demo level is saved as level 0 and a matching request row is placed in the server's
		// apk table, so the launcher has both a level and a title, developer and version to show.
		ES2.Save(new List<string>(new BBScriptableDemoData().demoDataDungeonGame.Split('&')), "dungeonDataFile_alice_0");
		ServerFile("tables/apk_buffer.txt", "name=alice&gameType=ZOMBI&gameName=Zombie%20Night&description=2.0%3D7\n");
		Player.Game.Start(new[] { "--compiled", "DUZOMBI", "alice" });
		Do("frames 2");
		Assert.Equal("Zombie Night", Get<Text>("TextGameTitle").text);
		Assert.Equal("Developer : alice", Get<Text>("TextGameDeveloper").text);
		Assert.Equal("Game Version : 2.0", Get<Text>("TextGameVersion").text);
		CompiledScriptableContainer packed = Resources.Load("CompiledScriptableContainer") as CompiledScriptableContainer;
		Assert.Single(packed.zombiDataList[0].gameDataListsContainer);
		// The local level is deleted before play, yet the level still starts with enemies, so play
		// does not need the saved file.
		ES2.Delete("dungeonDataFile_alice_0");
		Do("click ButtonPlayGame", "frames 4");
		Assert.Equal("DungeonCompleteScene", Scene);
		Assert.True(DungeonProject.BBStaticData.isGameForPlay);
		Assert.Equal("Level : 0", Get<Text>("TextCurrentLevelNum").text);
		Assert.NotEqual("0", Get<Text>("TextEnemiesAlive").text);
	}
}
