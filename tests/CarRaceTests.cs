// The car race: the track editor of "PlayCarRace" (laying, building and saving a track, its checks,
// load, demo and delete, the settings), the test drive and the race against AI cars with its laps,
// and the lobby "LoadPlayGameCarRace" (play, edit, publish, others' tracks, rating).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test gets a fresh instance, so the constructor first puts the shared BBStaticData statics
/// and the skybox back to their start values. The tests then drive the scenes through Do steps
/// written as a verb and a target ('click', 'drag', 'choose', 'toggle', 'type', 'wait', 'frames',
/// 'touch'), reaching the editor through Lobby and OpenEditor. Results are read from the scene's
/// objects and from the lists ES2 keeps under "trackName_&lt;nick&gt;_&lt;id&gt;" and
/// "trackGeneralSettings_&lt;nick&gt;_&lt;id&gt;". A track is a list of "cell#part#number#"
/// entries, in which road pieces carry their driving order and decorations carry -1. SaveDemo
/// writes such a track directly, for tests that begin in the lobby or on the server.
/// </summary>
public class CarRaceTests : GameTest
{
	/// <summary>
	/// These are the scene names of the player's car and of the first AI car, which every race
	/// assertion looks up.
	/// </summary>
	const string Player0 = "playerCarCode_0(Clone)", Ai0 = "0_trackCarAICode_0(Clone)#0#";

	public CarRaceTests()
	{
		// BBStaticData is static and outlives each test instance, so every value a test may change
		// is reset here before the test runs.
		BBStaticData.currentGameIsForPlay = BBStaticData.wantLightColor = BBStaticData.playInHighPerformance = false;
		BBStaticData.alreadyShowedDevcarmessage = false;
		BBStaticData.currentTrackID = BBStaticData.currentGroundMaterial = BBStaticData.currentRacePerformanceReduction = 0;
		BBStaticData.progressiveTrackRoad = BBStaticData.tempNumberOfDraggedParts = 0;
		BBStaticData.currentRaceLapsNumber = 1;
		BBStaticData.currentNickname = BBStaticData.currentRendererColor = string.Empty;
		BBStaticData.skyBoxId = "0";
		BBStaticData.currentPlayerCarColor = BBStaticData.currentComputerCarColor = null;
		BBStaticData.listOfRatedGamesCarRace.Clear();
		RenderSettings.skybox = null;
	}

	/// <summary>
	/// The four frames let the next scene load before its name is checked.
	/// </summary>
	void Lobby(string nick = "alice")
	{
		SetNick(nick);
		Start();
		Do("click ButtonClassicMenu", "click ButtonCreateTrack", "frames 4");
		Assert.Equal("LoadPlayGameCarRace", Scene);
	}

	/// <summary>
	/// The help panel that opens with the editor is closed, so the later clicks reach the editor's
	/// own buttons.
	/// </summary>
	void OpenEditor(string nick = "alice")
	{
		Lobby(nick);
		Do("click ButtonEditExsistingGameCarRace", "frames 4", "click ButtonCloseHelpPanel");
		Assert.Equal("PlayCarRace", Scene);
	}

	// The demo loaded, built and test-driven, then the race started.
	void Race()
	{
		// The order matters: the test drive places the cars on the built demo, and only after that
		// does the race start.
		Do("click LoadDEMOButton", "click ButtonCarTesting", "click ButtonStartRace");
	}

	string Text(string name) { return Get<Text>(name).text; }
	/// <summary>
	/// This returns the saved list under that key.
	/// </summary>
	static List<string> Saved(string key) { return ES2.LoadList<string>(key); }
	/// <summary>
	/// Touching the car's undercollider against startingPosDX stands in for driving over the start
	/// line.
	/// </summary>
	void Cross(string car) { Do("touch " + car + "/undercollider startingPosDX"); }
	/// <summary>
	/// This returns the first track part whose name ends in the given "#n#" number, or null if
	/// there is none.
	/// </summary>
	GameObject Part(string number) { return Engine.SceneObjects().FirstOrDefault(g => g.CompareTag("trackPart") && g.name.EndsWith(number)); }

