/*
 * The track editor's "create game" data: its save button (ButtonSaveData, made active once enough
 * parts were dropped) builds the laid track and saves it as a new track, under the next free id,
 * through the controller's _popolateTrack(button).
 */
using UnityEngine;

public class BBCreateGameData : MonoBehaviour
{
	public Vector2[] playersCardsList = new Vector2[0];

	public void saveData()
	{
		GameObject.FindGameObjectWithTag("GameController").SendMessage("_popolateTrack", GameObject.Find("ButtonSaveData"));
	}
}
