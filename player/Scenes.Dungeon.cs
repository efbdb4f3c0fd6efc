// The zombie dungeon scene (BBDungeonGameController): the develop canvas with the slot board, the
// palette (prop pieces, zombies, the soldier), the level buttons and sliders; the in-game canvas with
// its won/lost panels; the 3D planes "__BBPlaneOnly (n)" under the slots, the player, and the zombie
// and dungeon piece prefabs the controller instantiates.
using UnityEngine;
using UnityEngine.UI;
using DungeonProject;
using static Player.Build;

namespace Player
{
	static partial class Scenes
	{
		const int DungeonSlots = 12;
		// piece sprites "name(k)": k is the index in toInstantiateList; each piece is turned by its BBGetRotation
		static readonly string[] DungeonPieces = { "floor(0)", "wall(1)", "corner(2)", "stairs(3)", "barrel(4)", "crate(5)" };
		static readonly float[] DungeonPieceTurn = { 0, 90, 180, 270, 0, 45 };
		const int ZombiTypes = 5;

		static partial void RegisterDungeon()
		{
			Engine.AddScene("DungeonCompleteScene", Dungeon);
			for (int t = 0; t < ZombiTypes; t++) {
				string name = "Zombi_" + t;
				Resources.AddPrefab(name, () => {
					GameObject z = new GameObject(name) { tag = "enemy" };
					Add<AnimatedEnemyController>(z);
					return z;
				});
			}
			for (int k = 0; k < DungeonPieces.Length; k++) {
				Quaternion turn = Quaternion.Euler(0, DungeonPieceTurn[k], 0);
				string name = DungeonPieces[k].Substring(0, DungeonPieces[k].IndexOf('('));
				Resources.AddPrefab(name, () => {
					GameObject p = new GameObject(name);
					Add<BBGetRotation>(p).rot = turn;
					return p;
				});
			}
		}

		static Sprite Sprite(string name) { return new Sprite { name = name }; }

		// A palette card: an Image (the sprite names its kind), a CanvasGroup and the drag handler.
		static GameObject Card(string name, GameObject parent, string sprite)
		{
			Image img = Picture(name, parent);
			img.sprite = Sprite(sprite);
			Add<CanvasGroup>(img.gameObject);
			Add<BBDragHandler>(img.gameObject);
			return img.gameObject;
		}

