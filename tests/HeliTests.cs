// The helicopter game (HeliCombat3DGame): the level editor's board and its checks, the saved level
// format, flying, fuel, fighting and damage, publishing, play mode, and the main menu wizard's
// "others' games" lists of every kind.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalneNia;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the helicopter scene end to end through scripted steps. Each test stores a nickname and
/// saved or server-side levels, starts the game and walks the menu wizard with Do commands, then
/// checks scene objects, component fields and stored level lists. A level is a list of
/// '#'-separated lines kept under a key built from nickname and level index, and tests that write
/// levels directly do so before the editor or play mode opens. OpenEditor, PlayOwn and OnServer are
/// the shared ways in. Place drags palette pieces onto numbered board slots and answers the
/// settings panel that the drop opens.
/// </summary>
public class HeliTests : GameTest
{
	/// <summary>
	/// Smallest playable level: a settings line and a piece line for the player helicopter at slot
	/// 0, and the same pair for a tank at slot 36. Read back by the tests, the values are fuel use
	/// 0.01, starting fuel 100 and tank speed 3.5.
	/// </summary>
	static readonly string[] TankLevel = { "%0%playerHelisetting%playerHeliSettings#0#0.01#100#100", "0#heliPlayer#0#Player#Apache#0",
		"%36%enemyTanksetting%enemyTankSettings#36#100#10#3.5", "36#enemyTank#0#Tank#T90#0" };
	/// <summary>
	/// Same player pair, with a turret at slot 118 in place of the tank; its last setting, 2, comes
	/// back as the turret's missileLaunchRateSeconds.
	/// </summary>
	static readonly string[] TurretLevel = { "%0%playerHelisetting%playerHeliSettings#0#0.01#100#100", "0#heliPlayer#0#Player#Apache#0",
		"%118%enemyTurretsetting%enemyTurretSettings#118#200#2", "118#enemyturret#0#Turret#Sam#0" };

	/// <summary>
	/// Storage key of one level, e.g. Level("x", 1) gives "singlePlayerHeliGameData_x_1"; index 0
	/// is the first level.
	/// </summary>
	static string Level(string nick, int level) { return "singlePlayerHeliGameData_" + nick + "_" + level; }

	/// <summary>
	/// Reaches the level editor from a fresh start: nickname first, then the wizard's single-player
	/// edit path; after three frames the scene must already be the helicopter scene.
	/// </summary>
	void OpenEditor()
	{
		SetNick("alice");
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonEditGame", "click ButtonEditHeli", "frames 3");
		Assert.Equal("HeliCombat3DGame", Scene);
	}

	/// <summary>
	/// Drags the palette piece named like "Slot (Tank 1)" onto board slot number slot. When answer
	/// is given, that button is clicked on the panel the drop opens; otherwise the panel stays open
	/// for the caller to fill.
	/// </summary>
	void Place(string piece, int slot, string answer = null)
	{
		Do("drag \"Slot (" + piece + ")/staticPartImage\" \"slot#players# (" + slot + ")\"");
		if (answer != null) Do("click " + answer);
	}

	// The player's own saved levels, played from the wizard (ButtonPlayGame, ButtonPlayHeli).
	void PlayOwn(params string[][] levels)
	{
		SetNick("alice");
		// Levels are saved in array order, so the first array becomes level 0, the one played
		// first.
		for (int i = 0; i < levels.Length; i++) ES2.Save(levels[i].ToList(), Level("alice", i));
		Start();
		// The 2.5 second wait gives play mode time to bring up the helicopter that is checked
		// right after.
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayGame", "click ButtonPlayHeli", "wait 2.5");
		Assert.True(Find("PlayerHelicopter").activeInHierarchy);
	}

