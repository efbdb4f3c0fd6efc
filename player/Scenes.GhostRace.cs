// The ghost race and the track framework: the levels menu, the race ("RaceShareRecording") with
// its level prefabs, cars and result rows, and the run-time track demo with a saved track of each
// road type and the containers and pieces it loads.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using galladex.raceShare;
using GallaDex.TrackAndTrainFramework;
using static Player.Build;

namespace Player
{
	static partial class Scenes
	{
		// The race levels: the track prefab's name (the leaderboard key, with one '_') and its time limit.
		static readonly string[] raceTracks = { "Track_01", "Track_02" };
		/// <summary>
		/// This array runs parallel to raceTracks by index: Track_01 gets 60 seconds and Track_02
		/// gets 90. RaceShareRecording sizes every level array from raceTracks.Length and then
		/// copies this one, so both arrays must keep the same length.
		/// </summary>
		static readonly float[] raceMaxTimes = { 60f, 90f };
		/// <summary>
		/// One count sets both the leaderboard size (maxBestPlayers) and the number of result rows,
		/// which keeps the two equal.
		/// </summary>
		const int raceResultRows = 10;

		static partial void RegisterGhostRace()
		{
			Engine.AddScene("LevelsMainMenu", LevelsMainMenu);
			Engine.AddScene("RaceShareRecording", RaceShareRecording);
			// Each scene name is paired with the static method that builds it.
			Engine.AddScene("TrackRunTimeDemo", TrackRunTimeDemo);
			// flags by country code ("NULL" for none) and the players' avatars
			List<string> pictures = new List<string> { "NULL", "US", "GB", "IT", "DE", "FR", "ES", "PT", "BR", "RU", "IN", "CN", "JP" };
			// Adds playerAvatar_0 through playerAvatar_9 after the 13 country entries, giving 23
			// resource names.
			for (int i = 0; i < 10; i++) pictures.Add("playerAvatar_" + i);
			foreach (string p in pictures) {
				// The name is copied into a local, so each factory lambda below captures its own
				// value.
				string name = p;
				// Each registered name gets a factory that makes a 64×64 texture carrying that
				// same name.
				Resources.Add(name, () => new Texture2D(64, 64) { name = name });
			}
			// Piece prefabs are registered together with the scenes. They read savedTracks and
			// pieceFolders, which are static readonly fields and already initialized at this
			// point.
			TrackPieces();
		}

		static void LevelsMainMenu()
		{
			GameObject canvas = Canvas();
			GameObject controller = Obj("LevelsMenuController", canvas, true, "GameController");
			LevelsMenuController menu = Add<LevelsMenuController>(controller);
			// One level button per track, numbered from 1, for example "ButtonLevel_2" shows
			// "Track 2".
			menu.levelButtons = new GameObject[raceTracks.Length];
			for (int i = 0; i < raceTracks.Length; i++) {
				menu.levelButtons[i] = Button("ButtonLevel_" + (i + 1), canvas, controller, "gotButtonClick", "Track " + (i + 1));
				// Each level button gets its own child TextLevelDone label.
				Label("TextLevelDone", menu.levelButtons[i], "");
			}
			Button("ButtonMainMenu", canvas, controller, "gotButtonClick", "Main Menu");
		}