	[Fact]
	public void LaidPiecesTakeOneSlotEachGetTheirNumbersAndActivateTheSaveButton()
	{
		OpenEditor();
		Assert.False(Get<Button>("ButtonSaveData").interactable);
		Do("drag new_1_1_starting TextTrakPos_16", "drag new_1_1 TextTrakPos_17", "drag new_1_1 TextTrakPos_18", "drag new_2_4 TextTrakPos_19",
			"drag new_1_2 TextTrakPos_32", "drag new_2_1 TextTrakPos_45", "drag new_1_1 TextTrakPos_44");
		// The number is the second Text under the slot. The start piece gets 0 and each further
		// road piece one more, so the seventh road piece, on cell 44, gets 6.
		Assert.Equal("0", Find("TextTrakPos_16").GetComponentsInChildren<Text>()[1].text);
		Assert.Equal("6", Find("TextTrakPos_44").GetComponentsInChildren<Text>()[1].text);
		// One child means the slot holds exactly one piece.
		Assert.Equal(1, Find("TextTrakPos_17").transform.childCount);
		Assert.False(Get<Button>("ButtonSaveData").interactable);
		// a slot keeps its piece; the seventh counted drop makes the save button active
		Do("drag tree_centered TextTrakPos_17");
		// The tree dropped on cell 17 leaves new_1_1 in place as its first child.
		Assert.Equal("new_1_1", Find("TextTrakPos_17").transform.GetChild(0).name);
		Assert.True(Get<Button>("ButtonSaveData").interactable);
		Assert.True(Get<BBUIButtonMessageForUUI>("ButtonSaveData").enabled);
	}

	[Fact]
	public void SaveBuildsThePartsWaypointsAndAICarsAndSavesTheTrack()
	{
		OpenEditor();
		Do("click LoadDEMOButton", "choose DropdownAICarsNumber 2", "click ButtonSaveTrackData");
		List<string> track = Saved("trackName_alice_0");
		// The 14 entries are the demo's twelve road pieces, numbered 0 to 11, plus the tribune and
		// the tree at -1.
		Assert.Equal(14, track.Count);
		Assert.Contains("16#new_1_1_starting#0#", track);
		Assert.Contains("30#tree_centered#-1#", track);
		Assert.Contains("useCarCode#0", Saved("trackGeneralSettings_alice_0"));
		GameObject start = Part("#0#");
		Assert.Equal("Plane (16)", start.transform.parent.name);
		// The car is started one unit above the player's crossing point on the start piece.
		Assert.Equal(start.transform.Find("startLine/CrossingPlayer").position + Vector3.up, BBStaticData.carStartAtPosition);
		// the waypoints run the loop in driving order and close it
		List<VehicleWaypoint> route = new List<VehicleWaypoint> { Part("#1#").transform.Find("aiControl_#0#").GetComponent<VehicleWaypoint>() };
		while (route.Count < 20 && route.Last().nextPoint != route[0]) route.Add(route.Last().nextPoint);
		// The bound of 20 stops the walk if the chain never returns to its first waypoint. A
		// closed loop gives 16 waypoints, ending on the start piece.
		Assert.Equal(16, route.Count);
		Assert.Equal("aiControl_#15#", route.Last().name);
		Assert.Equal(Part("#0#").transform, route.Last().transform.parent);
		// three AI cars on their places, once however often the track is built
		Do("click ButtonSaveTrackData", "click ButtonCarTesting");
		FollowAI[] ai = Object.FindObjectsOfType<FollowAI>();
		// With the dropdown at 2 the test expects three cars, numbered 0 to 2 in their names. The
		// track was built twice, so this also checks that no extra cars appear.
		Assert.Equal(3, ai.Length);
		Assert.All(ai, a => Assert.Equal("aiControl_#0#", a.target.name));
		Assert.Equal(start.transform.Find("startLine/CrossingAI_2").position + Vector3.up, Find("2_trackCarAICode_0(Clone)#2#").transform.position);
	}

