// The FPS level editor and its play mode ("FPSScene0", which "loading" opens for an FPS game): the
// console and its panels, the placeholders the commands fill (buildings 0..70, soldiers 0..31,
// tanks and helicopters 0..8, player positions 0..6, billboards 0..9), the player with its
// weapons, and the enemies, bullets and explosions the play mode spawns.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	static partial class Scenes
	{
		static readonly string[] fpsColors = { "blue", "green", "orange", "red", "white", "yellow" };
		// The player's weapons, in the slot order of WeaponManager.swiftCommandChangeWeapon.
		static readonly string[] fpsWeapons = { "BallisticKnife", "Blaser R93", "Deagle", "M67 Grenade", "M79", "M87T", "MP5KA4", "RPG", "STW-25" };

		static partial void RegisterFps()
		{
			Engine.AddScene("FPSScene0", FpsScene);
			Resources.AddPrefab("BBbullet_PFB", () => FpsProjectile("BBbullet_PFB", FpsBlast("BulletImpact", 0f, 0f)));
			Resources.AddPrefab("RocketMissileSoldierEnemy", () => FpsProjectile("RocketMissileSoldierEnemy", FpsBlast("RocketExplosion", 5f, 100f)));
		}

		static void FpsScene()
		{
			GameObject gcObj = Obj("GameController", null, true, "GameController");
			BBGameController gc = Add<BBGameController>(gcObj);
			BBProtocolController pc = Add<BBProtocolController>(gcObj);
			Add<BBSoketServerSimulator>(gcObj);
			Add<ScreenCapture>(gcObj);
			Add<AudioSource>(gcObj);
			gc.enemyDieClip = new AudioClip { name = "enemyDie" };
			gc.victoryClip = new AudioClip { name = "victory" };
			FpsWordLists(pc);
			FpsMaterials(pc);
			GameObject pnObj = Obj("PanelCommandController", null);
			BBPanelCommandController pn = Add<BBPanelCommandController>(pnObj);

			gc.cameraDevelop = Obj("CameraDevelop", null, true, "MainCamera");
			Add<Camera>(gc.cameraDevelop);
			gc.cameraPlayer = Obj("CameraPlayer", null, false);
			Add<Camera>(gc.cameraPlayer);
			gc.cameraGameOver = Obj("CameraGameOver", null, false);
			Add<Camera>(gc.cameraGameOver);
			gc.fadeScreen = Add<GUITexture>(Obj("FadeScreen", null, false));
			gc.fadeScreen.color = Color.black;

			FpsPlaceholders(pnObj);
			FpsPlayer(gc);
			FpsConsole(gc, gcObj, pn, pnObj);

			gc.enemyPrefab = Engine.BuildPrefab(FpsSoldier);
			GameObject rocket = Resources.Load("RocketMissileSoldierEnemy", typeof(GameObject)) as GameObject;
			gc.enemyTankPrefab = Engine.BuildPrefab(() => FpsVehicle("enemyTank", rocket));
			gc.enemyHeliPrefab = Engine.BuildPrefab(() => FpsVehicle("enemyHelicopter", rocket));
		}

		// The six lists hold every word the handlers test for (numbers below 71 pass without them).
		static void FpsWordLists(BBProtocolController pc)
		{
			string[] weapons = { "gun", "rifle", "rpg", "deagle", "grenade", "m79", "m8", "mp5k", "sniper", "stw", "all" };
			pc.firstCommandList = new[] { "create", "remove", "set", "publish", "build", "show" };
			pc.secondCommandList = new[] { "building", "enemy", "billboard", "player", "enemies", "skybox", "shadows", "quality", "global", "apply", "remove", "game" };
			pc.thirdCommandList = new[] { "range", "tank", "helicopter", "bullets", "damage", "color", "none", "soft", "hard", "faster", "simple", "good", "all", "only" };
			pc.fourthCommandList = Concat(fpsColors, weapons);
			pc.fifthCommandList = Concat(fpsColors, new[] { "128", "120" });
			pc.sixthCommandList = Concat(fpsColors, new[] { "stopped", "walk", "run", "100", "200", "300", "500", "1000" });
		}

		static string[] Concat(string[] a, string[] b) { List<string> l = new List<string>(a); l.AddRange(b); return l.ToArray(); }

		// The building materials by colour (indexes 1..5 are the material ids 01..05), the skyboxes and the light.
		static void FpsMaterials(BBProtocolController pc)
		{
			Func<string, Material[]> set = col => {
				Material[] m = new Material[6];
				for (int i = 0; i < 6; i++) m[i] = new Material((Shader)null) { name = "Game-Concept-0" + i + "-" + col };
				return m;
			};
			pc.blueMaterialsList = set("Blue"); pc.greenMaterialsList = set("Green"); pc.orangMaterialsList = set("Orange");
			pc.redMaterialsList = set("Red"); pc.whiteMaterialsList = set("White"); pc.yellowMaterialsList = set("Yellow");
			pc.skyBoxList = new Material[5];
			for (int i = 0; i < 5; i++) pc.skyBoxList[i] = new Material((Shader)null) { name = "Skybox_" + (i + 1) };
			pc.sceneLight = Add<Light>(Obj("SceneLight", null));
			pc.sceneLight.type = LightType.Directional;
			pc.panelAskForBuy = Obj("PanelAskForBuy", null, false);
		}

		static GameObject FpsMarker(string name, GameObject parent, Vector3 pos, bool hideOnPlay = false)
		{
			GameObject g = Obj(name, parent, true, hideOnPlay ? "toHideOnPlay" : null);
			g.transform.position = pos;
			return g;
		}

		// A placeholder's code text and settings text and its Set button (editor only: hidden in play).
		static void FpsLabels(GameObject g, string code, string button, GameObject pnObj, string method, bool settings)
		{
			Text c = Label("TextCode", g, code);
			c.color = Color.red;
			c.tag = "toHideOnPlay";
			if (settings) {
				Text t = Label("TextCodeSettings", g, "n.a : n.a : n.a");
				t.color = Color.red;
				t.gameObject.tag = "toHideOnPlay";
			}
			GameObject b = Button(button, g, pnObj, method, "Set");
			b.GetComponent<Image>().color = Color.red;
			b.tag = "toHideOnPlay";
		}

		static void FpsPlaceholders(GameObject pnObj)
		{
			GameObject buildings = Obj("Buildings", null), enemies = Obj("Enemies", null), players = Obj("PlayerPositions", null);
			GameObject boards = Obj("Billboards", null);
			for (int i = 0; i < 71; i++) {
				Vector3 pos = new Vector3(-60 + (i % 12) * 10, 0, -40 + (i / 12) * 12);
				GameObject b = FpsMarker("_Building_code#" + i, buildings, pos);
				MeshRenderer r = Add<MeshRenderer>(b);
				r.materials = new[] { new Material((Shader)null) { name = "Game-Concept-0" + (1 + i % 5) + "-White" } };
				r.sharedMaterial = r.materials[0];
				r.enabled = false;
				Add<MeshCollider>(b).enabled = false;
				GameObject m = FpsMarker("building_" + i, buildings, pos, true);
				Add<MeshRenderer>(Obj("Cube", m));
				FpsLabels(m, "B" + i, "ButtonPanelSet_building_" + i, pnObj, "gotButtonCommandOnPanelBuilding", false);
			}
			for (int i = 0; i < 32; i++) {
				GameObject e = FpsMarker("fakeCharacterEnemy_" + i, enemies, new Vector3((i % 8) * 4, 0, 30 + (i / 8) * 6));
				GameObject body = Obj("fakeCharacterEnemyBody_" + i, e);
				Add<MeshRenderer>(Obj("marine", body)).sharedMaterial = Resources.Load("fakeEnemyMatRed") as Material;
				FpsLabels(e, "E" + i, "ButtonPanelSet_enemy_soldier_" + i, pnObj, "gotButtonCommandOnPanelEnemy", true);
			}
			for (int i = 0; i < 9; i++) {
				GameObject t = FpsMarker("fakeTankEnemy_" + i, enemies, new Vector3(i * 8, 0, 60));
				Add<MeshRenderer>(Obj("fakeTankEnemyBody_" + i, t)).sharedMaterial = Resources.Load("Game-Concept-04-Red") as Material;
				FpsLabels(t, "T" + i, "ButtonPanelSet_enemy_tank_" + i, pnObj, "gotButtonCommandOnPanelEnemy", false);
				GameObject h = FpsMarker("fakehelicopterEnemy_" + i, enemies, new Vector3(i * 8, 15, 70));
				Add<MeshRenderer>(Obj("fakehelicopterEnemyBody_" + i, h)).sharedMaterial = Resources.Load("Game-Concept-04-Red") as Material;
				FpsLabels(h, "H" + i, "ButtonPanelSet_enemy_heli_" + i, pnObj, "gotButtonCommandOnPanelEnemy", false);
			}
			for (int i = 0; i < 7; i++) {
				GameObject p = FpsMarker("PlayerPositionList_" + i, players, new Vector3(i * 4, 0, 0));
				Add<MeshRenderer>(Obj("marine", Obj("PlayerPositionListBody_" + i, p)));
				FpsLabels(p, "P" + i, "ButtonPanelSet_player_" + i, pnObj, "gotButtonCommandOnPanelPlayer", true);
			}
			for (int i = 0; i < 10; i++) {
				Label("TextCode", FpsMarker("personalBoard_" + i, boards, new Vector3(i * 10, 5, 90), true), "I" + i).color = Color.red;
				GameObject board = FpsMarker("_Billboard_code#" + i, boards, new Vector3(i * 10, 5, 90));
				Add<MeshRenderer>(Obj("_image_1", board));
				Add<MeshRenderer>(Obj("_image_2", board));
			}
			// The scenery recoloured by "set global color": material names as its three branches read them.
			GameObject others = Obj("OtherModelsOnScene", null);
			string[] scenery = { "Game-Concept-02-White", "Game-Concept-03-Blue", "Game-Concept-Texture-06-Transparent-White-1024", "Game-Concept-Texture-07" };
			for (int i = 0; i < scenery.Length; i++)
				Add<MeshRenderer>(Obj("Prop_" + i, others)).material = new Material((Shader)null) { name = scenery[i] };
			Add<Canvas>(Obj("CanvasOnScene", null));
		}

		// The player (inactive until played) with its life, its aim point and its weapons, and its HUD.
		static void FpsPlayer(BBGameController gc)
		{
			GameObject hud = Obj("CanvasPlayerHUD", null, false);
			Add<Canvas>(hud);
			Text left = Label("TextBulletleft", hud, "0"), clip = Label("TextBulletClip", hud, "0"), weaponText = Label("TextWeaponSelected", hud, "");
			Obj("DinoFinder", hud);
			Picture("ImageClosestDinoDirection", hud);
			Picture("ImageClosestDinoDirectionPlayer", hud);
			gc.GObjectToActivateWithPlayer = new[] { hud };

			GameObject player = gc.PlayerGO = Obj("Player", null, false, "Player");
			Add<CapsuleCollider>(player);
			Add<AudioSource>(player);
			BBPlayerDamageController damage = Add<BBPlayerDamageController>(player);
			damage.SliderPlayerLife = Slider("SliderPlayerLife", hud, 0, 200, 200);
			damage.damageClip = new AudioClip { name = "damage" };
			damage.dieClip = new AudioClip { name = "die" };
			damage.medicClip = new AudioClip { name = "medic" };
			Obj("puntoControlloPlayer", player, true, "puntoControlloPlayer");

			GameObject weapons = Obj("Weapons", player);
			Add<AudioSource>(weapons);
			WeaponManager manager = Add<WeaponManager>(weapons);
			manager.takeInAudio = new AudioClip { name = "takeIn" };
			manager.allWeapons = new List<WeaponScript>();
			GameObject playerRocket = Engine.BuildPrefab(() => FpsProjectile("PlayerRocket", FpsBlast("RocketExplosion", 5f, 100f)));
			WeaponPickUp pickUp = Add<WeaponPickUp>(player);
			pickUp.weapManager = manager;
			pickUp.spawnObject = weapons.transform;
			foreach (string name in fpsWeapons) {
				WeaponScript w = Add<WeaponScript>(Obj(name, weapons));
				w.weaponName = name;
				w.bulletsLeftText = left; w.clipsText = clip; w.weaponNameText = weaponText;
				if (name == "M67 Grenade" || name == "M79" || name == "RPG") {
					w.GunType = WeaponScript.gunType.GRENADE_LAUNCHER;
					w.grenadeLauncher.projectile = playerRocket;
				} else if (name == "M87T") {
					w.GunType = WeaponScript.gunType.SHOTGUN;
				} else if (name == "BallisticKnife") {
					w.machineGun = new WeaponScript.MachineGunSettings { bulletsPerClip = 0, clips = 0, bulletsLeft = 0 };
				}
				manager.allWeapons.Add(w);
				// the same weapon lying on the ground, to pick up or to be thrown away
				pickUp.weapons.Add(Engine.BuildPrefab(() => FpsGroundWeapon(name)));
			}

			gc.mobileController = Obj("MobileController", null, false);
			Button("ButtonChangeWeapon", gc.mobileController, weapons, "gotMobileChangeWeaponButton", "Change Weapon");
		}

		// A weapon on the ground: its name is the weapon's name; stepping on it offers it to the player.
		static GameObject FpsGroundWeapon(string name)
		{
			GameObject g = Obj(name, null);
			Add<Rigidbody>(g);
			Add<BoxCollider>(g).isTrigger = true;
			Add<WeaponPickupTrigger>(g);
			return g;
		}

		static void FpsConsole(BBGameController gc, GameObject gcObj, BBPanelCommandController pn, GameObject pnObj)
		{
			GameObject canvas = Canvas();
			canvas.name = "CanvasDevelop";
			gc.canvasDevelop = canvas;
			Picture("ImageConnect", canvas).color = Color.red;

			GameObject dev = gc.DevelopPanel = Obj("DevelopPanel", canvas);
			gc.InputFieldSendMessage = Input("InputFieldSendMessage", dev);
			gc.textmessagesList = new Text[10];
			for (int i = 0; i < gc.textmessagesList.Length; i++) gc.textmessagesList[i] = Label("TextReceiveLog_" + i, dev, "");
			ClickButton("ButtonHelp", dev, gc.gotHelpButton, "Help");
			gc.ScrollViewAllCommand = Obj("ScrollViewAllCommand", dev);
			gc.ScrollViewDetailCommands = Obj("ScrollViewDetailCommands", dev);
			foreach (string c in new[] { "Copy#create#building#0#red", "Copy#create#enemy#0#rifle#red#walk", "Copy#set#player#0#all#blue#200" })
				Button(c, gc.ScrollViewAllCommand, gcObj, "gotCopyCommandButton", c.Substring(5).Replace('#', ' '));
			foreach (string c in new[] { "Copy#set#skybox#1", "Copy#set#player#bullets#deagle#20" })
				Button(c, gc.ScrollViewDetailCommands, gcObj, "gotCopyCommandButton", c.Substring(5).Replace('#', ' '));
			gc.generalHelpPlanel = Obj("PanelGeneralHelp", dev, false);
			Label("TextGeneralHelp", gc.generalHelpPlanel, "create building <pos> <color> | create enemy <pos> <weapon> <color> <move> | set player <pos> <weapon> <color> <life>");
			Button("OnHelp#create#enemy#tank#0#red#10", gc.generalHelpPlanel, gcObj, "gotCopyCommandButton", "create enemy tank");
			Button("OnHelp#create#enemy#helicopter#0#red#10", gc.generalHelpPlanel, gcObj, "gotCopyCommandButton", "create enemy helicopter");

			Slider tilt = Slider("SliderTILT", dev, 0.1f, 3f, 1f);
			tilt.onValueChanged.AddListener(v => gc.onSliderTiltValueChange(tilt));
			Label("SliderTiltText", dev, "1");
			Slider look = Slider("SliderLookAtSensitivity", dev, 0.1f, 3f, 1f);
			look.onValueChanged.AddListener(v => gc.onSliderTiltValueChange(look));
			Label("SliderSensitivityText", dev, "1");
			Slider horizontal = Slider("SliderMoveHorizontal", dev, -100, 100, 0);
			horizontal.onValueChanged.AddListener(gc.OnSliderMoveHorizontal);
			gc.SliderMoveVertical = Slider("SliderMoveVertical", dev, -100, 100, 0);
			gc.SliderMoveVertical.onValueChanged.AddListener(gc.OnSliderMoveVertical);

			Label("TextINUP_FEATURE", dev, "In App Feature");
			Button("ButtonOpenPanelGeneralSettings", dev, pnObj, "gotGeneralSettingsPanelButton", "General Settings");
			GameObject general = pn.panelGeneralSettings = Obj("PanelGeneralSettings", canvas, false);
			Dropdown color = Dropdown("DropdownColor", general, fpsColors);
			color.onValueChanged.AddListener(v => pn.onSetGeneralColorChange(color));
			Dropdown damage = Dropdown("DropdownEnemyDamage", general, "2", "5", "10");
			damage.onValueChanged.AddListener(v => pn.onSetGeneralEnemyDamageChange(damage));
			foreach (string b in new[] { "ButtonCloseGeneralSettings", "ButtonShowSkyBoxPanel", "ButtonBuildGame", "ButtonPublishGame", "ButtonUNPublishGame" })
				Button(b, general, pnObj, "gotGeneralSettingsPanelButton", b.Substring(6));
			pn.InputFieldConsigli = Input("InputFieldConsigli", general);
			pn.scrollViewSkyBox = Obj("ScrollViewSkyBox", canvas, false);
			for (int i = 0; i < 5; i++) Button("ButtonSkyBox#" + i, pn.scrollViewSkyBox, pnObj, "setSkyboxButton", "Sky " + (i + 1));
			pn.SliderTILT = tilt.gameObject;

			// the panels the placeholders' Set buttons open
			pn.panelSettingsBuildings = FpsPanel("PanelSettingsBuildings", canvas);
			foreach (string c in fpsColors) Button("BuildingColor_" + c, pn.panelSettingsBuildings, pnObj, "gotClickOnPanelCommandBuilding", c);
			pn.panelSettingsEnemiesSoldier = FpsPanel("PanelSettingsEnemiesSoldier", canvas);
			Dropdown("DropdownWeapon", pn.panelSettingsEnemiesSoldier, "gun", "rifle", "rpg");
			Dropdown("DropdownMove", pn.panelSettingsEnemiesSoldier, "stopped", "walk", "run");
			Button("ButtonSetEnemySoldier", pn.panelSettingsEnemiesSoldier, pnObj, "gotClickOnPanelCommandEnemySoldier", "OK");
			pn.panelSettingsEnemiesHeli = FpsPanel("PanelSettingsEnemiesHeli", canvas);
			Dropdown("DropdownHELIFireRate", pn.panelSettingsEnemiesHeli, "5", "10", "50");
			Button("ButtonSetEnemyHeli", pn.panelSettingsEnemiesHeli, pnObj, "gotClickOnPanelCommandEnemyHeli", "OK");
			pn.panelSettingsEnemiesTank = FpsPanel("PanelSettingsEnemiesTank", canvas);
			Dropdown("DropdownTANKFireRate", pn.panelSettingsEnemiesTank, "5", "10", "50");
			Button("ButtonSetEnemyTank", pn.panelSettingsEnemiesTank, pnObj, "gotClickOnPanelCommandEnemyTank", "OK");
			pn.panelSettingsPlayer = FpsPanel("PanelSettingsPlayer", canvas);
			Dropdown("DropdownPlayerWeapon", pn.panelSettingsPlayer, "all", "grenade", "m79", "m8", "mp5k", "rpg", "sniper", "stw", "deagle");
			Dropdown("DropdownPlayerLife", pn.panelSettingsPlayer, "100", "200", "300", "500", "1000");
			Button("ButtonSetPlayer", pn.panelSettingsPlayer, pnObj, "gotClickOnPanelCommandPlayer", "OK");

			// the starting help, the developer message and the buy question
			gc.PanelStartingHelp = Obj("PanelStartingHelp", canvas);
			Toggle("ToggleDontShowAgainStartingHelp", gc.PanelStartingHelp, false, "Don't show again");
			Button("ButtonCloseStartingHelp", gc.PanelStartingHelp, gcObj, "gotGenericButton", "Close");
			gc.messageOnStart = Obj("PanelMessageOnStart", canvas, false);
			Label("TextMessage", gc.messageOnStart, "");
			GameObject ask = gcObj.GetComponent<BBProtocolController>().panelAskForBuy;
			Button("ButtonNOWantBuyOnAskPanel", ask, gcObj, "gotGenericButton", "No");
			Button("ButtonYESWantBuyOnAskPanel", ask, gcObj, "gotGenericButton", "Yes");

			// the buttons beside the console: hide it, view the scene, play
			GameObject stand = gc.PanelViewInPlayGameStandAlone = Obj("PanelViewInPlayGameStandAlone", null);
			Add<Canvas>(stand);
			Button("ButtonHidePanel", stand, gcObj, "gotButtonHideDevelopPanel", "Hide Console");
			Button("ButtonViewScenePanel", stand, gcObj, "gotButtonPlayGame", "Go To Scene");
			Label("TextPlayGame", Button("ButtonPlayGamePanel", stand, gcObj, "gotButtonPlayGame"), "Play Game");
			gc.dragButtonsPanelImage = Picture("DragButtonsPanelImage", stand, false).gameObject;

			// play mode: enemy count, maker, won and lost panels
			GameObject play = gc.PanelViewInPlayGame = Obj("PanelViewInPlayGame", null, false);
			Add<Canvas>(play);
			gc.TextEnemyNumber = Label("TextEnemyNumber", play, "0");
			Label("TextMadeBy", play, "");
			gc.PanelPlayerWon = Obj("PanelPlayerWon", play, false);
			Label("TextPlayerWon", gc.PanelPlayerWon, "You Won");
			Button("ButtonGameOverGoToMainMenu", gc.PanelPlayerWon, gcObj, "gotGenericButton", "Main Menu");
			gc.PanelPlayerDie = Obj("PanelPlayerDie", play, false);
			Label("TextPlayerDie", gc.PanelPlayerDie, "You Died");
			Button("ButtonGameOverGoToMainMenu", gc.PanelPlayerDie, gcObj, "gotGenericButton", "Main Menu");
		}

		static GameObject FpsPanel(string name, GameObject canvas)
		{
			GameObject p = Obj(name, canvas, false);
			Label("Text_position", p, "Pos ID : ");
			Dropdown("DropdownColor", p, fpsColors);
			return p;
		}

		// A soldier enemy: weapon models, aim, shooter, navigation, life and its "marine" body.
		static GameObject FpsSoldier()
		{
			GameObject g = Obj("enemySoldier", null, true, "enemy");
			BBEnemyControllerNew c = Add<BBEnemyControllerNew>(g);
			Add<NavMeshAgent>(g).enabled = false;
			Add<Animation>(g);
			Add<Aimer>(g);
			Add<PrefabShooter>(g).m_firingPause = 2f;
			Add<CapsuleCollider>(g);
			Add<BBEnemyDamageControl>(g);
			Add<SkinnedMeshRenderer>(Obj("marine", g));
			c.weapon_m_16 = Obj("weapon_m_16", g, false);
			c.weapon_RPG = Obj("weapon_RPG", g, false);
			c.weapon_gun = Obj("weapon_gun", g, false);
			return g;
		}

		// A tank or helicopter enemy.
		static GameObject FpsVehicle(string name, GameObject rocket)
		{
			GameObject g = Obj(name, null, true, "enemy");
			BBTankController t = Add<BBTankController>(g);
			t.navController = Add<NavMeshAgent>(g);
			t.navController.stoppingDistance = 15f;
			t.bulletPrefab = rocket;
			t.firePoint = Obj("firePoint", g).transform;
			Add<BoxCollider>(g);
			Add<BBEnemyDamageControl>(g);
			Add<MeshRenderer>(Obj("body", g));
			Add<MeshRenderer>(Obj("turret", g));
			return g;
		}

		static GameObject FpsProjectile(string name, GameObject explosion)
		{
			GameObject g = Obj(name, null);
			Add<Rigidbody>(g);
			Add<SphereCollider>(g);
			Projectile p = Add<Projectile>(g);
			p.explosion = explosion;
			p.objectsToDestroy = new GameObject[0];
			Add<ParticleEmitter>(Obj("Trail", g));
			return g;
		}

		// What a bullet or rocket leaves: it damages what is near and then goes.
		static GameObject FpsBlast(string name, float radius, float damage)
		{
			GameObject g = Obj(name, null);
			ExplosionDamage d = Add<ExplosionDamage>(g);
			d.explosionRadius = radius;
			d.explosionDamage = damage;
			Add<ParticleEmitter>(g);
			return g;
		}
	}
}