		static void Dungeon()
		{
			GameObject controller = new GameObject("DungeonGameController") { tag = "GameController" };
			BBDungeonGameController dc = Add<BBDungeonGameController>(controller);
			Add<UnityEngine.EventSystems.EventSystem>(new GameObject("EventSystem"));
			dc.demoDataOnScriptable = ScriptableObject.CreateInstance<BBScriptableDemoData>();
			dc.cameraDevelop = new GameObject("CameraDevelop");
			Add<Camera>(dc.cameraDevelop);
			dc.shaderChanger = new GameObject("ShaderChanger");
			dc.shaderChanger.SetActive(false);

			// the 3D level: a plane under each slot, the player (shown when the level starts)
			for (int n = 0; n < DungeonSlots; n++)
				new GameObject("__BBPlaneOnly (" + n + ")").transform.position = new Vector3(n % 4 * 5, 0, n / 4 * 5);
			dc.playerToActivate = new GameObject("Player") { tag = "Player" };
			dc.playerToActivate.SetActive(false);

			dc.zombiToActivate = new GameObject[ZombiTypes];
			for (int t = 0; t < ZombiTypes; t++) dc.zombiToActivate[t] = Resources.Load<GameObject>("Zombi_" + t);
			dc.toInstantiateList = new GameObject[DungeonPieces.Length];
			for (int k = 0; k < DungeonPieces.Length; k++) dc.toInstantiateList[k] = Resources.Load<GameObject>(DungeonPieces[k].Substring(0, DungeonPieces[k].IndexOf('(')));

			// the develop canvas
			GameObject canvas = Obj("CanvasDevelop", null);
			dc.canvasDevelop = Add<Canvas>(canvas);
			Label("TextMessageOnCommandView", canvas, "");
			Label("TextNewLevelOnCreate", canvas, "");
			dc.DropdownLevelsController = Dropdown("DropdownLevelsController", canvas);
			foreach (string b in new[] { "ButtonCreateNewLevel", "ButtonSaveAndTestLevel", "ButtonLoadLevel", "LoadDEMOButton", "ButtonDeleteLastLevel",
				"ButtonPublish", "ButtonUNPublish", "ButtonMainMenu", "ButtonResetLevel" })
				Button(b, canvas, controller, "gotButtonClick", b.Replace("Button", ""));
			foreach (string s in new[] { "SliderPlayerDamageToApply", "SliderZombiDamageToApply", "SliderLookAtSensitivity" }) {
				Slider slider = s == "SliderLookAtSensitivity" ? Slider(s, canvas, 0.1f, 10, 1) : Slider(s, canvas, 0, 100, s == "SliderPlayerDamageToApply" ? 25 : 10);
				Label("TextSlider", slider.gameObject, slider.value.ToString());
				slider.onValueChanged.AddListener(v => dc.onSliderValueChange(slider));
			}

			// the board: empty slots take pieces; a piece takes the soldier or a zombie
			dc.PaneltableGameContainerRoot = Obj("PaneltableGameContainer", canvas);
			for (int n = 0; n < DungeonSlots; n++) {
				GameObject slot = Obj("SlotTrak (" + n + ")", dc.PaneltableGameContainerRoot);
				Add<Slot>(slot);
				slot.transform.localPosition = new Vector3(n % 4 * 110, n / 4 * 110, 0);
			}

			// the palette, in the menu that hides when a level is loaded
			GameObject menu = Obj("PanelHideShowmenuOnGameContainer", canvas);
			Add<GallaDexUtility.BBUIDragAndHide>(menu);
			dc.PanelToDragContainerRoot = Obj("PanelToDragContainer", menu);
			GameObject pieces = Obj("PanelPartsProps", dc.PanelToDragContainerRoot);
			foreach (string p in DungeonPieces)
				Add<Slot>(Card("prop_" + p, pieces, p));
			GameObject parts = Obj("PanelPartsEnemiesAndPlayer", dc.PanelToDragContainerRoot);
			for (int t = 0; t < ZombiTypes; t++) {
				GameObject z = Card("zombi_" + t, parts, "ZOMBI_" + t);
				Picture("Image", z).enabled = false; // its look on the board
			}
			GameObject soldierSlot = Obj("SlotPlayerToDrag", parts);
			Add<Slot>(soldierSlot);
			dc.playerImage = Card("soldierCard", soldierSlot, "soldier");

			// the in-game canvas, with the won and lost panels
			dc.canvasDuringGame = Obj("CanvasDuringGame", null);
			Add<Canvas>(dc.canvasDuringGame);
			Label("TextEnemiesAlive", dc.canvasDuringGame, "");
			Label("TextCurrentLevelNum", dc.canvasDuringGame, "");
			Label("TextNickname", dc.canvasDuringGame, "");
			Button("ButtonCloseOnPanelOnGame", dc.canvasDuringGame, controller, "gotButtonClick", "Close");
			dc.mobileController = Obj("MobileController", dc.canvasDuringGame, false);
			dc.panelWON = Obj("PanelWON", dc.canvasDuringGame, false);
			Label("TextBigMessage", dc.panelWON, "You Won");
			Button("ButtonRepeatOnPanelWon", dc.panelWON, controller, "gotButtonClick", "Repeat");
			Button("ButtonMenuOnPanelWon", dc.panelWON, controller, "gotButtonClick", "Menu");
			dc.panelLOSE = Obj("PanelLOSE", dc.canvasDuringGame, false);
			Label("TextBigMessage", dc.panelLOSE, "You Lost");
			Button("ButtonRepeatOnPanelLOSE", dc.panelLOSE, controller, "gotButtonClick", "Repeat");
			Button("ButtonMenuOnPanelLOSE", dc.panelLOSE, controller, "gotButtonClick", "Menu");
		}
	}
}
