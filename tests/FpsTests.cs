// The FPS level editor and its play mode (scene FPSScene0): the console and its word checks, the
// saved records and their replay, the panels, the build, and playing a level.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FpsTests : GameTest
{
	const string Id = "_FPSScene0_FPS_0_Game1_alice";

	// Opens the editor as the games list does: the statics, then "loading".
	void OpenEditor(bool forPlay = false, int level = 0)
	{
		SetNick("alice");
		BBStaticData.currentScenename = "FPSScene0";
		BBStaticData.currentGameName = "Game1";
		BBStaticData.creatinglevelCode = level;
		BBStaticData.creatingGameType = BBStaticData.GameType.FPS;
		BBStaticData.currentPlayerNick = "alice";
		BBStaticData.isDevelopRelease = true;
		BBStaticData.currentGameIsForPlay = forPlay;
		BBStaticData.playingOtherGame = false;
		BBStaticData.currentMultilevelLevel = 0;
		BBStaticData.currentMultilevelTotalLevels = 0;
		BBStaticData.playerBulletsNumbers = new BBStaticData.PlayerBulletsNumbers();
		Start();
		BBStaticData.sceneToLoad = "FPSScene0";
		UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
		Do("frames 3");
	}

	void Type(string command) { Do("type InputFieldSendMessage " + command, "key Return"); }
	string Log(int slot) { return Get<Text>("TextReceiveLog_" + slot).text; }

	Color Code(string placeholder) { return Find(placeholder).transform.Find("TextCode").GetComponent<Text>().color; }
	List<string> Saved(string prefix) { return ES2.LoadList<string>(prefix + Id); }

	[Fact]
	public void ATypedCommandPlacesABuildingAndSavesIt()
	{
		OpenEditor();
		Type("create building 5 red");
		Assert.Equal("[SUCCESS][Command Executed]", Log(1));
		Assert.Equal("[SUCCESS][Command Try To Execute]-> create : building : 5 : red", Log(2));
		Assert.Equal(Color.green, Code("building_5"));
		Assert.False(Find("building_5").transform.Find("Cube").gameObject.activeSelf);
		Assert.True(Get<MeshRenderer>("_Building_code#5").enabled);
		Assert.Equal("Game-Concept-01-Red", Get<MeshRenderer>("_Building_code#5").sharedMaterial.name);
		Assert.Equal(new[] { "_Building_code#5#red#01" }, Saved("bulildingList_"));
		Type("create bulding 6 red");
		Assert.Equal("[ERROR][Wrong Command]-> bulding", Log(1));
		Assert.Single(Saved("bulildingList_"));
		Assert.Equal(Color.red, Code("building_6"));
	}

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
		Assert.DoesNotContain("ERROR", Log(1));
		Assert.Equal(records.Split(','), Saved(file));
	}

	[Fact]
	public void SetPlayerSavesItsRecordAndMarksTheOtherPositionsRed()
	{
		OpenEditor();
		Assert.Equal("_player_code#0#gun#red#200", ES2.Load<string>("playerData_" + Id));
		Type("set player 2 deagle green 300");
		Assert.Equal("_player_code#2#deagle#green#300", ES2.Load<string>("playerData_" + Id));
		Assert.Equal(Color.green, Code("PlayerPositionList_2"));
		Assert.Equal(Color.red, Code("PlayerPositionList_0"));
		Assert.Equal("deagle : green", Find("PlayerPositionList_2").transform.Find("TextCodeSettings").GetComponent<Text>().text);
		Assert.Equal(new[] { "Deagle", "BallisticKnife" }, Get<BBProtocolController>("GameController").weaponsListPC);
		// a position with no placeholder is refused and not saved
		Type("set player 50 rpg red 300");
		Assert.Equal("[ERROR][Position Not Found] : 50", Log(1));
		Assert.Equal("_player_code#2#deagle#green#300", ES2.Load<string>("playerData_" + Id));
	}
}
