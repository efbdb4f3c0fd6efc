/*
 * The ghost race's levels menu (scene "LevelsMainMenu"). A level button ("ButtonLevel_<n>") sets
 * the level the race scene builds and goes there through the loading scene. Each level button's
 * "TextLevelDone" shows the place of the player's last valid finish on that level, from the keys
 * the race writes ("levelDone_<n>", "levelDonePosition_<n>").
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace galladex.raceShare
{
	public class LevelsMenuController : MonoBehaviour
	{
		public GameObject[] levelButtons;

		void Start()
		{
			for (int a = 0; a < levelButtons.Length; a++) {
				string level = (a + 1).ToString();
				Text done = levelButtons[a].transform.Find("TextLevelDone").GetComponent<Text>();
				done.text = PlayerPrefs.GetInt("levelDone_" + level) == 1 ? "Done : " + PlayerPrefs.GetInt("levelDonePosition_" + level) + "°" : string.Empty;
			}
		}

		void gotButtonClick(GameObject _go)
		{
			if (_go.name == "ButtonMainMenu") {
				SceneManager.LoadScene(0);
				return;
			}
			CommonData.raceLevelToPlay = int.Parse(_go.name.Substring("ButtonLevel_".Length)) - 1;
			BBStaticData.sceneToLoad = "RaceShareRecording";
			SceneManager.LoadScene("loading");
		}
	}
}
