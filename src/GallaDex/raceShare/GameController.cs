/*
 * Runs one race scene of a time trial against ghost cars. Awake builds the chosen level's track,
 * lighting and player car from parallel per-level arrays. The Start coroutine then fetches the
 * best players, downloads or reads cached position and rotation samples for each, spawns their
 * ghost cars and fills the result panel. FixedUpdate, at the 0.01 s step set in OnEnable, runs the
 * clock, records the player's pose and moves each ghost one sample per step. Coroutines share a
 * handshake: wait until queryResponse is nonzero, read it with queryResponseData, then reset both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;

using GallaDex.TrackAndTrainFramework;
namespace galladex.raceShare
{
/// <summary>
/// Needs a BDAccessController on the same GameObject, since every leaderboard and file query below
/// goes through GetComponent&lt;BDAccessController&gt;().
/// </summary>
public class GameController : MonoBehaviour {



    /// <summary>
    /// Parallel arrays indexed by levelToStart. Each needs an entry for every level number
    /// CommonData.raceLevelToPlay can hold, or Awake and the race clock throw an
    /// IndexOutOfRangeException.
    /// </summary>
    public GameObject[] levelTrackList;
    public GameObject[] levelStartingPointList;
    public GameObject[] levelCarStartingPosList;
    public bool[] levelIsDayTimeRace;
    /// <summary>
    /// Time limit in seconds per level. With a limit of 90, FixedUpdate flags a run as invalid as
    /// soon as the clock reads more than 90 s, for example 90.01.
    /// </summary>
    public float[] levelMaxTimeRace;
    public Sprite[] levelTrackImageList;
    public GameObject lightDayTime;
    public GameObject lightNightTime;
    public Material skyDayMat;
    public Material skyNightMat;

    public GameObject InvalidRacePanel;
    public GameObject SavingDataPanel;
    public GameObject EndRaceButtons;
    public GameObject CantLoadDataPanel;

    /// <summary>
    /// Result rows are filled by the index of each player in the downloaded list, so this array
    /// needs at least as many entries as players returned.
    /// </summary>
    public Transform[] resultUIList;
    public GameObject resultUIListRoot;
    public GameObject timeIndicator;

    [System.Serializable]
    public class PlayersCarMaterials
    {
        public Material localCarMaterial;
        public Material firstGhostCarMaterial;
        public Material othersCarMaterial;
      
    }

    public PlayersCarMaterials playersCarMaterials;

    [System.Serializable]
    public class PlayerCardata
    {
        public Transform car;
        public Transform dxWheel;
        public Transform sxWheel;
        public List<Vector3> raceDataCarPOS = new List<Vector3>();
        public List<Quaternion> raceDataCarROT = new List<Quaternion>();
        /// <summary>
        /// Leading part of the sample file names, which are built as prefix + "_POS_" or "_ROT_" +
        /// the hex form of the track name.
        /// </summary>
        public string prefixFileName;
        public GameObject instantiatedCar;
        public int currentGhostPositionIdx;
        public RawImage countryImage;
        public Text positionText;
        public Text nickText;
        public Text raceTime;
        public Material carMat;
       
    }

    public GameObject raceTrack;
    public bool recordPlayerCarData;
    public bool playOthersPlayerCarData;
    /// <summary>
    /// Instantiated for every ghost. It must carry a GhostCarController and a Canvas child with the
    /// TextNickName, TextPosition, TextTime, ImageCountry and ImageAvatar elements that Start looks
    /// up.
    /// </summary>
    public GameObject gostCarPrefab;
    
    /// <summary>
    /// Holds the prefab until Awake replaces it with the spawned instance; all later code treats it
    /// as the live car.
    /// </summary>
    public GameObject playerCar;

    public PlayerCardata playerCarData = new PlayerCardata();
    public List<PlayerCardata> othersCarsList = new List<PlayerCardata>();

   
    /// <summary>
    /// File prefix used only by the loadGhostButton case.
    /// </summary>
    private string gostIdPrefix = "X_2Al3iEGc5pZd4bpLkK2t9HCrNZWotT1g01M9";

    int recordingCounter = 0;

   
    public Camera externalCamera;

    [System.NonSerialized]
    public string queryResponseData = string.Empty;
    [System.NonSerialized]
    public bool isRaceStarted = false;
    /// <summary>
    /// Time.time when gotRaceStart ran; currentTime is the number of seconds elapsed since then.
    /// </summary>
    float startTime;
    float currentTime;
    Text TextCurrentTime;
    Text TextCurrentMaxTime;

    List<string> activePlayersOnRace = new List<string>();

    /// <summary>
    /// One leaderboard entry as built by CommonData.getActivePlayersList. Every field is text, so
    /// position is compared with the string "1" and shown with a degree sign.
    /// </summary>
    public class SharedPlayerPersonalData
    {
         #region
         public string country;
         public string raceTime;
         public string nick;
         public string position;
         public string uniqueIdentifier;
         public string avatarCode;
         #endregion
    }



    private void OnDestroy()
    {

        // Puts back the 0.02 s physics step that OnEnable replaced, as OnDisable also does, so the
        // faster step does not outlive this controller.
        Time.fixedDeltaTime = 0.02f;
    }

    public void OnEnable()
    {
        // Halves the physics step while this controller is active, so FixedUpdate records and
        // replays 100 samples per second. A 60 s lap gives 6000 positions and 6000 rotations.
        Time.fixedDeltaTime = 0.01f;
    }

    public void OnDisable()
    {
        Time.fixedDeltaTime = 0.02f;
    }

    /// <summary>
    /// When true, saveRecordedCarData only saves the race summary locally instead of posting it.
    /// Sample files are saved and posted either way.
    /// </summary>
    public bool useLocalData = false;

    [System.NonSerialized]
    public int queryResponse = 0;

    public int levelToStart = 0;


    public GameObject mainMenuButtonOnTimeShow;
    void Awake()
    {
        // Level chosen before this scene loaded; every per-level array is indexed with it.
        levelToStart = CommonData.raceLevelToPlay;
        // Sets this level's day flag to true, so the check right after it takes the day branch.
        levelIsDayTimeRace[levelToStart] = true;



        // GameObject.Find only returns active objects, so StandAloneInfo must be active when the
        // scene loads.
        GameObject.Find("StandAloneInfo").SetActive(false);

        if (levelIsDayTimeRace[levelToStart])
        {
            RenderSettings.skybox = skyDayMat;
            lightDayTime.SetActive(true);
            lightNightTime.SetActive(false);
        }
        else
        {
            RenderSettings.skybox = skyNightMat;
            lightDayTime.SetActive(false);
            lightNightTime.SetActive(true);
        }

        // Creates and stores a random identifier only when none is saved yet. It names this
        // player's records and uploaded files.
        if (!CommonData.isUniqueIdentifierSaved())
        {
            CommonData.saveRandUniqueIdentofier(CommonData.createRandUniqueIdentifier());
        }


        SliderLoading = GameObject.Find("SliderLoading").GetComponent<Slider>();
        raceTrack = Instantiate(levelTrackList[levelToStart]);
        // Renaming to the prefab name drops Unity's "(Clone)" suffix. This matters because
        // raceTrack.name keys the leaderboard queries, the cache check and every sample file name.
        raceTrack.name = levelTrackList[levelToStart].name;

        // Hides the trees attached to each track part; parts with no KartTrackTrees object are
        // skipped.
        DataOnTrackPrefab[] trackPartsData = raceTrack.GetComponentsInChildren<DataOnTrackPrefab>();
        for (int a = 0; a < trackPartsData.Length; a++)
        {
            if (trackPartsData[a].KartTrackTrees != null)
            {
                trackPartsData[a].KartTrackTrees.SetActive (false);
            }
        }

        // Spawns the player car at the level's start marker, then destroys the marker. From here
        // on, playerCar refers to the instance.
        playerCar = Instantiate(playerCar, levelCarStartingPosList[levelToStart].transform.position, levelCarStartingPosList[levelToStart].transform.rotation);
        Destroy(levelCarStartingPosList[levelToStart]);
        Instantiate(levelStartingPointList[levelToStart]);

        if (!levelIsDayTimeRace[levelToStart])
        {
            playerCar.GetComponent<CarUserControl>().nightLights.SetActive(true);
        }

        GameObject.Find("TextTrackNumber").GetComponent<Text>().text = "Track : " + (levelToStart+1).ToString();
        Image tmpSpriteTrack = GameObject.Find("ImageLevelTrack").GetComponent<Image>();
        tmpSpriteTrack.sprite = levelTrackImageList[levelToStart];
        // A track image 512 pixels tall is shown square at 200x200; any other height is shown at
        // 200x100.
        if(levelTrackImageList[levelToStart].texture.height == 512)
           tmpSpriteTrack.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
        else
            tmpSpriteTrack.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 100);

        print ("ImageLevelTrack : " + tmpSpriteTrack.sprite.texture.height);
    }

    [HideInInspector]
    public Slider SliderLoading;
    [HideInInspector]
    public float sliderLoadingValue;

    [HideInInspector]
    public bool showSliderLoadingValue;

    [System.NonSerialized]
    public int waitingForCheckPoint = 2;

    // Use this for initialization
    IEnumerator Start()
    {
      

        // Filled only if the local player's own entry is in the downloaded list; otherwise the
        // live car's position and time labels stay empty.
        string localPlayerPosition = string.Empty;
        string localPlayerRaceTime = string.Empty;
        
        {
            bool useChached = false;
            print("myNick : " + PlayerPrefs.GetString("nickName") + " UI : " + PlayerPrefs.GetString("RandUIdentifier"));
            // Requests this track's best players. The wait below resumes once the answer sets
            // queryResponse.
            StartCoroutine(GetComponent<BDAccessController>().getBestPlayers(raceTrack.name));

            yield return new WaitUntil(() => queryResponse != 0);



            // Cached sample files are used only when a cache file for this track exists and
            // CommonData.isChachedData accepts the current list; otherwise every sample file is
            // downloaded again.
            if (CommonStaticData._fileExists(raceTrack.name + "_raceChacheData"))
            {
                List<SharedPlayerPersonalData> tmpData = CommonData.getActivePlayersList(queryResponseData, false);
                useChached = CommonData.isChachedData(tmpData, raceTrack.name);

            }
            print("******************* useChached ***************** : " + useChached + " queryResponse : " + queryResponse);


            // Any answer other than 1 skips every ghost and shows CantLoadDataPanel, which sends
            // the player to the main menu after 6 s. The local car setup below still runs in the
            // meantime.
            if (queryResponse == 1)
            {
                List<SharedPlayerPersonalData> sdList = CommonData.getActivePlayersList(queryResponseData, true);
                // Reset before the next request, so the following WaitUntil waits for a fresh
                // answer instead of passing on this one.
                queryResponse = 0;

                queryResponseData = string.Empty;

                for (int a = 0; a < sdList.Count; a++)
                {
                    string tmpData;
                    // A sample file name joins the player's identifier, the sample kind and the
                    // hex track name. For example, identifier "abc" gives "abc_POS_" followed by
                    // the hex text.
                    string f_Name = sdList[a].uniqueIdentifier + "_POS_" + CommonStaticData.ToHexString(raceTrack.name);
                    // A name with a directory part is skipped without being queued, so that player
                    // gets no ghost and no result row.
                    if (!isPlainFileName(f_Name))
                    {
                        continue;
                    }
                    StartCoroutine(GetComponent<BDAccessController>().checkForFile(f_Name));


                    yield return new WaitUntil(() => queryResponse != 0);
                    print("******************* checkForFile 1 ***************** : " + queryResponse);
                    // When the position file is missing, its name plus the track name is queued
                    // for updateAnomalie, and no ghost is spawned for this player.
                    if (queryResponse != 1)
                    {
                        tmpAnomalePlayerDataList.Add(f_Name + "_" + raceTrack.name);

                        queryResponse = 0;
                        queryResponseData = string.Empty;
                    }
                    else
                    {


                        queryResponse = 0;
                        queryResponseData = string.Empty;
                       
                        PlayerCardata ghostCarData = new PlayerCardata();
                        ghostCarData.car = gostCarPrefab.transform;
                        
                        tmpData = string.Empty;
                        print("******************* f_Name ***************** : " + f_Name + " : " + sdList[a].nick);
                      

                        // With a valid cache, the local copy is read if present and otherwise
                        // downloaded and saved. Without a valid cache, the file is always
                        // downloaded and the local copy overwritten.
                        if (useChached)
                        {
                            if (CommonStaticData._fileExists(f_Name))
                            {
                                tmpData = CommonData.loadSaveTextFile(f_Name);
                            }
                            else
                            {
                                yield return StartCoroutine(CommonData.getWebStringFromFile(f_Name, this, (value) => { tmpData = value; }));
                                CommonData.saveTextFile(f_Name, tmpData);
                            }
                        }
                        else
                        {
                            yield return StartCoroutine(CommonData.getWebStringFromFile(f_Name, this, (value) => { tmpData = value; }));
                            CommonData.saveTextFile(f_Name, tmpData);
                        }
                        List<Vector3> tmpDataListV3 = CommonData.getV3ListFromString(tmpData);
                        ghostCarData.raceDataCarPOS = tmpDataListV3;


                        // The rotation file is checked and loaded the same way. A player is kept
                        // only when both files exist.
                        f_Name = sdList[a].uniqueIdentifier + "_ROT_" + CommonStaticData.ToHexString(raceTrack.name);
                        StartCoroutine(GetComponent<BDAccessController>().checkForFile(f_Name));

                        yield return new WaitUntil(() => queryResponse != 0);

                        print("******************* checkForFile 2 ***************** : " + queryResponse);

                        if (queryResponse != 1)
                        {
                            tmpAnomalePlayerDataList.Add(f_Name + "_" + raceTrack.name);

                            queryResponse = 0;
                            queryResponseData = string.Empty;
                        }
                        else
                        {

                            queryResponse = 0;
                            queryResponseData = string.Empty;
                     

                            if (useChached)
                            {
                                if (CommonStaticData._fileExists(f_Name))
                                {
                                    tmpData = CommonData.loadSaveTextFile(f_Name);
                                }
                                else
                                {
                                    yield return StartCoroutine(CommonData.getWebStringFromFile(f_Name, this, (value) => { tmpData = value; }));
                                    CommonData.saveTextFile(f_Name, tmpData);
                                }
                            }
                            else
                            {
                                yield return StartCoroutine(CommonData.getWebStringFromFile(f_Name, this, (value) => { tmpData = value; }));
                                CommonData.saveTextFile(f_Name, tmpData);
                            }
                      



                            List<Quaternion> tmpDataListQ = CommonData.getQUAListFromString(tmpData);
                            ghostCarData.raceDataCarROT = tmpDataListQ;
                            ghostCarData.prefixFileName = sdList[a].uniqueIdentifier;
                            // Spawns the ghost at its first recorded pose, which needs at least
                            // one position sample and one rotation sample.
                            ghostCarData.instantiatedCar = Instantiate(ghostCarData.car.gameObject, ghostCarData.raceDataCarPOS[0], ghostCarData.raceDataCarROT[0]);
                       
                            yield return new WaitForEndOfFrame();
                        
                            if (!levelIsDayTimeRace[levelToStart])
                            {
                                ghostCarData.instantiatedCar.GetComponent<GhostCarController>().lightNightRace.SetActive(true);
                            }

                            ghostCarData.nickText = ghostCarData.instantiatedCar.transform.Find("Canvas/TextNickName").GetComponent<Text>();
                            ghostCarData.nickText.text = sdList[a].nick;
                            ghostCarData.positionText = ghostCarData.instantiatedCar.transform.Find("Canvas/TextPosition").GetComponent<Text>();
                            ghostCarData.positionText.text = sdList[a].position;
                            ghostCarData.raceTime = ghostCarData.instantiatedCar.transform.Find("Canvas/TextTime").GetComponent<Text>();
                            ghostCarData.raceTime.text = sdList[a].raceTime;

                            string ghostCountryCode = sdList[a].country;
                            Texture2D ghostCountryFlag;
                            // An empty code or "XX" falls back to the texture named "NULL". Any
                            // other code loads the Resources texture of that name, which is null
                            // if none exists.
                            if (ghostCountryCode.Length == 0 || ghostCountryCode == "XX")
                            {
                                ghostCountryFlag = Resources.Load("NULL") as Texture2D;
                            }
                            else
                            {
                                ghostCountryFlag = Resources.Load(ghostCountryCode) as Texture2D;

                            }
                            ghostCarData.countryImage = ghostCarData.instantiatedCar.transform.Find("Canvas/ImageCountry").GetComponent<RawImage>();
                            ghostCarData.countryImage.texture = ghostCountryFlag;
                            Texture2D tmpTexAvatarGhost = Resources.Load("playerAvatar_" + sdList[a].avatarCode) as Texture2D;
                            ghostCarData.instantiatedCar.transform.Find("Canvas/ImageAvatar").GetComponent<RawImage>().texture = tmpTexAvatarGhost;

                            // Order matters here. The default material goes on first, first place
                            // replaces it, and the local player's own ghost replaces either. A
                            // local player in first place therefore gets localCarMaterial.
                            MeshRenderer carMR = ghostCarData.instantiatedCar.GetComponent<GhostCarController> ().bodyCarMeshRend;
                            carMR.material = playersCarMaterials.othersCarMaterial;

                            if (sdList[a].position == "1")
                            {
                                carMR.sharedMaterial = playersCarMaterials.firstGhostCarMaterial;

                            }

                            // The local player's own entry also supplies the position and time
                            // shown on the live car further down.
                            if (sdList[a].uniqueIdentifier == PlayerPrefs.GetString("RandUIdentifier"))
                            {

                                localPlayerPosition = sdList[a].position;
                                localPlayerRaceTime = sdList[a].raceTime;
 
                                carMR.material = playersCarMaterials.localCarMaterial;

                            }
                            // Rows are chosen by list index, so the row of any skipped player
                            // stays hidden.
                            Transform tmpUiPanel = resultUIList[a];
                            resultUIList[a].gameObject.SetActive(true);

                            tmpUiPanel.Find("TextPlayerPosition").GetComponent<Text>().text = "( " + sdList[a].position + "°" + " )";
                            if(sdList[a].uniqueIdentifier == PlayerPrefs.GetString("RandUIdentifier"))
                            tmpUiPanel.Find("TextPlayerPosition").GetComponent<Text>().color = Color.green;

                            tmpUiPanel.Find("TextPlayerName").GetComponent<Text>().text = sdList[a].nick;
                            tmpUiPanel.Find("TextRaceTime").GetComponent<Text>().text = sdList[a].raceTime;



                            tmpUiPanel.Find("ImageCountry").GetComponent<RawImage>().texture = ghostCountryFlag;
                            tmpUiPanel.Find("ImageAvatar").GetComponent<RawImage>().texture = tmpTexAvatarGhost;
                   
                            // Only ghosts with both sample lists loaded are added, and FixedUpdate
                            // replays every entry in this list.
                            othersCarsList.Add(ghostCarData);

                        }

                    }

                }

            }
            else
            {
                CantLoadDataPanel.SetActive(true);
                StartCoroutine(hideGameObject(CantLoadDataPanel, 6, false, true));


            }

        }



        // Labels the live car with the nick, country flag and avatar from PlayerPrefs, plus the
        // position and time found in the leaderboard. It uses the same Canvas child names as the
        // ghosts.
        PlayerCardata localCarData = new PlayerCardata();

        localCarData.car = playerCar.transform;
        localCarData.instantiatedCar = playerCar;



        localCarData.nickText = localCarData.car.Find("Canvas/TextNickName").GetComponent<Text>();
        localCarData.nickText.text = PlayerPrefs.GetString("nickName");
        localCarData.positionText = localCarData.car.Find("Canvas/TextPosition").GetComponent<Text>();
        localCarData.positionText.text = localPlayerPosition;

        localCarData.raceTime = localCarData.car.Find("Canvas/TextTime").GetComponent<Text>();
        localCarData.raceTime.text = localPlayerRaceTime;

        string localCountryCode = PlayerPrefs.GetString("countryCode");
        Texture2D localCountryFlag;
        // Same fallback as for the ghosts: an empty code or "XX" uses the "NULL" texture.
        if (localCountryCode.Length == 0 || localCountryCode == "XX")
        {
            localCountryFlag = Resources.Load("NULL") as Texture2D;
        }
        else
        {
            localCountryFlag = Resources.Load(localCountryCode) as Texture2D;
        }


       
        localCarData.countryImage = localCarData.car.Find("Canvas/ImageCountry").GetComponent<RawImage>();
        localCarData.countryImage.texture = localCountryFlag;

        
        Texture2D tmpTexAvatar = Resources.Load("playerAvatar_" + PlayerPrefs.GetString("myAvatarImageCode")) as Texture2D;
        localCarData.instantiatedCar.transform.Find("Canvas/ImageAvatar").GetComponent<RawImage>().texture = tmpTexAvatar;


        // Replaces playerCarData. gotRaceStart and startRaceButton later clear or rebuild its
        // sample lists before recording.
        playerCarData = localCarData;
        print("*********************** Data Loaded Done ***********************");

        // The result panel buttons become usable only after every ghost is loaded. Hiding the
        // panel is what lets the car move, so the player cannot drive before the ghosts exist.
        resultUIListRoot.transform.Find("ButtonHideResultPanel").GetComponent<Button>().interactable = true;
        resultUIListRoot.transform.Find("ButtonHideResultPanel").GetComponent<BBUIButtonMessageForUUI>().enabled = true;

        resultUIListRoot.transform.Find("ButtonMainMenu").GetComponent<Button>().interactable = true;
        resultUIListRoot.transform.Find("ButtonMainMenu").GetComponent<BBUIButtonMessageForUUI>().enabled = true;
        
        // Missing files are reported only after all loading has finished.
        if (tmpAnomalePlayerDataList.Count > 0)
        {
            print("*********************** tmpAnomalePlayerDataList > 0 ***********************");
            StartCoroutine(updateAnomalie(tmpAnomalePlayerDataList));
        }
	}



    /// <summary>
    /// True only for a non-empty name with no directory part. "abc_POS_x" passes, while "a/b" fails
    /// because Path.GetFileName returns "b".
    /// </summary>
    private static bool isPlainFileName(string name)
    {
        return !string.IsNullOrEmpty(name) && Path.GetFileName(name) == name;
    }

	/// <summary>
	/// Waits 5 s, then asks BDAccessController to delete the record behind each queued entry, one
	/// request at a time.
	/// </summary>
	IEnumerator updateAnomalie(List<string> data)
	{
	    yield return new WaitForSeconds (5);

	    foreach (string temp in data) {

	        print ("********* updateAnomalie : " + temp);
	        // Entries look like identifier_POS_hex_trackName. Splitting on '_' puts the identifier
	        // at index 0, and indexes 3 and 4 are rejoined as the track name:
	        // "abc_POS_hex_Track_1" gives "abc" and "Track_1". This holds when the identifier and
	        // hex part contain no underscore and the track name contains exactly one.
	        string[] tempDataSplit = temp.Split ('_');
	        string uiqIdx = tempDataSplit [0];
	        string trackName = tempDataSplit [3] + "_" + tempDataSplit [4];

	        yield return StartCoroutine(GetComponent<BDAccessController>().deleteRecord(uiqIdx, trackName));

	    }

	    yield break;
    }




	/// <summary>
	/// Downloads a file's text and only prints it; no caller receives the result.
	/// </summary>
	IEnumerator getStringFromWeb(string f)
	{
		string tmpRet = string.Empty;
		yield return StartCoroutine(CommonData.getWebStringFromFile(f, this, (value) => {  tmpRet = value;  }));
		print("getFile : " + tmpRet);
	}

    /// <summary>
    /// Dispatches on the clicked object's name; names not listed do nothing.
    /// </summary>
    void gotButtonClick(GameObject _go)
    {
        switch (_go.name)
        {

            case "startRaceButton":
                {


                    // startRaceButton begins a manual recording into a fresh PlayerCardata, which
                    // also holds the front wheel transforms, then hides the button.
                    cleanRecordingList();

                    PlayerCardata tmpCarData = new PlayerCardata();

                    tmpCarData.car = playerCar.transform;
                    tmpCarData.dxWheel = playerCar.transform.Find("Car/SkyCarWheelFrontRight");
                    tmpCarData.sxWheel = playerCar.transform.Find("Car/SkyCarWheelFrontLeft");

                    playerCarData = tmpCarData;

                    tmpCarData.instantiatedCar = playerCar;

                    recordPlayerCarData = true;
                    _go.SetActive(false);

                }
                break;

            case "stopRaceButton":
                {

                    // stopRaceButton stops sampling and runs the same save path as the end of a
                    // race.
                    recordPlayerCarData = false;
                    StartCoroutine(saveRecordedCarData());
                    _go.SetActive(false);
                }
                break;


            case "loadGhostButton":
                {

                    PlayerCardata tmpCarData = new PlayerCardata();

                    tmpCarData.car = gostCarPrefab.transform;
                    tmpCarData.sxWheel = gostCarPrefab.GetComponent<GhostCarController> ().frontSXWheel;
                    tmpCarData.dxWheel = gostCarPrefab.GetComponent<GhostCarController>().frontDXWheel;
                    // Loads a ghost from local files named with this prefix and the hex track
                    // name, as the downloaded and saved runs are.
                    tmpCarData.prefixFileName = gostIdPrefix;

                    othersCarsList.Add(tmpCarData);
                    _go.SetActive(false);
                    loadOthersPlayerCarData(othersCarsList);
                }
                break;

            case "startGhostGoButton":
                {

                    // Only starts playback; the ghosts must already be spawned.
                    playOthersPlayerCarData = true;


                }
                break;


            case "setNickNameButton":
                {

                    // The typed nick and country code are stored as entered. Start and
                    // saveRecordedCarData read them back from PlayerPrefs.
                    string nickName = GameObject.Find("InputFieldNickName").GetComponent<InputField>().text;
                    PlayerPrefs.SetString("nickName", nickName);
                    print("Nick Name : " + PlayerPrefs.GetString("nickName"));

                }
                break;

            case "createUniqueIdButton":
                {

                    // Replaces the stored identifier. Entries saved under the old one no longer
                    // match the local player's check in Start.
                    CommonData.saveRandUniqueIdentofier(CommonData.createRandUniqueIdentifier());
                    print("RandUIdentifier : " + PlayerPrefs.GetString("RandUIdentifier"));

                }
                break;

            case "setCountryCodeButton":
                {

                    string countryCode = GameObject.Find("InputFieldCountryCode").GetComponent<InputField>().text;
                    PlayerPrefs.SetString("countryCode", countryCode);
                    print("country Code : " + PlayerPrefs.GetString("countryCode"));

                }
                break;

            case "ButtonHideResultPanel":
                {

                    // Hiding the result panel lets the car move and caches the clock labels.
                    // FixedUpdate writes TextCurrentTime once the race has started, so this step
                    // must come before gotRaceStart.
                    resultUIListRoot.SetActive(false);
                    GameObject.FindGameObjectWithTag("Player").GetComponent<CarUserControl>().canMove = true;
                    timeIndicator.SetActive(true);


                    TextCurrentTime = GameObject.Find("TextCurrentTime").GetComponent<Text>();
                    TextCurrentMaxTime = GameObject.Find("TextCurrentMaxTime").GetComponent<Text>();

                    TextCurrentMaxTime.text = CommonStaticData.formatTime(levelMaxTimeRace[levelToStart]);


                }
                break;

		    case "ButtonMainMenu":
		        {
		            // Scene 0 is loaded as the main menu, both here and in hideGameObject.
		            SceneManager.LoadScene(0);
		        }
		        break;

			case "ButtonRaceAgain":
			{
				// Reloads the active scene so the next race starts from a fresh state.
				SceneManager.LoadScene(SceneManager.GetActiveScene().name);

            }
			break;
                               
        }

    }

    private void FixedUpdate()
    {

        if (showSliderLoadingValue)
            SliderLoadingValueChange();

        if (isRaceStarted)
        {

            // Elapsed seconds since the start: a start at 12.0 and a current Time.time of 75.5
            // gives 63.5.
            currentTime = Time.time - startTime;
            TextCurrentTime.text = CommonStaticData.formatTime(currentTime);

            // Past the limit, recording stops and the run is flagged invalid, so gotRaceEnds will
            // not save it. The clock keeps counting, shown in red.
            if (currentTime > levelMaxTimeRace[levelToStart])
            {
                showSliderLoadingValue = false;
                recordPlayerCarData = false;
                isAValidRace = false;
                TextCurrentTime.color = Color.red;

            }

        }

        if (recordPlayerCarData)
        {


            // One pose per physics step. Positions and rotations are added together, so the two
            // lists stay the same length.
            playerCarData.raceDataCarPOS.Add(playerCarData.car.transform.position);
            playerCarData.raceDataCarROT.Add(playerCarData.car.transform.rotation);

        }



        if (playOthersPlayerCarData)
        {

            for (int a = 0; a < othersCarsList.Count; a++)
            {
                // Each ghost advances one sample per step and stops on its second-to-last sample.
                // Its rotation list must be at least as long as its position list.
                if (othersCarsList[a].currentGhostPositionIdx < othersCarsList[a].raceDataCarPOS.Count - 1)
                {
                    othersCarsList[a].instantiatedCar.transform.position = othersCarsList[a].raceDataCarPOS[othersCarsList[a].currentGhostPositionIdx];
                    othersCarsList[a].instantiatedCar.transform.rotation = othersCarsList[a].raceDataCarROT[othersCarsList[a].currentGhostPositionIdx];

                    othersCarsList[a].currentGhostPositionIdx++;
                }

            }

        }
    }

    /// <summary>
    /// Empties the current car's sample lists in place, before a new recording starts.
    /// </summary>
    void cleanRecordingList()
    {
        playerCarData.raceDataCarPOS.Clear();
        playerCarData.raceDataCarROT.Clear();

    }

	/// <summary>
	/// Joins the samples into one string that starts and ends with '#': two samples a and b, each
	/// as Vector3 ToString text, give "#a#b#". The string goes into queryResponseData and
	/// queryResponse becomes 1, so the caller's WaitUntil passes at once. After one end-of-frame
	/// wait, the slider is hidden and its maxValue reset to 1.
	/// </summary>
	IEnumerator getTmpDtaV3(List<Vector3> data)
	{

        SliderLoading.gameObject.SetActive(true);
        showSliderLoadingValue = true;

        SliderLoading.maxValue = data.Count;
        int ssValue = 0;
        {

            string tmpData = "#";

            foreach (Vector3 temp in data)
            {


                tmpData += temp.ToString();
                tmpData += "#";
                ssValue++;
                sliderLoadingValue = ssValue;
            }
            queryResponseData = tmpData;
            yield return new WaitForEndOfFrame();
        }
        queryResponse = 1;

        SliderLoading.maxValue = 1;
        SliderLoading.gameObject.SetActive(false);

    }

	/// <summary>
	/// Same as getTmpDtaV3, but for rotation samples, using Quaternion ToString text.
	/// </summary>
	IEnumerator getTmpDtaQUA(List<Quaternion> data)
    {

		SliderLoading.gameObject.SetActive(true);
		showSliderLoadingValue = true;


		SliderLoading.maxValue = data.Count;
        int ssValue = 0;
		{

		    string tmpData = "#";

		    foreach (Quaternion temp in data)
		    {


		        tmpData += temp.ToString();
		        tmpData += "#";
		        ssValue++;
		        sliderLoadingValue = ssValue;
		    }

		    queryResponseData = tmpData;
		    yield return new WaitForEndOfFrame();
		}

        queryResponse = 1;

		SliderLoading.maxValue = 1;
		SliderLoading.gameObject.SetActive(false);

    }

    /// <summary>
    /// Silences the live car by destroying every AudioSource component on it, all within a single
    /// call.
    /// </summary>
    IEnumerator stopCarSound(){
    
        GameObject _go = playerCarData.instantiatedCar;

        AudioSource[] audioSources = _go.GetComponents<AudioSource>();
        foreach (AudioSource temp in audioSources)
        {
            if (temp != null)
            {
                Destroy(temp);

            }
        }
        yield break;
    }

    /// <summary>
    /// Shows the saving panel, mutes the car and settles the record. For a new or better time, it
    /// turns both sample lists into text, saves and uploads each, then sends a race summary.
    /// EndRaceButtons appears at the end, or right away when nothing is saved.
    /// </summary>
    IEnumerator saveRecordedCarData()
    {
        SavingDataPanel.SetActive(true);
        StartCoroutine(stopCarSound());

        bool saveCurrentData = false;

        // An answer longer than two characters is parsed as the stored time, and the run is kept
        // only if it is faster. A stored 65.3 against 58.1 updates the record; against 70.0 the
        // old record stays and nothing is saved. A shorter answer means there is no record yet, so
        // a new one is inserted. Any answer other than 1 saves nothing.
        GetComponent<BDAccessController>().recordExsists(CommonData.getUniqueIdentifier(), raceTrack.name);
        yield return new WaitUntil(() => queryResponse != 0);

        if (queryResponse == 1)
        {

            if (queryResponseData.Length > 2)
            {
                float recordTime = float.Parse(queryResponseData);
                if (recordTime > currentTime)
                {
                    yield return StartCoroutine(GetComponent<BDAccessController>().updateRecord(CommonData.getUniqueIdentifier(), raceTrack.name, currentTime));
                    saveCurrentData = true;
                }
            }
            else
            {
                yield return StartCoroutine(GetComponent<BDAccessController>().insertNewRecord(CommonData.getUniqueIdentifier(), raceTrack.name,
                                        PlayerPrefs.GetString("nickName"), PlayerPrefs.GetString("countryCode"), currentTime));
                saveCurrentData = true;

            }

        }


        // Reset here so the conversion handshakes below start from 0.
        queryResponse = 0;
        queryResponseData = string.Empty;

        if (!saveCurrentData)
        {
            SavingDataPanel.SetActive(false);
            EndRaceButtons.SetActive(true);

            yield break;
        }

        print(CommonStaticData.formatTime(currentTime) + " # " + TextCurrentTime.text + " queryResponseData: " + queryResponseData + " currentTime : " + currentTime + " queryResponse : " + queryResponse);


        string fName = string.Empty;

        {
            string tmpData = "#";

            print(DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond + " setPOS start");
            yield return StartCoroutine(getTmpDtaV3(playerCarData.raceDataCarPOS));
            yield return new WaitUntil(() => queryResponse != 0);
            tmpData = queryResponseData;
            queryResponse = 0;
            queryResponseData = string.Empty;

            print(DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond + " setPOS ends");
            // Uses the same file names that Start looks up, so later loads of this track can fetch
            // this run as a ghost.
            fName = CommonData.getUniqueIdentifier() + "_POS_" + CommonStaticData.ToHexString(raceTrack.name);
            CommonData.saveTextFile(fName, tmpData);
            yield return StartCoroutine(CommonData.PostStringToFile(fName, tmpData, false, this));

            tmpData = "#";

            print(DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond + " setROT start");
            yield return StartCoroutine(getTmpDtaQUA(playerCarData.raceDataCarROT));
            yield return new WaitUntil(() => queryResponse != 0);
            tmpData = queryResponseData;

            print(DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond + " setROT ends");
            fName = CommonData.getUniqueIdentifier() + "_ROT_" + CommonStaticData.ToHexString(raceTrack.name);
            CommonData.saveTextFile(fName, tmpData);
            yield return StartCoroutine(CommonData.PostStringToFile(fName, tmpData, false, this));
        }




        string raceExtraData = string.Empty;
        {
            // The summary joins nick, identifier, country code, track name and time with '#' on
            // both ends, such as "#nick#id#IT#Track_1#58.1#".
            raceExtraData = "#";
            raceExtraData += PlayerPrefs.GetString("nickName");
            raceExtraData += "#";
            raceExtraData += PlayerPrefs.GetString("RandUIdentifier");
            raceExtraData += "#";
            raceExtraData += PlayerPrefs.GetString("countryCode");
            raceExtraData += "#";
            raceExtraData += raceTrack.name;
            raceExtraData += "#";
            raceExtraData += currentTime.ToString();
            raceExtraData += "#";

            string trackData = string.Empty;

            raceExtraData += trackData;
            // The summary file name has no track part, so every summary from this player uses the
            // same name.
            fName = CommonData.getUniqueIdentifier() + "_RACEDATA_";


            if (useLocalData)
                CommonData.saveTextFile(fName, raceExtraData);
            else
                yield return StartCoroutine(CommonData.PostStringToFile(fName, raceExtraData, false, this));
        }

        print(DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond + " ***** DONE **** trackData -> : " + raceExtraData);
        SavingDataPanel.SetActive(false);
        EndRaceButtons.SetActive(true);

    }


    /// <summary>
    /// Reads each entry's samples from local files named from its prefix and the hex track name,
    /// then spawns its car at the first sample. Nothing is downloaded and no labels are set here.
    /// </summary>
    void loadOthersPlayerCarData(List<PlayerCardata> data)
    {
        for (int a = 0; a < data.Count; a++)
        {
            string tmpData = CommonData.loadSaveTextFile(data[a].prefixFileName + "_POS_" + CommonStaticData.ToHexString(raceTrack.name));



            List<Vector3> tmpDataListV3 = CommonData.getV3ListFromString(tmpData);
            data[a].raceDataCarPOS = tmpDataListV3;

            tmpData = CommonData.loadSaveTextFile(data[a].prefixFileName + "_ROT_" + CommonStaticData.ToHexString(raceTrack.name));
            List<Quaternion> tmpDataListQ = CommonData.getQUAListFromString(tmpData);
            data[a].raceDataCarROT = tmpDataListQ;

            data[a].instantiatedCar = Instantiate(data[a].car.gameObject, data[a].raceDataCarPOS[0], data[a].raceDataCarROT[0]);

            print("loadOthersPlayerCarData : " + data[a].raceDataCarPOS.Count);
        }


    }



    /// <summary>
    /// Counts the ghosts that reached the finish since gotRaceStart. gotRaceEnds adds one for the
    /// player to get the finishing place.
    /// </summary>
    int otherArriveCounter = 0;
	/// <summary>
	/// Clears the samples, then starts recording, the clock and ghost playback in the same call, so
	/// the player and the ghosts begin counting samples on the same physics step.
	/// </summary>
	public void gotRaceStart()
	{

        cleanRecordingList();
        recordPlayerCarData = true;
        isRaceStarted = true;
        startTime = Time.time;
        playOthersPlayerCarData = true;

        otherArriveCounter = 0;

    }

    public void gotRaceEndsGhost()
    {
        otherArriveCounter++;
        print("gotRaceEndsGhost : " + otherArriveCounter);

    }

    public void gotRaceEnds()
    {

        isRaceStarted = false;
        recordPlayerCarData = false;


        // Stops input and freezes every position and rotation axis, so the car stays where it
        // finished.
        playerCarData.instantiatedCar.GetComponent<CarUserControl>().canMove = false;
        playerCarData.instantiatedCar.GetComponent<Rigidbody>().constraints =
           RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
                               RigidbodyConstraints.FreezeRotationZ |
                               RigidbodyConstraints.FreezePositionX |
                               RigidbodyConstraints.FreezePositionY |
                               RigidbodyConstraints.FreezePositionZ
;

        if (isAValidRace)
        {
            StartCoroutine(saveRecordedCarData());

            // Marks the level done under a 1-based key, so levelToStart 0 writes levelDone_1. The
            // place stored is the number of ghosts already finished plus one: two earlier ghosts
            // give 3.
            PlayerPrefs.SetInt("levelDone_" + (levelToStart + 1).ToString(), 1);


            otherArriveCounter++;
            PlayerPrefs.SetInt("levelDonePosition_" + (levelToStart + 1).ToString(), otherArriveCounter);
        }
        else
        {
            // An invalid run shows InvalidRacePanel for 8 s, then reloads the scene.
            InvalidRacePanel.SetActive(true);
            StartCoroutine(hideGameObject(InvalidRacePanel, 8,true, false));

        }


    }

    /// <summary>
    /// Hides the object after the delay, then reloads the current scene if asked and loads scene 0
    /// if asked.
    /// </summary>
    IEnumerator hideGameObject(GameObject _go, float _time, bool restartSceneAtTheEnd, bool goToMainMenu)
    {
        yield return new WaitForSeconds(_time); ;

        _go.SetActive(false);
        if(restartSceneAtTheEnd)
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        if (goToMainMenu)
        {
		    SceneManager.LoadScene(0);

		}
	}

    /// <summary>
    /// Starts as true on each scene load; only the time limit check in FixedUpdate sets it to
    /// false.
    /// </summary>
    [System.NonSerialized]
    public bool isAValidRace = true;

    public bool useMaxTimeRace = true;


    public void SliderLoadingValueChange()
    {
        SliderLoading.value = sliderLoadingValue;
    }

    /// <summary>
    /// Sample files found missing in Start, each with the track name appended, waiting for
    /// updateAnomalie.
    /// </summary>
    List<string> tmpAnomalePlayerDataList = new List<string>();

    /// <summary>
    /// Toggles between the external camera and the camera on the car tagged Player. The MainCamera
    /// tag moves with it, so Camera.main follows whichever camera is enabled.
    /// </summary>
    void gotCameraChange (GameObject _go){
        Camera playerCamera = GameObject.FindGameObjectWithTag("Player").GetComponent<CarUserControl>().cameraOnCar;




        if (externalCamera.enabled)

        {

            

            playerCamera.enabled = true;
            externalCamera.enabled = false;


            playerCamera.gameObject.tag = "MainCamera";
            externalCamera.gameObject.tag = "Untagged";


        }
        else
        {
            playerCamera.enabled = false;
            externalCamera.enabled = true;


            externalCamera.gameObject.tag = "MainCamera";
            playerCamera.gameObject.tag = "Untagged";
        }
        
    }
}

}