		static void RaceShareRecording()
		{
			GameObject canvas = Canvas();
			// The controller object has no parent, so it lives at the scene root rather than under
			// the canvas.
			GameObject controller = Obj("GameController", null, true, "GameController");
			GameController gc = Add<GameController>(controller);
			// Caps the best players at the same count as the result rows built below.
			Add<BDAccessController>(controller).maxBestPlayers = raceResultRows;

			int n = raceTracks.Length;
			gc.levelTrackList = new GameObject[n];
			gc.levelStartingPointList = new GameObject[n];
			gc.levelCarStartingPosList = new GameObject[n];
			gc.levelIsDayTimeRace = new bool[n];
			// Clone gives the controller its own array, so changes to levelMaxTimeRace leave the
			// static raceMaxTimes untouched.
			gc.levelMaxTimeRace = (float[])raceMaxTimes.Clone();
			gc.levelTrackImageList = new Sprite[n];
			for (int i = 0; i < n; i++) {
				// The track name is copied per iteration. The lambdas below may run after the loop
				// ends, and capturing the shared for variable i would make them all read its final
				// value, which is out of range.
				string track = raceTracks[i];
				gc.levelTrackList[i] = Engine.BuildPrefab(() => RaceTrack(track));
				gc.levelStartingPointList[i] = Engine.BuildPrefab(() => StartingPoint(track));
				// The car start sits 10 units back along z from the StartLine, which StartingPoint
				// places at local z 0.
				gc.levelCarStartingPosList[i] = Obj("CarStartingPos_" + (i + 1), null);
				gc.levelCarStartingPosList[i].transform.position = new Vector3(0, 0, -10);
				// Only the first level is a day race; every later level runs at night.
				gc.levelIsDayTimeRace[i] = i == 0;
				// The first level's image texture is 512×512; the others are 512×256.
				gc.levelTrackImageList[i] = new Sprite { name = "ImageTrack_" + (i + 1), texture = new Texture2D(512, i == 0 ? 512 : 256) };
			}
			gc.lightDayTime = Obj("LightDayTime", null);
			Add<Light>(gc.lightDayTime);
			gc.lightNightTime = Obj("LightNightTime", null, false);
			Add<Light>(gc.lightNightTime);
			// The sky and car materials have no shader and are told apart only by name.
			gc.skyDayMat = new Material((Shader)null) { name = "SkyDay" };
			gc.skyNightMat = new Material((Shader)null) { name = "SkyNight" };
			gc.playersCarMaterials = new GameController.PlayersCarMaterials {
				localCarMaterial = new Material((Shader)null) { name = "LocalCar" },
				firstGhostCarMaterial = new Material((Shader)null) { name = "FirstGhostCar" },
				othersCarMaterial = new Material((Shader)null) { name = "OthersCar" }
			};
			// The ghost and the player car come from one builder, and the flag picks the extra
			// components.
			gc.gostCarPrefab = Engine.BuildPrefab(() => RaceCar("GhostCar", false));
			gc.playerCar = Engine.BuildPrefab(() => RaceCar("PlayerCar", true));
			// The external camera is tagged MainCamera.
			gc.externalCamera = Add<Camera>(Obj("ExternalCamera", null, true, "MainCamera"));

			// the track's labels, the loading bar and the panels the race shows
			Label("StandAloneInfo", canvas, "Stand Alone Version");
			// The loading bar runs from 0 to 1 and starts at 0.
			Slider("SliderLoading", canvas, 0, 1, 0);
			Label("TextTrackNumber", canvas, "");
			Picture("ImageLevelTrack", canvas);
			gc.InvalidRacePanel = Obj("InvalidRacePanel", canvas, false);
			Label("TextInvalidRace", gc.InvalidRacePanel, "Invalid Race : Time Over");
			gc.SavingDataPanel = Obj("SavingDataPanel", canvas, false);
			Label("TextSavingData", gc.SavingDataPanel, "Saving Data...");
			gc.CantLoadDataPanel = Obj("CantLoadDataPanel", canvas, false);
			Label("TextCantLoadData", gc.CantLoadDataPanel, "Can't Load Data");
			gc.EndRaceButtons = Obj("EndRaceButtons", canvas, false);
			Button("ButtonRaceAgain", gc.EndRaceButtons, controller, "gotButtonClick", "Race Again");
			Button("ButtonMainMenu", gc.EndRaceButtons, controller, "gotButtonClick", "Main Menu");
			gc.timeIndicator = Obj("TimeIndicator", canvas, false);
			Label("TextCurrentTime", gc.timeIndicator, "00:00:000");
			Label("TextCurrentMaxTime", gc.timeIndicator, "00:00:000");

			// the results: a row a ghost, and the buttons the race enables once the ghosts are loaded
			gc.resultUIListRoot = Obj("PanelResults", canvas);
			// The row transforms are stored in order, so index 0 is the first-place row.
			gc.resultUIList = new Transform[raceResultRows];
			for (int i = 0; i < raceResultRows; i++) {
				// Every row starts hidden.
				GameObject row = Obj("ResultRow_" + (i + 1), gc.resultUIListRoot, false);
				Label("TextPlayerPosition", row, "");
				Label("TextPlayerName", row, "");
				Label("TextRaceTime", row, "");
				Add<RawImage>(Obj("ImageCountry", row));
				Add<RawImage>(Obj("ImageAvatar", row));
				gc.resultUIList[i] = row.transform;
			}
			foreach (string b in new[] { "ButtonHideResultPanel", "ButtonMainMenu" }) {
				// ButtonMainMenu is labelled "Main Menu" and ButtonHideResultPanel is labelled
				// "Race". A second ButtonMainMenu already exists under EndRaceButtons, so the name
				// is unique only within its parent.
				GameObject button = Button(b, gc.resultUIListRoot, controller, "gotButtonClick", b == "ButtonMainMenu" ? "Main Menu" : "Race");
				// Two steps are needed to disable each button. The UI Button is made
				// non-interactable, and its BBUIButtonMessageForUUI component is also disabled.
				button.GetComponent<Button>().interactable = false;
				button.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
			}

			// the player's settings and the recording tools
			GameObject settings = Obj("PanelSettings", canvas);
			Input("InputFieldNickName", settings);
			Input("InputFieldCountryCode", settings);
			// Each tool button is labelled with its own name.
			foreach (string b in new[] { "setNickNameButton", "setCountryCodeButton", "createUniqueIdButton", "loadGhostButton", "startGhostGoButton", "startRaceButton", "stopRaceButton" })
				Button(b, settings, controller, "gotButtonClick", b);
			// The camera button sends gotCameraChange instead of gotButtonClick.
			Button("ButtonChangeCamera", settings, controller, "gotCameraChange", "Camera");
		}

