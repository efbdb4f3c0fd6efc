// The toy war scene: the editor (part cards, the board of slots, the settings, the level buttons),
// the planes the level is built on, the enemy managers, the player's template with its HUD, the won
// panels, and the prefabs of the three enemies and the scenery parts.
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	static partial class Scenes
	{
		static readonly string[] toyWarEnemies = { "Hellephant", "ZomBear", "ZomBunny" };
		static readonly string[] toyWarScenery = { "Tree", "Rock", "Wall" };

		static partial void RegisterToyWar()
		{
			Engine.AddScene("ToyWar", ToyWar);
			foreach (string e in toyWarEnemies) {
				string name = e;
				Resources.AddPrefab("ToyWar" + name, () => {
					GameObject enemy = Obj(name, null, true, "enemy");
					Add<EnemyHealth>(enemy).scoreValue = name == "Hellephant" ? 50 : 10;
					return enemy;
				});
			}
			foreach (string s in toyWarScenery) {
				string name = s;
				Resources.AddPrefab("ToyWar" + name, () => { GameObject part = new GameObject(name); Add<MeshRenderer>(part); return part; });
			}
		}

		// The player (a template kept inactive in the scene, copied onto its plane) with its HUD: icon,
		// nickname, level, score, exit and the rating panel; its won panels are on the scene's game canvas.
		static GameObject ToyWarPlayer(GameObject gameCanvas)
		{
			GameObject player = Obj("Player", null, false, "Player");
			Add<PlayerHealth>(player);
			GameObject hud = Obj("CanvasBBCommand", player);
			Add<Canvas>(hud);
			GameObject component = Obj("Component", hud);
			Add<RawImage>(Obj("RawImagePersonalIcon", component)).enabled = false;
			Label("TextNickNameOnGame", component, "");
			Label("TextCurrentLevelNumber", component, "");
			Add<ScoreManager>(Label("ScoreText", component, "").gameObject);
			Button("ButtonExitOnGameHUD", component, null, "gotButtonClick", "Exit");
			GameObject voting = Obj("PanelVoting", hud);
			Add<BBDrawContainerControl>(voting);
			for (int i = 1; i <= 5; i++) Button("ButtonRating_" + i, voting, null, "gotButtonClick", i.ToString());
			BBSetRendererColor won = Add<BBSetRendererColor>(player);
			won.rootPanelWon = Obj("PanelWonRoot", gameCanvas, false);
			won.PanelWon = Obj("PanelWon", won.rootPanelWon, false);
			Label("TextWon", won.PanelWon, "Level Won");
			Button("ButtonGameOverWONGoToMainMenu", won.PanelWon, null, "gotButtonClick", "Continue");
			return player;
		}

		static void ToyWar()
		{
			GameObject controller = Obj("ToyWarController", null, true, "GameController");
			BBToyWarGameController ctrl = Add<BBToyWarGameController>(controller);
			ctrl.MainCamera = Obj("Main Camera", null, true, "MainCamera");
			Add<Camera>(ctrl.MainCamera);
			Add<UnityEngine.EventSystems.EventSystem>(Obj("EventSystem", null));

			// prefab code = index: 0 the player, 1-3 the enemies, 4+ scenery
			ctrl.gamePartsPrefabListMobile = new GameObject[4 + toyWarScenery.Length];
			GameObject gameCanvas = Obj("CanvasGame", null);
			Add<Canvas>(gameCanvas);
			ctrl.gamePartsPrefabListMobile[0] = ToyWarPlayer(gameCanvas);
			for (int i = 0; i < toyWarEnemies.Length; i++) ctrl.gamePartsPrefabListMobile[1 + i] = Resources.Load<GameObject>("ToyWar" + toyWarEnemies[i]);
			for (int i = 0; i < toyWarScenery.Length; i++) ctrl.gamePartsPrefabListMobile[4 + i] = Resources.Load<GameObject>("ToyWar" + toyWarScenery[i]);

			// the planes the level is built on, one a slot, and the enemy managers (off until a level starts)
			GameObject planes = Obj("GamePlanes", null);
			for (int n = 0; n < BBStaticDataToyWar.maxNumberOfSlotToInsertParts; n++)
				Obj("Plane (" + n + ")", planes).transform.position = new Vector3(n % 12 * 10, 0, n / 12 * 10);
			ctrl.enemyManagerRoot = Obj("EnemyManager", null);
			foreach (string e in toyWarEnemies) {
				EnemyManager em = Add<EnemyManager>(ctrl.enemyManagerRoot);
				em.enabled = false;
				em.enemy = Resources.Load<GameObject>("ToyWar" + e);
				em.spawnPoints = new Transform[1];
			}

			GameObject canvas = ctrl.mainDevelopCanvas = Obj("CanvasDevelop", null);
			Add<Canvas>(canvas);
			Label("TextNewTrackIDCode", canvas, "");
			Label("TextMessageOnCommandView", canvas, "");

			// the cards: "name#code", picked up again by loadLevel while tagged cardOnSlot
			GameObject cards = Obj("PanelGameContainer", canvas);
			ctrl.menuGameContainerOnHideMenu = Add<GallaDexUtility.BBUIDragAndHide>(cards);
			Card("Player#0", cards);
			for (int i = 0; i < toyWarEnemies.Length; i++) Card(toyWarEnemies[i] + "#" + (i + 1), cards);
			for (int i = 0; i < toyWarScenery.Length; i++)
				for (int copy = 0; copy < 3; copy++) Card(toyWarScenery[i] + "#" + (4 + i), cards);

			// the board: a card is dropped on a slot's cell
			GameObject board = Obj("PanelBoard", canvas);
			for (int n = 0; n < BBStaticDataToyWar.maxNumberOfSlotToInsertParts; n++) {
				GameObject cell = Obj("TextTrakPos_0", Obj("SlotTrak (" + n + ")", board));
				Add<Image>(cell);
				Add<Slot>(cell);
			}

			GameObject settings = Obj("PanelSettings", canvas);
			ctrl.menuSettingsOnHideMenu = Add<GallaDexUtility.BBUIDragAndHide>(settings);
			foreach (string k in new[] { "Bear", "Bunny", "Hellephant" }) {
				ToyWarSlider(ctrl, "SliderDamageTime" + k, settings, 0, 100, 10);
				ToyWarSlider(ctrl, "SliderSpawnNumberTime" + k, settings, 1, 50, 10).wholeNumbers = true;
				ToyWarSlider(ctrl, "SliderSpawnTime" + k, settings, 1, 10, 3);
				ToyWarSlider(ctrl, "SliderTimeAttakTime" + k, settings, 0.1f, 5, 1);
				Toggle t = Toggle("ToggleWantInfiniteSpawn" + k, settings, false, "Infinite " + k);
				t.onValueChanged.AddListener(v => ctrl.toggleSpawnNumber(t));
			}
			ToyWarSlider(ctrl, "SliderDamagePerShootPlayer", settings, 1, 100, 20);
			ToyWarSlider(ctrl, "SliderTimeBetweenBulletsPlayer", settings, 0.05f, 1, 0.15f);
			Dropdown("DropDownColorPlayer", settings, "Red", "Green", "Blue", "Yellow");
			ToyWarSlider(ctrl, "SliderPointToReachForNextlevel", settings, 0, 500, 50).wholeNumbers = true;
			ToyWarSlider(ctrl, "SliderCameraHowFar", settings, 1, 10, 4);

			ctrl.DropdownLoadLevels = Dropdown("DropdownLoadLevels", canvas);
			Button("ButtonCreateNewLevel", canvas, controller, "gotButtonClick", "Create New Level");
			GameObject saveAndTest = Button("ButtonSaveAndTestLevel", canvas, controller, "gotButtonClick", "Save And Test");
			saveAndTest.GetComponent<Button>().interactable = false;
			saveAndTest.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
			foreach (string b in new[] { "ButtonLoadLevel", "ButtonDeleteLastLevel", "ButtonResetLevel", "ButtonMainMenu" })
				Button(b, canvas, controller, "gotButtonClick", b.Substring(6));
		}

		static void Card(string name, GameObject parent)
		{
			GameObject card = Obj(name, parent, true, "cardOnSlot");
			Add<Image>(card);
			Add<CanvasGroup>(card);
			Add<BBDragHandler>(card);
		}

		// A settings slider whose label shows its value.
		static Slider ToyWarSlider(BBToyWarGameController ctrl, string name, GameObject parent, float min, float max, float value)
		{
			Slider s = Slider(name, parent, min, max, value);
			Label("Text", s.gameObject, s.value.ToString());
			s.onValueChanged.AddListener(v => ctrl.sliderOnChangeController(s));
			return s;
		}
	}
}
