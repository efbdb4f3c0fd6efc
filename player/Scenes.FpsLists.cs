// The FPS games scene "LoadPlayGame" (BBLoadGamesController on the GameController): the command
// buttons; the create form (BBCreateGameController); the player's own games with the edit/delete
// toggles and the delete alert; the published games and the built games (BBAllGamesViewController);
// the download status panel. Each list panel holds its own scroll root and labels (one is active).
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	static partial class Scenes
	{
		static partial void RegisterFpsLists()
		{
			// LoadPlayGame is handed over as the builder for the scene name "LoadPlayGame" and is
			// not called here.
			Engine.AddScene("LoadPlayGame", LoadPlayGame);
		}

		static void LoadPlayGame()
		{
			GameObject canvas = Canvas();
			// The scene's button callbacks below that target `controller` all send to this one
			// object, which carries the BBLoadGamesController.
			GameObject controller = Obj("LoadGamesController", canvas, true, "GameController");
			BBLoadGamesController lgc = Add<BBLoadGamesController>(controller);
			// An empty array, so the controller gets no in-app feature objects for this scene.
			lgc.inAppFeatureList = new GameObject[0];

			// the personal icon (shown when FPS_gameIcon_<nick>.png exists) and the command buttons
			GameObject icon = Obj("ImagePersonalIcon", canvas);
			// The RawImage starts disabled, so no icon shows until it is enabled.
			Add<RawImage>(icon).enabled = false;
			Label("Text", icon, "Your Icon");
			Add<Button>(Obj("ButtonPersonalIcon", icon));
			GameObject commands = lgc.showCommandButtonScrollView = Obj("ShowCommandButtonScrollView", canvas);
			// Each command button's label is its name minus the six-letter "Button" prefix. For
			// example, "ButtonPlayLocalgame" becomes "PlayLocalgame". All of them send
			// gotButtonClick to the controller.
			foreach (string b in new[] { "ButtonCreateNewGameFPS", "ButtonEditExsistingGameFPS", "ButtonDownloadOtherGame",
				"ButtonPlayLocalgame", "ButtonMainMenu" })
				Button(b, commands, controller, "gotButtonClick", b.Substring(6));
			Toggle hq = Toggle("ToggleHQRendering", canvas, false, "HQ Rendering");
			// The listener ignores the bool it receives and passes the toggle itself, so
			// onHQRendering reads the state from the toggle.
			hq.onValueChanged.AddListener(v => lgc.onHQRendering(hq));
			lgc.ToggleHQRendering = hq.gameObject;
			lgc.messageOnStart = Obj("PanelMessageOnStart", canvas, false);
			Label("TextMessage", lgc.messageOnStart, "");
			lgc.PanelAskForBuy = Obj("PanelAskForBuy", canvas, false);
			// Both answer buttons send the same gotButtonClick message to the scene controller,
			// not to the ask panel.
			Button("ButtonNOWantBuyOnAskPanel", lgc.PanelAskForBuy, controller, "gotButtonClick", "No");
			Button("ButtonYESWantBuyOnAskPanel", lgc.PanelAskForBuy, controller, "gotButtonClick", "Yes");

			// the create form
			GameObject create = lgc.PanelCreateNewGame = Obj("PanelCreateNewGame", canvas, false);
			// The create controller sits on the create panel itself. Its three buttons target
			// `create` with gotButtonCommand, so they go to this controller and not to the scene's
			// gotButtonClick.
			BBCreateGameController cgc = Add<BBCreateGameController>(create);
			cgc.InputGameType = Input("InputGameType", create);
			// The game type field is shown but locked; the player cannot type into it.
			cgc.InputGameType.interactable = false;
			cgc.InputGameLevelCode = Input("InputGameLevelCode", create);
			// The level code field is locked the same way.
			cgc.InputGameLevelCode.interactable = false;
			cgc.InputFieldGameNickName = Input("InputFieldGameNickName", create);
			cgc.InputFieldGameName = Input("InputFieldGameName", create);
			cgc.InputFieldGameDescription = Input("InputFieldGameDescription", create);
			cgc.InputFieldConsigli = Input("InputFieldConsigli", create);
			// Six icon options, labelled "0" to "5".
			cgc.DropdownYourIcon = Dropdown("DropdownYourIcon", create, "0", "1", "2", "3", "4", "5");
			cgc.ToggleIsMultilevel = Toggle("ToggleIsMultilevel", create, false, "Multilevel");
			cgc.TextMessageInfo = Label("TextMessageInfo", create, "");
			cgc.ButtonCreateGame = Button("ButtonCreateGame", create, create, "gotButtonCommand", "Create Game");
			cgc.ButtonStartEdit = Button("ButtonStartEdit", create, create, "gotButtonCommand", "Start Edit", false);
			Button("ButtonExitToHome", create, create, "gotButtonCommand", "Main Menu");

			// the player's own games
			GameObject edit = lgc.PaneldGameEdit = Obj("PaneldGameEdit", canvas, false);
			Label("LabelLoading", edit, "");
			Label("TextAlertDeleteGameResult", edit, "");
			// Edit starts on and Delete starts off.
			lgc.toggleEdit = Toggle("ToggleEdit", edit, true, "Edit");
			lgc.toggleDelete = Toggle("ToggleDelete", edit, false, "Delete");
			Obj("PanelScrollRoot", edit);
			// The name stays as written. The button closes through the scene controller like the
			// other Close buttons.
			Button("BUTTON_RANKING_CLOSE", edit, controller, "gotButtonClick", "Close");
			// The delete alert is a hidden child of the own-games panel, so it can only show while
			// that panel is active.
			lgc.AlertDeletingGame = Obj("AlertDeletingGame", edit, false);
			Label("TextDeletingData", lgc.AlertDeletingGame, "");
			Button("ButtonAlertDeletingGame", lgc.AlertDeletingGame, controller, "gotButtonClick", "Delete");

			// the published games of every player, and the built ones
			lgc.PaneldAllGamesView = Obj("PaneldAllGamesView", canvas, false);
			// Both game views are built by GamesView and are handed the command button scroll
			// view.
			BBAllGamesViewController all = GamesView(lgc.PaneldAllGamesView, commands);
			GameObject downloadButtons = Obj("ButtonsOnDownloadGame", lgc.PaneldAllGamesView);
			// Get Data sends to the all-games panel object, not to the scene controller. Its
			// sibling Close button goes to the controller.
			Button("ButtonGetData", downloadButtons, lgc.PaneldAllGamesView, "gotButtonClick", "Get Data");
			Button("ButtonClosePaneldAllGamesView", downloadButtons, controller, "gotButtonClick", "Close");
			lgc.PaneldAllGamesViewLocal = Obj("PaneldAllGamesViewLocal", canvas, false);
			BBAllGamesViewController local = GamesView(lgc.PaneldAllGamesViewLocal, commands);
			// Only this second view is flagged for local play, and it is given its own panel as
			// playLocalGamePanel.
			local.isForPlayLocalGame = true;
			local.playLocalGamePanel = lgc.PaneldAllGamesViewLocal;
			Button("ButtonClosePaneldAllGamesViewLocal", lgc.PaneldAllGamesViewLocal, controller, "gotButtonClick", "Close");

			// the download status
			lgc.ImageLoadingBackGround = Obj("ImageLoadingBackGround", canvas, false);
			// The loading background starts hidden with an empty text for the download progress.
			Label("TextLoadingImages", lgc.ImageLoadingBackGround, "");
		}
	}
}