		// A race track prefab: kart pieces, their trees shown until the race hides them.
		static GameObject RaceTrack(string name)
		{
			// Three pieces are placed at local z 0, 20 and 40.
			GameObject track = Obj(name, null);
			for (int i = 0; i < 3; i++) {
				GameObject piece = Obj("KartPiece_" + (i + 1), track);
				piece.transform.localPosition = new Vector3(0, 0, i * 20);
				// Each piece's DataOnTrackPrefab references that piece's own KartTrackTrees child.
				Add<DataOnTrackPrefab>(piece).KartTrackTrees = Obj("KartTrackTrees", piece);
			}
			return track;
		}

		// The level's start and finish lines.
		static GameObject StartingPoint(string track)
		{
			GameObject root = Obj("StartingPoint_" + track, null);
			foreach (string line in new[] { "StartLine", "FinishLine" }) {
				GameObject g = Obj(line, root);
				// StartLine sits at local z 0 and FinishLine at z 60, so a car crosses the start
				// first.
				g.transform.localPosition = new Vector3(0, 0, line == "StartLine" ? 0 : 60);
				// As triggers, the lines let cars pass through while still raising trigger events.
				Add<BoxCollider>(g).isTrigger = true;
				Add<RaceLineTrigger>(g).isFinishLine = line == "FinishLine";
			}
			return root;
		}

		// The player's car (tagged Player, driven by CarUserControl) or a ghost, with the labels above it.
		static GameObject RaceCar(string name, bool player)
		{
			// The player car is tagged "Player"; ghosts pass a null tag.
			GameObject car = Obj(name, null, true, player ? "Player" : null);
			Add<BoxCollider>(car);
			GameObject body = Obj("Car", car);
			// The body renderer is kept so the ghost branch can hand it to GhostCarController.
			MeshRenderer bodyRenderer = Add<MeshRenderer>(body);
			Transform right = Obj("SkyCarWheelFrontRight", body).transform;
			Transform left = Obj("SkyCarWheelFrontLeft", body).transform;
			GameObject labels = Obj("Canvas", car);
			Add<Canvas>(labels);
			Label("TextNickName", labels, "");
			Label("TextPosition", labels, "");
			Label("TextTime", labels, "");
			Add<RawImage>(Obj("ImageCountry", labels));
			Add<RawImage>(Obj("ImageAvatar", labels));
			if (player) {
				Add<Rigidbody>(car);
				Add<AudioSource>(car);
				// The player car gets two separate AudioSources.
				Add<AudioSource>(car);
				CarUserControl control = Add<CarUserControl>(car);
				control.nightLights = Obj("NightLights", car, false);
				control.cameraOnCar = Add<Camera>(Obj("CarCamera", car));
				// The car camera starts disabled, leaving the external camera to render.
				control.cameraOnCar.enabled = false;
			} else {
				GhostCarController ghost = Add<GhostCarController>(car);
				ghost.lightNightRace = Obj("LightNightRace", car, false);
				ghost.bodyCarMeshRend = bodyRenderer;
				// DX is wired to the front-right wheel and SX to the front-left.
				ghost.frontDXWheel = right;
				ghost.frontSXWheel = left;
			}
			return car;
		}