	// A level of another player on the server, as ButtonPublishGame leaves it.
	void OnServer(string nick, int level, string[] lines, string table = "playersheli3dgame")
	{
		// The file is saved locally and then moved into the server's es2 folder, so the level
		// exists only on the server side, as after publishing.
		ES2.Save(lines.ToList(), Level(nick, level));
		Directory.CreateDirectory(Path.Combine(serverDir, "es2"));
		// File.Move throws if the target file already exists, so each nickname and level pair can
		// be placed only once per test.
		File.Move(Path.Combine(dataDir, Level(nick, level)), Path.Combine(serverDir, "es2", Level(nick, level)));
		// The table row is written only with level 0, so a game of several levels shows as one
		// list entry.
		if (level == 0) ServerFile("tables/" + table + ".txt", "name=" + nick + "&gameType=HELY3D&sceneName=HeliCombat3DGame&gameName=HELI3D&levelCode=0&country=US&userIcon=0&isMultilevel=0\n");
	}

	/// <summary>
	/// Looked up again on each access, so it always reads the helicopter object present at that
	/// moment.
	/// </summary>
	BBHelicopterScript Heli { get { return Get<BBHelicopterScript>("PlayerHelicopter"); } }

	/// <summary>
	/// Builds a level by hand and checks the exact saved lines and the live objects they produce.
	/// Slider values land in the setting lines (fuel use 0.05, starting fuel 80, tank speed 5). The
	/// lines come out in slot order 0, 26, 36 even though the pieces were placed as 0, 36, 26.
	/// </summary>
	[Fact]
	public void PiecesPlacedAndAnsweredSaveTheLevelAndStartIt()
	{
		OpenEditor();
		Place("Player 1", 0);
		Assert.True(Find("PanelAskForHeliPlayerSettings").activeInHierarchy);
		Do("slide SliderHeliPlayerFuelConsume 0.05", "slide SliderHeliPlayerStartingFuel 80");
		// The slider label shows four decimals, so 0.05 reads "0.0500".
		Assert.Equal("0.0500", Find("SliderHeliPlayerFuelConsume").GetComponentInChildren<Text>().text);
		Do("click ButtonOnPanelSettingsHeliPlayer");
		Place("Tank 1", 36);
		Do("slide SliderEnemyTankSpeed 5", "click ButtonOnPanelSettingsEnemyTank");
		Place("House 1", 26, "ButtonOnPanelWantDestructible_YES");
		Do("click ButtonCreateNewLevel", "wait 1.1");

		Assert.Equal(new[] { "%0%playerHelisetting%playerHeliSettings#0#0.05#100#80", "0#heliPlayer#0#Player#Apache#0", "26#static#0#$1$#House#1",
			"%36%enemyTanksetting%enemyTankSettings#36#100#10#5", "36#enemyTank#0#Tank#T90#0" }, ES2.LoadList<string>(Level("alice", 0)));
		Assert.False(Find("Canvas").activeInHierarchy);
		Assert.True(Find("CanvasOnGame").activeInHierarchy);
		// Once play starts, the helicopter has no parent object.
		Assert.Null(Find("PlayerHelicopter").transform.parent);
		Assert.Equal(0.05f, Heli.fuelConsume);
		// A range rather than exactly 80, because fuel has already burned during the second
		// waited.
		Assert.InRange(Heli.fuel, 79f, 80f);
		Assert.Equal(5f, Get<NavMeshAgent>("EnemyTank").speed);
		Assert.Equal("destructible", Find("House(Clone)").tag);
		// Board slot 36 puts the tank at world position (0, 0, 30).
		Assert.Equal(new Vector3(0, 0, 30), Find("EnemyTank_0(Clone)").transform.position);
	}

	/// <summary>
	/// Each case lacks the player or every enemy. The editor must name what is missing, checking
	/// the player before enemies when both are absent (the empty board gives the player error). It
	/// must also save no level, build no base game and stay on the editor canvas.
	/// </summary>
	[Theory]
	[InlineData(new string[0], "Heli Player Error")]
	[InlineData(new[] { "Player 1" }, "Enemies Error")]
	[InlineData(new[] { "Tank 1" }, "Heli Player Error")]
	public void ABoardWithoutOnePlayerAndAnEnemyIsNotSaved(string[] pieces, string error)
	{
		OpenEditor();
		int slot = 0;
		// Pieces go to slots 0, 1, ... in turn. A name starting with "Player" gets the helicopter
		// settings answer, and every other piece gets the tank one.
		foreach (string p in pieces) Place(p, slot++, p.StartsWith("Player") ? "ButtonOnPanelSettingsHeliPlayer" : "ButtonOnPanelSettingsEnemyTank");
		Do("click ButtonSaveAndTryGame", "wait 1.1");
		Assert.Contains(error, Find("TextOnPanelMessage").GetComponent<Text>().text);
		Assert.False(ES2.Exists(Level("alice", 0)));
		Assert.Null(Find("BaseGame(Clone)"));
		Assert.True(Find("Canvas").activeInHierarchy);
	}

