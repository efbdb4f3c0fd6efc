// The car race: the lobby "LoadPlayGameCarRace" (BBCarRaceStartingManager: the player's tracks, play,
// edit, publish, the published tracks of others) and "PlayCarRace" (BBCrategameController: the
// track editor on a 13 x 7 grid of 91 cells over 91 ground planes, the palette of track pieces, the
// look and race settings, the test drive and the race against AI cars), with the track-part, car and
// label prefabs they load.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	static partial class Scenes
	{
		/// <summary>
		/// 91 cells in 13 columns make 7 rows. RaceCars is the number of car models, which is also
		/// the size of both car arrays.
		/// </summary>
		const int RaceCols = 13, RaceCells = 91, RaceCars = 3, RaceAIPlaces = 4;
		const float RaceTile = 20f;

		// The palette: sprite names (the piece's name once the editor renames it) and how many of each.
		static readonly string[] RacePieces = {
			"new_1_1_starting", "new_1_2_starting", "new_1_1*8", "new_1_2*8", "new_2_1*4", "new_2_2*4", "new_2_3*4", "new_2_4*4",
			"baloon_centered", "zeppelin_centered", "palm_centered", "tree_centered*2", "mountain1_1", "mountain2_2",
			"flagdxsx_dxsx", "flagupdown_updown", "town_A1", "tribune_up", "tribune_down", "tribune_sx", "tribune_dx" };
		/// <summary>
		/// These 13 names are registered as prefabs under the same names. They also fill the first
		/// 13 entries of toInstantiateComponent, before the 8 road pieces.
		/// </summary>
		static readonly string[] RaceDecorations = { "trackPart_baloon", "trackPart_zeppeling", "palm_centered", "trackPart_tree",
			"trackPart_tribune_up", "trackPart_tribune_down", "trackPart_tribune_sx", "trackPart_tribune_dx", "trackPart_mountain_1",
			"trackPart_mountain_2", "trackPart_flagSxDx", "trackPart_flagUpDown", "TownPack_A1" };

		// The demo track: a loop of 12 numbered parts (start on cell 16, driving east, clockwise), a
		// tribune and a tree; and its settings.
		const string RaceDemoTrack = "4#tribune_up#-1#|15#new_2_3#11#|16#new_1_1_starting#0#|17#new_1_1#1#|18#new_1_1#2#|19#new_2_4#3#|"
			+ "28#new_1_2#10#|30#tree_centered#-1#|32#new_1_2#4#|41#new_2_2#9#|42#new_1_1#8#|43#new_1_1#7#|44#new_1_1#6#|45#new_2_1#5#";
		/// <summary>
		/// The settings are name#value pairs separated by |. In the demo track above, each entry is
		/// cell#piece#order#, and decorations carry the order -1.
		/// </summary>
		const string RaceDemoSettings = "useCarCode#0|AICarsNumber#1|AIMinMaxSpeed#3|rendererColor#Blue|wantAmbientLightColor#True|skyBoxId#2|"
			+ "carAutoShift#True|carAssist#True|carStuntMode#False|camStayFlat#False|playerCarColor#enemyMat_red|compuretCarColor#enemyMat_blue|"
			+ "groundTexture#2|raceLapsNumber#3|performanceRed#0";

		static partial void RegisterCarRace()
		{
			Engine.AddScene("LoadPlayGameCarRace", CarRaceLobby);
			Engine.AddScene("PlayCarRace", PlayCarRace);
			// the number on a track piece; a click on it opens the panel to change it
			Resources.AddPrefab("textOnTrackPart", () => {
				GameObject g = Obj("textOnTrackPart", null);
				Add<Text>(g);
				BBUIButtonMessageForUUI m = Add<BBUIButtonMessageForUUI>(g);
				m.wantAutoFind = true;
				m.methodToCall = "gotClicOnProgressiveForAI";
				return g;
			});
			// Each decoration prefab is built by RacePart, under the name it is loaded by.
			foreach (string d in RaceDecorations) { string n = d; Resources.AddPrefab(n, () => RacePart(n)); }
			// The eight road kinds are registered as "trackPart_" plus the kind, which is the same
			// list PlayCarRace loads.
			foreach (string s in new[] { "1_1", "1_2", "2_1", "2_2", "2_3", "2_4", "1_1_starting", "1_2_starting" }) {
				string n = "trackPart_" + s;
				Resources.AddPrefab(n, () => RaceRoad(n));
			}
			for (int c = 0; c < RaceCars; c++) {
				// code copies c, because all the lambdas share the one for-loop variable and would
				// otherwise all see 3 when they are finally called.
				int code = c;
				Resources.AddPrefab("trackCarAICode_" + c, () => RaceCar("trackCarAICode_" + code, code, true));
				Resources.AddPrefab("playerCarCode_" + c, () => RaceCar("playerCarCode_" + code, code, false));
			}
		}

		/// <summary>
		/// The column sets x and the row sets a negative z, so rows run south. Cell 16: 16 % 13 = 3
		/// gives x = 60, and row 16 / 13 = 1 gives z = -20.
		/// </summary>
		static Vector3 RaceCell(int i) { return new Vector3(i % RaceCols * RaceTile, 0, -(i / RaceCols) * RaceTile); }

		// A track part: tagged trackPart, its root renderer takes the ground material.
		static GameObject RacePart(string name)
		{
			// The material has no shader. Only its name identifies the ground texture.
			GameObject p = new GameObject(name) { tag = "trackPart" };
			Add<MeshRenderer>(p).material = new Material((Shader)null) { name = "Game-Concept-Texture-02" };
			return p;
		}

		/// <summary>
		/// Unlike Build.Obj, this gives a plain 3D object with no RectTransform, placed at a local
		/// position.
		/// </summary>
		static GameObject RaceChild(string name, GameObject parent, Vector3 at)
		{
			GameObject g = new GameObject(name);
			g.transform.SetParent(parent.transform, false);
			g.transform.localPosition = at;
			return g;
		}

		// Road pieces: "1_1" runs east-west, "1_2" north-south (z is north), the curves join two sides:
		// 2_1 north and west, 2_2 north and east, 2_3 south and east, 2_4 south and west; the AI's
		// waypoints are "aiControl", or on a curve "aiControl_up" / "aiControl_down" near its sides.
		static GameObject RaceRoad(string name)
		{
			GameObject p = RacePart(name);
			Add<MeshRenderer>(RaceChild("Fence", p, Vector3.zero)).material = new Material((Shader)null) { name = "Game-Concept-Texture-05" };
			Add<MeshRenderer>(RaceChild("Tires", p, Vector3.zero)).material = new Material((Shader)null) { name = "Game-Concept-07-Red" };
			// With a tile of 20, q is 5, so curve waypoints sit a quarter tile from the centre
			// toward each joined side.
			float q = RaceTile / 4;
			Vector3 n = new Vector3(0, 0, q), s = new Vector3(0, 0, -q), e = new Vector3(q, 0, 0), w = new Vector3(-q, 0, 0);
			Vector3[] sides = null;
			// Only the four curve kinds end in "2_x". The starting pieces end in "starting", so
			// they count as straights and get a single centred waypoint.
			if (name.EndsWith("2_1")) sides = new[] { n, w };
			if (name.EndsWith("2_2")) sides = new[] { n, e };
			if (name.EndsWith("2_3")) sides = new[] { e, s };
			if (name.EndsWith("2_4")) sides = new[] { w, s };
			if (sides == null) Add<VehicleWaypoint>(RaceChild("aiControl", p, Vector3.zero));
			else {
				RaceChild("TURN", p, Vector3.zero);
				// The first side listed goes to aiControl_up and the second to aiControl_down. On
				// 2_3, for example, up is east and down is south.
				Add<VehicleWaypoint>(RaceChild("aiControl_up", p, sides[0]));
				Add<VehicleWaypoint>(RaceChild("aiControl_down", p, sides[1]));
			}
			// Only "trackPart_1_2_starting" contains "1_2", so it alone gets the north-south
			// layout.
			if (name.EndsWith("starting")) RaceStart(p, name.Contains("1_2"));
			return p;
		}

		// The start: the grid places behind the line, the gates, and a line with its trigger for each
		// driving direction (the editor shows the one the track runs).
		static void RaceStart(GameObject p, bool northSouth)
		{
			// a is the distance along the track and b the distance across it. at(-4, 3) gives (-4,
			// 0, 3) on an east-west start and (3, 0, -4) on a north-south one.
			System.Func<float, float, Vector3> at = (a, b) => northSouth ? new Vector3(b, 0, a) : new Vector3(a, 0, b);
			GameObject line = RaceChild("startLine", p, Vector3.zero);
			RaceChild("CrossingPlayer", line, at(-4, 3));
			// The values are read as pairs. AI places 0 to 3 sit at (-4,-3), (-8,3), (-8,-3) and
			// (-12,3). The player is at (-4,3), so the cars stand two abreast in rows 4 units
			// apart behind the line.
			float[] ai = { -4, -3, -8, 3, -8, -3, -12, 3 };
			for (int i = 0; i < RaceAIPlaces; i++) RaceChild("CrossingAI_" + i, line, at(ai[2 * i], ai[2 * i + 1]));
			GameObject block = RaceChild("startingBlock", p, Vector3.zero);
			for (int i = 0; i < 2; i++) {
				// The two gates stand 2 units ahead of the line, 5 units to either side of the
				// road's centre.
				GameObject gate = RaceChild("gate_" + i, block, at(2, i == 0 ? -5 : 5));
				gate.transform.rotation = Quaternion.Euler(0, 270, 0);
				BBOpenStartingGate g = Add<BBOpenStartingGate>(gate);
				g._pivot = gate.transform;
				g.rotateDir = Vector3.down;
				g.blockAngle = 180;
				g.angleIsMinus = true;
			}
			foreach (string dir in new[] { "DX", "SX", "UP", "DOWN" }) {
				GameObject pos = RaceChild("startingPos" + dir, p, Vector3.zero);
				// The renderer and collider of each start trigger are created disabled.
				Add<MeshRenderer>(pos).enabled = false;
				BoxCollider box = Add<BoxCollider>(pos);
				box.isTrigger = true;
				box.enabled = false;
				Add<BBCarRaceStartingTrigger>(pos);
			}
		}

		// A car: the AI's follows waypoints (tag enemy), the player's is a vehicle (tag Player); car 2
		// has a continuous transmission, the others a gearbox.
		static GameObject RaceCar(string name, int code, bool ai)
		{
			// The tag is the only thing that tells an AI car from the player's car, apart from the
			// components added below.
			GameObject car = new GameObject(name) { tag = ai ? "enemy" : "Player" };
			Add<Rigidbody>(car);
			Add<FlipControl>(car);
			Add<StuntDetect>(car);
			if (ai) {
				Add<FollowAI>(car);
				Add<VehicleDebug>(car);
			} else {
				Add<VehicleParent>(car);
				Add<VehicleAssist>(car);
				Add<PropertyToggleSetter>(car);
				GameObject engine = RaceChild("engine", car, Vector3.zero);
				// Only player cars get an engine child. AI cars have no transmission or motor at
				// all.
				if (code == 2) Add<ContinuousTransmission>(engine); else Add<GearboxTransmission>(engine);
				Add<Motor>(engine);
			}
			Add<MeshRenderer>(RaceChild("body", car, Vector3.zero));
			// The underside collider sits half a unit below the car's origin.
			Add<BoxCollider>(RaceChild("undercollider", car, new Vector3(0, -0.5f, 0)));
			return car;
		}

		static void CarRaceLobby()
		{
			GameObject canvas = Canvas();
			// The manager object carries the GameController tag.
			GameObject controller = Obj("CarRaceStartingManager", canvas, true, "GameController");
			BBCarRaceStartingManager sm = Add<BBCarRaceStartingManager>(controller);
			Label("TextMessageOnCommandView", canvas, "");

			GameObject main = sm.PaneldMainPanel = Obj("PaneldMainPanel", canvas);
			Label("TextTitle", main, "Car Race");
			RawImage icon = Add<RawImage>(Obj("ImagePersonalIcon", main));
			// Disabling the RawImage leaves its children active, so TextNoIcon and
			// ButtonPersonalIcon can still be clicked.
			icon.enabled = false;
			Label("TextNoIcon", icon.gameObject, "No Icon");
			Button("ButtonPersonalIcon", icon.gameObject, controller, "gotButtonClick", "Icon");
			Toggle("ToggleCheckForHighPerformance", main, false, "High Performance");
			Toggle hq = Toggle("ToggleHQRendering", main, false, "HQ Rendering");
			// The listener ignores the new value and passes the toggle itself.
			hq.onValueChanged.AddListener(v => sm.onHQRendering(hq));
			sm.ToggleHQRendering = hq.gameObject;
			sm.TextINUP_FEATURE_List = new[] { Label("TextINUP_FEATURE", main, "In App Feature").gameObject };
			// Substring(6) removes "Button" to make the caption, so "ButtonPlayGameCARRace" shows
			// "PlayGameCARRace".
			foreach (string b in new[] { "ButtonPlayGameCARRace", "ButtonEditExsistingGameCarRace", "ButtonPublishCarRacingGames",
				"ButtonUNPublishCarRacingGames", "ButtonViewCarRacePublished", "ButtonGoToUmaScene", "ButtonMainMenu" })
				Button(b, main, controller, "gotButtonClick", b.Substring(6));

			GameObject choose = sm.PanelPlayGameChoose = Obj("PanelPlayGameChoose", canvas, false);
			sm.DropdownLevelToPlayChoice = Dropdown("DropdownLevelToPlayChoice", choose);
			Label("TextErrorMessageOnPlayGame", choose, "");
			Button("ButtonPlayCarRace", choose, controller, "gotButtonClick", "Play");
			Button("ButtonCloseOnPlayPanel", choose, controller, "gotButtonClick", "Close");

			sm.panelAskForBuy = Obj("panelAskForBuy", canvas, false);
			Button("ButtonNOWantBuyOnAskPanel", sm.panelAskForBuy, controller, "gotButtonClick", "No");
			Button("ButtonYESWantBuyOnAskPanel", sm.panelAskForBuy, controller, "gotButtonClick", "Yes");

			GameObject all = sm.PaneldAllGamesView = Obj("PaneldAllGamesView", canvas, false);
			GamesView(all, main).workingOnGame = BBAllGamesViewController.WorkingOnGame.carRace;
			// This button's receiver is the all-games panel itself, not the lobby manager.
			Button("ButtonGetData", all, all, "gotButtonClick", "Get Data");
			Button("ButtonClosePaneldAllGamesView", all, controller, "gotButtonClick", "Close");
		}

		static void PlayCarRace()
		{
			// This controller is a root 3D object, not a child of a canvas.
			GameObject controller = new GameObject("GameController") { tag = "GameController" };
			BBCrategameController cg = Add<BBCrategameController>(controller);
			cg._BBCreateGameData = Add<BBCreateGameData>(controller);
			Add<AudioSource>(controller);
			cg.gogogo = new AudioClip { name = "gogogo" };
			// trakSlotNumber matches the 91 grid cells and the 91 ground planes built below.
			cg.trakSlotNumber = RaceCells;
			Add<UnityEngine.EventSystems.EventSystem>(new GameObject("EventSystem"));
			cg.sceneLight = Add<Light>(new GameObject("Directional Light"));
			cg.cameraDevelop = new GameObject("CameraDevelop") { tag = "MainCamera" };
			Add<Camera>(cg.cameraDevelop);
			Add<GUIText>(cg.cameraDevelop);
			GameObject raceCam = new GameObject("CameraMobile");
			Add<Camera>(raceCam);
			cg.camMobile = Add<CameraControl>(raceCam);
			BasicCameraInput camInput = Add<BasicCameraInput>(raceCam);
			camInput.xInputAxis = "Mouse X";
			camInput.yInputAxis = "Mouse Y";
			cg.spawnRot = Vector3.forward;
			// Eight skyboxes, named skybox_1 to skybox_8, match the eight choices in
			// ScrollViewSkyBox.
			cg.skyBoxList = new Material[8];
			for (int i = 0; i < 8; i++) cg.skyBoxList[i] = new Material((Shader)null) { name = "skybox_" + (i + 1) };

			// the prefabs the editor builds and spawns
			List<GameObject> parts = new List<GameObject>();
			// The order is fixed: decorations at indices 0 to 12, then roads at 13 to 20.
			foreach (string d in RaceDecorations) parts.Add(Resources.Load<GameObject>(d));
			foreach (string s in new[] { "1_1", "1_2", "2_1", "2_2", "2_3", "2_4", "1_1_starting", "1_2_starting" })
				parts.Add(Resources.Load<GameObject>("trackPart_" + s));
			cg.toInstantiateComponent = parts.ToArray();
			// Both arrays are indexed by car code, from 0 to 2.
			cg.toInstantiateAICars = new GameObject[RaceCars];
			cg.vehiclesMobile = new GameObject[RaceCars];
			for (int c = 0; c < RaceCars; c++) {
				cg.toInstantiateAICars[c] = Resources.Load<GameObject>("trackCarAICode_" + c);
				cg.vehiclesMobile[c] = Resources.Load<GameObject>("playerCarCode_" + c);
			}

			// the 3D ground: a plane under each grid cell
			GameObject track = new GameObject("CratedTrackComplete");
			for (int i = 0; i < RaceCells; i++) {
				// Each plane sits at RaceCell(i), so plane i lies under grid cell i.
				GameObject plane = RaceChild("Plane (" + i + ")", track, RaceCell(i));
				Add<MeshRenderer>(plane).material = new Material((Shader)null) { name = "groungTiles_0" };
			}

			// the editor
			GameObject canvas = Obj("CanvasDevelop", null);
			Add<Canvas>(canvas);
			Add<CanvasScaler>(canvas).referenceResolution = new Vector2(1280, 720);
			Add<PinchZoom>(canvas);
			// The editor canvas is the only object listed to hide during a test drive.
			cg.toHideOnTestCar = new[] { canvas };
			Label("TextMessageOnCommandView", canvas, "");
			Label("TextMessageInfo", canvas, "");
			Label("TextNewTrackIDCode", canvas, "");
			// Both demo strings are kept in disabled labels, so Show does not print them.
			Label("TextDemoTrackComplete", canvas, RaceDemoTrack).enabled = false;
			Label("TextDemoTrackGeneralComplete", canvas, RaceDemoSettings).enabled = false;
			cg.personalIconImage = Add<RawImage>(Obj("ImagePersonalIcon", canvas));
			cg.personalIconImage.enabled = false;

			GameObject create = Obj("PanelCreateGame", canvas);
			Add<GallaDexUtility.BBUIDragAndHide>(create);
			// The captions drop "Button", as in the lobby, so "ButtonSaveData" shows "SaveData".
			foreach (string b in new[] { "ButtonSaveData", "ButtonSaveTrackData", "ButtonCarTesting", "ButtonDeleteTrackData", "ButtonDeleteTrackDataALL",
				"ButtonReset", "ButtonMainMenu", "ButtonViewHelp", "ButtonPopolateWithSaved", "ButtonSetSkyBox", "ButtonSetGroundTexture" })
				Button(b, create, controller, "gotButtonClick", b.Substring(6));
			// Both load buttons call the same method and pass the button itself, so the name of
			// the sender tells them apart.
			Button("ButtonLoadTrackData", create, controller, "gotLoadTrackButton", "Load Track");
			Button("LoadDEMOButton", create, controller, "gotLoadTrackButton", "Load Demo");
			Dropdown("DropdownLoadTrack", create);
			Dropdown("DropdownTestCar", create, "Car 1", "Car 2", "Car 3");
			Dropdown("DropdownAICarsNumber", create, "1", "2", "3", "4");
			Dropdown("DropdownAICarsMinMaxSpeed", create, "0", "1", "2", "3", "4", "5", "6", "7", "8");
			Dropdown rendererColor = Dropdown("DropdownRendererColor", create, "Blue", "Green", "Orange", "Red", "White", "Yellow");
			rendererColor.onValueChanged.AddListener(v => cg.setAllOthersModelColor(rendererColor));
			string[] colors = { "Blue", "Green", "Orange", "Red", "White", "Yellow" };
			Dropdown playerColor = Dropdown("DropDownColorPlayerCar", create, colors);
			playerColor.onValueChanged.AddListener(v => cg.gotDropDownChangePlayerCarColor(playerColor));
			Dropdown computerColor = Dropdown("DropDownColorComputerCar", create, colors);
			computerColor.onValueChanged.AddListener(v => cg.gotDropDownChangeComputerCarColor(computerColor));
			// The choose command sets an index, not a value: "choose DropdownLapsNumber 5" selects
			// "10" laps.
			Dropdown laps = Dropdown("DropdownLapsNumber", create, "1", "2", "3", "4", "5", "10", "20");
			laps.onValueChanged.AddListener(v => cg.onChangeLapsNumber(laps));
			Dropdown reduce = Dropdown("DropdownReducePerformance", create, "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10");
			reduce.onValueChanged.AddListener(v => cg.onChangePerformanceReduction(reduce));
			Toggle light = Toggle("ToggleAmbientLightColor", create, false, "Light Color");
			light.onValueChanged.AddListener(v => cg.onChangeLightColor(light));
			Toggle("ToggleShowFPS", create, false, "Show FPS");
			Toggle("TogglePlayerCarAutoGear", create, true, "Auto Gear");
			Toggle("TogglePlayerCarAssistant", create, true, "Assistant");
			Toggle("TogglePlayerCarStuntMode", create, false, "Stunt Mode");
			Toggle("TogglePlayerCarFlatCamera", create, false, "Flat Camera");

			// the palette (its pieces are renamed to their sprite names at start), then the grid
			GameObject gameParts = Obj("PanelGameParts", canvas);
			Add<GallaDexUtility.BBUIDragAndHide>(gameParts);
			GameObject palette = Obj("PanelTrackParts", gameParts);
			int slot = 0;
			foreach (string p in RacePieces) {
				// "new_1_1*8" splits into [new_1_1, 8] and gives 8 slots. A name with no star
				// gives 1. Across the whole list that makes 48 slots, numbered 0 to 47.
				string[] pc = p.Split('*');
				for (int k = 0; k < (pc.Length > 1 ? int.Parse(pc[1]) : 1); k++) {
					GameObject holder = Obj("Slot (" + slot++ + ")", palette);
					Add<Slot>(holder);
					// Every piece object starts with the name "1_1". Its sprite carries the
					// piece's real name.
					Image piece = Picture("1_1", holder);
					piece.sprite = new Sprite { name = pc[0] };
					Add<CanvasGroup>(piece.gameObject);
					Add<BBDragHandler>(piece.gameObject);
				}
			}
			// Here slot holds the total palette count, 48.
			cg.trakPartsSlotNumber = slot;
			GameObject grid = Obj("PanelTrackGrid", canvas);
			for (int i = 0; i < RaceCells; i++) {
				GameObject cell = Obj("SlotTrak (" + i + ")", grid);
				// The Slot is on the cell's label, not the cell. Game.Drag's fallback to children
				// is what lets a drop onto "SlotTrak (16)" reach it.
				Add<Slot>(Label("TextTrakPos_0", cell, "").gameObject);
			}

			// There are 8 skybox choices and 4 ground texture choices. Both views start hidden.
			cg.scrollViewSkyBox = RaceChoices("ScrollViewSkyBox", canvas, controller, "setSkyBox", 8);
			cg.scrollViewGroundTexture = RaceChoices("ScrollViewGroundTexture", canvas, controller, "setGroundTexture", 4);
			cg.PanelHelp = Obj("PanelHelp", canvas);
			Label("TextHelp", cg.PanelHelp, "Drag the pieces on the grid, number them in driving order, save and test.");
			Toggle("ToggleDoNotShowHelpAnyMore", cg.PanelHelp, false, "Do Not Show Again");
			Button("ButtonCloseHelpPanel", cg.PanelHelp, controller, "gotButtonClick", "Close");
			cg.PanelSetProgressive = Obj("PanelSetProgressive", canvas, false);
			cg.InputFieldProgressiveForAI = Input("InputFieldProgressiveForAI", cg.PanelSetProgressive);
			Button("ButtonDoneProgressive", cg.PanelSetProgressive, controller, "gotClicDoneOnProgressiveForAI", "Done");
			cg.messageOnStart = Obj("PanelMessageOnStart", canvas, false);
			Label("TextMessage", cg.messageOnStart, "");

			// the race view: the car's controls and dials, the vote, the race panel, the end panels
			GameObject race = Obj("CanvasRace", null);
			Add<Canvas>(race);
			// The race controls start inactive, along with the rest of the race view.
			GameObject mobile = cg.carControllerMobile = Obj("MobileCarController", race, false);
			foreach (string t in new[] { "Speed", "Gear", "Stunt", "Score" }) Label(t, mobile, "");
			Slider("RPM", mobile, 0, 1, 0);
			Slider("Boost", mobile, 0, 1, 0);
			// The gear buttons' click actions do nothing.
			cg.mobileButtonGearUp = ClickButton("ButtonGearUp", mobile, () => { }, "Gear Up");
			cg.mobileButtonGearDown = ClickButton("ButtonGearDown", mobile, () => { }, "Gear Down");
			GameObject vote = Obj("panelVoteMoveing", mobile);
			for (int r = 1; r <= 5; r++) Button("ButtonRating_" + r, vote, controller, "gotButtonClick", r.ToString());
			GameObject during = cg.PanelDuringRaceView = Obj("PanelDuringRaceView", race, false);
			foreach (string t in new[] { "TextCurrentTime", "TextCurrentTimeForLap", "TextLapsCounter", "TextLapsCounterTotal", "TextLastLapTime", "TextBestLapTime", "TextGameMadeByValue" })
				Label(t, during, "");
			Button("ButtonStartRace", during, controller, "startRealRace", "Start Race");
			Button("ButtonExitFromRacePlayMode", during, controller, "gotButtonClick", "Exit");
			cg.panelPlayerWonMobile = Obj("PanelPlayerWon", race, false);
			Label("TextWon", cg.panelPlayerWonMobile, "You Won");
			Button("ButtonGameOverGoToMainMenu", cg.panelPlayerWonMobile, controller, "gotButtonClick", "Main Menu");
			cg.panelPlayerLoseMobile = Obj("PanelPlayerLose", race, false);
			Label("TextLose", cg.panelPlayerLoseMobile, "You Lose");
			// Both end panels have a button with the same name. Each panel starts hidden, and
			// Target picks only an active object, so only the panel on show is reached.
			Button("ButtonGameOverGoToMainMenu", cg.panelPlayerLoseMobile, controller, "gotButtonClick", "Main Menu");
			cg.CanvasERRORStrange = Obj("CanvasERRORStrange", race, false);
			Label("TextToCustomize", Obj("Panel", cg.CanvasERRORStrange), "");
			Button("ButtonCloseOnAbnormalError", cg.CanvasERRORStrange, controller, "gotButtonClick", "Close");
		}

		// A scroll view of choices "Button#1".."Button#n", each with its highlight "Image".
		static GameObject RaceChoices(string name, GameObject parent, GameObject controller, string method, int n)
		{
			// Each choice is reached as Button#i, for example
			// ScrollViewSkyBox/Viewport/Content/Button#3. Both scroll views use the same Button#i
			// names, so the view that is active decides which one Target finds.
			GameObject view = Obj(name, parent, false);
			GameObject content = Obj("Content", Obj("Viewport", view));
			for (int i = 1; i <= n; i++) Picture("Image", Button("Button#" + i, content, controller, method, i.ToString()));
			return view;
		}
	}
}