		// ---------------------------------------------------------------- the run-time track demo

		// The folder of each road type's pieces and its saved track: entries "(<base>)#<piece>".
		static readonly string[] pieceFolders = { "KartTrackPrefabs/", "TackPartsPrefabs/", "TackPartsPrefabsHQDRoad/", "TackPartsPrefabsSimpleRoad/", "RoadAndTrainPrefabs/" };
		/// <summary>
		/// Row t pairs with pieceFolders[t] and with the track type (TrackTypeAPI)t. Every entry
		/// must contain a '#', because TrackPieces takes the text after it as the piece name.
		/// </summary>
		static readonly string[][] savedTracks = {
			new[] { "(0)#KartStart", "(1)#KartStraight", "(2)#KartCurve" },
			new[] { "(0)#RaceStart", "(1)#RaceStraight" },
			new[] { "(0)#HQDStraight", "(1)#HQDCrossing" },
			new[] { "(0)#SimpleStraight", "(1)#SimpleCurve" },
			new[] { "(0)#RoadRailStraight", "(1)#RailSwitch", "(2)#RailCrossing", "(3)#RailStation" }
		};

		static void TrackRunTimeDemo()
		{
			Canvas();
			CreateTrackRunTimeDemo demo = Add<CreateTrackRunTimeDemo>(Obj("TrackRunTimeDemo", null));
			// The demo starts on the road-and-rail type and plays track index 0.
			demo.trackType = CreatedRoadsAPI.TrackTypeAPI.RailAndRoad;
			demo.trackIndexToPlayAtStart = 0;
			demo.addExtraComponent = true;
			BBTracksContainerScriptable asset = ScriptableObject.CreateInstance<BBTracksContainerScriptable>();
			// The loop index t serves as the row of savedTracks, as the trackType through the enum
			// cast, and as the list slot. The enum's values 0 to 4 must therefore follow this
			// order.
			BBTracksContainerScriptable.TracksDataContainer[][] lists = new BBTracksContainerScriptable.TracksDataContainer[5][];
			for (int t = 0; t < 5; t++) {
				lists[t] = new[] { new BBTracksContainerScriptable.TracksDataContainer {
					TracksData = new List<string>(savedTracks[t]), trackname = "Demo_" + t, trackType = (CreatedRoadsAPI.TrackTypeAPI)t,
					carStartingPositionIndex = savedTracks[t].Length - 1 } };
			}
			// Lists 0 to 4 go to the kart, race, HQ road, simple and road-and-rail fields, in the
			// same order as pieceFolders.
			asset.tracksDataListTypeKart = lists[0];
			asset.tracksDataListTyperace = lists[1];
			asset.tracksDataListTypeHQRRoad = lists[2];
			asset.tracksDataListTypeSimple = lists[3];
			asset.tracksDataListTypeRoadAndRail = lists[4];
			demo.tracksScriptableAsset = asset;
			demo.trackContainerPrefab_kart = Engine.BuildPrefab(() => TrackContainer("KartTrackContainer"));
			demo.trackContainerPrefab_race = Engine.BuildPrefab(() => TrackContainer("RaceTrackContainer"));
			demo.trackContainerPrefab_hqroad = Engine.BuildPrefab(() => TrackContainer("HQDRoadContainer"));
			demo.trackContainerPrefab_simple = Engine.BuildPrefab(() => TrackContainer("SimpleRoadContainer"));
			demo.trackContainerPrefab_rail = Engine.BuildPrefab(() => TrackContainer("RoadAndRailContainer"));
			// The demo car is a bare object with only a Rigidbody and a BoxCollider.
			demo.carPrefab = Engine.BuildPrefab(() => { GameObject car = Obj("DemoCar", null); Add<Rigidbody>(car); Add<BoxCollider>(car); return car; });
		}

