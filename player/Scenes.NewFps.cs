// The new FPS scenes "NewDesert" and "NewIsleAutumn" (BBNewFPSGameController): the develop canvas with
// the board of slots "SlotTrak (n)", the palette of enemy pieces (sprite "enemy_soldier_<weapon>_<stance>_<move>"),
// the level buttons, sliders and toggle; the 3D spots "__fakeEnemy_(n)" under the slots; the touch and
// first-person players (shown when a level starts); the in-game canvas with its won and lost panels;
// and the enemy prefab the controller instantiates.
using UnityEngine;
using UnityEngine.UI;
using GarviLia;
using RensaLor;
using static Player.Build;

namespace Player
{
	static partial class Scenes
	{
		const int NewFpsSlots = 12;
		// the weapon, stance and move words of the pieces' sprite names, as setEnemyData reads them
		static readonly string[] NewFpsWeapons = { "blaster", "deagle", "grenade", "M79Launcher", "m87tpomp", "MP5KA4", "RPG" };
		static readonly string[] NewFpsStances = { "stand", "crounch", "prone" };
		static readonly string[] NewFpsMoves = { "move", "still" };

		static partial void RegisterNewFps()
		{
			Engine.AddScene("NewDesert", () => NewFps(GarviLiaStaticData.NewFPSType.DESERT));
			Engine.AddScene("NewIsleAutumn", () => NewFps(GarviLiaStaticData.NewFPSType.ISLE));
			Resources.AddPrefab("NewFpsEnemy", () => {
				GameObject e = new GameObject("NewFpsEnemy") { tag = "enemy" };
				BBEnemyControllerRoot root = Add<BBEnemyControllerRoot>(e);
				Add<BBEnemyController>(e).enabled = false;
				string[] models = System.Enum.GetNames(typeof(BBEnemyControllerRoot.WeaponsInUse));
				root.weaponModels = new GameObject[models.Length];
				for (int w = 0; w < models.Length; w++) {
					root.weaponModels[w] = new GameObject(models[w]);
					root.weaponModels[w].transform.SetParent(e.transform, false);
					root.weaponModels[w].SetActive(false);
				}
				return e;
			});
		}

