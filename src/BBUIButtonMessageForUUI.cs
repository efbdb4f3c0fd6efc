/*
 * Sits on a UI button: a click sends, by SendMessage, the method named in methodToCall to the
 * receiver, with the clicked button's GameObject as argument. The receiver is toSendGameObject, or,
 * when wantAutoFind is set, the object tagged GameController. A disabled component sends nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BBUIButtonMessageForUUI : MonoBehaviour, IPointerClickHandler
{
	public GameObject toSendGameObject;
	public bool wantAutoFind = false;
	public string methodToCall = "gotButtonClick";

	public void OnPointerClick(PointerEventData eventData)
	{
		if (!enabled) {
			return;
		}
		GameObject receiver = wantAutoFind ? GameObject.FindGameObjectWithTag("GameController") : toSendGameObject;
		if (receiver == null) {
			Debug.LogError("BBUIButtonMessageForUUI : no receiver for " + gameObject.name);
			return;
		}
		receiver.SendMessage(methodToCall, gameObject);
	}
}
