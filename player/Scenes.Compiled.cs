// The APK request scene ("compiledAppScene") and the packaged game's launcher: `--compiled TYPE NICK`
// packs that player's saved levels of that type into a CompiledScriptableContainer, as packaging would,
// and starts the launcher (CompiledGameMailMenu) on it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	static partial class Scenes
	{
		/// <summary>
		/// Game.Start loads this scene when it is run in packaged mode.
		/// </summary>
		public const string PackagedScene = "compiledGameMenu";

		// The saved level files of each packaged kind of game, as CompiledAppController uploads them.
		static readonly Dictionary<BBStaticData.GameType, string> levelFilePrefix = new Dictionary<BBStaticData.GameType, string> {
			{ BBStaticData.GameType.FLAPPY, "FlappyGameSavedDataGeneralInfo_" },
			{ BBStaticData.GameType.BEAR, "beanGameDataFile_" },
			{ BBStaticData.GameType.DUZOMBI, "dungeonDataFile_" },
			{ BBStaticData.GameType.NEWFPSDESERT, "newFpsDESERTFileName_" },
			{ BBStaticData.GameType.NEWFPSISLE, "newFpsISLEFileName_" },
			{ BBStaticData.GameType.HELY3D, "singlePlayerHeliGameData_" },
		};
		/// <summary>
		/// These are the gameType codes sent in the request lookup. Only these six kinds look up a
		/// requested name and version.
		/// </summary>
		static readonly Dictionary<BBStaticData.GameType, string> requestType = new Dictionary<BBStaticData.GameType, string> {
			{ BBStaticData.GameType.FLAPPY, "FLAPPY" }, { BBStaticData.GameType.BEAR, "BEANS" }, { BBStaticData.GameType.DUZOMBI, "ZOMBI" },
			{ BBStaticData.GameType.NEWFPSDESERT, "TPSDESERT" }, { BBStaticData.GameType.NEWFPSISLE, "TPSFOREST" }, { BBStaticData.GameType.HELY3D, "HELI" },
		};

		// The name and version of the player's APK request for that type, from the server's request table.
		static void RequestedNameAndVersion(BBStaticData.GameType type, CompiledScriptableContainer.GameDataContainer game)
		{
			// The form selects rows from the request table, filtered by the player's nick and the
			// type code.
			WWWForm form = new WWWForm();
			form.AddField("action", "select");
			form.AddField("table", "apk_buffer");
			form.AddField("w_name", game.nickName);
			form.AddField("w_gameType", requestType[type]);
			WWW www = new WWW("http://www.gameserver.example/apps/socialgameing/table.php", form);
			// On an error, the game keeps its defaults: the type name and "1.0".
			if (!string.IsNullOrEmpty(www.error)) return;
			// Only the last row is read. A row is a set of key=value pairs joined by &, with +
			// meaning a space before percent-decoding. "gameName=My+Race&description=2.1%3Dx"
			// gives the name "My Race" and the version "2.1".
			string[] rows = www.text.Trim().Split('\n');
			foreach (string pair in rows[rows.Length - 1].Split('&')) {
				string[] kv = pair.Split('=');
				// A pair with no "=" is skipped.
				if (kv.Length < 2) continue;
				string value = System.Uri.UnescapeDataString(kv[1].Replace('+', ' '));
				if (kv[0] == "gameName") game.gameName = value;
				if (kv[0] == "description") game.gameVersion = value.Split('=')[0];
			}
		}

		static partial void RegisterCompiled()
		{
			Engine.AddScene("compiledAppScene", CompiledApp);
		}

		static void CompiledApp()
		{
			GameObject canvas = Canvas();
			GameObject controller = Obj("CompiledAppController", canvas, true, "GameController");
			CompiledAppController cac = Add<CompiledAppController>(controller);
			GameObject main = cac.mainPanel = Obj("PanelMain", canvas);
			foreach (string f in new[] { "InputFieldEmailOne", "InputFieldEmailTwo", "InputFieldGameName", "InputFieldVersion", "InputFieldVersionCode" })
				Input(f, main);
			foreach (string g in new[] { "Flappy", "BeanShooter", "Zombi", "TPSDesert", "TPSForest", "HELI" })
				Picture("ImageCanPlay" + g, main).color = Color.green;
			// These button names differ from the image names for the zombie game: the button is
			// ButtonPlayZombie, the image ImageCanPlayZombi.
			foreach (string g in new[] { "Flappy", "BeanShooter", "Zombie", "TPSDesert", "TPSForest", "HELI" })
				Button("ButtonPlay" + g, main, controller, "gotButtonClick", "Request " + g);
			Label("TextMessageOnCommandView", main, "");
			Button("ButtonIconChoice", main, controller, "gotButtonClick", "Icon");
			Button("ButtonMainMenu", main, controller, "gotButtonClick", "Main Menu");
			cac.PanelIcons = Obj("PanelIcons", canvas, false);
			List<Toggle> icons = new List<Toggle>();
			// Four icon toggles are created, all off.
			for (int i = 0; i < 4; i++) icons.Add(Toggle("ToggleIcon_" + i, cac.PanelIcons, false));
			cac.iconsToggleList = icons.ToArray();
			Button("ButtonCloseIconChoice", cac.PanelIcons, controller, "gotButtonClick", "OK");
			cac.panelInfoMessage = Obj("PanelInfoMessage", canvas, false);
			Label("TextMessageInfo", cac.panelInfoMessage, "");
			Button("ButtonCloseInfoMessage", cac.panelInfoMessage, controller, "gotButtonClick", "Close");
			cac.PanelViewOthersGameToPlay = Obj("PanelViewOthersGameToPlay", canvas, false);
		}

		/// <summary>Packs the player's levels of that type and registers the launcher as the first scene.</summary>
		public static void RegisterPackaged(string type, string nick)
		{
			// TYPE must exactly match an enum member name, such as FLAPPY. Enum.Parse throws on
			// any other name.
			BBStaticData.GameType gameType = (BBStaticData.GameType)System.Enum.Parse(typeof(BBStaticData.GameType), type);
			CompiledScriptableContainer container = ScriptableObject.CreateInstance<CompiledScriptableContainer>();
			container.name = "CompiledScriptableContainer";
			container.currentGameType = gameType;
			// The type string, "1.0" and a 2x2 icon are starting values. A successful request
			// lookup overwrites the name and version.
			CompiledScriptableContainer.GameDataContainer game = new CompiledScriptableContainer.GameDataContainer {
				nickName = nick, gameName = type, gameVersion = "1.0", gameicon = new Texture2D(2, 2)
			};
			if (requestType.ContainsKey(gameType)) RequestedNameAndVersion(gameType, game);
			string prefix;
			// Levels are read from 0 upward and stop at the first missing file. With files for
			// levels 0, 1 and 3, only 0 and 1 are packed.
			if (levelFilePrefix.TryGetValue(gameType, out prefix))
				for (int level = 0; ES2.Exists(prefix + nick + "_" + level); level++)
					game.gameDataListsContainer.Add(new CompiledScriptableContainer.ListContainer { gameDataLists = ES2.LoadList<string>(prefix + nick + "_" + level) });
			List<CompiledScriptableContainer.GameDataContainer> list = new List<CompiledScriptableContainer.GameDataContainer> { game };
			// All six lists start as one shared empty list. The switch then replaces only the
			// field for this kind with the single-game list.
			container.flappyDataList = container.beanShooterDataList = container.zombiDataList = new List<CompiledScriptableContainer.GameDataContainer>();
			container.tpsDesertDataList = container.tpsForestDataList = container.heligame = container.zombiDataList;
			switch (gameType) {
			case BBStaticData.GameType.FLAPPY: container.flappyDataList = list; break;
			case BBStaticData.GameType.BEAR: container.beanShooterDataList = list; break;
			case BBStaticData.GameType.DUZOMBI: container.zombiDataList = list; break;
			case BBStaticData.GameType.NEWFPSDESERT: container.tpsDesertDataList = list; break;
			case BBStaticData.GameType.NEWFPSISLE: container.tpsForestDataList = list; break;
			case BBStaticData.GameType.HELY3D: container.heligame = list; break;
			}
			// The resource returns this same container instance, which the launcher is also given
			// directly.
			Resources.Add("CompiledScriptableContainer", () => container);
			Engine.AddScene(PackagedScene, () => {
				GameObject canvas = Canvas();
				GameObject controller = Obj("CompiledGameMailMenu", canvas, true, "GameController");
				CompiledGameMailMenu menu = Add<CompiledGameMailMenu>(controller);
				menu.compiledScriptableContainer = container;
				menu.playIcon_flappy = Resources.Load<Sprite>("playIcon_flappy");
				menu.playIcon_bean = Resources.Load<Sprite>("playIcon_bean");
				menu.playIcon_zombi = Resources.Load<Sprite>("playIcon_zombi");
				menu.playIcon_tpsForest = Resources.Load<Sprite>("playIcon_tpsForest");
				menu.playIcon_tpsDesert = Resources.Load<Sprite>("playIcon_tpsDesert");
				menu.playIcon_Heli = Resources.Load<Sprite>("playIcon_Heli");
				Label("TextGameTitle", canvas, "");
				Label("TextGameDeveloper", canvas, "");
				Add<RawImage>(Obj("RawImageGameIcon", canvas));
				Label("TextGameVersion", canvas, "");
				// The menu keeps the Play button's Image, not the button object.
				menu.imageOnButtonPlay = Button("ButtonPlayGame", canvas, controller, "gotButtonClick", "Play").GetComponent<Image>();
			});
		}
	}
}
