// The main menu, the loading scene and what they rest on: start, scene changes, language,
// the wizard's "can play" checks, the paid area, the nickname, the online start and sharing.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the main menu and the loading scene from outside. Tests set player prefs, saved files or
/// server files, start the game, press buttons with scripted steps, and read back panels, texts,
/// prefs, static data and printed log lines. Tests that stop the server start it again before
/// returning.
/// </summary>
public class MainMenuTests : GameTest
{
	[Fact]
	public void StartReachesTheWizardWithANick()
	{
		SetNick("alice");
		Start();
		Do("show");
		Assert.Equal("MainMenu", Scene);
		Assert.True(Find("PanelWizard").activeInHierarchy);
		Assert.False(Find("PanelNewStart").activeInHierarchy);
		Assert.Contains("ButtonGoToWizard/Text: Start", Printed);
	}

	[Fact]
	public void ScenesChangeThroughLoading()
	{
		SetNick("alice");
		Start();
		Do("click ButtonClassicMenu", "click ButtonTutorial", "frames 3");
		Assert.Equal("tutorials", Scene);
		Do("click ButtonMainMenu", "frames 3");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void AnUnknownSceneLogsAnErrorAndStays()
	{
		SetNick("alice");
		Start();
		Do("click ButtonGoToNewFeature", "frames 3");
		Assert.Equal("loading", Scene);
		Assert.Contains("Scene 'umaScene' couldn't be loaded", Printed);
	}

	[Fact]
	public void TheChosenLanguageTranslatesTheNextScene()
	{
		SetNick("alice");
		Start();
		Do("choose DropdownLanguage 2");
		Assert.Equal("spa", PlayerPrefs.GetString("language"));
		Do("click ButtonClassicMenu", "click ButtonTutorial", "frames 3");
		Assert.Equal("menú principal", Find("ButtonMainMenu").GetComponentInChildren<Text>().text);
	}

	[Theory]
	[InlineData("por", "Load Game", "Carregar jogo")]
	[InlineData("rus", "Main Menu", "Главное меню")]
	[InlineData("deu", "Main Menu", "Main Menu")]
	[InlineData("spa", "Not A Known Label", "Not A Known Label")]
	public void TranslationLooksUpWholeLabels(string language, string english, string shown)
	{
		PlayerPrefs.SetString("language", language);
		GameObject label = new GameObject("Label");
		label.AddComponent<Text>().text = english;
		label.AddComponent<BBTranslateText>();
		// One frame lets the new component run before the text is read.
		Player.Game.Frames(1);
		Assert.Equal(shown, label.GetComponent<Text>().text);
	}

	[Fact]
	public void ASavedLevelLetsItsGameBePlayed()
	{
		SetNick("alice");
		ES2.Save(new System.Collections.Generic.List<string> { "track" }, "trackName_alice_0");
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayGame");
		Assert.Equal(Color.green, Get<Image>("ImageCanPlayCarRace").color);
		Assert.Equal(Color.red, Get<Image>("ImageCanPlayToyWar").color);
		Assert.False(Get<Button>("ButtonPlayToyWar").interactable);
		Assert.False(Get<BBUIButtonMessageForUUI>("ButtonPlayToyWar").enabled);
		Assert.Single(Get<Dropdown>("DropdownCarRaceLevel").options);
		Do("click ButtonPlayToyWar");
		Assert.Equal("MainMenu", Scene);
		Do("click ButtonPlayCarRace");
		Assert.Equal("PlayCarRace", BBStaticData.sceneToLoad);
		Assert.Equal("alice", BBStaticData.currentNickname);
		Assert.True(BBStaticData.currentGameIsForPlay);
	}

	[Fact]
	public void TheCarRaceDropdownPlaysTheChosenSlot()
	{
		SetNick("alice");
		ES2.Save(new System.Collections.Generic.List<string> { "track" }, "trackName_alice_0");
		ES2.Save(new System.Collections.Generic.List<string> { "track" }, "trackName_alice_3");
		Start();
		Do("click ButtonGoToWizard", "click ButtonPlayMultiplayerNO", "click ButtonPlayGame", "choose DropdownCarRaceLevel 1", "click ButtonPlayCarRace");
		Assert.Equal(3, BBStaticData.currentTrackID);
	}

	[Fact]
	public void ThePaidAreaOpensOnlyForABoughtKind()
	{
		SetNick("alice");
		PlayerPrefs.SetString("GET_APK_HELI", "receipt");
		Start();
		Do("click ButtonGoToSpecialFeature");
		Assert.True(Get<Button>("ButtonPaidArea_HELI").interactable);
		Assert.Equal(Color.green, Get<Image>("Image_enabledButtonPaidArea_HELI").color);
		foreach (string kind in new[] { "FLAPPY", "BEANS", "TPSDESERT", "TPSFOREST", "ZOMBI" }) {
			Assert.False(Get<Button>("ButtonPaidArea_" + kind).interactable);
			Assert.False(Get<BBUIButtonMessageForUUI>("ButtonPaidArea_" + kind).enabled);
			Assert.Equal(Color.red, Get<Image>("Image_enabledButtonPaidArea_" + kind).color);
		}
		Do("click ButtonPaidArea_ZOMBI");
		Assert.NotEqual(BBStaticData.GameType.DUZOMBI, CompiledAppController.gotAreaRequestForType);
		Do("click ButtonPaidArea_HELI");
		Assert.Equal(BBStaticData.GameType.HELY3D, CompiledAppController.gotAreaRequestForType);
	}

	[Fact]
	public void AFreeNicknameIsStoredAndOpensTheWizard()
	{
		Start();
		Assert.True(Find("PanelNewStart").activeInHierarchy);
		Do("type InputFieldNick alice", "click ButtonInsertNick", "frames 2");
		Assert.Equal("alice", PlayerPrefs.GetString("PlayerNickName"));
		Assert.True(Find("PanelWizard").activeInHierarchy);
		Assert.False(Find("PanelNewStart").activeInHierarchy);
		Assert.Contains("name=alice", File.ReadAllText(Path.Combine(serverDir, "tables", "nicknames.txt")));
	}

	[Fact]
	public void ATakenNicknameShowsItsError()
	{
		Start();
		Do("type InputFieldNick bob", "click ButtonInsertNick", "frames 2");
		PlayerPrefs.DeleteKey("PlayerNickName");
		Start();
		Do("type InputFieldNick bob", "click ButtonInsertNick", "frames 2");
		Assert.Equal("[ERROR] > NickName Already Exisits Please Change It...", Get<Text>("TextWrongNick").text);
		Assert.False(PlayerPrefs.HasKey("PlayerNickName"));
	}

	[Fact]
	public void ANicknameWithTheServerDownShowsTheCommunicationError()
	{
		Start();
		StopServer();
		Do("type InputFieldNick carol", "click ButtonInsertNick", "frames 2");
		Assert.Equal("[ERROR] > Saveing nickname On Web Comunication...", Get<Text>("TextWrongNick").text);
		StartServer();
	}

	[Fact]
	public void TheStartingMessageShowsForItsTime()
	{
		SetNick("alice");
		ServerFile("generalinfo/startingMessage.txt", "Welcome to the new season");
		Start();
		Do("frames 2");
		Assert.Equal("Welcome to the new season", Get<Text>("TextMessage").text);
		Assert.True(Find("PanelMessageOnStart").activeInHierarchy);
		Do("wait 8");
		Assert.Null(Find("PanelMessageOnStart"));
	}

	[Fact]
	public void WithoutTheServerTheNoConnectionPanelShows()
	{
		StopServer();
		SetNick("alice");
		Start();
		Assert.True(Find("PanelNoConnection").activeInHierarchy);
		Assert.False(Find("PanelWizard").activeInHierarchy);
		StartServer();
	}

	[Fact]
	public void SharingAndTheOneTimePanels()
	{
		SetNick("alice");
		Start();
		Do("click ButtonClassicMenu", "click ButtonShareWithFriends", "click ButtonShareEMail", "click ButtonShareWhatsApp");
		Assert.Contains("BBSendWU.SendEmail to:  subject:  Game Maker Social Playing App  body:  Create and share your own game using Game Maker : https://play.google.com/store/apps/details?id=ANDROID_PACKAGE_ID", Printed);
		Assert.Contains("BBSendWU.sendWAMessage", Printed);
		Do("click ButtonShareClose", "click ButtonCloseWebTimedInfoMessage");
		Assert.True(Find("PanelMainMenu").activeInHierarchy);
		Assert.False(Find("WebTimedInfoMessagePanel").activeInHierarchy);
		Assert.True(Find("PanelNewFeature").activeInHierarchy);
		Start();
		Assert.Null(Find("PanelNewFeature"));
		Do("click ButtonClassicMenu", "click ButtonTutorial", "frames 3", "click ButtonViewTutorialHeli");
		Assert.Contains("OpenURL: https://www.youtube.com/watch?v=8cscbvJfW2A", Printed);
	}

	[Fact]
	public void TheButtonMessageFindsItsReceiver()
	{
		GameObject controller = new GameObject("Controller");
		controller.tag = "GameController";
		Receiver byTag = controller.AddComponent<Receiver>();
		Receiver direct = new GameObject("Direct").AddComponent<Receiver>();
		GameObject button = new GameObject("ButtonX");
		BBUIButtonMessageForUUI message = button.AddComponent<BBUIButtonMessageForUUI>();
		message.methodToCall = "gotButtonClick";
		message.toSendGameObject = direct.gameObject;
		message.OnPointerClick(null);
		Assert.Equal(new[] { "ButtonX" }, direct.got.ToArray());
		message.wantAutoFind = true;
		message.OnPointerClick(null);
		Assert.Equal(new[] { "ButtonX" }, byTag.got.ToArray());
		message.enabled = false;
		message.OnPointerClick(null);
		Assert.Single(byTag.got);
		Assert.Single(direct.got);
	}

	/// <summary>
	/// Records the name of each button object passed to gotButtonClick, which the button message
	/// reaches by name.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public System.Collections.Generic.List<string> got = new System.Collections.Generic.List<string>();
		void gotButtonClick(GameObject go) { got.Add(go.name); }
	}
}