		static void NewFps(GarviLiaStaticData.NewFPSType type)
		{
			GameObject controller = new GameObject("NewFPSGameController") { tag = "GameController" };
			BBNewFPSGameController fc = Add<BBNewFPSGameController>(controller);
			fc.newFpsTypeGame = type;
			fc.demoDataOnScriptableOJ = ScriptableObject.CreateInstance<BBScriptableDemoData>();
			fc.enemyPrefab = Resources.Load<GameObject>("NewFpsEnemy");
			Add<UnityEngine.EventSystems.EventSystem>(new GameObject("EventSystem"));

			// the 3D level: a spot under each slot, the players at the start, the cameras, the radar
			for (int n = 0; n < NewFpsSlots; n++)
				new GameObject("__fakeEnemy_(" + n + ")").transform.position = new Vector3(n % 4 * 10 - 15, 0, 20 + n / 4 * 10);
			fc._playerTouch = new GameObject("PlayerTouch") { tag = "Player" };
			fc._playerTouch.SetActive(false);
			fc._playerFPS = new GameObject("PlayerFPS") { tag = "Player" };
			fc._playerFPS.SetActive(false);
			fc.cameraPlayerTouch = new GameObject("CameraPlayerTouch");
			Add<Camera>(fc.cameraPlayerTouch);
			fc.cameraPlayerTouch.SetActive(false);
			fc.cameraDevelop = new GameObject("CameraDevelop");
			Add<Camera>(fc.cameraDevelop);
			fc._Radar = new GameObject("Radar");
			fc._Radar.SetActive(false);

			// the develop canvas: messages, levels, buttons, settings
			GameObject canvas = fc.canvasDevelop = Obj("CanvasDevelop", null);
			Add<Canvas>(canvas);
			Label("TextMessageOnCommandView", canvas, "");
			Label("TextNewLevelOnCreate", canvas, "");
			fc.DropdownLoadLevels = Dropdown("DropdownLoadLevels", canvas);
			foreach (string b in new[] { "ButtonCreateNewLevel", "ButtonSaveAndTestLevel", "ButtonLoadLevel", "ButtonPlaySelected", "LoadDEMOButton",
				"ButtonDeleteLastLevel", "ButtonPublishGame", "ButtonUNPublishGame", "ButtonMainMenu", "ButtonResetLevel" })
				Button(b, canvas, controller, "gotButtonClick", b.Replace("Button", ""));
			foreach (string s in new[] { "SliderPlayerDamageToApply", "SliderEnemyDamageToApply" }) {
				Slider slider = Slider(s, canvas, 0, 100, s == "SliderPlayerDamageToApply" ? 50 : 10);
				Label("TextSlider", slider.gameObject, slider.value.ToString());
				slider.onValueChanged.AddListener(v => fc.onSliderValueChange(slider));
			}
			Toggle("ToggleUseFirstPersonPlayer", canvas, false, "First Person Player");

			// the board of slots
			GameObject board = Obj("PaneltableGameContainer", canvas);
			for (int n = 0; n < NewFpsSlots; n++) {
				GameObject slot = Obj("SlotTrak (" + n + ")", board);
				Add<Slot>(slot);
				slot.transform.localPosition = new Vector3(n % 4 * 110, n / 4 * 110, 0);
			}

			// the palette, in the menu that hides when a level is loaded: a piece a weapon, stance and move
			GameObject menu = Obj("PanelHideShowmenuOnGameContainer", canvas);
			Add<BBUIDragAndHide>(menu);
			GameObject parts = Obj("PanelPartsEnemiesAndPlayer", menu);
			foreach (string w in NewFpsWeapons)
				foreach (string st in NewFpsStances)
					foreach (string mv in NewFpsMoves) {
						string name = "enemy_soldier_" + w + "_" + st + "_" + mv;
						Image img = Picture(name, parts);
						img.sprite = new Sprite { name = name };
						Add<CanvasGroup>(img.gameObject);
						Add<BBDragHandler>(img.gameObject);
					}

			// the in-game canvas: counters, the mobile commands, the won and lost panels
			GameObject game = fc.canvasOnGame = Obj("CanvasOnGame", null, false);
			Add<Canvas>(game);
			Label("TextTankEnemyLeft", game, "");
			Label("TextCurrentLevel", game, "");
			Label("TextCurrentNick", game, "");
			Add<RawImage>(Obj("RawImageCountry", game));
			Button("exit", game, controller, "gotButtonClick", "Exit");
			fc.mobileCommandsTOUCH = Obj("MobileCommandsTOUCH", game, false);
			Label("TextTouchOnTerrainToMove", fc.mobileCommandsTOUCH, "Touch On Terrain To Move");
			fc.mobileCommandsFPS = Obj("MobileCommandsFPS", game, false);
			fc.panelPlayerWon = Obj("PanelPlayerWon", game, false);
			Label("TextBigMessage", fc.panelPlayerWon, "You Won");
			Button("ButtonRepeatOnPanelWon", fc.panelPlayerWon, controller, "gotButtonClick", "Repeat");
			Button("ButtonMenuOnPanelWon", fc.panelPlayerWon, controller, "gotButtonClick", "Menu");
			fc.panelPlayerLose = Obj("PanelPlayerLose", game, false);
			Label("TextBigMessage", fc.panelPlayerLose, "You Lost");
			Button("ButtonRepeatOnPanelLose", fc.panelPlayerLose, controller, "gotButtonClick", "Repeat");
			Button("ButtonMenuOnPanelLose", fc.panelPlayerLose, controller, "gotButtonClick", "Menu");
		}
	}
}
