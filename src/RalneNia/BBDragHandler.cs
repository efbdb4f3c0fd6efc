/*
 * Lets a UI piece be dragged onto a board slot and, on drop, opens the settings prompt for its
 * kind. OnBeginDrag saves the start slot and position, lifts the piece to the canvas root and
 * stops it blocking raycasts. OnDrag keeps the piece under the pointer. OnEndDrag reads the kind
 * from the sprite name and prompts through the GameController, then restores raycasts and snaps
 * the piece back if it ended in its start slot. The static itemBeingDragged tells drop targets
 * which piece is in flight.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace RalneNia
{
	public class BBDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{

		#region Public Properties

		/// <summary>
		/// Set by OnBeginDrag and cleared by OnEndDrag; it is static, so one shared value covers
		/// all pieces.
		/// </summary>
		public static GameObject itemBeingDragged;

		#endregion


		#region Private Properties

		/// <summary>
		/// Start position and parent, restored by OnEndDrag when no other slot keeps the piece.
		/// </summary>
		private Vector3 startPosition;

		private Transform startParent;

		#endregion


		#region Monobihaviour

		void Start ()
		{
		
		}

		#endregion


		#region IEndDragHandler implementation

		public void OnEndDrag (PointerEventData eventData)
		{
			Debug.Log ("........ OnEndDrag......eventData.pointerDrag........ : " + eventData.pointerDrag.name);
			Debug.Log ("........ OnEndDrag......eventData.pointerEnter........ : " + (eventData.pointerEnter ? eventData.pointerEnter.name : "nothing"));
			Debug.Log ("........ OnEndDrag.............. transform.parent.name : " + transform.parent.name + " transform : " + transform.name + " transform sprite name : " + transform.GetComponent<Image> ().sprite.name);
		
			// The sprite name holds '#'-separated fields: field 1 is the kind, and field 5 is
			// checked for static pieces. A name like a#static#b#c#d#1 gives [1]="static" and
			// [5]="1".
			string[] spriteNameArray = transform.GetComponent<Image> ().sprite.name.Split ('#');

			if (transform.parent == transform.root) {
				// No slot took the piece, so it is still under the root where OnBeginDrag put it. It
				// goes back to its slot and snaps back below, with no settings prompt.
				transform.SetParent (startParent);
			} else if (spriteNameArray [1] == "static" && spriteNameArray [5] == "1") {
				// Each prompt branch opens its panel and stores the slot number on the
				// GameController. It then raises the panel with SetAsLastSibling so it draws above
				// its siblings.
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().panelAskForWantDestructible.SetActive (true);
				// For a parent named Slot (7), the text between the parentheses is 7; int.Parse
				// throws if that text is not a whole number.
				string destructibleParsetId = BBStaticData.getValueBetweenChar ('(', ')', transform.parent.name);
				Debug.Log ("getValueBetweenChar : " + destructibleParsetId);
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().waitingForIDDestructible = int.Parse (destructibleParsetId);
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().panelAskForWantDestructible.transform.SetAsLastSibling ();

			} else if (spriteNameArray [1] == "enemyTank") {
			
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().PanelAskForEnemyTankSettings.SetActive (true);
				string enemySlot = BBStaticData.getValueBetweenChar ('(', ')', transform.parent.name);
				Debug.Log ("getValueBetweenChar : " + enemySlot);
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().waitingForEnemyTrukSettings = int.Parse (enemySlot);
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().PanelAskForEnemyTankSettings.transform.SetAsLastSibling ();
			} else if (spriteNameArray [1] == "heliPlayer") {
			
				// Counts board pieces whose sprite name contains Player, this one too if it is
				// under PaneltableGameRoot; when there is more than one, only the error message
				// shows.
				int heliUsedSlotCount = 0;
				BBDragHandler[] allDragHandlers = GameObject.Find ("PaneltableGameRoot").GetComponentsInChildren<BBDragHandler> ();
				foreach (var item in allDragHandlers) {
					if (item.gameObject.GetComponent<Image> ().sprite.name.Contains ("Player")) {
						heliUsedSlotCount++;
					}
				}
				if (heliUsedSlotCount > 1) {
					GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().showPanelMessage ("Error Max One Player Allowd, Please remove...");
				
				} else if (transform.parent.name.Contains ("Slot (")) {
					// On a parent whose name contains "Slot (", Player pieces in
					// PanelPlayerAndEnemiesPartsRoot are enabled at full opacity, and board texts
					// named playerHelisetting are destroyed.
					BBDragHandler[] allDragHandlersOnRight = GameObject.Find ("PanelPlayerAndEnemiesPartsRoot").GetComponentsInChildren<BBDragHandler> ();
					foreach (var item in allDragHandlersOnRight) {
						if (item.gameObject.GetComponent<Image> ().sprite.name.Contains ("Player")) {
							item.enabled = true;
							item.gameObject.GetComponent<CanvasGroup> ().alpha = 1f;
						}

						Text[] allTextSettingsOnRight = GameObject.Find ("PaneltableGameRoot").GetComponentsInChildren<Text> ();
						foreach (var gf in allTextSettingsOnRight) {
							if (gf.gameObject.name == "playerHelisetting") {
								Destroy (gf.gameObject);
							}
						}

					}
				
				} else {
				
					// On any other parent, those Player pieces are disabled, which stops their
					// drag events, and dimmed to half opacity before the prompt opens.
					BBDragHandler[] allDragHandlersOnRight = GameObject.Find ("PanelPlayerAndEnemiesPartsRoot").GetComponentsInChildren<BBDragHandler> ();
					foreach (var item in allDragHandlersOnRight) {
						if (item.gameObject.GetComponent<Image> ().sprite.name.Contains ("Player")) {
							item.enabled = false;
							item.gameObject.GetComponent<CanvasGroup> ().alpha = 0.5f;
						}
					}

					GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().PanelAskForHeliPlayerSettings.SetActive (true);
					string playerHeli = BBStaticData.getValueBetweenChar ('(', ')', transform.parent.name);
					Debug.Log ("getValueBetweenChar : " + playerHeli);
					GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().waitingForHeliPlayerSettings = int.Parse (playerHeli);
					GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().PanelAskForHeliPlayerSettings.transform.SetAsLastSibling ();
				}
			} else if (spriteNameArray [1] == "enemyHeli") {
			
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().PanelAskForEnemyHeliSettings.SetActive (true);
				string heliSlot = BBStaticData.getValueBetweenChar ('(', ')', transform.parent.name);
				Debug.Log ("getValueBetweenChar : " + heliSlot);
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().waitingForEnemyHeliSettings = int.Parse (heliSlot);
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().PanelAskForEnemyHeliSettings.transform.SetAsLastSibling ();

			} else if (spriteNameArray [1] == "enemyturret") {
			
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().PanelAskForEnemyTurretSettings.SetActive (true);
				string turretSlot = BBStaticData.getValueBetweenChar ('(', ')', transform.parent.name);
				Debug.Log ("getValueBetweenChar : " + turretSlot);
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().waitingForEnemyTurretSettings = int.Parse (turretSlot);
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBGameController> ().PanelAskForEnemyTurretSettings.transform.SetAsLastSibling ();
			}


			// Clears this static and the one on the global-namespace BBDragHandler together.
			itemBeingDragged = global::BBDragHandler.itemBeingDragged = null;

			// Undoes the change OnBeginDrag made, so the piece can be picked up again.
			GetComponent<CanvasGroup> ().blocksRaycasts = true;

			// The parent equals startParent when the piece went back to its own slot, dropped there
			// or taken by no slot, so it snaps back. Otherwise it stays in the slot that took it.
			if (transform.parent == startParent) {
				transform.position = startPosition;
			}


		}

		#endregion

		#region IDragHandler implementation

		public void OnDrag (PointerEventData eventData)
		{
			// Input.mousePosition is in screen pixels, which matches the piece's position when its
			// canvas renders as a screen space overlay.
			transform.position = Input.mousePosition;
		}

		#endregion

		#region IBeginDragHandler implementation

		public void OnBeginDrag (PointerEventData eventData)
		{
			// The board's slots (the global Slot) take the global handler's piece.
			itemBeingDragged = global::BBDragHandler.itemBeingDragged = gameObject;

			startPosition = transform.position;
			startParent = transform.parent;
		
			// As the root's last child, the piece draws above the other panels; OnEndDrag then
			// reads the parent to learn whether a slot took it.
			itemBeingDragged.transform.SetParent (transform.root);
		
			Debug.Log ("........ OnBeginDrag.............. : " + startParent.gameObject.GetInstanceID ());
		
			// The pointer now sees through the piece, so a drop lands on the slot beneath rather
			// than on the piece.
			GetComponent<CanvasGroup> ().blocksRaycasts = false;
		}

		#endregion

	}

}