	/// <summary>
	/// A try that failed for lack of a player, followed by a valid one, must still bring the enemy
	/// tank to life with no exception printed.
	/// </summary>
	[Fact]
	public void ATryAfterAFailedOneStartsItsEnemies()
	{
		OpenEditor();
		Place("Tank 1", 36, "ButtonOnPanelSettingsEnemyTank");
		Do("click ButtonSaveAndTryGame", "click ButtonOnPanelMessageOK");
		Place("Player 1", 0, "ButtonOnPanelSettingsHeliPlayer");
		Do("click ButtonSaveAndTryGame", "wait 1.1");
		Assert.True(Find("EnemyTank").activeInHierarchy);
		Assert.DoesNotContain("Exception", Printed);
	}

	/// <summary>
	/// Placing Player 1 dims the Player 2 palette entry to half alpha and refuses its drop on slot
	/// 5. Dragging Player 1 back off the board restores full alpha, re-enables the entry's drag
	/// handler and, a frame later, removes the player's settings object.
	/// </summary>
	[Fact]
	public void OnlyOnePlayerHelicopterGoesOnTheBoard()
	{
		OpenEditor();
		Place("Player 1", 0, "ButtonOnPanelSettingsHeliPlayer");
		Assert.Equal(0.5f, Find("Slot (Player 2)").GetComponentInChildren<CanvasGroup>().alpha);
		Place("Player 2", 5);
		Assert.Equal(0, Find("slot#players# (5)").transform.childCount);
		Do("drag \"slot#players# (0)/staticPartImage\" \"Slot (Player 1)\"");
		Assert.Equal(1f, Find("Slot (Player 2)").GetComponentInChildren<CanvasGroup>().alpha);
		Assert.True(Find("Slot (Player 2)").transform.GetChild(0).GetComponent<RalneNia.BBDragHandler>().enabled);
		Do("frames 1");
		Assert.Null(Find("playerHelisetting"));
	}

	/// <summary>
	/// A drop outside any slot, whether from the palette or from the board, must hand the piece
	/// back with raycasts blocking again so it can be dragged anew. It must also leave the tank
	/// settings panel closed.
	/// </summary>
	[Fact]
	public void APieceNoSlotTakesGoesBackToItsSlot()
	{
		OpenEditor();
		Place("Tank 1", 36, "ButtonOnPanelSettingsEnemyTank");
		foreach (string piece in new[] { "Slot (Tank 2)", "slot#players# (36)" }) {
			Do("drag \"" + piece + "/staticPartImage\" TextEditorHelp");
			Transform t = Find(piece).transform.Find("staticPartImage");
			Assert.True(t.GetComponent<CanvasGroup>().blocksRaycasts);
		}
		Assert.False(Find("PanelAskForEnemyTankSettings").activeInHierarchy);
		Assert.DoesNotContain("Exception", Printed);
	}

	// A populated board populated again (ButtonPopolateGameScene, then a try) keeps one base game.
	[Fact]
	public void APopulatedBoardTriedHasOneBaseGame()
	{
		OpenEditor();
		Place("Player 1", 0, "ButtonOnPanelSettingsHeliPlayer");
		Place("Tank 1", 36, "ButtonOnPanelSettingsEnemyTank");
		Place("House 1", 26, "ButtonOnPanelWantDestructible_NO");
		Do("click ButtonPopolateGameScene", "click ButtonSaveAndTryGame", "wait 1.1");
		// Engine.Named returns every object with the name, so Assert.Single catches a duplicate
		// left by populating before the try.
		foreach (string n in new[] { "BaseGame(Clone)", "EnemyTank", "House(Clone)", "PlayerHelicopter" }) Assert.Single(Engine.Named(n));
	}