	[Theory]
	[InlineData("new_1_1 TextTrakPos_16;new_2_1 TextTrakPos_45", "Starting point part not found... can't save track!", false)]
	[InlineData("new_1_1_starting TextTrakPos_16;new_1_2_starting TextTrakPos_20", "Starting point part not found... can't save track!", false)]
	[InlineData("new_1_1_starting TextTrakPos_16", "", true)]
	public void ATrackNeedsExactlyOneStartAndSixParts(string more, string message, bool tooShort)
	{
		OpenEditor();
		Do("drag new_1_1 TextTrakPos_17", "drag new_1_1 TextTrakPos_18", "drag new_2_4 TextTrakPos_19", "drag new_1_2 TextTrakPos_32");
		// Each ';'-separated pair becomes its own drag step.
		Do(more.Split(';').Select(d => "drag " + d).ToArray());
		Do("wait 9", "click ButtonSaveTrackData");
		// No case saves: the first has no start piece, the second has two, and the third has a
		// single start but only five road pieces.
		Assert.False(ES2.Exists("trackName_alice_0"));
		Assert.Equal(message, Text("TextMessageOnCommandView"));
		Assert.Equal(tooShort, Find("CanvasERRORStrange").activeSelf);
		if (tooShort) Assert.Equal("Not enough track parts and at the least 6...", Text("TextToCustomize"));
		// A refused save must end with a message, not a logged exception.
		Assert.DoesNotContain("Exception", Printed);
	}

	[Fact]
	public void NumbersOutOfOrderShowWhereTheAIRouteBreaks()
	{
		OpenEditor();
		// the first number on the grid is part 11's (cell 15); it becomes a second 7
		Do("click LoadDEMOButton", "click ButtonSaveTrackData", "click textOnTrackPart(Clone)", "type InputFieldProgressiveForAI 7", "click ButtonDoneProgressive");
		// After the renumbering, no built part ending in #11# or #0# is found.
		Assert.Null(Part("#11#"));
		Assert.Null(Part("#0#"));
		Do("click ButtonSaveTrackData");
		// Cell 15 is now saved with number 7, the same as cell 43, so the order has two 7s.
		Assert.Contains("15#new_2_3#7#", Saved("trackName_alice_0"));
		// The command line names 8 as the number where the route fails, while the customise text
		// names the duplicated 7.
		Assert.Equal("Fail to create track progressive for AI Cars on number : 8", Text("TextMessageOnCommandView"));
		Assert.Equal("Some Wrong On Track parts progressive at number : 7 TrackID : 0", Text("TextToCustomize"));
	}

	[Fact]
	public void TheCreateButtonSavesANewTrackUnderTheNextId()
	{
		// Slot 0 is already taken, so a new track is expected to get id 1.
		ES2.Save(new List<string> { "x" }, "trackName_alice_0");
		ES2.Save(new List<string> { "useCarCode#0" }, "trackGeneralSettings_alice_0");
		OpenEditor();
		Assert.Equal("On Create new Track ID : 1", Text("TextNewTrackIDCode"));
		Do("drag new_1_1_starting TextTrakPos_16", "drag new_1_1 TextTrakPos_17", "drag new_1_1 TextTrakPos_18", "drag new_2_4 TextTrakPos_19",
			"drag new_1_2 TextTrakPos_32", "drag new_2_1 TextTrakPos_45", "drag new_1_1 TextTrakPos_44", "drag tree_centered TextTrakPos_4",
			"choose DropdownLapsNumber 4", "click ButtonSaveData");
		// The 8 entries are the seven road pieces plus the tree.
		Assert.Equal(8, Saved("trackName_alice_1").Count);
		// Laps option 4 is saved as 5 laps. The settings test below saves option 5 as 10.
		Assert.Contains("raceLapsNumber#5", Saved("trackGeneralSettings_alice_1"));
		// Slot 0's settings stay as they were written.
		Assert.Equal(new List<string> { "useCarCode#0" }, Saved("trackGeneralSettings_alice_0"));
		Assert.Equal(new[] { "0", "1" }, Get<Dropdown>("DropdownLoadTrack").options.Select(o => o.text));
		// The save button is inactive again after a save.
		Assert.False(Get<Button>("ButtonSaveData").interactable);
		// the default ground (0) keeps its tiles through the test drive's colouring
		Do("click ButtonCarTesting");
		Assert.Equal("groungTiles_0", Find("Plane (0)").GetComponent<MeshRenderer>().material.name);
		Assert.NotNull(Find(Player0));
		Assert.DoesNotContain("Exception", Printed);
	}

