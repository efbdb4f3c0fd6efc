/*
 * Hides the timed info panel when handed the object named "ButtonCloseWebTimedInfoMessage"; any
 * other name is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class BBUIButtMessageSelfReceiver : MonoBehaviour 
{
	public GameObject WebTimedInfoMessagePanel;

	void gotSelfButtReceiver(GameObject _go)
	{
		switch (_go.name) {
		case "ButtonCloseWebTimedInfoMessage":
			WebTimedInfoMessagePanel.SetActive (false);
			break;
		}
	}
}
