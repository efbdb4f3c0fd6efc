// The helicopter game's scene, HeliCombat3DGame: the editor canvas (a board of 120 slots, the
// palettes of pieces, the settings panels and their sliders, the level buttons), the game canvas,
// the sounds, and the prefabs its controller spawns on the 120 planes of the base game.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using RalneNia;
using static Player.Build;

namespace Player
{
	using BBGameController = RalneNia.BBGameController;

	static partial class Scenes
	{
		static partial void RegisterHeli()
		{
			// The builder is registered under "HeliCombat3DGame".
			Engine.AddScene("HeliCombat3DGame", HeliCombat3DGame);
		}

		// A 3D object (plain Transform) at a local position.
		static GameObject Thing(string name, GameObject parent, Vector3 position, bool active = true, string tag = null)
		{
			GameObject g = new GameObject(name);
			// The parent is set before the position, so the position is relative to the parent; a
			// null parent leaves the object at scene root.
			if (parent != null) g.transform.SetParent(parent.transform, false);
			g.transform.localPosition = position;
			if (tag != null) g.tag = tag;
			// Activation comes last, after the tag is set.
			g.SetActive(active);
			return g;
		}

		static BoxCollider Box(GameObject g, Vector3 size) { BoxCollider b = Add<BoxCollider>(g); b.size = size; return b; }

		static AudioSource Sound(GameObject g, string clip)
		{
			AudioSource a = Add<AudioSource>(g);
			// The clip is built and named here. With playOnAwake off, the source stays silent
			// until code plays it.
			a.clip = new AudioClip { name = clip };
			a.playOnAwake = false;
			return a;
		}

		// An enemy piece: its root (with the MeshRenderer the controller hides) holds the unit,
		// inactive until the game starts, and the unit the "remote" target the autopilot flies to.
		static GameObject Unit(string rootName, string name, Vector3 at, out GameObject unit, Vector3 size)
		{
			GameObject root = new GameObject(rootName);
			Add<MeshRenderer>(root);
			// The unit is tagged "enemy" and starts inactive. Its RemoteTarget child is active
			// itself but stays hidden with its parent.
			unit = Thing(name, root, at, false, "enemy");
			Thing("RemoteTarget", unit, Vector3.zero, true, "remote");
			// The collider goes on the unit, not on the root that holds the MeshRenderer.
			Box(unit, size);
			return root;
		}

		static GameObject HeliPrefab(string name, Vector3 size, System.Action<GameObject> build)
		{
			// The collider is sized before the callback runs, so the callback can rely on it being
			// there.
			return Engine.BuildPrefab(() => { GameObject g = new GameObject(name); Box(g, size); build(g); return g; });
		}

