/*
 * Runs a level editor and player for the ToyWar scene. Cards dropped into numbered slots are
 * checked by popolateRealGamePlane, which turns them into a player instance and enemy spawn
 * planes. The layout and the slider settings are saved through ES2 as "$"-separated strings, under
 * a key built from the nickname and the level id. loadLevel reads such a key back into the UI and
 * the data objects, and can also move the cards back onto their slots. gotButtonClick acts on the
 * name of the GameObject it is given; in play mode Start uses it to load and then test a level
 * straight away. The shared partsToInstantiate array tells canPlayGame, goOnGame and the builder
 * what has been built.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using System.Collections.Generic;

public class BBToyWarGameController : MonoBehaviour {

  /// <summary>
  /// One entry per slot, added in slot order. posId is the slot index and nameId the card name
  /// before '#'. prefabCode is the number after '#', or "NULL" and -1 for an empty slot.
  /// </summary>
  private struct DataOnGame
  {
    public int posId;
    public string nameId;
    public int prefabCode;
  }
  public GallaDexUtility.BBUIDragAndHide menuSettingsOnHideMenu;
  public GallaDexUtility.BBUIDragAndHide menuGameContainerOnHideMenu;

  public RawImage RawImagePersonalIcon;
  public Text TextNickNameOnGame;

  /// <summary>
  /// Layout last accepted by popolateRealGamePlane; saveGameDataOnStringList turns it into
  /// savedDataGameParts.
  /// </summary>
  List<DataOnGame> savedDataOnGameList = new List<DataOnGame>();
  /// <summary>
  /// Everything written to one save key: twenty settings lines followed by the layout lines.
  /// </summary>
  List<string> savedDataGeneralInfo = new List<string>();
  List<string> savedDataGameParts = new List<string>();

  public GameObject mainDevelopCanvas;
  public GameObject[] gamePartsPrefabList;//this assumes that parts prefab are in order with the slot
  public GameObject[] gamePartsPrefabListMobile;//this assumes that parts prefab are in order with the slot
  /// <summary>
  /// Refers to the same array as gamePartsPrefabListMobile, so writes here change that array too.
  /// Index 0 holds the player prefab until a build puts its inactive clone there. Indexes 1 to 3
  /// become the plane of each enemy kind placed, and higher indexes are prefabs placed directly on
  /// planes.
  /// </summary>
  GameObject[] partsToInstantiate;
  /// <summary>
  /// Set only in goOnGame, so executeRating works only after play has started.
  /// </summary>
  GameObject panelVoting;
  public GameObject completePlayerController;

  public GameObject MainCamera;

  public GameObject enemyManagerRoot;
  /// <summary>
  /// Filled in Start from the children of enemyManagerRoot, so a matching child replaces any value
  /// set here.
  /// </summary>
  public EnemyManager enemyManagerHellephant;
  public EnemyManager enemyManagerBear;
  public EnemyManager enemyManagerBunny;

  Text TextMessageOnCommandView;

  public Dropdown DropdownLoadLevels;

  /// <summary>
  /// Id the next created level gets, equal to the number of levels found at Start: 0 with none
  /// saved, 3 with levels 0 to 2.
  /// </summary>
  int onCreateNewLevelId;
  /// <summary>
  /// Level whose key loadLevel reads and getDataAndSaveOnFile writes.
  /// </summary>
  int currentLevelId;
  /// <summary>
  /// Set by the create button so that popolateRealGamePlane also registers the new id.
  /// </summary>
  bool creatingNewGame;

  public CurrentPlayerData currentPlayerData;
  /// <summary>
  /// loadLevel fills these from a save; howCameraIsFar stays 4 until a save or a load sets it.
  /// </summary>
  public class CurrentPlayerData
  {
    public float TimeBetweenBullets;
    public int Color;
    public float DamagePerShoot;
    public int pointToReachForNextlevel;
    public float howCameraIsFar = 4.0f;
  }
  /// <summary>
  /// loadLevel rebuilds it with three entries: index 0 Hellephant, 1 Bear, 2 Bunny.
  /// </summary>
  public List<CurrentEnemyData> currentEnemyDataClassList = new List<CurrentEnemyData>();
  public class CurrentEnemyData
  {
    public float DamageTime;
    public float SpawnNumberTime;
    public float SpawnTime;
    public float TimeAttakTime;
    public bool WantInfiniteSpawn;
  }


  void Awake()
  {
    Debug.Log("------------------ BBStaticDataToyWar.currentNickName : " + BBStaticDataToyWar.currentNickName + " BBStaticDataToyWar.isCurrentGameForPlay : " + BBStaticDataToyWar.isCurrentGameForPlay);

    if(BBStaticDataToyWar.isCurrentGameForPlay)
    {
      //sets to the ones in the list you want to play
    }
    else
    {
      // Outside play mode the levels edited belong to the local nickname stored in PlayerPrefs; in
      // play mode the nickname set before the scene loaded is kept.
      BBStaticDataToyWar.currentNickName = PlayerPrefs.GetString("PlayerNickName");
    }
  }

  IEnumerator Start()
  {
    // Assigns the reference, not a copy, so the nulling below and later writes alter the
    // serialized array.
    partsToInstantiate = gamePartsPrefabListMobile;
    // Slots 1 to 3 mark the enemy kinds placed on the planes (no enemy is instantiated from them),
    // so they start empty whatever the list holds there.
    partsToInstantiate[1] = null;
    partsToInstantiate[2] = null;
    partsToInstantiate[3] = null;

    // Probes the save keys for ids 0 to 9 and adds one dropdown option for each key found, with
    // the id as its text.
    for (int i = 0; i < 10; i++) 
    {
      string dataPath = "ToyWarSavedDataGeneralInfo_" + BBStaticDataToyWar.currentNickName + "_" + i;
      if (ES2.Exists(dataPath)) 
      {
        Dropdown.OptionData op = new Dropdown.OptionData();
        op.text = i.ToString();
        DropdownLoadLevels.options.Add(op);
      }
    }

    if(DropdownLoadLevels.options.Count < 1)
    {
      onCreateNewLevelId = 0;
      currentLevelId = onCreateNewLevelId;
    }
    else
    {
      // Example: three saved levels give three options, so a new level gets id 3 and the dropdown
      // starts on the first.
      onCreateNewLevelId = DropdownLoadLevels.options.Count;
      DropdownLoadLevels.value = 0;
      // A new level past id 9 would be saved where the probe above never looks.
      activateButtonCreateNewLevel(onCreateNewLevelId < 10);
    }

    DropdownLoadLevels.RefreshShownValue();

    GameObject.Find("TextNewTrackIDCode").GetComponent<Text>().text = "On Create New Level ID : " + onCreateNewLevelId.ToString();
    TextMessageOnCommandView = GameObject.Find("TextMessageOnCommandView").GetComponent<Text>();

    // Each child manager is bound by the name of its enemy object; a name other than these three
    // binds nothing.
    EnemyManager[] allEnemy = enemyManagerRoot.GetComponentsInChildren<EnemyManager>();
    foreach(EnemyManager em in allEnemy)
    {
      if(em.enemy.name == "ZomBunny")
      {
        enemyManagerBunny = em;
      }

      if(em.enemy.name == "ZomBear")
      {
        enemyManagerBear = em;
      }

      if(em.enemy.name == "Hellephant")
      {
        enemyManagerHellephant = em;
      }
    }

    //--initialize with default values
    currentPlayerData = new CurrentPlayerData();

    if(BBStaticDataToyWar.isCurrentGameForPlay)
    {
      // Play mode hides the editor canvas, selects the level and then replays the load and
      // save-and-test presses.
      GameObject.Find("CanvasDevelop").GetComponent<Canvas>().enabled = false;
      currentLevelId = BBStaticDataToyWar.CurrentGameForPlayLevelNumber;
      // Here the dropdown index is the level number; the load case reads it back into
      // currentLevelId.
      DropdownLoadLevels.value = currentLevelId;
      Debug.Log("--------1--------->>>>>>>>>> currentLevelId : " + currentLevelId + " onCreateNewLevelId : " + onCreateNewLevelId + " BBStaticDataToyWar.CurrentGameForPlayLevelNumber : " + BBStaticDataToyWar.CurrentGameForPlayLevelNumber);

      // A bare GameObject with the button's name is enough, since gotButtonClick reads only the
      // name. The same object is renamed for the second press and stays in the scene.
      GameObject go = new GameObject("ButtonLoadLevel");
      gotButtonClick(go);
      yield return new WaitForSeconds(0.5f);

      go.name = "ButtonSaveAndTestLevel";
      gotButtonClick(go);

      GameObject.Find("TextCurrentLevelNumber").GetComponent<Text>().text = currentLevelId.ToString();
    }

    Debug.Log("---------2-------->>>>>>>>>> currentLevelId : " + currentLevelId + " onCreateNewLevelId : " + onCreateNewLevelId + " BBStaticDataToyWar.CurrentGameForPlayLevelNumber : " + BBStaticDataToyWar.CurrentGameForPlayLevelNumber);
  }

  /// <summary>
  /// Unlisted names do nothing. Each scene change sets BBStaticData.sceneToLoad and then goes
  /// through the "loading" scene.
  /// </summary>
  void gotButtonClick(GameObject _go)
  {
    string onButtonClick = _go.name;
    switch(onButtonClick)
    {
      case "ButtonCreateNewLevel":
        creatingNewGame = true;
        popolateRealGamePlane();
        // Save and test opens only once the level was built (a refused board builds nothing).
        activateSaveAndTryButton(canPlayGame());
      break;
      case "ButtonSaveAndTestLevel":
        // A level just created is already built on the planes.
        if(!canPlayGame())
        {
          popolateRealGamePlane();
        }
        // Reads back only the settings from the file just written, so currentPlayerData and
        // currentEnemyDataClassList match the sliders before play starts.
        loadLevel(currentLevelId, true);
        goOnGame();
      break;
      case "ButtonLoadLevel":
        activateButtonCreateNewLevel(false);
        // The dropdown index is used as the level id; it matches the option text when the saved
        // ids run from 0 without gaps.
        currentLevelId = DropdownLoadLevels.value;
        loadLevel(currentLevelId, false);
        menuSettingsOnHideMenu.gotButtonController();
        menuGameContainerOnHideMenu.gotButtonController();
      break;
      case "ButtonResetLevel":
        BBStaticData.sceneToLoad = "ToyWar";
        Application.LoadLevel("loading");
      break;
      case "ButtonDeleteLastLevel":
        // Targets the key of the highest dropdown index, e.g. id 2 with three options. After
        // deleting, the scene reloads so that Start rebuilds the list.
        string dataGenPath = "ToyWarSavedDataGeneralInfo_" + BBStaticDataToyWar.currentNickName + "_" + (DropdownLoadLevels.options.Count - 1).ToString();
        Debug.Log("ButtonDeleteLastLevel : " + dataGenPath);

        if (ES2.Exists(dataGenPath)) 
        {
          ES2.Delete(dataGenPath);
          BBStaticData.sceneToLoad = "ToyWar";
          Application.LoadLevel("loading");
        }
        else
        {
          TextMessageOnCommandView.text = "NOT Found Level To Delete...";
        }
      break;
      case "ButtonGameOverLOSEGoToMainMenu":

        // A player returns to the main menu; the editor reloads its own scene.
        if(BBStaticDataToyWar.isCurrentGameForPlay)
        {
          BBStaticData.sceneToLoad = "MainMenu";
          Application.LoadLevel("loading");
        }
        else
        {
          BBStaticData.sceneToLoad = "ToyWar";
          Application.LoadLevel("loading");
        }
      break;
      case "ButtonGameOverWONGoToMainMenu":
        Debug.Log("ButtonGameOverWONGoToMainMenu--> level : " + currentLevelId);
        // wonLevel set imPlayingLevelsGame when a further level exists, so reloading ToyWar plays
        // that level; otherwise the player goes to the main menu.
        if(BBStaticDataToyWar.isCurrentGameForPlay)
        {
          if(BBStaticDataToyWar.imPlayingLevelsGame)
          {
            BBStaticData.sceneToLoad = "ToyWar";
            Application.LoadLevel("loading");
          }
          else
          {
            BBStaticData.sceneToLoad = "MainMenu";
            Application.LoadLevel("loading");
          }
        }
        else
        {
          BBStaticData.sceneToLoad = "ToyWar";
          Application.LoadLevel("loading");
        }

      break;
      case "ButtonMainMenu":
        BBStaticData.sceneToLoad = "MainMenu";
        Application.LoadLevel("loading");
      break;
      case "ButtonExitOnGameHUD":
        if(BBStaticDataToyWar.isCurrentGameForPlay)
        {
          BBStaticData.sceneToLoad = "MainMenu";
          Application.LoadLevel("loading");
        }
        else
        {
          BBStaticData.sceneToLoad = "ToyWar";
          Application.LoadLevel("loading");
        }
        break;
      case "ButtonRating_1":
        StartCoroutine(executeRating(1));
      break;
      case "ButtonRating_2":
        StartCoroutine(executeRating(2));
      break;
      case "ButtonRating_3":
        StartCoroutine(executeRating(3));
      break;
      case "ButtonRating_4":
        StartCoroutine(executeRating(4));
      break;
      case "ButtonRating_5":
        StartCoroutine(executeRating(5));
      break;
    }
  }

  /// <summary>
  /// Hides the vote panel at once and sends at most one rating per nickname in the shared list. The
  /// nickname is added before the request runs, so another click during the request sends nothing.
  /// </summary>
  IEnumerator executeRating(int ratingVal)
  {
    panelVoting.SetActive(false);
    if(!BBStaticData.listOfRatedGamesToyWar.Contains(BBStaticDataToyWar.currentNickName))
    {
      BBStaticData.listOfRatedGamesToyWar.Add(BBStaticDataToyWar.currentNickName);
      yield return StartCoroutine(BBStaticData.setRatingValue(BBStaticDataToyWar.currentNickName, "TOYWAR", BBStaticData.GameType.TOYWAR, ratingVal));
    }
  }

  void Update ()
  {
    
  }

  void popolateRealGamePlane()//this will get the slot, look inside it, see what type of prefab has inside it and instantiate it in the real game plane
  {
    // Slot x maps to "Plane (x)" because onGameList gets exactly one entry per slot, in order.
    List<DataOnGame> onGameList = new List<DataOnGame>();
    int totalPlayerNumber = 0;
    int totalEnemyNumber = 0;
    for (int x = 0; x < BBStaticDataToyWar.maxNumberOfSlotToInsertParts; x++) 
    {
      GameObject slotDropped = GameObject.Find("SlotTrak (" + x.ToString() + ")");
      DataOnGame dataOnGame;
      BBDragHandler bbDragHandler = slotDropped.GetComponentInChildren<BBDragHandler>();
      if(bbDragHandler != null)
      {
        // A card named "Card#2" gives nameId "Card" and prefabCode 2. int.Parse throws if the text
        // after '#' is not a number, and a name without '#' has no second part.
        string[] splitNames = bbDragHandler.gameObject.name.Split('#');
        int prefabCode = int.Parse(splitNames[1]); 
        dataOnGame.posId = x;
        dataOnGame.nameId = splitNames[0];
        dataOnGame.prefabCode = prefabCode;


        // Code 0 is the player and codes 1 to 3 the three enemy kinds; one of each is needed to go
        // on.
        if(prefabCode == 0)
        {
          totalPlayerNumber++;
        }
        if(prefabCode == 1 || prefabCode == 2 || prefabCode == 3)
        {
          totalEnemyNumber++;
        }
      }
      else
      {
        dataOnGame.posId = x;
        dataOnGame.nameId = "NULL";
        dataOnGame.prefabCode = -1;
      }

      onGameList.Add(dataOnGame);
    }
    // Without a player or without an enemy this returns before anything is saved or instantiated.
    if(totalPlayerNumber < 1 || totalEnemyNumber < 1)
    {
      TextMessageOnCommandView.text = "CAN NOT Create Game, Needs One Player & One Enemy...";
      TextMessageOnCommandView.color = Color.yellow;
      return;
    }
    // The stored layout is replaced only after the check passes, so a refused board keeps the
    // previous one.
    savedDataOnGameList.Clear();
    savedDataOnGameList = onGameList;
    // The layout goes into the file saved below.
    saveGameDataOnStringList(savedDataOnGameList);

    for (int j = 0; j < onGameList.Count; j++) 
    {
      if(onGameList[j].prefabCode != -1)
      {
        GameObject parentPoint = null; 
        switch(onGameList[j].prefabCode)
        {
          
          case 0://Player
            parentPoint = GameObject.Find("Plane (" + j.ToString() + ")");
            // The clone replaces the prefab at index 0, so canPlayGame sees a name containing
            // "Clone". It stays inactive until goOnGame.
            GameObject instantiatedPlayer = Instantiate(partsToInstantiate[onGameList[j].prefabCode], parentPoint.transform.position, Quaternion.identity);
            partsToInstantiate[0] = null;
            partsToInstantiate[0] = instantiatedPlayer;
            instantiatedPlayer.SetActive(false);
          break;
          case 1://Hellephant
            parentPoint = GameObject.Find("Plane (" + j.ToString() + ")");
            // The enemy spawns from the plane itself. Storing the plane at the kind's index marks
            // that kind as present for canPlayGame and goOnGame.
            enemyManagerHellephant.spawnPoints[0] = parentPoint.transform;
            partsToInstantiate[1] = parentPoint;
          break;
          case 2://Bear
            parentPoint = GameObject.Find("Plane (" + j.ToString() + ")");
            enemyManagerBear.spawnPoints[0] = parentPoint.transform;
            partsToInstantiate[2] = parentPoint;
          break;
          case 3://Bunny
            parentPoint = GameObject.Find("Plane (" + j.ToString() + ")");
            enemyManagerBunny.spawnPoints[0] = parentPoint.transform;
            partsToInstantiate[3] = parentPoint;
          break;
          default:
            parentPoint = GameObject.Find("Plane (" + j.ToString() + ")");
            Debug.Log("instantiate : " + onGameList[j].posId + " : " + onGameList[j].nameId + " x : " + j + " prefCode : " + onGameList[j].prefabCode );
            // Other codes index the prefab list directly, and the instance is parented to the
            // plane at its centre.
            GameObject inst = Instantiate(partsToInstantiate[onGameList[j].prefabCode]);
            inst.transform.SetParent(parentPoint.transform);
            inst.transform.localPosition = Vector3.zero;
          break;
        }
      }
    }

    if(creatingNewGame)
    {
      // The new id is appended at the dropdown index equal to the id, e.g. id 2 becomes the third
      // option. The level is then saved under that id and its settings are read back.
      Dropdown.OptionData op = new Dropdown.OptionData();
      op.text = onCreateNewLevelId.ToString();
      DropdownLoadLevels.options.Add(op);

      DropdownLoadLevels.value = onCreateNewLevelId;
      DropdownLoadLevels.RefreshShownValue();

      currentLevelId = onCreateNewLevelId;
      getDataAndSaveOnFile();

      loadLevel(currentLevelId, true);
    }
    else
    {
      // Rebuilding an existing level overwrites the save of currentLevelId.
      getDataAndSaveOnFile();
    }

    // After the early return above, this line is not reached and the flag keeps its value.
    creatingNewGame = false;
  }

  /// <summary>
  /// Needs a built level. It saves the layout and settings again, switches from the editor camera
  /// and canvas to the player, then wires the enemy managers and the player's HUD.
  /// </summary>
  void goOnGame()
  {
    if(canPlayGame())
    {
      saveGameDataOnStringList(savedDataOnGameList);

      getDataAndSaveOnFile();

      MainCamera.SetActive(false);
      mainDevelopCanvas.SetActive(false);

      // The player must be active before the tag lookups below, because FindGameObjectWithTag
      // returns only active objects.
      partsToInstantiate[0].SetActive(true);
      if(partsToInstantiate[1] != null)
      {
        // Only the managers of kinds placed on the board get the player's health, and they get it
        // before they are enabled.
        enemyManagerHellephant.playerHealth = GameObject.FindGameObjectWithTag ("Player").GetComponent <PlayerHealth> ();
      }

      if(partsToInstantiate[2] != null)
      {
        enemyManagerBear.playerHealth = GameObject.FindGameObjectWithTag ("Player").GetComponent <PlayerHealth> ();
      }

      if(partsToInstantiate[3] != null)
      {
        enemyManagerBunny.playerHealth = GameObject.FindGameObjectWithTag ("Player").GetComponent <PlayerHealth> ();
      }


      if(partsToInstantiate[1] != null)
      {
        enemyManagerHellephant.enabled = true;
      }

      if(partsToInstantiate[2] != null)
      {
        enemyManagerBear.enabled = true;
      }

      if(partsToInstantiate[3] != null)
      {
        enemyManagerBunny.enabled = true;
      }
      
      TextMessageOnCommandView.text = string.Empty;

      //-------get data and image -- start
      string iconFile = BBStaticData.GameType.TOYWAR.ToString() + "_gameIcon_" + BBStaticDataToyWar.currentNickName + ".png";
      // The icon arrives asynchronously. The HUD image is filled and shown only when a texture
      // comes back; after a download error it stays as it was.
      StartCoroutine (getImageTexture (iconFile, (Texture2D value) => {
        if (value != null)
        {
          RawImagePersonalIcon = partsToInstantiate[0].transform.Find("CanvasBBCommand/Component/RawImagePersonalIcon").GetComponent<RawImage>();
          RawImagePersonalIcon.texture = value;

          RawImagePersonalIcon.enabled = true;
        }
      }));
      
      TextNickNameOnGame = partsToInstantiate[0].transform.Find("CanvasBBCommand/Component/TextNickNameOnGame").GetComponent<Text>();
      TextNickNameOnGame.text = "By : " + BBStaticDataToyWar.currentNickName;
      //-------get data and image -- end

      panelVoting = partsToInstantiate[0].GetComponentInChildren<BBDrawContainerControl>().gameObject;
      // Voting is offered only in play mode, for a level by another nickname (not "NULL") that is
      // not yet in the rated list.
      if(BBStaticDataToyWar.isCurrentGameForPlay)
      {
        if(BBStaticDataToyWar.currentNickName == PlayerPrefs.GetString("PlayerNickName") || BBStaticDataToyWar.currentNickName == "NULL")
        {
          panelVoting.SetActive(false);
        }
        else
        {
          if(BBStaticData.listOfRatedGamesToyWar.Contains(BBStaticDataToyWar.currentNickName))
          {
            panelVoting.SetActive(false);  
          }
          else
          {
            panelVoting.SetActive(true);
          }
        }
      }
      else
      {
        panelVoting.SetActive(false);  
      }

    }
    else
    {
      // Reached when no player clone or no enemy plane has been recorded.
      TextMessageOnCommandView.text = "FAIL To Save, No Player And/Or No Enemy Found..."; 
    }
  }

  /// <summary>
  /// Becomes true once index 0 holds an Instantiate result, whose name Unity suffixes with
  /// "(Clone)", and at least one enemy plane is recorded. Before any build, index 0 holds the
  /// prefab from the list.
  /// </summary>
  bool canPlayGame()
  {
    bool result = false;
    if(partsToInstantiate[0].name.Contains("Clone"))
    {
      if(partsToInstantiate[1] != null || partsToInstantiate[2] != null || partsToInstantiate[3] != null)
      {
        result = true;
      }
    }

    return result;
  }

  /// <summary>
  /// Copies the slider value onto the first Text found in the slider's hierarchy.
  /// </summary>
  public void sliderOnChangeController(Slider slider)
  {
    Text textSlider = slider.GetComponentInChildren<Text>();

    textSlider.text = slider.value.ToString();
  }

  /// <summary>
  /// Switching an infinite-spawn toggle on locks the matching spawn-number slider, and switching it
  /// off unlocks it. Toggles with other names do nothing.
  /// </summary>
  public void toggleSpawnNumber(Toggle toggle)
  {
    switch(toggle.name)
    {
      case "ToggleWantInfiniteSpawnBear":
        if(toggle.isOn)
        {
          GameObject.Find("SliderSpawnNumberTimeBear").GetComponent<Slider>().interactable = false;
        }
        else
        {
          GameObject.Find("SliderSpawnNumberTimeBear").GetComponent<Slider>().interactable = true;
        }
      break;
      case "ToggleWantInfiniteSpawnBunny":
      if(toggle.isOn)
      {
        GameObject.Find("SliderSpawnNumberTimeBunny").GetComponent<Slider>().interactable = false;
      }
      else
      {
        GameObject.Find("SliderSpawnNumberTimeBunny").GetComponent<Slider>().interactable = true;
      }
      break;
      case "ToggleWantInfiniteSpawnHellephant":
      if(toggle.isOn)
      {
        GameObject.Find("SliderSpawnNumberTimeHellephant").GetComponent<Slider>().interactable = false;
      }
      else
      {
        GameObject.Find("SliderSpawnNumberTimeHellephant").GetComponent<Slider>().interactable = true;
      }
      break;
    }
  }

  /// <summary>
  /// Each entry becomes "onGamePart$posId$nameId$prefabCode", e.g. "onGamePart$4$Card$2", and
  /// loadLevel spots these lines by their first field. The loop reads savedDataOnGameList directly,
  /// which is also what both callers pass.
  /// </summary>
  void saveGameDataOnStringList(List<DataOnGame> onGamePartsList)
  {
    //save game play parts
    savedDataGameParts.Clear();
    foreach(DataOnGame dt in savedDataOnGameList)
    {
      string partsData = "onGamePart" + "$" + dt.posId.ToString() + "$" + dt.nameId + "$" + dt.prefabCode.ToString();
      savedDataGameParts.Add(partsData);
    }
  }

  /// <summary>
  /// Writes "key$owner$value" lines: five for each enemy kind and five for the player, then the
  /// layout lines from savedDataGameParts. saveGameDataOnStringList must therefore run first for
  /// the current layout to be included. The list replaces any earlier save of currentLevelId for
  /// this nickname.
  /// </summary>
  void getDataAndSaveOnFile()
  {
    savedDataGeneralInfo.Clear();

    //add data to list:
    //----------------------Bear
    string DamageTimeBear = "DamageTime" + "$" + "Bear" + "$" + GameObject.Find("SliderDamageTimeBear").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(DamageTimeBear);

    string SpawnNumberTimeBear = "SpawnNumberTime" + "$" + "Bear" + "$" + GameObject.Find("SliderSpawnNumberTimeBear").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(SpawnNumberTimeBear);

    string SpawnTimeBear = "SpawnTime" + "$" + "Bear" + "$" + GameObject.Find("SliderSpawnTimeBear").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(SpawnTimeBear);

    string TimeAttakTimeBear = "TimeAttakTime" + "$" + "Bear" + "$" + GameObject.Find("SliderTimeAttakTimeBear").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(TimeAttakTimeBear);

    // bool.ToString writes "True" or "False", which bool.Parse in loadLevel accepts.
    string WantInfiniteSpawnBear = "WantInfiniteSpawn" + "$" + "Bear" + "$" + GameObject.Find("ToggleWantInfiniteSpawnBear").GetComponent<Toggle>().isOn.ToString();
    savedDataGeneralInfo.Add(WantInfiniteSpawnBear);

    //----------------------Bunny
    string DamageTimeBunny = "DamageTime" + "$" + "Bunny" + "$" + GameObject.Find("SliderDamageTimeBunny").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(DamageTimeBunny);

    string SpawnNumberTimeBunny = "SpawnNumberTime" + "$" + "Bunny" + "$" + GameObject.Find("SliderSpawnNumberTimeBunny").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(SpawnNumberTimeBunny);

    string SpawnTimeBunny = "SpawnTime" + "$" + "Bunny" + "$" + GameObject.Find("SliderSpawnTimeBunny").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(SpawnTimeBunny);

    string TimeAttakTimeBunny = "TimeAttakTime" + "$" + "Bunny" + "$" + GameObject.Find("SliderTimeAttakTimeBunny").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(TimeAttakTimeBunny);

    string WantInfiniteSpawnBunny = "WantInfiniteSpawn" + "$" + "Bunny" + "$" + GameObject.Find("ToggleWantInfiniteSpawnBunny").GetComponent<Toggle>().isOn.ToString();
    savedDataGeneralInfo.Add(WantInfiniteSpawnBunny);

    //----------------------HellePhant
    string DamageTimeHellephant = "DamageTime" + "$" + "Hellephant" + "$" + GameObject.Find("SliderDamageTimeHellephant").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(DamageTimeHellephant);

    string SpawnNumberTimeHellephant = "SpawnNumberTime" + "$" + "Hellephant" + "$" + GameObject.Find("SliderSpawnNumberTimeHellephant").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(SpawnNumberTimeHellephant);

    string SpawnTimeHellephant = "SpawnTime" + "$" + "Hellephant" + "$" + GameObject.Find("SliderSpawnTimeHellephant").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(SpawnTimeHellephant);

    string TimeAttakTimeHellephant = "TimeAttakTime" + "$" + "Hellephant" + "$" + GameObject.Find("SliderTimeAttakTimeHellephant").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(TimeAttakTimeHellephant);

    string WantInfiniteSpawnHellephant = "WantInfiniteSpawn" + "$" + "Hellephant" + "$" + GameObject.Find("ToggleWantInfiniteSpawnHellephant").GetComponent<Toggle>().isOn.ToString();
    savedDataGeneralInfo.Add(WantInfiniteSpawnHellephant);

    //----------------------PLAYER
    string DamagePerShootPlayer = "DamagePerShoot" + "$" + "Player" + "$" + GameObject.Find("SliderDamagePerShootPlayer").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(DamagePerShootPlayer);

    string TimeBetweenBulletsPlayer = "TimeBetweenBullets" + "$" + "Player" + "$" + GameObject.Find("SliderTimeBetweenBulletsPlayer").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(TimeBetweenBulletsPlayer);

    // The colour is stored as the dropdown index, not as a colour value.
    string ColorPlayer = "Color" + "$" + "Player" + "$" + GameObject.Find("DropDownColorPlayer").GetComponent<Dropdown>().value.ToString();
    savedDataGeneralInfo.Add(ColorPlayer);

    // This key is spelled differently from the field name, and loadLevel's case must match it
    // exactly.
    string pointToReachForNextlevelPlayer = "toReachForNextLev" + "$" + "Player" + "$" + GameObject.Find("SliderPointToReachForNextlevel").GetComponent<Slider>().value.ToString();
    savedDataGeneralInfo.Add(pointToReachForNextlevelPlayer);

    string CameraHowFar = "CameraHowFar" + "$" + "Player" + "$" + GameObject.Find("SliderCameraHowFar").GetComponent<Slider>().value.ToString();
    // The camera distance also goes into currentPlayerData here, not only on load.
    currentPlayerData.howCameraIsFar = GameObject.Find("SliderCameraHowFar").GetComponent<Slider>().value;
    savedDataGeneralInfo.Add(CameraHowFar);

    //----------------------Game Play part
    foreach(string g in savedDataGameParts)
    {
      savedDataGeneralInfo.Add(g);
    }
    //-------------

    ES2.Save(savedDataGeneralInfo, "ToyWarSavedDataGeneralInfo_" + BBStaticDataToyWar.currentNickName + "_" + currentLevelId);//id

  }

  void assignGameGeneralSettings()
  {
    
  }

  /// <summary>
  /// Resets the three enemy entries, then reads the saved list for id. Layout lines are collected;
  /// every other line goes by owner and key into the data objects and back onto its slider, toggle
  /// or dropdown. Unknown owners or keys are skipped. With onlySetSetting the cards stay where they
  /// are.
  /// </summary>
  void loadLevel(int id, bool onlySetSetting)
  {
    currentEnemyDataClassList.Clear();
    currentEnemyDataClassList.Add(new CurrentEnemyData());
    currentEnemyDataClassList.Add(new CurrentEnemyData());
    currentEnemyDataClassList.Add(new CurrentEnemyData());


    List<DataOnGame> onGameList = new List<DataOnGame>();

    // The key has the same form getDataAndSaveOnFile uses, so id and nickname must match a save.
    List<string> dataList = ES2.LoadList<string>("ToyWarSavedDataGeneralInfo_" + BBStaticDataToyWar.currentNickName + "_" + id);
    foreach(string dt in dataList)
    {
      string[] splitGenData = dt.Split('$');
     
      if(splitGenData[0].Contains("onGamePart"))
      {//--get onGameList -> starts
        DataOnGame tempDataOnGame;
        tempDataOnGame.posId = int.Parse(splitGenData[1]);
        tempDataOnGame.nameId = splitGenData[2];
        tempDataOnGame.prefabCode = int.Parse(splitGenData[3]);

        onGameList.Add(tempDataOnGame);
        //--get onGameList -> ends
      }
      else
      {
        switch(splitGenData[1])
        {
          case "Player":
            switch(splitGenData[0])
            {
              case "TimeBetweenBullets":
                currentPlayerData.TimeBetweenBullets = float.Parse(splitGenData[2]);
                GameObject.Find("SliderTimeBetweenBulletsPlayer").GetComponent<Slider>().value = currentPlayerData.TimeBetweenBullets;
              break;
              case "DamagePerShoot":
                currentPlayerData.DamagePerShoot = float.Parse(splitGenData[2]);
                GameObject.Find("SliderDamagePerShootPlayer").GetComponent<Slider>().value = currentPlayerData.DamagePerShoot;
              break;
              case "Color":
                currentPlayerData.Color = int.Parse(splitGenData[2]);
                GameObject.Find("DropDownColorPlayer").GetComponent<Dropdown>().value = currentPlayerData.Color;
              break;
              case "toReachForNextLev":
                currentPlayerData.pointToReachForNextlevel = int.Parse(splitGenData[2]);
                GameObject.Find("SliderPointToReachForNextlevel").GetComponent<Slider>().value = currentPlayerData.pointToReachForNextlevel;
              break;
              case "CameraHowFar":
                currentPlayerData.howCameraIsFar = float.Parse(splitGenData[2]);
                GameObject.Find("SliderCameraHowFar").GetComponent<Slider>().value = currentPlayerData.howCameraIsFar;
              break;
            }

          break;
          case "Hellephant":
            switch(splitGenData[0])
            {
              case "DamageTime":
                currentEnemyDataClassList[0].DamageTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderDamageTimeHellephant").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "SpawnNumberTime":
                currentEnemyDataClassList[0].SpawnNumberTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderSpawnNumberTimeHellephant").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "SpawnTime":
                currentEnemyDataClassList[0].SpawnTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderSpawnTimeHellephant").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "TimeAttakTime":
                currentEnemyDataClassList[0].TimeAttakTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderTimeAttakTimeHellephant").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "WantInfiniteSpawn":
                currentEnemyDataClassList[0].WantInfiniteSpawn = bool.Parse(splitGenData[2]);
                GameObject.Find("ToggleWantInfiniteSpawnHellephant").GetComponent<Toggle>().isOn = currentEnemyDataClassList[0].WantInfiniteSpawn;
              break;
            }
          break;
          case "Bear":
            switch(splitGenData[0])
            {
              case "DamageTime":
                currentEnemyDataClassList[1].DamageTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderDamageTimeBear").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "SpawnNumberTime":
                currentEnemyDataClassList[1].SpawnNumberTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderSpawnNumberTimeBear").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "SpawnTime":
                currentEnemyDataClassList[1].SpawnTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderSpawnTimeBear").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "TimeAttakTime":
                currentEnemyDataClassList[1].TimeAttakTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderTimeAttakTimeBear").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "WantInfiniteSpawn":
                currentEnemyDataClassList[1].WantInfiniteSpawn = bool.Parse(splitGenData[2]);
                GameObject.Find("ToggleWantInfiniteSpawnBear").GetComponent<Toggle>().isOn = currentEnemyDataClassList[1].WantInfiniteSpawn;
              break;
            }
          break;
          case "Bunny":
            switch(splitGenData[0])
            {
              case "DamageTime":
                currentEnemyDataClassList[2].DamageTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderDamageTimeBunny").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "SpawnNumberTime":
                currentEnemyDataClassList[2].SpawnNumberTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderSpawnNumberTimeBunny").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "SpawnTime":
                currentEnemyDataClassList[2].SpawnTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderSpawnTimeBunny").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "TimeAttakTime":
                currentEnemyDataClassList[2].TimeAttakTime = float.Parse(splitGenData[2]);
                GameObject.Find("SliderTimeAttakTimeBunny").GetComponent<Slider>().value = float.Parse(splitGenData[2]);
              break;
              case "WantInfiniteSpawn":
                currentEnemyDataClassList[2].WantInfiniteSpawn = bool.Parse(splitGenData[2]);
                GameObject.Find("ToggleWantInfiniteSpawnBunny").GetComponent<Toggle>().isOn = currentEnemyDataClassList[2].WantInfiniteSpawn;
              break;
            }
          break;
        }
      }
    }

    if(onlySetSetting)return;

    //--reconstruct level
    foreach(DataOnGame dt in onGameList)
    {
      // The tagged cards are searched again for each entry because each placed card is untagged
      // below and drops out of the next search. The first card whose name contains nameId is
      // taken.
      GameObject[] cardsDropped = GameObject.FindGameObjectsWithTag("cardOnSlot");
      if(dt.prefabCode != -1)
      {
        GameObject parent = null;
        foreach(GameObject cd in cardsDropped)
        {
          if(cd.name.Contains(dt.nameId))
          {
            parent = cd;
            break;
          }
        }

        // The card goes under the slot's "TextTrakPos_0" child, at its origin and last among its
        // siblings.
        GameObject slotDropped = GameObject.Find("SlotTrak (" + dt.posId.ToString() + ")").transform.Find("TextTrakPos_0").gameObject;
        
        parent.transform.SetParent(slotDropped.transform);
        parent.transform.localPosition = Vector3.zero;
        parent.tag = "Untagged";
        parent.transform.SetAsLastSibling();
      }
    }

    // A loaded level can be tested straight away.
    activateSaveAndTryButton(true);
  }

  /// <summary>
  /// Sets both the Button state and the BBUIButtonMessageForUUI component, so a disabled button
  /// neither reacts nor sends. activateSaveAndTryButton does the same for the save-and-test button.
  /// </summary>
  void activateButtonCreateNewLevel(bool wantActive)
  {
    GameObject butUICreateNewLevel = GameObject.Find("ButtonCreateNewLevel");
    butUICreateNewLevel.GetComponent<Button>().interactable = wantActive;
    butUICreateNewLevel.GetComponent<BBUIButtonMessageForUUI>().enabled = wantActive;
  }

  void activateSaveAndTryButton(bool wantActive)
  {
    GameObject butUISaveAndTestLevel = GameObject.Find("ButtonSaveAndTestLevel");
    butUISaveAndTestLevel.GetComponent<Button>().interactable = wantActive;
    butUISaveAndTestLevel.GetComponent<BBUIButtonMessageForUUI>().enabled = wantActive;
  }

  /// <summary>
  /// Lowers the count of the manager whose enemy name appears in the dead object's name. The level
  /// is won only when the score strictly exceeds the threshold: with 100 as the threshold, 100 goes
  /// on and 110 wins.
  /// </summary>
  void gotEnemyDie(GameObject enemyGo)
  {//reduce the corresponding number of enemy
    if(enemyGo.name.Contains("Hellephant"))
    {
      enemyManagerHellephant.enemyCounter--;
    }

    if(enemyGo.name.Contains("ZomBear"))
    {
      enemyManagerBear.enemyCounter--;
    }

    if(enemyGo.name.Contains("ZomBunny"))
    {
      enemyManagerBunny.enemyCounter--;
    }

    int ScoreVal = ScoreManager.score;
    if(ScoreVal > currentPlayerData.pointToReachForNextlevel)
    {
      wonLevel();
    }
  }

  void wonLevel()
  {
    // Removes the spawning object and every object tagged "enemy" so nothing more attacks after
    // the win.
    GameObject enemyManagerGo = GameObject.Find("EnemyManager");
    Destroy(enemyManagerGo);

    GameObject[] enemyGoArray = GameObject.FindGameObjectsWithTag("enemy");
    foreach(GameObject g in enemyGoArray)
    {
      Destroy(g);
    }

    // The won panels are reached through the player before it is deactivated; afterwards the tag
    // lookup would not find it.
    GameObject.FindGameObjectWithTag ("Player").GetComponent< BBSetRendererColor > ().rootPanelWon.SetActive (true);
    GameObject.FindGameObjectWithTag ("Player").GetComponent< BBSetRendererColor > ().PanelWon.SetActive (true);
    GameObject.FindGameObjectWithTag ("Player").SetActive(false);

    // The highest dropdown index: three options give 2.
    int totalLevelsOnThisGame = DropdownLoadLevels.options.Count - 1;//.Count gets the length or size of the options array
    if(BBStaticDataToyWar.isCurrentGameForPlay)
    {
      // Example with 3 levels: winning level 1 sets the next level to 2 and raises
      // imPlayingLevelsGame. Winning level 2 clears the flag, so the won button leads to the main
      // menu.
      if(currentLevelId < totalLevelsOnThisGame)
      {
        BBStaticDataToyWar.imPlayingLevelsGame = true;
        currentLevelId ++;
        BBStaticDataToyWar.CurrentGameForPlayLevelNumber = currentLevelId;
      }
      else
      {
        BBStaticDataToyWar.imPlayingLevelsGame = false;
      }
    }

    Debug.Log("totalLevelsOnThisGameStartingZero : " + totalLevelsOnThisGame + "  currentLevelId : " + currentLevelId + "  imPlayingLevelsGame : " + BBStaticDataToyWar.imPlayingLevelsGame);
  }

  /// <summary>
  /// Downloads _file from the game server through ES2Web, keeps it locally under the same name and
  /// loads it as a texture for the callback. On error the callback gets null and nothing is saved.
  /// </summary>
  IEnumerator getImageTexture(string _file, System.Action<Texture2D> retValue)
  {
    string myURL = "http://www.gameserver.example/apps/socialgameing/ES2.php?webfilename=" + _file;
    Debug.Log("getImageTexture ---------->> : " + myURL);
    ES2Web web = new ES2Web(myURL);
    yield return StartCoroutine(web.Download());
    if(web.isError)
    {
      Debug.LogError(web.errorCode + ":" + web.error);
      retValue(null);
      yield break;
    }
    web.SaveToFile(_file);
    //-----------
    retValue(ES2.LoadImage(_file));
  }
}
