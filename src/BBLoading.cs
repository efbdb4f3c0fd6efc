/*
 * Picks how to load the scene named in BBStaticData.sceneToLoad and shows download progress while
 * it loads. Start first sets every scene's asset-bundle base URL from
 * BBStaticData.useAssetBundleTest. Compiled games and unrecognised scene names are loaded straight
 * from the build. A recognised name instead configures the shared LoadScenes component with that
 * scene's bundle, scene name and, when useWebUrl is on, its URL, and then runs its executeStart
 * coroutine. Update copies AssetBundleManager's download progress into the slider and text only
 * while useWebUrl stays true.
 */
using UnityEngine;
using UnityEngine.UI;

public class BBLoading : MonoBehaviour
{
	/// <summary>
	/// Shared loader that Start configures field by field before running its executeStart
	/// coroutine, so it must be assigned in the inspector.
	/// </summary>
	public LoadScenes loadScene;

	/// <summary>
	/// Set in the inspector to fetch bundles from the web. Start turns it off for compiled games
	/// and unknown scenes, which also stops Update from overwriting the slider.
	/// </summary>
	public bool useWebUrl;
	public Slider downloadSlider;
	public Text downloadValue;

	/// <summary>
	/// Each scene name is compared to BBStaticData.sceneToLoad with ordinary string equality, so it
	/// must match exactly, including case. The bundle name next to it is what the loader is given
	/// for that scene.
	/// </summary>
	public string FlappySceneName = "FlappyStyleGame";
	public string FlappyBundleName = "flappygame";
	/// <summary>
	/// Start overwrites every WebURl field in both branches of its first test, so inspector edits
	/// to these URLs have no effect at run time.
	/// </summary>
	public string FlappyWebURl = "http://www.assetserver.example/apps/socialgameing/AssetBundles/";

	public string BeanSceneName = "BBBeanScene";
	public string BeanBundleName = "beanscene";
	public string BeanWebURl = "http://www.assetserver.example/apps/socialgameing/AssetBundles/";

	public string ToyWarSceneName = "ToyWar";
	public string ToyWarBundleName = "toywar";
	public string ToyWarWebURl = "http://www.assetserver.example/apps/socialgameing/AssetBundles/";

	public string UmaIconSceneName = "umaScene";
	public string UmaIconBundleName = "umascene";
	public string UmaIconWebURl = "http://www.assetserver.example/apps/socialgameing/AssetBundles/";

    public string Heli3DGameSceneName = "HeliCombat3DGame";
    public string Heli3DGameBundleName = "helicombat3dgame";
    public string Heli3DGameWebURl = "http://www.assetserver.example/apps/socialgameing/AssetBundles/";

    public string ZonbiDungeonSceneName = "DungeonCompleteScene";
    public string ZonbiDungeonBundleName = "zombidungeon";
    public string ZonbiDungeonWebURl = "http://www.assetserver.example/apps/socialgameing/AssetBundles/";

    public string PlayCarRaceSceneName = "PlayCarRace";
    public string PlayCarRaceBundleName = "playcarrace";
    public string PlayCarRaceWebURl = "http://www.assetserver.example/apps/socialgameing/AssetBundles/";

    public string FPSScene0SceneName = "FPSScene0";
    public string FPSScene0BundleName = "fpsscene0";
    public string FPSScene0WebURl = "http://www.assetserver.example/apps/socialgameing/AssetBundles/";

    public string NewDesertSceneName = "NewDesert";
    public string NewDesertBundleName = "newdesert";
    public string NewDesertWebURl = "http://www.assetserver.example/apps/socialgameing/AssetBundles/";

    public string NewIsleAutumnSceneName = "NewIsleAutumn";
    public string NewIsleAutumnBundleName = "newisleautumn";
    public string NewIsleAutumnWebURl = "http://www.assetserver.example/apps/socialgameing/AssetBundles/";

    public string RaceShareRecordingSceneName = "RaceShareRecording";
    public string RaceShareRecordingBundleName = "racesharerecording";
    public string RaceShareRecordingWebURl = "http://www.assetserver.example/apps/socialgameing/AssetBundles/";


