/*
 * Handles menu buttons by the clicked object's name: one returns the player to the main menu
 * through a loading scene, and the tutorial buttons each open a video page in the system browser.
 */
using UnityEngine;

public class BBGenericController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}


	void gotButtonClick(GameObject _go)
	{
		// Names must match exactly; any other object falls through and nothing happens.
		switch (_go.name) {						
			case "ButtonMainMenu":
				// Static fields survive a scene change, so the target is stored before the loading
				// scene is requested.
				BBStaticData.sceneToLoad = "MainMenu";
				Application.LoadLevel("loading");	
			break;
		}
	}
	

	void gotTutorialLinkClick(GameObject _go)
	{
		switch (_go.name) {						

			case "ButtonViewTutorialCarRace":
				Application.OpenURL("https://www.youtube.com/watch?v=hsZ4ff9UJRY");		
			break;

			case "ButtonViewTutorialFlappy":
				Application.OpenURL("https://www.youtube.com/watch?v=AnkS5lPrrLw");
			break;

			case "ButtonViewTutorialFPSShooter":
				Application.OpenURL("https://www.youtube.com/watch?v=unrSDwZ-R-4");			
			break;

			case "ButtonViewTutorialToyWar":
				Application.OpenURL("https://www.youtube.com/watch?v=FK8xR2-Xvfs");			
			break;
			
			case "ButtonViewTutorialBean":
				Application.OpenURL("https://www.youtube.com/watch?v=dYU9aGLock0");			
			break;
			
			case "ButtonViewTutorialHeli":
				Application.OpenURL("https://www.youtube.com/watch?v=8cscbvJfW2A");			
			break;
			
			case "ButtonViewTutorialZombiTutorial":
				Application.OpenURL("https://www.youtube.com/watch?v=N2veKn-J7UU");			
			break;
		}
	}
}