	/// <summary>
	/// Two saved levels make the next new level number 2. Loading level 1 puts the turret on slot
	/// 118, with its sprite named after the piece line minus the slot number and its settings text
	/// after the setting line minus the "%118%enemyTurretsetting%" prefix.
	/// </summary>
	[Fact]
	public void SavedLevelsAndTheDemoLoadOntoTheBoard()
	{
		SetNick("alice");
		ES2.Save(TankLevel.ToList(), Level("alice", 0));
		ES2.Save(TurretLevel.ToList(), Level("alice", 1));
		OpenEditor();
		Assert.Equal("On Create New Level Code = 2", Get<Text>("TextNewLevelOnCreate").text);
		Do("choose DropdownLevelsController 1", "click ButtonLoadDataFromFile");
		Assert.Equal("#enemyturret#0#Turret#Sam#0", Find("slot#players# (118)").transform.Find("staticPartImage").GetComponent<Image>().sprite.name);
		Assert.Equal("enemyTurretSettings#118#200#2", Find("slot#players# (118)").transform.Find("enemyTurretsetting").GetComponent<Text>().text);
		// trying the loaded level saves it again under its own number
		ES2.Delete(Level("alice", 1));
		Do("click ButtonSaveAndTryGame", "wait 1.1");
		Assert.Equal(TurretLevel, ES2.LoadList<string>(Level("alice", 1)));
		Assert.Equal(TankLevel, ES2.LoadList<string>(Level("alice", 0)));
		Assert.Equal(2f, Get<BBEnemyTurretControl>("EnemyTurret").missileLaunchRateSeconds);

		// The demo disables its own button once loaded. When tried, it is saved as level 0 with
		// ten lines, replacing the four-line tank level stored above.
		OpenEditor();
		Do("click ButtonLoadDemo");
		Assert.False(Get<Button>("ButtonLoadDemo").interactable);
		Do("click ButtonSaveAndTryGame", "wait 1.1");
		Assert.Equal(10, ES2.LoadList<string>(Level("alice", 0)).Count);
		foreach (string e in new[] { "EnemyTank", "EnemyHelicopter", "EnemyTurret", "Tower(Clone)", "House(Clone)" }) Assert.NotNull(Find(e));
		// 30 is the follow distance the demo's enemy helicopter carries.
		Assert.Equal(30f, Get<BBFollowTarget>("EnemyHelicopter").maxDistance);
	}

	[Fact]
	public void TheLastLevelCanBeDeleted()
	{
		SetNick("alice");
		ES2.Save(TankLevel.ToList(), Level("alice", 0));
		ES2.Save(TurretLevel.ToList(), Level("alice", 1));
		OpenEditor();
		// Only the highest index is deleted; the editor scene stays, and the dropdown keeps one
		// entry, for level 0.
		Do("click ButtonDeleteLastLevel", "frames 3");
		Assert.Equal("HeliCombat3DGame", Scene);
		Assert.True(ES2.Exists(Level("alice", 0)));
		Assert.False(ES2.Exists(Level("alice", 1)));
		Assert.Single(Get<Dropdown>("DropdownLevelsController").options);
	}