		static void HeliCombat3DGame()
		{
			GameObject canvas = Canvas();
			GameObject controller = Obj("GameController", null, true, "GameController");
			BBGameController gc = Add<BBGameController>(controller);
			gc.canvasMainController = canvas;
			gc.ScriptableDemoData = ScriptableObject.CreateInstance<BBScriptableDemoData>();

			// effects and missiles
			GameObject explosion = Engine.BuildPrefab(() => { GameObject g = new GameObject("Explosion"); Add<ParticleSystem>(g); return g; });
			GameObject impact = Engine.BuildPrefab(() => new GameObject("BulletImpact"));
			GameObject smoke = Engine.BuildPrefab(() => { GameObject g = new GameObject("Smoke"); Add<ParticleSystem>(g); return g; });
			GameObject explosionSound = Engine.BuildPrefab(() => { GameObject g = new GameObject("ExplosionSound"); Sound(g, "explosion"); return g; });
			// Both missiles share the explosion prefab. Only the helicopter's missile sets a
			// damage value of 50.
			GameObject heliMissile = HeliPrefab("HeliMissile", new Vector3(0.3f, 0.3f, 1.5f), g => {
				g.tag = "missile";
				MissileTrajectory m = Add<MissileTrajectory>(g);
				m.explosion = explosion; m.damage = 50f;
			});
			GameObject enemyMissile = HeliPrefab("EnemyMissile", new Vector3(0.3f, 0.3f, 1.5f), g => {
				g.tag = "missile";
				Add<MissileTrajectory>(g).explosion = explosion;
			});

			// the base game: ground, fuel station and the 120 planes the board's slots map to
			gc.baseGamePrefab = Engine.BuildPrefab(() => {
				GameObject g = new GameObject("BaseGame");
				// The terrain is centred at (55, 45), the middle of the plane grid, which spans x
				// 0 to 110 and z 0 to 90. Its 400-unit size extends well past the grid.
				Box(Thing("Terrain", g, new Vector3(55, -0.5f, 45)), new Vector3(400, 1, 400));
				GameObject fuel = Thing("FuelStation", g, new Vector3(-20, 0, 0));
				Box(fuel, new Vector3(6, 2, 6)).isTrigger = true;
				Add<BBGetFuelTrigger>(fuel);
				// Plane k sits at column k % 12 and row k / 12, spaced 10 apart. For example, k =
				// 25 lands at (10, 0, 20). The names run from "BBPlane (0)" to "BBPlane (119)",
				// matching the board slot numbers.
				for (int k = 0; k < 120; k++) Add<MeshRenderer>(Thing("BBPlane (" + k + ")", g, new Vector3(k % 12 * 10, 0, k / 12 * 10)));
				return g;
			});

			// the player's helicopter
			gc.playerHeliList = new[] { Engine.BuildPrefab(() => {
				GameObject root = new GameObject("PlayerHeli_0");
				Add<MeshRenderer>(root);
				// The helicopter is tagged "Player" and starts inactive, 1.5 above its root.
				GameObject heli = Thing("PlayerHelicopter", root, new Vector3(0, 1.5f, 0), false, "Player");
				Box(heli, new Vector3(2, 1, 4));
				Rigidbody body = Add<Rigidbody>(heli);
				// A mass of 1000 with an angular drag of 5 damps spinning far more than the linear
				// drag of 0.5 damps movement.
				body.mass = 1000; body.drag = 0.5f; body.angularDrag = 5;
				Sound(heli, "rotor");
				BBHelicopterScript hs = Add<BBHelicopterScript>(heli);
				hs.isMultiplayer = false;
				hs.useNewControl = true;
				hs.useMUI = false;
				hs.main_Rotor_GameObject = Thing("MainRotor", heli, new Vector3(0, 0.8f, 0));
				hs.tail_Rotor_GameObject = Thing("TailRotor", heli, new Vector3(0, 0.5f, -3));
				// The two light materials are named green and red, in that order.
				hs._greenRedMAT = new[] { new Material((Shader)null) { name = "green" }, new Material((Shader)null) { name = "red" } };
				Add<Camera>(Thing("Camera_below", heli, new Vector3(0, -0.6f, 0)));
				Sound(Thing("_alarm", heli, Vector3.zero), "alarm");
				Add<MeshRenderer>(Thing("lightRedGreen", heli, new Vector3(0, 0.6f, -1)));
				Thing("altitudeSensor", heli, new Vector3(0, -1, 0));
				Add<BBEnemyFinderForNavMesh>(Thing("CubeEnemyFinder", heli, Vector3.zero));
				BBHeliDamageControl dc = Add<BBHeliDamageControl>(heli);
				dc.selfExplosion = explosion; dc.explSound = explosionSound;
				BBHeliMissileLauncer ml = Add<BBHeliMissileLauncer>(heli);
				ml.missile = heliMissile; ml.missileSound = new AudioClip { name = "missile" }; ml.isLaucherActive = true;
				// Three launch points: left and right under the body, and one further forward in
				// the centre.
				ml.missileLaunchPoint_1 = Thing("MissileLaunchPoint_1", heli, new Vector3(-1, -0.5f, 1));
				ml.missileLaunchPoint_2 = Thing("MissileLaunchPoint_2", heli, new Vector3(1, -0.5f, 1));
				ml.missileLaunchPoint_3 = Thing("MissileLaunchPoint_3", heli, new Vector3(0, -0.5f, 2.2f));
				BBHeliWeapons w = Add<BBHeliWeapons>(heli);
				w.isMachineGunActive = true; w.weapon_Fire_Delay = 0.1f;
				w.gun_Emitter_Object = Thing("GunEmitter", heli, new Vector3(0, -0.2f, 2.5f));
				// The gun emitter starts with emission off.
				Add<ParticleEmitter>(w.gun_Emitter_Object).emit = false;
				Sound(w.gun_Emitter_Object, "machinegun");
				w.bullet_Impact_Prefab = impact; w.smoke = smoke; w.bigExplosion = explosion;
				w._aimTEX = new Texture2D(2, 2);
				Add<BBBombLauncher>(heli);
				// its touch panel: the autopilot button sends itself to the helicopter
				hs.MUI_Panel = Obj("MUI_Panel", heli);
				// The autopilot button sends gotAutoPilotButton to the helicopter object, not to
				// the game controller, and its image is tinted green.
				Button("ButtonAutoPilot", hs.MUI_Panel, heli, "gotAutoPilotButton", "Auto Pilot").GetComponent<Image>().color = Color.green;
				return root;
			}) };

			// the enemies: tanks, helicopters and turrets
			gc.enemyTankList = new[] { Engine.BuildPrefab(() => {
				GameObject tank;
				// The tank unit sits at the root's origin with a 4×10×6 collider, and a
				// NavMeshAgent moves it.
				GameObject root = Unit("EnemyTank_0", "EnemyTank", Vector3.zero, out tank, new Vector3(4, 10, 6));
				Add<NavMeshAgent>(tank);
				BBEnemyController ec = Add<BBEnemyController>(tank);
				// Tanks aim at the Player target.
				ec.toAttakTargetTag = BBEnemyController.ToAttakTargetTag.Player;
				ec.missilePrefab = enemyMissile; ec.explosionOnDestroy = explosion;
				ec.missileLaunchingPoint = Thing("TankMissileLaunchingPoint", tank, new Vector3(0, 2, 3.5f)).transform;
				return root;
			}) };
			gc.enemyHeliList = new[] { Engine.BuildPrefab(() => {
				GameObject heli;
				// The enemy helicopter unit starts 10 above its root and follows objects tagged
				// "Player".
				GameObject root = Unit("EnemyHeli_0", "EnemyHelicopter", new Vector3(0, 10, 0), out heli, new Vector3(3, 2, 6));
				BBFollowTarget ft = Add<BBFollowTarget>(heli);
				ft.TargetTag = "Player"; ft.isEnemyHeli = true;
				ft.main_Rotor_GameObject = Thing("MainRotor", heli, new Vector3(0, 1, 0));
				ft.tail_Rotor_GameObject = Thing("TailRotor", heli, new Vector3(0, 0.5f, -3));
				ft.missilePrefab = enemyMissile; ft.explosionOnDestroy = explosion;
				ft.missileLaunchingPoint = Thing("HeliMissileLaunchingPoint", heli, new Vector3(0, -1, 3.5f)).transform;
				return root;
			}) };
			// The turret rotates a separate TurretHead transform placed 2 units up.
			gc.enemyTurretList = new[] { Engine.BuildPrefab(() => {
				GameObject turret;
				GameObject root = Unit("EnemyTurret_0", "EnemyTurret", Vector3.zero, out turret, new Vector3(3, 4, 3));
				BBEnemyTurretControl tc = Add<BBEnemyTurretControl>(turret);
				tc.turret = Thing("TurretHead", turret, new Vector3(0, 2, 0)).transform;
				tc.missilePrefab = enemyMissile; tc.explosionOnDestroy = explosion;
				tc.missileLaunchingPoint = Thing("TurretMissileLaunchingPoint", turret, new Vector3(0, 3, 2)).transform;
				return root;
			}) };
			// the static pieces: house, rock, tower, hangar
			string[] statics = { "House", "Rock", "Tower", "Hangar" };
			gc.onGameStaticPrefabs = new GameObject[statics.Length];
			for (int i = 0; i < statics.Length; i++) {
				// The name is copied inside the loop body, so each prefab lambda builds its own
				// piece.
				string n = statics[i];
				gc.onGameStaticPrefabs[i] = Engine.BuildPrefab(() => {
					GameObject g = new GameObject(n);
					Add<MeshRenderer>(g);
					Box(g, new Vector3(8, 8, 8));
					return g;
				});
			}

			// the editor: board, palettes, level buttons and texts
			GameObject board = Obj("PaneltableGameRoot", canvas);
			// The 120 board slots, numbered 0 to 119, match the 120 BBPlane objects one for one.
			for (int k = 0; k < 120; k++) {
				GameObject slot = Obj("slot#players# (" + k + ")", board);
				Add<Image>(slot);
				Add<Slot>(slot);
			}
			GameObject players = Obj("PanelGamePlayers", canvas);
			// The players panel gets a BBUIDragAndHide component.
			Add<RensaLor.BBUIDragAndHide>(players);
			// Arguments come in (kind, count, sprite name) triplets. This call gives 2 Player, 4
			// Tank, 3 Heli and 3 Turret slots, 12 in all.
			Palette(Obj("PanelPlayerAndEnemiesPartsRoot", players), "Player", 2, "#heliPlayer#0#Player#Apache#0", "Tank", 4, "#enemyTank#0#Tank#T90#0",
				"Heli", 3, "#enemyHeli#0#Heli#Hind#0", "Turret", 3, "#enemyturret#0#Turret#Sam#0");
			// Each static palette holds three slots for each of its two kinds.
			Palette(Obj("PanelStaticPartsPartsRoot_1_", players), "House", 3, "#static#0#$1$#House#1", "Rock", 3, "#static#1#$1$#Rock#0");
			Palette(Obj("PanelStaticPartsPartsRoot_2_", players), "Tower", 3, "#static#2#$2$#Tower#1", "Hangar", 3, "#static#3#$2$#Hangar#0");

			// These buttons are labelled the same way as in the other scenes, by dropping
			// "Button": "ButtonLoadDemo" becomes "LoadDemo".
			foreach (string b in new[] { "ButtonDeleteLastLevel", "ButtonLoadDataFromFile", "ButtonSaveAndTryGame", "ButtonCreateNewLevel", "ButtonLoadDemo",
				"ButtonPopolateGameScene", "ButtonPublishGame", "ButtonUNPublishGame", "ButtonReset", "ButtonMainMenu" })
				Button(b, canvas, controller, "gotButtonClick", b.Substring(6));
			Dropdown("DropdownLevelsController", canvas);
			Label("TextNewLevelOnCreate", canvas, "");
			Label("TextWorkingOnLevel", canvas, "");
			Label("TextMessageOnCommandView", canvas, "");
			gc.ToggleSpeedUp = Toggle("ToggleSpeedUp", canvas, false, "Speed Up");
			gc.standAloneCommandInfo = Label("TextStandAloneCommandInfo", canvas, "Keys: Vertical / Horizontal, b gun, space missile").gameObject;
			gc.toHideAtStart = new[] { Label("TextEditorHelp", canvas, "Drag the helicopter and the enemies onto the board").gameObject };
			// The editor camera looks down from 150 above the grid centre (55, 45) and is handed
			// to the controller as the object to deactivate when play starts.
			gc.toDeactivateOnPlayGameStart = new[] { Thing("CameraEditor", null, new Vector3(55, 150, 45)) };
			Add<Camera>(gc.toDeactivateOnPlayGameStart[0]);

			// the settings panels the drag handler opens
			gc.panelAskForWantDestructible = Obj("PanelAskForWantDestructible", canvas, false);
			Label("TextAskDestructible", gc.panelAskForWantDestructible, "Destructible?");
			Button("ButtonOnPanelWantDestructible_YES", gc.panelAskForWantDestructible, controller, "gotButtonClick", "Yes");
			Button("ButtonOnPanelWantDestructible_NO", gc.panelAskForWantDestructible, controller, "gotButtonClick", "No");
			// Each panel takes (name, min, max, value) quadruples, for example tank speed runs 1
			// to 20 and starts at 3.5. Slider names such as SliderEnemyShootAtDistance repeat
			// across panels, so they are unique only within their panel.
			gc.PanelAskForEnemyTankSettings = Ask(canvas, controller, gc, "EnemyTank",
				"SliderEnemyShootAtDistance", 10, 300, 100, "SliderEnemyStopAtDistance", 1, 50, 10, "SliderEnemyTankSpeed", 1, 20, 3.5f);
			gc.PanelAskForHeliPlayerSettings = Ask(canvas, controller, gc, "HeliPlayer",
				"SliderHeliPlayerFuelConsume", 0.001f, 0.1f, 0.01f, "SliderHeliPlayerLifeBeforeDie", 10, 200, 100, "SliderHeliPlayerStartingFuel", 10, 100, 100);
			gc.PanelAskForEnemyHeliSettings = Ask(canvas, controller, gc, "EnemyHeli",
				"SliderEnemyHeliSpeed", 1, 40, 10, "SliderEnemyShootAtDistance", 10, 300, 100, "SliderEnemyStopAtDistance", 1, 100, 30);
			gc.PanelAskForEnemyTurretSettings = Ask(canvas, controller, gc, "EnemyTurret",
				"SliderEnemyShootAtDistance", 10, 300, 100, "SliderEnemyShootRateSeconds", 1, 20, 5);
			gc.Panelmessages = Obj("Panelmessages", canvas, false);
			Label("TextOnPanelMessage", gc.Panelmessages, "");
			Button("ButtonOnPanelMessageOK", gc.Panelmessages, controller, "gotButtonClick", "OK");

			// the game canvas
			GameObject onGame = gc.canvasOnGame = Obj("CanvasOnGame", null, false);
			Add<Canvas>(onGame);
			Label("textEnemiesNumber", onGame, "");
			Label("textMessageInfo", onGame, "");
			Label("textInfoDriveAbility", onGame, "");
			// All three enemy counters start at "0".
			foreach (string t in new[] { "TextHeliEnemyLeft", "TextTankEnemyLeft", "TextTurretEnemyLeft" }) Label(t, onGame, "0");
			// The life bar runs 0 to 200 and starts at 100.
			Slider("SliderPlayerLife", onGame, 0, 200, 100);
			GameObject state = Obj("PanelGameState", onGame);
			Add<RawImage>(Obj("RawImagePersonalIcon", state));
			Add<RawImage>(Obj("RawImageCountry", state));
			Label("TextCurrentNick", state, "");
			Label("TextCurrentLevel", state, "");
			Label("TextTotLevels", state, "");
			Button("ButtonGoMainMenu", onGame, controller, "gotGoMainMenuButton", "Main Menu");
			gc.panelPlayerWon = Obj("panelPlayerWon", onGame, false);
			Label("TextPlayerWon", gc.panelPlayerWon, "You Won");
			Button("ButtonMenuOnPanelWon", gc.panelPlayerWon, controller, "gotButtonClick", "Menu");
			Button("ButtonRepeatOnPanelWon", gc.panelPlayerWon, controller, "gotButtonClick", "Repeat");
			gc.panelGameOver = Obj("panelGameOver", onGame, false);
			Label("TextGameOver", gc.panelGameOver, "Game Over");
			Button("ButtonMenuOnPanelLose", gc.panelGameOver, controller, "gotButtonClick", "Menu");
			Button("ButtonRepeatOnPanelLose", gc.panelGameOver, controller, "gotButtonClick", "Repeat");
			gc.speedUpList = new[] { Label("TextSpeedUp", onGame, "Speed Up", false).gameObject };
			gc.radarSystem = Obj("RadarSystem", null, false);

			GameObject sounds = Thing("externalSoundController", null, Vector3.zero);
			// Each named sound is a child of the sound controller with its own AudioSource and
			// clip.
			foreach (string s in new[] { "victory", "haha", "gogogo", "playerGotHitClip", "playerNeedAMedic" }) Sound(Thing(s, sounds, Vector3.zero), s);
		}