		// A container: a row of bases "base_<n>", each with the marker mesh shown while laying out.
		static GameObject TrackContainer(string name)
		{
			GameObject container = Obj(name, null);
			// Six bases are spaced 20 apart along x, from 0 to 100, all at height 3.
			for (int i = 0; i < 6; i++) {
				GameObject b = Obj("base_" + i, container);
				b.transform.localPosition = new Vector3(i * 20, 3, 0);
				Add<MeshRenderer>(b);
			}
			return container;
		}

		static void TrackPieces()
		{
			// optional parts (kept inactive), then "_justPlane"/"_canRemove" children, by road type
			string[][] extras = {
				new[] { "KartTrackProps", "KartTrackRails", "KartTrackTrees", "_justPlane" },
				new[] { "RaceLamps", "RaceTires", "RaceSpotlight" },
				new[] { "HQDTrackLamps", "HQDTrackProps", "HQDTrackTrafficLight" },
				new string[0],
				new[] { "RoadAndRailTrackLamps", "RoadAndRailTrackPowerPole", "RoadAndRailTrackProps", "RoadAndRailTrackTrafficLight" }
			};
			for (int t = 0; t < 5; t++) {
				foreach (string entry in savedTracks[t]) {
					// The text after '#' is the piece name, for example "(2)#RailCrossing" gives
					// "RailCrossing".
					string piece = entry.Split('#')[1];
					// Each piece gets a fresh copy of its type's parts. Adding "_canRemove" below
					// therefore never changes extras[t], which the other pieces of that type
					// share.
					List<string> parts = new List<string>(extras[t]);
					// Only these two pieces get the removable child.
					if (piece == "HQDStraight" || piece == "RoadRailStraight") parts.Add("_canRemove");
					// The prefab key is the folder plus the piece name, for example
					// "RoadAndRailPrefabs/RailSwitch".
					Resources.AddPrefab(pieceFolders[t] + piece, () => TrackPiece(piece, parts));
				}
			}
		}

		static GameObject TrackPiece(string name, List<string> parts)
		{
			GameObject piece = Obj(name, null);
			Add<MeshRenderer>(piece);
			DataOnTrackPrefab data = Add<DataOnTrackPrefab>(piece);
			foreach (string part in parts) {
				// A name starting with '_' becomes a plain active child and is not bound to any
				// field.
				if (part.StartsWith("_")) {
					Obj(part, piece);
				} else if (part == "RaceSpotlight") {
					// RaceSpotlight is handled separately because its field holds a Light rather
					// than a child object. The light starts disabled.
					data.RaceSpotlight = Add<Light>(Obj(part, piece));
					data.RaceSpotlight.enabled = false;
				} else {
					// The part name must match a public field of DataOnTrackPrefab. If it does
					// not, GetField returns null and SetValue throws. The child is created
					// inactive, for example "KartTrackTrees" fills data.KartTrackTrees.
					typeof(DataOnTrackPrefab).GetField(part).SetValue(data, Obj(part, piece, false));
				}
			}
			if (name == "RailSwitch") {
				Add<Animator>(piece);
				BBRotateRailSwitch rs = Add<BBRotateRailSwitch>(piece);
				rs.angleReference = Obj("AngleReference", piece).transform;
				rs.controlCanvas = Add<Canvas>(Obj("ControlCanvas", piece));
				rs.imageGoAhead = new Sprite { name = "SwitchGoAhead" };
				rs.imageGoTurn = new Sprite { name = "SwitchGoTurn" };
				// The switch button sends goyRailSwitchButton to the piece itself and starts by
				// showing the go-ahead sprite.
				Button("ButtonRailSwitch", rs.controlCanvas.gameObject, piece, "goyRailSwitchButton").GetComponent<Image>().sprite = rs.imageGoAhead;
			} else if (name == "RailCrossing") {
				BBRailBarriersController rb = Add<BBRailBarriersController>(piece);
				// The crossing drives two barriers, each with its own Animator.
				rb.barrierAnim_1 = Add<Animator>(Obj("Barrier_1", piece));
				rb.barrierAnim_2 = Add<Animator>(Obj("Barrier_2", piece));
			} else if (name == "RailStation") {
				Add<BBRailStationController>(piece);
			}
			return piece;
		}
	}
}