	[Fact]
	public void LoadPutsTheSavedTrackBackAndDeleteRemovesTheLastOrAll()
	{
		OpenEditor();
		// After the demo is loaded and the scene is reset, the load button is expected to find the
		// demo as saved track 0.
		Do("click LoadDEMOButton", "click ButtonReset", "frames 4");
		Assert.Equal("PlayCarRace", Scene);
		Assert.True(Get<Button>("ButtonLoadTrackData").interactable);
		Do("click ButtonLoadTrackData");
		Assert.Equal("new_2_3", Find("TextTrakPos_15").transform.GetChild(0).name);
		Assert.Equal("11", Find("TextTrakPos_15").GetComponentsInChildren<Text>()[1].text);
		// The counter is restored to 11, the highest number on the demo.
		Assert.Equal(11, BBStaticData.progressiveTrackRoad);
		Assert.False(Get<Button>("LoadDEMOButton").interactable);
		// The demo is copied to slot 1, so the plain delete can be seen to remove only the last
		// slot.
		ES2.Save(Saved("trackName_alice_0"), "trackName_alice_1");
		Do("click ButtonReset", "frames 4", "click ButtonDeleteTrackData", "frames 4");
		Assert.True(ES2.Exists("trackName_alice_0"));
		Assert.False(ES2.Exists("trackName_alice_1"));
		// The ALL delete removes both the track list and its settings.
		Do("click ButtonDeleteTrackDataALL", "frames 4");
		Assert.False(ES2.Exists("trackName_alice_0") || ES2.Exists("trackGeneralSettings_alice_0"));
		Assert.Equal("No Saved Track Found...", Text("TextMessageOnCommandView"));
		Assert.False(Get<Button>("ButtonLoadTrackData").interactable);
	}

	[Fact]
	public void SettingsAreAppliedSavedAndRestoredWithTheTrack()
	{
		OpenEditor();
		Do("click LoadDEMOButton", "click ButtonSetSkyBox", "click Button#4", "click ButtonSetGroundTexture", "click Button#3",
			"toggle ToggleAmbientLightColor off", "choose DropdownRendererColor 3", "choose DropDownColorPlayerCar 1", "choose DropDownColorComputerCar 5",
			"choose DropdownLapsNumber 5", "choose DropdownAICarsNumber 3", "choose DropdownAICarsMinMaxSpeed 8", "choose DropdownReducePerformance 8",
			"toggle TogglePlayerCarAutoGear off", "toggle TogglePlayerCarStuntMode on", "toggle ToggleAmbientLightColor on", "click ButtonSetSkyBox", "click Button#1");
		// The skybox comes from the last choice, Button#1, made after the ambient colour was
		// turned back on.
		Assert.Equal("skybox_1", RenderSettings.skybox.name);
		Assert.Equal(BBStaticData.hexToColor("fceaa0"), Get<Light>("Directional Light").color);
		Do("click ButtonSaveTrackData");
		// The ground texture is applied to the plane when the track is saved.
		Assert.Equal("groungTiles_3", Find("Plane (0)").GetComponent<MeshRenderer>().material.name);
		List<string> s = Saved("trackGeneralSettings_alice_0");
		// The dropdown options map to these saved values: renderer 3 is Red, player car 1 is
		// green, computer car 5 is yellow, and laps 5 is 10.
		foreach (string e in new[] { "skyBoxId#1", "groundTexture#3", "wantAmbientLightColor#True", "rendererColor#Red", "playerCarColor#enemyMat_green",
			"compuretCarColor#enemyMat_yellow", "raceLapsNumber#10", "AICarsNumber#3", "AIMinMaxSpeed#8", "performanceRed#8", "carAutoShift#False", "carStuntMode#True" })
			Assert.Contains(e, s);
		Do("click ButtonCarTesting");
		Assert.All(Object.FindObjectsOfType<FollowAI>(), a => Assert.Equal(1f, a.speed));
		// These values come from AI speed option 8 and performance option 8.
		Assert.Equal(0.08f, Get<Rigidbody>(Player0).drag);
		Assert.Equal("enemyMat_green", Find(Player0).transform.Find("body").GetComponent<MeshRenderer>().material.name);
		Assert.Equal("enemyMat_yellow", Find(Ai0).transform.Find("body").GetComponent<MeshRenderer>().material.name);
		Assert.Equal("Game-Concept-05-Red", Part("#3#").transform.Find("Fence").GetComponent<MeshRenderer>().material.name);
		Assert.False(Find(Player0).GetComponentInChildren<Transmission>().automatic);
		// a new session: the statics are back to their start, the track brings its settings
		BBStaticData.wantLightColor = false;
		BBStaticData.currentRaceLapsNumber = 1;
		BBStaticData.skyBoxId = "0";
		RenderSettings.skybox = null;
		Start();
		Do("click ButtonClassicMenu", "click ButtonCreateTrack", "frames 4", "click ButtonEditExsistingGameCarRace", "frames 4", "click ButtonLoadTrackData");
		Assert.Equal("skybox_1", RenderSettings.skybox.name);
		Assert.Equal(BBStaticData.hexToColor("fceaa0"), Get<Light>("Directional Light").color);
		Assert.Equal(10, BBStaticData.currentRaceLapsNumber);
		// Each dropdown is restored to the option index that was saved.
		Assert.Equal(8, Get<Dropdown>("DropdownReducePerformance").value);
		Assert.Equal(5, Get<Dropdown>("DropDownColorComputerCar").value);
		Assert.Equal(3, BBStaticData.currentGroundMaterial);
		Assert.False(Get<Toggle>("TogglePlayerCarAutoGear").isOn);
	}

