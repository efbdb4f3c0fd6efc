/*
 * Sets up a menu screen for one packaged game and starts that game when its play button is
 * pressed. Awake copies the game type from the assigned CompiledScriptableContainer. Start then
 * reads the first entry of the matching list to fill title, developer, icon and version UI objects
 * found by name, and picks the play button sprite. gotButtonClick writes that game's static play
 * flag and nickname, stores the target scene name in BBStaticData.sceneToLoad, and loads the
 * "loading" scene. Every step branches on workingOnGameType, so a type with no case leaves the UI
 * untouched and the play button doing nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class CompiledGameMailMenu : MonoBehaviour
{
  /// <summary>
  /// Static, so it keeps its value after Application.LoadLevel replaces the scene; it is set true
  /// in Start and never reset here.
  /// </summary>
  public static bool isCompiledGame = false;
  //--------------------------------------------------------------------------------------------------
  public BBStaticData.GameType workingOnGameType;
  /// <summary>
  /// Must be assigned before Awake runs. The list for the chosen type needs at least one entry,
  /// because index 0 is read without a check.
  /// </summary>
  public CompiledScriptableContainer compiledScriptableContainer;
  /// <summary>
  /// Chosen by the second switch in Start; BEAR uses playIcon_bean, DUZOMBI uses playIcon_zombi and
  /// HELY3D uses playIcon_Heli.
  /// </summary>
  public Sprite playIcon_flappy;
  public Sprite playIcon_bean;
  public Sprite playIcon_zombi;
  public Sprite playIcon_tpsForest;
  public Sprite playIcon_tpsDesert;
  public Sprite playIcon_Heli;
  /// <summary>
  /// Its sprite is replaced in Start with the icon matching workingOnGameType.
  /// </summary>
  public Image imageOnButtonPlay;
  //--------------------------------------------------------------------------------------------------
  void Awake ()
  {
    // Awake runs before Start, so the type is fixed before the UI is filled. Changing
    // currentGameType after this point has no effect on this menu.
    workingOnGameType = compiledScriptableContainer.currentGameType;
  }
  //--------------------------------------------------------------------------------------------------
  void Start ()
  {
    // Set before any lookup below, so it is already true even if a later lookup throws.
    isCompiledGame = true;
    // Each case reads only element [0] of its list. An empty list throws
    // ArgumentOutOfRangeException. GameObject.Find returns null when no active object has that
    // name, so the chained GetComponent then throws. For example, HELY3D with gameVersion "1.2"
    // shows "Game Version : 1.2".
    switch (workingOnGameType) {
      case BBStaticData.GameType.FLAPPY:
        GameObject.Find ("TextGameTitle").GetComponent<Text> ().text = compiledScriptableContainer.flappyDataList [0].gameName;
        GameObject.Find ("TextGameDeveloper").GetComponent<Text> ().text = "Developer : " + compiledScriptableContainer.flappyDataList [0].nickName;
        GameObject.Find ("RawImageGameIcon").GetComponent<RawImage> ().texture = compiledScriptableContainer.flappyDataList [0].gameicon;
        GameObject.Find ("TextGameVersion").GetComponent<Text> ().text = "Game Version : " + compiledScriptableContainer.flappyDataList [0].gameVersion;
        break;
      case BBStaticData.GameType.BEAR:
        GameObject.Find ("TextGameTitle").GetComponent<Text> ().text = compiledScriptableContainer.beanShooterDataList [0].gameName;
        GameObject.Find ("TextGameDeveloper").GetComponent<Text> ().text = "Developer : " + compiledScriptableContainer.beanShooterDataList [0].nickName;
        GameObject.Find ("RawImageGameIcon").GetComponent<RawImage> ().texture = compiledScriptableContainer.beanShooterDataList [0].gameicon;
        GameObject.Find ("TextGameVersion").GetComponent<Text> ().text = "Game Version : " + compiledScriptableContainer.beanShooterDataList [0].gameVersion;
        break;
      case BBStaticData.GameType.DUZOMBI:
        GameObject.Find ("TextGameTitle").GetComponent<Text> ().text = compiledScriptableContainer.zombiDataList [0].gameName;
        GameObject.Find ("TextGameDeveloper").GetComponent<Text> ().text = "Developer : " + compiledScriptableContainer.zombiDataList [0].nickName;
        GameObject.Find ("RawImageGameIcon").GetComponent<RawImage> ().texture = compiledScriptableContainer.zombiDataList [0].gameicon;
        GameObject.Find ("TextGameVersion").GetComponent<Text> ().text = "Game Version : " + compiledScriptableContainer.zombiDataList [0].gameVersion;
        break;
      case BBStaticData.GameType.NEWFPSDESERT:
        GameObject.Find ("TextGameTitle").GetComponent<Text> ().text = compiledScriptableContainer.tpsDesertDataList [0].gameName;
        GameObject.Find ("TextGameDeveloper").GetComponent<Text> ().text = "Developer : " + compiledScriptableContainer.tpsDesertDataList [0].nickName;
        GameObject.Find ("RawImageGameIcon").GetComponent<RawImage> ().texture = compiledScriptableContainer.tpsDesertDataList [0].gameicon;
        GameObject.Find ("TextGameVersion").GetComponent<Text> ().text = "Game Version : " + compiledScriptableContainer.tpsDesertDataList [0].gameVersion;
        break;
      case BBStaticData.GameType.NEWFPSISLE:
        GameObject.Find ("TextGameTitle").GetComponent<Text> ().text = compiledScriptableContainer.tpsForestDataList [0].gameName;
        GameObject.Find ("TextGameDeveloper").GetComponent<Text> ().text = "Developer : " + compiledScriptableContainer.tpsForestDataList [0].nickName;
        GameObject.Find ("RawImageGameIcon").GetComponent<RawImage> ().texture = compiledScriptableContainer.tpsForestDataList [0].gameicon;
        GameObject.Find ("TextGameVersion").GetComponent<Text> ().text = "Game Version : " + compiledScriptableContainer.tpsForestDataList [0].gameVersion;
        break;
      case BBStaticData.GameType.HELY3D:
        GameObject.Find ("TextGameTitle").GetComponent<Text> ().text = compiledScriptableContainer.heligame [0].gameName;
        GameObject.Find ("TextGameDeveloper").GetComponent<Text> ().text = "Developer : " + compiledScriptableContainer.heligame [0].nickName;
        GameObject.Find ("RawImageGameIcon").GetComponent<RawImage> ().texture = compiledScriptableContainer.heligame [0].gameicon;
        GameObject.Find ("TextGameVersion").GetComponent<Text> ().text = "Game Version : " + compiledScriptableContainer.heligame [0].gameVersion;
        break;
    }
    // A second switch on the same type. Note that NEWFPSDESERT maps to playIcon_tpsDesert while
    // NEWFPSISLE maps to playIcon_tpsForest, the reverse of their list order in the first switch.
    switch (workingOnGameType) {
      case BBStaticData.GameType.FLAPPY:
        imageOnButtonPlay.sprite = playIcon_flappy;
        break;
      case BBStaticData.GameType.BEAR:
        imageOnButtonPlay.sprite = playIcon_bean;
        break;
      case BBStaticData.GameType.DUZOMBI:
        imageOnButtonPlay.sprite = playIcon_zombi;
        break;
      case BBStaticData.GameType.NEWFPSDESERT:
        imageOnButtonPlay.sprite = playIcon_tpsDesert;
        break;
      case BBStaticData.GameType.NEWFPSISLE:
        imageOnButtonPlay.sprite = playIcon_tpsForest;
        break;
      case BBStaticData.GameType.HELY3D:
        imageOnButtonPlay.sprite = playIcon_Heli;
        break;
    }
  }
  //--------------------------------------------------------------------------------------------------
  void gotButtonClick (GameObject _go)
  {
    // Only a GameObject named "ButtonPlayGame" is handled. Any other name falls through with no
    // effect.
    switch (_go.name) {
      case "ButtonPlayGame":
        // Each case sets its game's static play flag and nickname, then sets sceneToLoad before
        // loading "loading". The loading scene can only see the target if it was stored first.
        switch (workingOnGameType) {
          case BBStaticData.GameType.FLAPPY:
            // Nicknames come from the same [0] entry that Start displayed, so the shown developer
            // and the passed nickname match.
            BBStaticFlappy.currentNickName = compiledScriptableContainer.flappyDataList [0].nickName;
            BBStaticFlappy.isCurrentGameForPlay = true;
            BBStaticData.sceneToLoad = "FlappyStyleGame";
            Application.LoadLevel ("loading");
            break;
          case BBStaticData.GameType.BEAR:
            BBStaticBeanGame.isGameForPlay = true;
            BBStaticBeanGame.currentNickName = compiledScriptableContainer.beanShooterDataList [0].nickName;
            BBStaticData.sceneToLoad = "BBBeanScene";
            Application.LoadLevel ("loading");
            break;
          case BBStaticData.GameType.DUZOMBI:
            // DungeonProject.BBStaticData is a different class from the unqualified BBStaticData
            // that receives sceneToLoad.
            DungeonProject.BBStaticData.isGameForPlay = true;
            DungeonProject.BBStaticData.currentNickName = compiledScriptableContainer.zombiDataList [0].nickName;
            BBStaticData.sceneToLoad = "DungeonCompleteScene";
            Application.LoadLevel ("loading");
            break;
          case BBStaticData.GameType.NEWFPSDESERT:
            // The desert and forest games share GarviLia.GarviLiaStaticData. Only the list read
            // and the scene name ("NewDesert" vs "NewIsleAutumn") differ.
            GarviLia.GarviLiaStaticData.isGameForPlay = true;
            GarviLia.GarviLiaStaticData.currentNickName = compiledScriptableContainer.tpsDesertDataList [0].nickName;
            BBStaticData.sceneToLoad = "NewDesert";
            Application.LoadLevel ("loading");
            break;
          case BBStaticData.GameType.NEWFPSISLE:
            GarviLia.GarviLiaStaticData.isGameForPlay = true;
            GarviLia.GarviLiaStaticData.currentNickName = compiledScriptableContainer.tpsForestDataList [0].nickName;
            BBStaticData.sceneToLoad = "NewIsleAutumn";
            Application.LoadLevel ("loading");
            break;
          case BBStaticData.GameType.HELY3D:
            // RalneNia.BBStaticData is another namespaced class, separate from the unqualified
            // BBStaticData written on the next line.
            RalneNia.BBStaticData.isGameForPlay = true;
            RalneNia.BBStaticData.currentNickName = compiledScriptableContainer.heligame [0].nickName;
            BBStaticData.sceneToLoad = "HeliCombat3DGame";
            Application.LoadLevel ("loading");
            break;
        }
        break;
    }
  }
  //--------------------------------------------------------------------------------------------------
}