	[Fact]
	public void TheHelicopterFliesOnItsRotorAndTheControls()
	{
		PlayOwn(TankLevel);
		float y = Find("PlayerHelicopter").transform.position.y;
		Do("wait 1");
		Assert.True(Find("PlayerHelicopter").transform.position.y > y + 0.5f);
		Do("send PlayerHelicopter gotVerticalDOWN", "send PlayerHelicopter gotHorizontalDOWN_DX");
		Assert.Equal(0.25f, Heli.v_2);
		Assert.Equal(1f, Heli.h_2);
		Do("send PlayerHelicopter gotVerticalUP", "send PlayerHelicopter gotHorizontalUP_DX");
		float yaw = Heli.airplaneangley;
		Do("axis Horizontal 1", "frames 10");
		Assert.Equal(1f, Heli.h);
		// The yaw change is folded into -180..180 before its size is taken, so a turn across 360
		// still counts; e.g. 350 to 5 gives (5 - 350 + 540) % 360 - 180 = 15.
		Assert.True(Mathf.Abs((Heli.airplaneangley - yaw + 540) % 360 - 180) > 10);
		Do("axis Horizontal 0");
		Do("wait 1", "axis Vertical 1", "frames 2");
		Assert.Equal(1f, Heli.v);

		// altitude hold, with the rotor power it needs (0.52)
		Do("send PlayerHelicopter gotVerticalDOWN", "wait 26");
		// The position is set only after the long wait, so the hold starts from a known height of
		// 20.
		Find("PlayerHelicopter").transform.position = new Vector3(0, 20, 0);
		Do("send PlayerHelicopter MUI_keepQuote", "frames 1");
		y = Find("PlayerHelicopter").transform.position.y;
		Do("frames 20");
		Assert.Equal(RigidbodyConstraints.FreezePositionY, Get<Rigidbody>("PlayerHelicopter").constraints);
		// The same height to three decimals over 20 frames shows the hold stops vertical motion.
		Assert.Equal(y, Find("PlayerHelicopter").transform.position.y, 3);
		Assert.Equal("red", Get<MeshRenderer>("lightRedGreen").sharedMaterial.name);
		// the autopilot lets go of it, and so does the power falling under 0.52
		Do("click ButtonAutoPilot", "frames 1");
		Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("PlayerHelicopter").constraints);
		Assert.Equal("green", Get<MeshRenderer>("lightRedGreen").sharedMaterial.name);
		// The second autopilot click comes before the hold is taken again for the power check.
		Do("click ButtonAutoPilot", "send PlayerHelicopter MUI_keepQuote");
		Assert.Equal(RigidbodyConstraints.FreezePositionY, Get<Rigidbody>("PlayerHelicopter").constraints);
		Do("send PlayerHelicopter gotVerticalUP", "wait 4");
		Assert.True(Heli.aerodynamicForce < 0.52f);
		Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("PlayerHelicopter").constraints);
		Assert.Equal("green", Get<MeshRenderer>("lightRedGreen").sharedMaterial.name);
		// a 2D helicopter keeps to its plane in the air
		Heli.is2DGame = true;
		Do("frames 2");
		Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, Get<Rigidbody>("PlayerHelicopter").constraints);
	}

	// The autopilot turns to the closest enemy and flies to it, till in reach (100 m).
	[Fact]
	public void TheAutopilotFliesToTheEnemyTillInReach()
	{
		// Renumbering 36 to 119 puts the tank more than 130 units away. Replace changes every "36"
		// in the lines, and here that text occurs only as the slot number.
		PlayOwn(TankLevel.Select(l => l.Replace("36", "119")).ToArray());
		Transform heli = Find("PlayerHelicopter").transform, tank = Find("EnemyTank").transform;
		float distance = Vector3.Distance(tank.position, heli.position);
		Assert.True(distance > 130);
		Do("click ButtonAutoPilot", "frames 10");
		Assert.Equal(Color.red, Get<Image>("ButtonAutoPilot").color);
		Vector3 toTank = tank.position - heli.position;
		// Heading is compared on the ground plane only; a dot product above 0.95 means within
		// about 18 degrees of the tank.
		Assert.True(Vector3.Dot(heli.forward, new Vector3(toTank.x, 0, toTank.z).normalized) > 0.95f);
		Assert.True(Vector3.Distance(tank.position, heli.position) < distance - 5);
		Do("wait 2");
		// Green again once the tank is within 100 units, which is the reach checked next.
		Assert.Equal(Color.green, Get<Image>("ButtonAutoPilot").color);
		Assert.True(Vector3.Distance(tank.position, heli.position) <= 100);
		// with the enemy destroyed there is nothing to fly to
		Do("send EnemyTank ApplyDamage 5", "wait 1.1", "click ButtonAutoPilot", "frames 1");
		Assert.Equal(Color.green, Get<Image>("ButtonAutoPilot").color);
	}

	[Fact]
	public void FuelBurnsStopsTheEngineWhenOutAndRefillsAtTheStation()
	{
		PlayOwn(TankLevel);
		Assert.InRange(Heli.fuel, 99f, 100f);
		Heli.fuel = 5;
		Do("frames 2");
		Assert.True(Get<AudioSource>("_alarm").isPlaying);
		// The hold is engaged first so that running out of fuel can be seen to release it.
		Do("send PlayerHelicopter MUI_keepQuote");
		Heli.fuel = 0.0001f;
		Do("frames 100");
		Assert.True(Heli.fuel < 0);
		Assert.Equal(-1f, Heli.v_2);
		Assert.Equal(0f, Heli.aerodynamicForce);
		Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("PlayerHelicopter").constraints);
		Assert.Equal("red", Get<MeshRenderer>("lightRedGreen").sharedMaterial.name);
		Do("touch FuelStation PlayerHelicopter");
		Assert.True(Heli.fuel > 99);
	}

	[Fact]
	public void EnemiesChaseAndFireAndAHitEnemyDiesUntilTheLevelIsWon()
	{
		PlayOwn(TankLevel);
		Vector3 tank = Find("EnemyTank").transform.position;
		Do("wait 5.5");
		Assert.True(Find("EnemyTank").transform.position.z < tank.z - 10);
		Do("touch missileFrom_EnemyTank PlayerHelicopter");
		Assert.Equal(90f, Get<BBHeliDamageControl>("PlayerHelicopter").singlePlayerLife);
		Assert.Equal(90f, Get<Slider>("SliderPlayerLife").value);

		// the machine gun, high enough and facing the tank
		GameObject heli = Find("PlayerHelicopter");
		// Height 4, identity rotation and zero velocity leave the helicopter level and facing +z,
		// toward the tank.
		heli.transform.position = new Vector3(0, 4, 0);
		heli.transform.rotation = Quaternion.identity;
		heli.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Key b fires the machine gun. The kill leaves an impact effect, a zero tank count, the
		// won panel and the victory sound.
		Do("send PlayerHelicopter MUI_keepQuote", "frames 2", "key b", "wait 1.1");
		Assert.Null(Find("EnemyTank"));
		Assert.NotNull(Find("BulletImpact(Clone)"));
		Assert.Equal("0", Get<Text>("TextTankEnemyLeft").text);
		Assert.True(Find("panelPlayerWon").activeInHierarchy);
		Assert.True(Get<AudioSource>("victory").isPlaying);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void WeaponsFireOnlyAboveTwoUnits(bool high)
	{
		PlayOwn(TurretLevel);
		GameObject heli = Find("PlayerHelicopter");
		heli.transform.position = new Vector3(0, high ? 5 : 1.5f, 0);
		heli.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Do("send PlayerHelicopter MUI_keepQuote", "send PlayerHelicopter gotStopEngine", "frames 2");
		Assert.Equal(high, Get<BBBombLauncher>("PlayerHelicopter").canShoot);
		Do("key space", "wait 0.5");
		Assert.Equal(high, Find("HeliMissile(Clone)") != null);
		if (high) {
			Do("touch \"HeliMissile(Clone)\" EnemyTurret", "wait 1.1");
			Assert.Null(Find("EnemyTurret"));
			Assert.True(Find("panelPlayerWon").activeInHierarchy);
		}
	}

	// The last two enemies down together win the level once: the next is the second level.
	[Fact]
	public void TwoEnemiesDownTogetherWinTheLevelOnce()
	{
		// The tank level plus the turret's two lines gives one level with both enemies, saved as
		// both level 0 and level 1.
		string[] level = TankLevel.Concat(TurretLevel.Skip(2)).ToArray();
		PlayOwn(level, level);
		// Both killed in the same step must count as one win: after continuing, the label reads
		// level 2, not 3.
		Do("send EnemyTank ApplyDamage 5", "send EnemyTurret ApplyDamage 5", "wait 1.1", "click ButtonRepeatOnPanelWon", "wait 4.5");
		Assert.Equal("Level : 2", Get<Text>("TextCurrentLevel").text);
		// an enemy down just before the last hit, that ends the game and its other enemies: not won
		Do("send EnemyTank ApplyDamage 5");
		// Ten missile hits at 10 each take the full 100 life.
		for (int i = 0; i < 10; i++) Do("send GameController playerGotHit missile");
		Do("wait 1.1");
		Assert.True(Find("panelGameOver").activeInHierarchy);
		Assert.False(Find("panelPlayerWon").activeInHierarchy);
	}

	// A tank whose target is destroyed (a crash destroys the helicopter) stops firing at it.
	[Fact]
	public void ATankStopsFiringAtADestroyedHelicopter()
	{
		PlayOwn(TankLevel);
		// The helicopter is destroyed outright; 5.5 seconds later no tank missile may exist and
		// nothing may throw.
		Object.Destroy(Find("PlayerHelicopter"));
		Do("wait 5.5");
		Assert.Null(Find("missileFrom_EnemyTank"));
		Assert.DoesNotContain("Exception", Printed);
	}

	[Theory]
	[InlineData(5, "playerGotHitClip", false)]
	[InlineData(6, "playerNeedAMedic", false)]
	[InlineData(10, "playerNeedAMedic", true)]
	public void HitsLowerTheLifeUntilGameOver(int hits, string sound, bool over)
	{
		PlayOwn(TankLevel);
		for (int i = 0; i < hits; i++) Do("send GameController playerGotHit missile");
		float life = 100 - 10 * hits;
		Assert.Equal(life, Get<BBHeliDamageControl>("PlayerHelicopter").singlePlayerLife);
		Assert.Equal(life, Get<Slider>("SliderPlayerLife").value);
		Assert.True(Get<AudioSource>(sound).isPlaying);
		Assert.Equal(over, Find("panelGameOver").activeInHierarchy);
		Assert.Equal(over, Find("EnemyTank") == null);
		Assert.Equal(over ? 1f : 0.01f, Heli.fuelConsume);
	}

	[Fact]
	public void PublishUploadsTheLevelsAndUnpublishRemovesThem()
	{
		SetNick("alice");
		ES2.Save(TankLevel.ToList(), Level("alice", 0));
		OpenEditor();
		Do("click ButtonPublishGame", "frames 2");
		Assert.Equal("PUBLISH GAME SUCCESS ...", Get<Text>("TextMessageOnCommandView").text);
		Assert.True(File.Exists(Path.Combine(serverDir, "es2", Level("alice", 0))));
		string table = Path.Combine(serverDir, "tables", "playersheli3dgame.txt");
		Assert.Contains("name=alice&gameType=HELY3D", File.ReadAllText(table));
		Assert.Contains("es2FileIdentifier=" + Level("alice", 0), File.ReadAllText(table));
		Assert.False(Get<Button>("ButtonPublishGame").interactable);

		Do("click ButtonUNPublishGame", "frames 10");
		Assert.Equal("Done...", Get<Text>("TextMessageOnCommandView").text);
		Assert.False(File.Exists(Path.Combine(serverDir, "es2", Level("alice", 0))));
		Assert.DoesNotContain("alice", File.ReadAllText(table));
	}

	[Fact]
	public void PublishWithoutALevelFails()
	{
		OpenEditor();
		Do("click ButtonPublishGame", "frames 2");
		Assert.Equal("FAIL To Publish, Try Again...", Get<Text>("TextMessageOnCommandView").text);
		Assert.False(File.Exists(Path.Combine(serverDir, "tables", "playersheli3dgame.txt")));
	}

	[Theory]
	[InlineData("ToyWar", "playerstoywargames", "ToyWarSavedDataGeneralInfo_", "ToyWar")]
	[InlineData("Flappy", "playersflappygames", "FlappyGameSavedDataGeneralInfo_", "FlappyStyleGame")]
	[InlineData("Bean", "playersbeansgames", "beanGameDataFile_", "BBBeanScene")]
	[InlineData("NewFPSIsle", "newfps_isle", "newFpsISLEFileName_", "NewIsleAutumn")]
	[InlineData("NewFPSDesert", "newfps_forest", "newFpsDESERTFileName_", "NewDesert")]
	[InlineData("Heli3D", "playersheli3dgame", "singlePlayerHeliGameData_", "HeliCombat3DGame")]
	[InlineData("ZombiDungeon", "zombi_dun", "dungeonDataFile_", "DungeonCompleteScene")]
	public void TheWizardListsOthersGamesOfEachKindAndDownloadsThem(string kind, string table, string prefix, string scene)
	{
		ServerFile("tables/" + table + ".txt", "name=dave&gameType=T&sceneName=S&gameName=G&levelCode=0&country=US&userIcon=0&isMultilevel=0\n");
		ServerFile("es2/" + prefix + "dave_0", "level of dave");
		SetNick("bob");
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayOthersGame", "click Button" + kind + "ViewOthers", "frames 5");
		Assert.Equal("G By: dave Type : T Level : 0", Get<Text>("TextOnPanel").text);
		Do("click gameItemButt_T_0_S_G_dave/gameItemButt_T_0_S_G_dave");
		// Polls up to 30 frames for the scene to leave the main menu rather than waiting a fixed
		// time.
		for (int i = 0; i < 30 && Scene == "MainMenu"; i++) Do("frames 1");
		Assert.Equal("loading", Scene);
		Assert.Equal(scene, BBStaticData.sceneToLoad);
		Assert.Equal("level of dave", File.ReadAllText(Path.Combine(dataDir, prefix + "dave_0")));
	}

	[Fact]
	public void AGameWithoutFilesIsNotStarted()
	{
		ServerFile("tables/playersheli3dgame.txt", "name=dave&gameType=T&sceneName=S&gameName=G&levelCode=0\n");
		SetNick("bob");
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayOthersGame", "click ButtonHeli3DViewOthers", "frames 5",
			"click gameItemButt_T_0_S_G_dave/gameItemButt_T_0_S_G_dave", "frames 10");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal("Unexpected Problem No Data Found...", Get<Text>("TextPanelShowLoadingGame").text);
	}

	[Fact]
	public void ADownloadedGamePlaysItsLevelsInOrder()
	{
		OnServer("carol", 0, TankLevel);
		OnServer("carol", 1, TurretLevel);
		SetNick("bob");
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayOthersGame", "click ButtonHeli3DViewOthers", "frames 5",
			"click gameItemButt_HELY3D_0_HeliCombat3DGame_HELI3D_carol/gameItemButt_HELY3D_0_HeliCombat3DGame_HELI3D_carol", "wait 4.5");
		Assert.Equal("HeliCombat3DGame", Scene);
		Assert.True(RalneNia.BBStaticData.isGameForPlay);
		Assert.Equal("carol", Get<Text>("TextCurrentNick").text);
		Assert.Equal("Level : 1", Get<Text>("TextCurrentLevel").text);
		Do("send EnemyTank ApplyDamage 5", "wait 1.1");
		Assert.Equal("Next Level : 2", Find("ButtonRepeatOnPanelWon").GetComponentInChildren<Text>().text);
		Do("click ButtonRepeatOnPanelWon", "wait 4.5");
		Assert.Equal("Level : 2", Get<Text>("TextCurrentLevel").text);
		Assert.NotNull(Find("EnemyTurret"));
		// the last level won, the game starts again from its first
		Do("send EnemyTurret ApplyDamage 5", "wait 1.1");
		Assert.Equal("Repeat", Find("ButtonRepeatOnPanelWon").GetComponentInChildren<Text>().text);
		Do("click ButtonRepeatOnPanelWon", "wait 4.5");
		Assert.NotNull(Find("EnemyTank"));
		Do("send EnemyTank ApplyDamage 5", "wait 1.1", "click ButtonMenuOnPanelWon", "frames 3");
		Assert.Equal("MainMenu", Scene);
	}
}