	[Fact]
	public void TheRaceOpensTheGatesMovesTheAICarsAndCountsThePlayersLapsToTheWin()
	{
		OpenEditor();
		Do("click LoadDEMOButton", "choose DropdownLapsNumber 2", "click ButtonCarTesting");
		Assert.Equal(BBStaticData.carStartAtPosition, Find(Player0).transform.position);
		Assert.False(Find("CanvasDevelop").activeSelf);
		// Only the DX side of the start line is active; the SX collider is off.
		Assert.True(Get<BoxCollider>("startingPosDX").enabled && Get<MeshRenderer>("startingPosDX").enabled);
		Assert.False(Get<BoxCollider>("startingPosSX").enabled);
		Assert.Equal(Find(Player0).transform, Get<CameraControl>("CameraMobile").target);
		// Before the race the gearbox stands in neutral.
		Assert.Equal("Gear: N", Text("Gear"));
		Vector3 aiAt = Find(Ai0).transform.position;
		Do("wait 1");
		// Before the race starts, the AI car stays where it was placed.
		Assert.Equal(aiAt, Find(Ai0).transform.position);
		Do("click ButtonStartRace", "wait 1");
		Assert.False(Get<Button>("ButtonStartRace").interactable);
		Assert.Equal("alice", Text("TextGameMadeByValue"));
		// The gate has swung open to about 240 degrees.
		Assert.InRange(Find("gate_0").transform.eulerAngles.y, 235f, 245f);
		// In one second the AI car moves more than 10 units from its start.
		Assert.True(Vector3.Distance(aiAt, Find(Ai0).transform.position) > 10f);
		Do("wait 4");
		Assert.False(Get<BBOpenStartingGate>("gate_0").enabled);
		// By now the AI car has passed its first waypoint and targets a later one.
		Assert.NotEqual("aiControl_#0#", Get<FollowAI>(Ai0).target.name);
		// the first crossing starts the clock, each next one is a lap
		Cross(Player0);
		// Laps option 2 gives a total of 3 laps.
		Assert.Equal("3", Text("TextLapsCounterTotal"));
		Do("wait 2");
		Cross(Player0);
		Assert.Equal("1", Text("TextLapsCounter"));
		// Both times are formatted with formatTime, so the text matches the counter's display
		// exactly.
		Assert.Equal(BBStaticData.formatTime(2.02f), Text("TextLastLapTime"));
		Do("wait 1");
		Cross(Player0);
		// The one-second lap is shorter than the first lap, so it becomes the best time.
		Assert.Equal(BBStaticData.formatTime(1.02f), Text("TextBestLapTime"));
		Assert.False(Find("PanelPlayerWon").activeSelf);
		// The third counted lap reaches the total of 3. The player wins and the AI cars stop.
		Cross(Player0);
		Assert.True(Find("PanelPlayerWon").activeSelf);
		Assert.False(Get<FollowAI>(Ai0).canMove);
		Do("click ButtonGameOverGoToMainMenu", "frames 2");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void AnAICarThatRunsTheLapsFirstLoses()
	{
		OpenEditor();
		Race();
		Cross(Player0);
		// The first crossing starts the AI's clock and the next three count as laps, so the fourth
		// crossing is the one that ends the race.
		for (int i = 0; i < 3; i++) Cross(Ai0);
		Assert.False(Find("PanelPlayerLose").activeSelf);
		Cross(Ai0);
		Assert.True(Find("PanelPlayerLose").activeSelf);
		Assert.False(Find("PanelPlayerWon").activeSelf);
	}

	[Fact]
	public void PinchZoomAndCameraInputActOnTheirComponents()
	{
		OpenEditor();
		Do("pinch 200 150");
		// The two pinches change the reference width by opposite amounts, first to 1305 and then
		// to 1205, while the height stays 720.
		Assert.Equal(new Vector2(1305, 720), Get<CanvasScaler>("CanvasDevelop").referenceResolution);
		Do("pinch 100 300");
		Assert.Equal(new Vector2(1205, 720), Get<CanvasScaler>("CanvasDevelop").referenceResolution);
		Race();
		Transform cam = Find("CameraMobile").transform, car = Find(Player0).transform;
		Vector3 behind = cam.position - car.position;
		Do("axis \"Mouse X\" 1", "wait 1", "axis \"Mouse X\" 0");
		Vector3 turned = cam.position - car.position;
		// One second of Mouse X at 1 turns the view about 90 degrees around the car, and the
		// distance from the car is unchanged to three places.
		Assert.InRange(Vector3.Angle(new Vector3(behind.x, 0, behind.z), new Vector3(turned.x, 0, turned.z)), 85f, 95f);
		Assert.Equal(behind.magnitude, turned.magnitude, 3);
	}

	[Fact]
	public void TheLobbyListsPlaysAndEditsThePlayersTracks()
	{
		Lobby();
		// Toggling the option on and then off leaves high performance off.
		Do("toggle ToggleCheckForHighPerformance on", "toggle ToggleCheckForHighPerformance off", "click ButtonPlayGameCARRace");
		// With no saved track there is nothing to play, so the play button stays inactive.
		Assert.Equal("No Car Race Game Found... Please Create One First.", Text("TextErrorMessageOnPlayGame"));
		Assert.False(Get<Button>("ButtonPlayCarRace").interactable);
		Assert.False(BBStaticData.playInHighPerformance);
		// Loading the demo in the editor leaves a saved track, which makes playing from the lobby
		// possible.
		Do("click ButtonEditExsistingGameCarRace", "frames 4", "click LoadDEMOButton", "click ButtonMainMenu", "frames 2",
			"click ButtonClassicMenu", "click ButtonCreateTrack", "frames 4", "click ButtonPlayGameCARRace", "click ButtonPlayCarRace", "frames 4");
		Assert.True(BBStaticData.currentGameIsForPlay);
		Assert.False(Get<Canvas>("CanvasDevelop").enabled);
		Do("wait 3");
		Assert.NotNull(Find(Player0));
		// The vote panel stays hidden while the player drives their own track.
		Assert.False(Find("panelVoteMoveing").activeSelf);
		Assert.True(Find("PanelDuringRaceView").activeSelf);
		Do("click ButtonExitFromRacePlayMode", "frames 2");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void PublishedTracksArePlayedDownloadedAndRatedByOthersAndUnpublished()
	{
		SetNick("alice");
		SaveDemo("alice_2");
		Lobby();
		Do("click ButtonPublishCarRacingGames", "frames 3");
		Assert.Equal("PUBLISH GAME SUCCESS ...", Text("TextMessageOnCommandView"));
		Assert.True(File.Exists(Path.Combine(serverDir, "es2", "carRaceName_alice_2")));
		// The local copies are deleted, so the track bob plays has to come from the server.
		ES2.Delete("trackName_alice_2");
		ES2.Delete("trackGeneralSettings_alice_2");
		Lobby("bob");
		Do("click ButtonViewCarRacePublished", "click ButtonGetData", "frames 3");
		// The level shown is the track's slot, 2.
		Assert.Equal("Racing Game By: alice Type : RACING Level : 2", Text("TextOnPanel"));
		Do("click \"gameItemButt_RACING_2_LoadPlayGameCarRace_Racing Game_alice\"", "wait 6");
		Assert.Equal("PlayCarRace", Scene);
		Assert.Equal(14, Saved("trackName_alice_2").Count);
		Assert.NotNull(Find(Player0));
		// Another player's track shows the vote panel.
		Assert.True(Find("panelVoteMoveing").activeSelf);
		Do("click ButtonRating_4", "frames 2");
		Assert.False(Find("panelVoteMoveing").activeSelf);
		// The rating is written to the server's ratings table.
		Assert.Contains("kind=RACING", File.ReadAllText(Path.Combine(serverDir, "tables", "ratings.txt")));
		Do("click ButtonExitFromRacePlayMode", "frames 2", "click ButtonClassicMenu", "click ButtonCreateTrack", "frames 4",
			"click ButtonViewCarRacePublished", "click ButtonGetData", "frames 3");
		Assert.Equal("1", Text("TextRatedNumber"));
		Do("click \"gameItemButt_RACING_2_LoadPlayGameCarRace_Racing Game_alice\"", "wait 6");
		// A track that has already been rated does not ask for a vote again.
		Assert.False(Find("panelVoteMoveing").activeSelf);
		// alice takes it back
		Lobby("alice");
		Do("click ButtonUNPublishCarRacingGames", "frames 8");
		Assert.Equal("UN-PUBLISH GAME SUCCESS ...", Text("TextMessageOnCommandView"));
		Assert.False(File.Exists(Path.Combine(serverDir, "es2", "carRaceName_alice_2")));
		// Unpublishing empties the table of published games.
		Assert.Equal("", File.ReadAllText(Path.Combine(serverDir, "tables", "playerscarracegames.txt")).Trim());
	}

	[Fact]
	public void ATrackSavedOnlyInALaterSlotIsPlayedFromTheLobbyAndLoadedInTheEditor()
	{
		SetNick("alice");
		SaveDemo("alice_3");
		Lobby();
		Do("click ButtonPlayGameCARRace", "click ButtonPlayCarRace", "frames 4", "wait 3");
		Assert.NotNull(Find(Player0));
		// The lap count comes from the settings that SaveDemo wrote, raceLapsNumber#2.
		Assert.Equal(2, BBStaticData.currentRaceLapsNumber);
		OpenEditor();
		// The dropdown option for track 3 is chosen by its text, not by a fixed index.
		Do("choose DropdownLoadTrack " + Get<Dropdown>("DropdownLoadTrack").options.FindIndex(o => o.text == "3"), "click ButtonLoadTrackData");
		Assert.Equal("new_2_3", Find("TextTrakPos_15").transform.GetChild(0).name);
	}

	[Fact]
	public void ATrackOfANickWithAnUnderscoreIsDownloadedUnderItsOwnNames()
	{
		SetNick("General_Lee");
		// The underscore in the nick must not split the key. The downloaded track is expected
		// under "trackName_General_Lee_1".
		SaveDemo("General_Lee_1");
		Lobby("General_Lee");
		Do("click ButtonPublishCarRacingGames", "frames 3");
		ES2.Delete("trackName_General_Lee_1");
		ES2.Delete("trackGeneralSettings_General_Lee_1");
		Lobby("bob");
		Do("click ButtonViewCarRacePublished", "click ButtonGetData", "frames 3",
			"click \"gameItemButt_RACING_1_LoadPlayGameCarRace_Racing Game_General_Lee\"", "wait 6");
		Assert.Equal("PlayCarRace", Scene);
		Assert.Equal(14, Saved("trackName_General_Lee_1").Count);
		Assert.Equal(2, BBStaticData.currentRaceLapsNumber);
		Assert.NotNull(Find(Player0));
	}

	// The demo track with two laps, saved as the track "<nick>_<slot>".
	static void SaveDemo(string track)
	{
		ES2.Save(new List<string>(Get0Demo()), "trackName_" + track);
		// Only the lap count is saved as a setting; all other settings are left at their defaults.
		ES2.Save(new List<string> { "raceLapsNumber#2" }, "trackGeneralSettings_" + track);
	}

	static string[] Get0Demo()
	{
		// Each entry is "cell#part#number#". Road pieces run from 0 to 11, and the tribune and the
		// tree carry -1.
		return ("4#tribune_up#-1#|15#new_2_3#11#|16#new_1_1_starting#0#|17#new_1_1#1#|18#new_1_1#2#|19#new_2_4#3#|28#new_1_2#10#|30#tree_centered#-1#|"
			+ "32#new_1_2#4#|41#new_2_2#9#|42#new_1_1#8#|43#new_1_1#7#|44#new_1_1#6#|45#new_2_1#5#").Split('|');
	}
}
