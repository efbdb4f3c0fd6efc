// The scenes, built in code: one builder a scene name, in build order, with the objects, names,
// tags, components and serialized values that the scripts look up or use.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	static partial class Scenes
	{
		public static readonly string[] DemoScenes = { "TrackRunTimeDemo" };

		/// <summary>
		/// Registers the three shared scenes and the two game-list row prefabs, then lets each game
		/// kind add its own. The two rows come from the same GameItem builder; only the rating flag
		/// tells them apart.
		/// </summary>
		public static void Register()
		{
			Engine.AddScene("MainMenu", MainMenu);
			Engine.AddScene("loading", Loading);
			Engine.AddScene("tutorials", Tutorials);
			Resources.AddPrefab("ItemGameData", () => GameItem("ItemGameData", false));
			Resources.AddPrefab("ItemGameDataWithRating", () => GameItem("ItemGameDataWithRating", true));
			// each kind of game registers its scenes and prefabs in its own file
			RegisterFpsLists();
			RegisterFps();
			RegisterCarRace();
			RegisterGhostRace();
			RegisterToyWar();
			RegisterHeli();
			RegisterNewFps();
			RegisterDungeon();
			RegisterCompiled();
		}

		/// <summary>
		/// Under C# rules, a call to a partial void method that has no implementing declaration is
		/// removed, so Register builds whichever kinds exist. RegisterToyWar and RegisterNewFps are
		/// implemented in their own files.
		/// </summary>
		static partial void RegisterFpsLists();
		static partial void RegisterFps();
		static partial void RegisterCarRace();
		static partial void RegisterGhostRace();
		static partial void RegisterToyWar();
		static partial void RegisterHeli();
		static partial void RegisterNewFps();
		static partial void RegisterDungeon();
		static partial void RegisterCompiled();

		/// <summary>
		/// Builds the root Canvas for MainMenu, Loading and Tutorials. The EventSystem that UI
		/// input needs and the Translator object are placed at the scene root, not under the
		/// canvas.
		/// </summary>
		static GameObject Canvas()
		{
			GameObject canvas = Obj("Canvas", null);
			Add<Canvas>(canvas);
			Add<UnityEngine.EventSystems.EventSystem>(Obj("EventSystem", null));
			Add<BBTranslator>(Obj("Translator", null));
			return canvas;
		}

		// A row of the games lists: its button reaches the GameController's getDinamicButtonClick.
		static GameObject GameItem(string name, bool withRating)
		{
			// Rows carry the "scrollViewItem" tag, the same tag the picture-view rows use.
			GameObject item = Obj(name, null, true, "scrollViewItem");
			Button("ButtonGameItem", item, null, "getDinamicButtonClick", "Play");
			Add<RawImage>(Obj("ImageCountry", item));
			Add<RawImage>(Obj("ImageGameIcon", item));
			Label("TextOnPanel", item, "");
			// Only the rating variant gets the rating image and a count label that starts at "0".
			if (withRating) {
				Picture("ImageRating", item);
				Label("TextRatedNumber", item, "0");
			}
			return item;
		}

		// A list of games (BBAllGamesViewController) with the labels and scroll root it finds.
		static BBAllGamesViewController GamesView(GameObject panel, GameObject mainMenuPanel)
		{
			// The view stores only the loading label, the filter toggle and input, and the two
			// panel links. The nickname label, the delete-result label and the scroll root are
			// created by name alone.
			BBAllGamesViewController view = Add<BBAllGamesViewController>(panel);
			view.labelLoading = Label("LabelLoading", panel, "");
			Label("LabelYourNickName", panel, "");
			Label("TextAlertDeleteGameResult", panel, "");
			view.ToggleFilterUserName = Toggle("ToggleFilterUserName", panel, false, "Filter");
			view.InputFieldFilterUserName = Input("InputFieldFilterUserName", panel);
			Obj("PanelScrollRoot", panel);
			view.mainMenuPanel = mainMenuPanel;
			view.PaneldAllGamesView = panel;
			return view;
		}

		static void MainMenu()
		{
			// Canvas() must run first, since it supplies the parent of everything below and the
			// EventSystem the buttons need.
			GameObject canvas = Canvas();
			// The controller sits under the canvas with the GameController tag, and most main-menu
			// buttons send their commands to it by method name.
			GameObject controller = Obj("MainMenuController", canvas, true, "GameController");
			BBMainMenuController mmc = Add<BBMainMenuController>(controller);
			GameObject wizardRoot = Obj("MainMenuWizard", canvas);
			BBMainMenuWizard wiz = Add<BBMainMenuWizard>(wizardRoot);

			Label("TextUsingAssetBundleTest", canvas, "Using Asset Bundle Test");
			Label("TextForceAppdeal", canvas, "Force Advertising");
			Label("TextINUP_FEATURE", canvas, "In App Feature");

			// the classic main menu
			GameObject main = Obj("PanelMainMenu", canvas);
			mmc.mainMenuPanel = main;
			Label("TextTitle", main, "Main Menu");
			// Each listed button sends gotButtonCommand to the controller. Substring(6) drops the
			// leading "Button", so "ButtonTutorial" is labelled "Tutorial".
			foreach (string b in new[] { "ButtonShareWithFriends", "ButtonManageGames", "ButtonPlayLocalgame", "ButtonTutorial", "ButtonCreateTrack",
				"ButtonCreateToyWar", "ButtonCreateFlappyStyle", "ButtonCreateBeanGame", "ButtonChooseHeliGame3d", "ButtonChooseDungeonZombi",
				"ButtonPlayNewAddedGame", "ButtonMultiplayerPreview", "ButtonUmaMultiplater", "ButtonShowWizard",
				"ButtonDownloadUserGuide", "ButtonFaceBook", "ButtonRequestRealProject", "ButtonWhatNextPoll", "ButtonShowPlayOnWeb" }) {
				Button(b, main, controller, "gotButtonCommand", b.Substring(6));
			}
			// This field takes the Button component, while buttonInAppPurchase and ButtonRemoveADV
			// hold the GameObject the helper returns.
			mmc.ButtonChoosePersonalImages = Button("ButtonChoosePersonalImages", main, controller, "gotButtonCommand", "Personal Images").GetComponent<UnityEngine.UI.Button>();
			mmc.buttonInAppPurchase = Button("ButtonBuy", main, controller, "gotButtonCommand", "Remove Advertising And Speed UP The Game");
			// Remove ADV sends gotButtonGenericClick to the wizard root, not to the controller.
			mmc.ButtonRemoveADV = Button("ButtonRemoveADV", main, wizardRoot, "gotButtonGenericClick", "Remove ADV");
			mmc.rootScrollButtons = Obj("rootScrollButtons", main);
			Button("ButtonCantSeeGraphics", main, controller, "gotButtonCommand", "Can't See Graphics");
			mmc.rootNewScrollButtonsContainer = Obj("rootNewScrollButtonsContainer", main, false);
			Obj("checkForMultiplayer", canvas);
			Button("ButtonGoToSpecialFeature", canvas, controller, "gotButtonCommand", "Special Feature");

			// start message, ask for buy, paid area
			mmc.messageOnStart = Obj("PanelMessageOnStart", canvas, false);
			Label("TextMessage", mmc.messageOnStart, "");
			mmc.panelAskForBuy = Obj("PanelAskForBuy", canvas, false);
			Button("ButtonNOWantBuyOnAskPanel", mmc.panelAskForBuy, controller, "gotButtonCommand", "No");
			Button("ButtonYESWantBuyOnAskPanel", mmc.panelAskForBuy, controller, "gotButtonCommand", "Yes");
			mmc.PanelGoToPaidArea = Obj("PanelGoToPaidArea", canvas, false);
			Button("ButtonGoToPaidScene", mmc.PanelGoToPaidArea, controller, "gotButtonCommand", "Buy");
			// The array length matches the six kinds, and index order ties each kind to its field
			// below: 0 FLAPPY goes to buttonDoToFlappy, and so on up to 5 ZOMBI to
			// buttonDoToZombi. Adding a kind needs a bigger array and a new field.
			GameObject[] paid = new GameObject[6];
			string[] kinds = { "FLAPPY", "BEANS", "HELI", "TPSDESERT", "TPSFOREST", "ZOMBI" };
			for (int i = 0; i < kinds.Length; i++) {
				// Each paid-area button sends gotButtonOnCreateCompiledGame, is labelled with its
				// kind word, and gets a child image named after that kind.
				paid[i] = Button("ButtonPaidArea_" + kinds[i], mmc.PanelGoToPaidArea, controller, "gotButtonOnCreateCompiledGame", kinds[i]);
				Picture("Image_enabledButtonPaidArea_" + kinds[i], paid[i]);
			}
			mmc.paidAreaButtons = new BBMainMenuController.PaidAreaButtons {
				buttonDoToFlappy = paid[0], buttonDoToBeans = paid[1], buttonDoToHeli = paid[2],
				buttonDoToTPSDesert = paid[3], buttonDoToTPSForest = paid[4], buttonDoToZombi = paid[5]
			};

			// panels opened from the main menu
			mmc.PanelNoConnection = Obj("PanelNoConnection", canvas, false);
			Label("TextNoConnection", mmc.PanelNoConnection, "No Internet Connection");
			Button("ButtonNoConnectionOK", mmc.PanelNoConnection, controller, "gotButtonCommand", "OK");
			mmc.PanelShareWithFriends = Obj("PanelShareWithFriends", canvas, false);
			// The share panel's own three buttons send to the panel, where
			// BBShareTheGameController sits. The web e-mail and WhatsApp buttons under it send to
			// the main controller instead.
			BBShareTheGameController share = Add<BBShareTheGameController>(mmc.PanelShareWithFriends);
			share.mainMenuPanel = main;
			share.ButtonShareWhatsApp = Button("ButtonShareWhatsApp", mmc.PanelShareWithFriends, mmc.PanelShareWithFriends, "gotButtonCommand", "WhatsApp");
			Button("ButtonShareEMail", mmc.PanelShareWithFriends, mmc.PanelShareWithFriends, "gotButtonCommand", "E-Mail");
			Button("ButtonShareClose", mmc.PanelShareWithFriends, mmc.PanelShareWithFriends, "gotButtonCommand", "Close");
			Button("ButtonWebSendEmail", mmc.PanelShareWithFriends, controller, "gotButtonCommand", "Send E-Mail");
			Button("ButtonWebWatsUp", mmc.PanelShareWithFriends, controller, "gotButtonCommand", "Send WhatsApp");
			mmc.PanelWebPlay = Obj("PanelWebPlay", canvas, false);
			Button("ButtonWebPlayExit", mmc.PanelWebPlay, controller, "gotButtonCommand", "Exit");
			mmc.PanelRequestRealProject = Obj("PanelRequestRealProject", canvas, false);
			mmc.PanelWhatNextPoll = Obj("PanelWhatNextPoll", canvas, false);
			// Holds whichever panel PersonalImagesPanel picks from GAME_PLATFORM: the Android
			// gallery or the Mac/iPhone one.
			mmc.PanelScrollItemsTumbinalView = PersonalImagesPanel(canvas, main);
			mmc.PanelNewStartForCarRaceNoNick = Obj("PanelNewStartForCarRaceNoNick", canvas, false);
			Label("TextNoNickForCarRace", mmc.PanelNewStartForCarRaceNoNick, "Insert A Nickname Before Creating A Race");

			// local games (built games of every player)
			mmc.playLocalGamePanel = Obj("PanelPlayLocalGame", canvas, false);
			BBAllGamesViewController local = GamesView(mmc.playLocalGamePanel, main);
			local.isForPlayLocalGame = true;
			local.isGetBuildedOnMainMenu = true;
			local.playLocalGamePanel = mmc.playLocalGamePanel;
			Button("ButtonClosePaneldAllGamesView", mmc.playLocalGamePanel, controller, "gotButtonCommand", "Close");

			// the nickname panel
			mmc.PanelNewStart = Obj("PanelNewStart", canvas, false);
			BBGetNickController nick = Add<BBGetNickController>(mmc.PanelNewStart);
			Label("TextInsertNick", mmc.PanelNewStart, "Insert Your Nickname");
			nick.nickInputField = Input("InputFieldNick", mmc.PanelNewStart);
			nick.wrongNickMessage = Label("TextWrongNick", mmc.PanelNewStart, "");
			nick.PanelMainMenu = main;
			// OK sends gotInsertNickButton to the nickname panel's own controller, while Yes and
			// No go to the main controller.
			Button("ButtonInsertNick", mmc.PanelNewStart, mmc.PanelNewStart, "gotInsertNickButton", "OK");
			Button("ButtonNewStartPanelYES", mmc.PanelNewStart, controller, "gotButtonCommand", "Yes");
			Button("ButtonNewStartPanelNO", mmc.PanelNewStart, controller, "gotButtonCommand", "No");

			// Must come after the classic menu and the nickname panel exist. It writes the wizard
			// panel into the main-menu controller and the nick controller, and hides the classic
			// menu.
			WizardPanels(canvas, wizardRoot, wiz, mmc, main, nick);

			// new feature, timed info, desktop-only objects, translator
			GameObject feature = Obj("PanelNewFeature", canvas);
			BBNewFeaturePanelController featureController = Add<BBNewFeaturePanelController>(feature);
			Label("TextNewFeature", feature, "New Feature");
			// These two buttons call the feature controller's methods directly as delegates, not
			// by method name.
			ClickButton("ButtonGoToNewFeature", feature, featureController.gotGoToNewFeatureButton, "Go");
			ClickButton("ButtonCloseNewFeature", feature, featureController.gotCloseNewFeatureButton, "Close");
			GameObject timed = Obj("WebTimedInfoMessagePanel", canvas);
			Label("TextWebTimedInfoMessage", timed, "Info");
			Button("ButtonCloseWebTimedInfoMessage", timed, timed, "gotSelfButtReceiver", "Close");
			// The close button above sends gotSelfButtReceiver to this same panel, and the
			// receiver added here keeps a reference to the panel it handles.
			Add<BBUIButtMessageSelfReceiver>(timed).WebTimedInfoMessagePanel = timed;
			// The desktop quit button is made on the canvas and passed as the only object to
			// remove on mobile.
			Add<BBMobileObjectController>(Obj("MobileObjectController", canvas)).objectToRemoveOnMobile = new[] { Obj("ButtonQuitDesktop", canvas) };
		}

		static void WizardPanels(GameObject canvas, GameObject wizardRoot, BBMainMenuWizard wiz, BBMainMenuController mmc, GameObject main, BBGetNickController nick)
		{
			GameObject wizard = Obj("PanelWizard", canvas);
			mmc.PanelWizard = wizard;
			nick.PanelWizard = wizard;
			wiz.panelClassicMainMenu = main;
			wiz.panelMainWizardMenu = wizard;
			// The classic menu starts hidden, so the wizard's first choice panel is what shows.
			main.SetActive(false);

			// Only this first choice panel is built without the false flag that the later steps
			// get.
			GameObject c1 = wiz.panelMenuChoice_1 = Obj("panelMenuChoice_1", wizard);
			Label("TextWizardTitle", c1, "Create New Game");
			Button("ButtonGoToWizard", c1, wizardRoot, "gotButtonGenericClick", "Start");
			Button("ButtonClassicMenu", c1, wizardRoot, "gotButtonGenericClick", "Main Menu");
			Button("ButtonRailwaymaker", c1, wizardRoot, "gotButtonGenericClick", "Railway Maker");
			Button("ButtonGPlayStore", c1, wizardRoot, "gotButtonGenericClick", "Google Play");
			Button("ButtonOtherGallaDexGames", c1, wizardRoot, "gotButtonGenericClick", "Other Games");
			Button("ButtonAugmentedReality", c1, wizardRoot, "gotButtonGenericClick", "Augmented Reality");
			Label("TextLanguage", c1, "Language Just Some Translations");
			Dropdown language = Dropdown("DropdownLanguage", c1, "English", "Português", "Español", "Русский");
			// The listener ignores the new index and passes the dropdown itself, so the wizard
			// reads the value from it.
			language.onValueChanged.AddListener(v => wiz.onDropDownLanguageChange(language));

			GameObject c2 = wiz.panelMenuChoice_2 = Obj("panelMenuChoice_2", wizard, false);
			Button("ButtonPlayMultiplayerFirstShow", c2, wizardRoot, "gotButtonGenericClick", "Multiplayer");
			Button("ButtonPlayMultiplayerNO", c2, wizardRoot, "gotButtonGenericClick", "Single Player");
			Button("ButtonBackOnChoice_2", c2, wizardRoot, "gotButtonGenericClick", "Back");

			GameObject c3 = wiz.MenuChoice_3_multiplayer = Obj("MenuChoice_3_multiplayer", wizard, false);
			Button("ButtonPlayMultiplayerAvatar", c3, wizardRoot, "gotButtonMultiplayerClick", "Avatar");
			Button("ButtonPlayMultiplayerHeli", c3, wizardRoot, "gotButtonMultiplayerClick", "Helicopter");
			Button("ButtonBackOnChoice_Multiplayer", c3, wizardRoot, "gotButtonGenericClick", "Back");
			Button("ButtonGoToAvatarSettings", c3, wizardRoot, "gotButtonGenericClick", "Avatar Settings");
			Picture("ImageCanPlayAvatarMintiplayer", c3).color = Color.green;
			Label("TextCanPlayAvatarMessage", c3, "");

			GameObject c4 = wiz.MenuChoice_4_choosePlayOrEdit = Obj("MenuChoice_4_choosePlayOrEdit", wizard, false);
			Button("ButtonEditGame", c4, wizardRoot, "gotButtonEditOrPlayClick", "Edit");
			Button("ButtonPlayGame", c4, wizardRoot, "gotButtonEditOrPlayClick", "Play");
			Button("ButtonPlayOthersGame", c4, wizardRoot, "gotButtonEditOrPlayClick", "Play Others' Games");
			Button("ButtonBackOnChoice_PlayOrEdit", c4, wizardRoot, "gotButtonGenericClick", "Back");

			GameObject c5 = wiz.MenuChoice_5_chooseGameToPlay = Obj("MenuChoice_5_chooseGameToPlay", wizard, false);
			// Each play button is "ButtonPlay" plus the game word, labelled with that word, and
			// sends gotClickOnPlayGame. The green availability images come from a separate list
			// with its own spelling and order.
			foreach (string g in new[] { "ToyWar", "Flappy", "Bean", "Heli", "Zombi", "NewFpsDesert", "NewFPSIsle", "CarRace", "RaceWorldShare" })
				Button("ButtonPlay" + g, c5, wizardRoot, "gotClickOnPlayGame", g);
			foreach (string g in new[] { "Bean", "CarRace", "Flappy", "Heli", "Zombi", "ToyWar", "NewFpsDesert", "NewFpsIsle" })
				Picture("ImageCanPlay" + g, c5).color = Color.green;
			Dropdown("DropdownCarRaceLevel", c5);
			Button("ButtonBackOnChoice_PlayGame", c5, wizardRoot, "gotButtonGenericClick", "Back");

			GameObject c6 = wiz.MenuChoice_6_chooseGameToEdit = Obj("MenuChoice_6_chooseGameToEdit", wizard, false);
			// Edit buttons follow the same pattern with gotClickOnEditGame. This list includes
			// "Umasettings", which has no play button.
			foreach (string g in new[] { "Bean", "CarRace", "Flappy", "Heli", "ToyWar", "Zombi", "Umasettings", "NewFpsIsle", "NewFpsDesert", "RaceWorldShare" })
				Button("ButtonEdit" + g, c6, wizardRoot, "gotClickOnEditGame", g);
			Toggle("ToggleAddThisTemplate", c6, false, "Add This Template");
			Button("ButtonBackOnChoice_PlayOrEdit", c6, wizardRoot, "gotButtonGenericClick", "Back");

			GameObject others = wiz.MenuChoice_5_chooseOthersGameToPlay = Obj("MenuChoice_5_chooseOthersGameToPlay", wizard, false);
			Label("TextPanelShowLoadingGame", others, "");
			// The game chooser shows at once inside the others panel, while the list view next to
			// it gets the false flag.
			GameObject choose = wiz.PanelChooseOthersGameToPlay = Obj("PanelChooseOthersGameToPlay", others);
			foreach (string g in new[] { "Bean", "ToyWar", "Flappy", "NewFPSIsle", "NewFPSDesert", "Heli3D", "ZombiDungeon" })
				Button("Button" + g + "ViewOthers", choose, wizardRoot, "gotClickOnChooseViewOthersGames", g);
			Button("ButtonBackOnChoice_PlayOthersGame", others, wizardRoot, "gotButtonGenericClick", "Back");
			GameObject view = wiz.PanelViewOthersGameToPlay = Obj("PanelViewOthersGameToPlay", others, false);
			// Uses the same GamesView builder as the local list, but without the local-play flags;
			// it is tied back to the wizard root instead.
			wiz._BBAllGamesViewController = GamesView(view, main);
			wiz._BBAllGamesViewController.wizardPanelRoot = wizardRoot;
		}

		static void Loading()
		{
			GameObject canvas = Canvas();
			GameObject loading = Obj("Loading", canvas);
			Label("TextLoading", loading, "Loading...");
			BBLoading bb = Add<BBLoading>(loading);
			// The loader and its scene loader sit on the same object, and web URL loading is
			// turned off.
			bb.loadScene = Add<LoadScenes>(loading);
			bb.useWebUrl = false;
			// The download slider ranges from 0 to 1 and starts at 0.
			bb.downloadSlider = Slider("SliderDownload", loading, 0, 1, 0);
			bb.downloadValue = Label("TextDownloadValue", loading, "");
		}

		static void Tutorials()
		{
			GameObject canvas = Canvas();
			GameObject controller = Obj("GenericController", canvas, true, "GameController");
			Add<BBGenericController>(controller);
			Button("ButtonMainMenu", canvas, controller, "gotButtonClick", "Main Menu");
			// Each tutorial button is "ButtonViewTutorial" plus the topic, labelled with the
			// topic, and sends gotTutorialLinkClick to the generic controller.
			foreach (string t in new[] { "CarRace", "Flappy", "FPSShooter", "ToyWar", "Bean", "Heli", "ZombiTutorial" })
				Button("ButtonViewTutorial" + t, canvas, controller, "gotTutorialLinkClick", t);
		}
	}
}
