/*
 * Shows this panel only until the key newFeatureShowDone3 has been stored, which Awake does on
 * first display. The go button puts newFeatureSceneName in BBStaticData.sceneToLoad and loads the
 * loading scene.
 */
using UnityEngine;

public class BBNewFeaturePanelController : MonoBehaviour
{
    public string newFeatureSceneName = "umaScene";

    void Awake()
    {

        if (PlayerPrefs.HasKey("newFeatureShowDone"))
        {
            PlayerPrefs.DeleteKey("newFeatureShowDone");
        }



        if (PlayerPrefs.HasKey("newFeatureShowDone3"))
        {
            Destroy(gameObject);
        }
        else
        {
            PlayerPrefs.SetInt("newFeatureShowDone3", 1);
        }
    }

    public void gotGoToNewFeatureButton()
    {
        BBStaticData.sceneToLoad = newFeatureSceneName;
        Application.LoadLevel("loading");
    }

    public void gotCloseNewFeatureButton()
    {
        Destroy(gameObject);
    }
}