    // Use this for initialization
    void Start ()
	{
        // Restores normal time and a free, visible cursor, so a scene that left time paused or the
        // cursor locked does not carry that into the loading screen.
        Time.timeScale = 1.0f;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        // All eleven URLs are reassigned together here, so a newly added scene needs a line in
        // each branch or it keeps its default URL.
        if (BBStaticData.useAssetBundleTest) {
			FlappyWebURl = "http://www.assetserver.example/apps/socialgameing/AssBundleTest/";
			ToyWarWebURl = "http://www.assetserver.example/apps/socialgameing/AssBundleTest/";
			UmaIconWebURl = "http://www.assetserver.example/apps/socialgameing/AssBundleTest/";
			BeanWebURl = "http://www.assetserver.example/apps/socialgameing/AssBundleTest/";
            Heli3DGameWebURl = "http://www.assetserver.example/apps/socialgameing/AssBundleTest/";
            ZonbiDungeonWebURl = "http://www.assetserver.example/apps/socialgameing/AssBundleTest/";
            PlayCarRaceWebURl = "http://www.assetserver.example/apps/socialgameing/AssBundleTest/";
            FPSScene0WebURl = "http://www.assetserver.example/apps/socialgameing/AssBundleTest/";
            NewDesertWebURl = "http://www.assetserver.example/apps/socialgameing/AssBundleTest/";
            NewIsleAutumnWebURl = "http://www.assetserver.example/apps/socialgameing/AssBundleTest/";
            RaceShareRecordingWebURl = "http://www.assetserver.example/apps/socialgameing/AssBundleTest/";
        } else {
			FlappyWebURl = "https://s3.eu-west-2.amazonaws.com/sample-asset-bundles/gamemaker_2/";
			ToyWarWebURl = "https://s3.eu-west-2.amazonaws.com/sample-asset-bundles/gamemaker_2/";
			UmaIconWebURl = "https://s3.eu-west-2.amazonaws.com/sample-asset-bundles/gamemaker_2/";
			BeanWebURl = "https://s3.eu-west-2.amazonaws.com/sample-asset-bundles/gamemaker_2/";
            Heli3DGameWebURl = "https://s3.eu-west-2.amazonaws.com/sample-asset-bundles/gamemaker_2/";
            ZonbiDungeonWebURl = "https://s3.eu-west-2.amazonaws.com/sample-asset-bundles/gamemaker_2/";
            PlayCarRaceWebURl = "https://s3.eu-west-2.amazonaws.com/sample-asset-bundles/gamemaker_2/";
            FPSScene0WebURl = "https://s3.eu-west-2.amazonaws.com/sample-asset-bundles/gamemaker_2/";
            NewDesertWebURl = "https://s3.eu-west-2.amazonaws.com/sample-asset-bundles/gamemaker_2/";
            NewIsleAutumnWebURl = "https://s3.eu-west-2.amazonaws.com/sample-asset-bundles/gamemaker_2/";
            RaceShareRecordingWebURl = "https://s3.eu-west-2.amazonaws.com/sample-asset-bundles/gamemaker_2/";
        }

		// Compiled games skip the bundle path entirely. The slider is hidden and useWebUrl cleared
		// so Update stops driving the hidden UI, then the scene loads by name from the build.
		if (CompiledGameMailMenu.isCompiledGame) {
			downloadSlider.gameObject.SetActive (false);
			useWebUrl = false;

			Application.LoadLevelAsync (BBStaticData.sceneToLoad);
			// Returning here keeps the name matching below from also starting a bundle load.
			return;
		}

		Debug.Log ("Loading scene : " + BBStaticData.sceneToLoad);

		// Each branch below follows one pattern: point the loader at this scene's URL only when
		// useWebUrl is set, always give it the bundle and scene name, then start its coroutine.
		if (BBStaticData.sceneToLoad == FlappySceneName) {
			// When useWebUrl is false, loadScene.useWeb and webUrl are left as they already were
			// rather than being reset.
			if (useWebUrl) {
				loadScene.useWeb = true;
				loadScene.webUrl = FlappyWebURl;
			}
			loadScene.sceneAssetBundle = FlappyBundleName;
			loadScene.sceneName = FlappySceneName;
			// The coroutine is started on this component, so it stops if this object is destroyed
			// or deactivated before loading finishes.
			StartCoroutine (loadScene.executeStart());
		} else if (BBStaticData.sceneToLoad == BeanSceneName) {
			if (useWebUrl) {
				loadScene.useWeb = true;
				loadScene.webUrl = BeanWebURl;
			}
			loadScene.sceneAssetBundle = BeanBundleName;
			loadScene.sceneName = BeanSceneName;
			StartCoroutine (loadScene.executeStart());
		} else if (BBStaticData.sceneToLoad == ToyWarSceneName) {
			if (useWebUrl) {
				loadScene.useWeb = true;
				loadScene.webUrl = ToyWarWebURl;
			}
			loadScene.sceneAssetBundle = ToyWarBundleName;
			loadScene.sceneName = ToyWarSceneName;
			StartCoroutine (loadScene.executeStart());
		} else if (BBStaticData.sceneToLoad == UmaIconSceneName) {
			if (useWebUrl) {
				loadScene.useWeb = true;
				loadScene.webUrl = UmaIconWebURl;
			}
			loadScene.sceneAssetBundle = UmaIconBundleName;
			loadScene.sceneName = UmaIconSceneName;
			StartCoroutine (loadScene.executeStart());
        } else if (BBStaticData.sceneToLoad == Heli3DGameSceneName) {
            if (useWebUrl) {
                loadScene.useWeb = true;
                loadScene.webUrl = Heli3DGameWebURl;
            }
            loadScene.sceneAssetBundle = Heli3DGameBundleName;
            loadScene.sceneName = Heli3DGameSceneName;
            StartCoroutine (loadScene.executeStart());
        } else if (BBStaticData.sceneToLoad == ZonbiDungeonSceneName) {
            if (useWebUrl) {
                loadScene.useWeb = true;
                loadScene.webUrl = ZonbiDungeonWebURl;
            }
            loadScene.sceneAssetBundle = ZonbiDungeonBundleName;
            loadScene.sceneName = ZonbiDungeonSceneName;
            StartCoroutine (loadScene.executeStart());
        } else if (BBStaticData.sceneToLoad == PlayCarRaceSceneName) {
            if (useWebUrl) {
                loadScene.useWeb = true;
                loadScene.webUrl = PlayCarRaceWebURl;
            }
            loadScene.sceneAssetBundle = PlayCarRaceBundleName;
            loadScene.sceneName = PlayCarRaceSceneName;
            StartCoroutine (loadScene.executeStart());
        } else if (BBStaticData.sceneToLoad == FPSScene0SceneName) {
            if (useWebUrl) {
                loadScene.useWeb = true;
                loadScene.webUrl = FPSScene0WebURl;
            }
            loadScene.sceneAssetBundle = FPSScene0BundleName;
            loadScene.sceneName = FPSScene0SceneName;
            StartCoroutine (loadScene.executeStart());
        } else if (BBStaticData.sceneToLoad == NewDesertSceneName) {
            if (useWebUrl) {
                loadScene.useWeb = true;
                loadScene.webUrl = NewDesertWebURl;
            }
            loadScene.sceneAssetBundle = NewDesertBundleName;
            loadScene.sceneName = NewDesertSceneName;
            StartCoroutine (loadScene.executeStart());
        } else if (BBStaticData.sceneToLoad == NewIsleAutumnSceneName) {
            if (useWebUrl) {
                loadScene.useWeb = true;
                loadScene.webUrl = NewIsleAutumnWebURl;
            }
            loadScene.sceneAssetBundle = NewIsleAutumnBundleName;
            loadScene.sceneName = NewIsleAutumnSceneName;
            StartCoroutine(loadScene.executeStart());
        } else if (BBStaticData.sceneToLoad == RaceShareRecordingSceneName) {
            if (useWebUrl) {
                loadScene.useWeb = true;
                loadScene.webUrl = RaceShareRecordingWebURl;
            }
            loadScene.sceneAssetBundle = RaceShareRecordingBundleName;
            loadScene.sceneName = RaceShareRecordingSceneName;
            StartCoroutine(loadScene.executeStart());
        }
        else {
			// A name that matches no field falls through to a direct build load. The slider is
			// shown as full because nothing is downloaded.
			downloadSlider.value = 1.0f;
			// Clearing the flag keeps Update from replacing the full slider with the bundle
			// manager's progress value.
			useWebUrl = false;
			Application.LoadLevelAsync (BBStaticData.sceneToLoad);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Only reads the progress value while a web download may be running. Otherwise the slider
		// keeps whatever Start left it at.
		if (useWebUrl) {
			downloadSlider.value = AssetBundles.AssetBundleManager.downLoadProgress;
			// Turns the 0 to 1 slider value into a percentage with two decimals, for example
			// 0.45678 gives 45.678 and is shown as "45.68 %".
			downloadValue.text = (downloadSlider.value * 100).ToString ("F2") + " %";
		}
	}
}
