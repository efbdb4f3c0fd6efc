using UnityEngine;
using UnityEngine.UI;




#if UNITY_EDITOR
using UnityEditor;
using UnityEditor.Callbacks;

#endif


public class BBShareTheGameController : MonoBehaviour 
{
    public enum ShareStore { GPlay, macStore, webGl ,IOS};

    public ShareStore shareStore;
	public GameObject ButtonShareWhatsApp;

    public GameObject mainMenuPanel;

    string GPlayUrl = @"https://play.google.com/store/apps/details?id=ANDROID_PACKAGE_ID";
    string MacStoreUrl = @"https://itunes.apple.com/us/app/game-maker-social-playing/idMAC_APP_STORE_ID?ls=1&mt=8";
    string WebGLUrl = @"http://www.gamehost.example/Gamemaker/";
    string IOSUrl = "https://itunes.apple.com/us/app/game-maker-social-playing/idIOS_APP_STORE_ID?ls=1&mt=8";

    string eMailSubject = " Game Maker Social Playing App ";
    string bodyprefix = " Create and share your own game using Game Maker : ";

    string currentStoreUrl = string.Empty;

    // Use this for initialization
    void Awake () 
	{	
	
	}


    // Use this for initialization
    void Start () 
    {
        switch (shareStore)
        {
            case ShareStore.GPlay: currentStoreUrl = GPlayUrl; break;
            case ShareStore.macStore: currentStoreUrl = MacStoreUrl; break;
            case ShareStore.webGl: currentStoreUrl = WebGLUrl; break;
            case ShareStore.IOS: currentStoreUrl = IOSUrl; break;

        }
    }
	
	// Update is called once per frame
	void Update () 
	{

	}


	private void gotButtonCommand(GameObject _go)
    {
		switch (_go.name)
		{
            case "ButtonShareEMail":
                BBSendWU.SendEmail(string.Empty, eMailSubject , bodyprefix + currentStoreUrl);
                break;
            case "ButtonShareClose":
                gameObject.SetActive(false);
                mainMenuPanel.SetActive(true);
                break;
			case "ButtonShareWhatsApp":
				BBSendWU.sendWAMessage(eMailSubject, bodyprefix + currentStoreUrl);
				break;
		}
    }
}