		// Palette slots "Slot (<kind> <n>)", each with a piece named staticPartImage whose sprite
		// name tells its kind: pairs of (kind, count, sprite name).
		static void Palette(GameObject root, params object[] kinds)
		{
			// The index steps by three over the triplets. The count must be passed as a boxed int,
			// because unboxing with (int) throws for any other numeric type. For example, ("Tank",
			// 4) gives "Slot (Tank 1)" through "Slot (Tank 4)".
			for (int i = 0; i < kinds.Length; i += 3) {
				for (int n = 1; n <= (int)kinds[i + 1]; n++) {
					GameObject slot = Obj("Slot (" + kinds[i] + " " + n + ")", root);
					Add<Slot>(slot);
					GameObject piece = Obj("staticPartImage", slot);
					// Each piece's sprite is named from the triplet's third value. Every piece
					// also gets a CanvasGroup and a BBDragHandler.
					Add<Image>(piece).sprite = new Sprite { name = (string)kinds[i + 2] };
					Add<CanvasGroup>(piece);
					Add<RalneNia.BBDragHandler>(piece);
				}
			}
		}

		// A settings panel: sliders (name, min, max, value), each showing its value, and its OK button.
		static GameObject Ask(GameObject canvas, GameObject controller, BBGameController gc, string kind, params object[] sliders)
		{
			GameObject panel = Obj("PanelAskFor" + kind + "Settings", canvas, false);
			// The index steps by four over the quadruples. Convert.ToSingle accepts both the int
			// and the float literals passed in, so 10 and 0.001f both work.
			for (int i = 0; i < sliders.Length; i += 4) {
				Slider s = Slider((string)sliders[i], panel, System.Convert.ToSingle(sliders[i + 1]), System.Convert.ToSingle(sliders[i + 2]), System.Convert.ToSingle(sliders[i + 3]));
				// The label shows the starting value to four decimals, for example 0.01 becomes
				// "0.0100".
				Label("TextOnSliderValue", s.gameObject, s.value.ToString("F4"));
				// `s` is declared inside the loop, so each listener passes its own slider. The
				// float argument is ignored.
				s.onValueChanged.AddListener(v => gc.onGenericSliderValueChange(s));
			}
			// The OK button's name carries the kind, for example "ButtonOnPanelSettingsEnemyTank".
			Button("ButtonOnPanelSettings" + kind, panel, controller, "gotButtonClick", "OK");
			return panel;
		}
	}
}
