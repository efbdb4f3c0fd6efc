/*
 * Lets a UI piece be dragged with the pointer and then checks where it landed. On drag start the
 * piece is pulled out of its parent and stops blocking raycasts, so a Slot under the pointer can
 * take it through the shared itemBeingDragged. On drag end, bean-mode scenes check the piece's row
 * markers against the new parent's name and may pass spawn settings to the controller. Other
 * scenes add a number label to the piece and count drops so the controller can be told to enable
 * game creation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BBDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	
    /// <summary>
    /// Shared with Slot.OnDrop, which reparents whatever this points to. It is set in OnBeginDrag
    /// and cleared in OnEndDrag.
    /// </summary>
    public static GameObject itemBeingDragged;
    private Vector3 startPosition;
    private Transform startParent;
    #region IEndDragHandler implementation
	private PinchZoom _pinchZoom;

	public bool isBeanGame = false;

	/// <summary>
	/// Bean mode is chosen only from the active scene's name, before Start runs.
	/// </summary>
	void Awake(){

		if (SceneManager.GetActiveScene ().name.Contains ("BBBean")) {

			isBeanGame = true;

        }
	}

	void Start(){

		GameObject go = GameObject.Find ("CanvasDevelop");
		if (go) {

			_pinchZoom = go.GetComponent<PinchZoom> ();

        }
	}

    /// <summary>
    /// This runs after any Slot.OnDrop, so the parent here already shows whether a slot accepted
    /// the piece.
    /// </summary>
    public void OnEndDrag (PointerEventData eventData)
	{
		
		itemBeingDragged = null;

		// Raycasts were off during the drag so drops reach the slot underneath. They must come
		// back on or the piece can't be grabbed again.
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		
		// The parent matches the drag-start parent when the piece was dropped back onto its own
		// slot, so it snaps to the recorded position.
		if (transform.parent == startParent)			
		{
			transform.position = startPosition;
		}
		else
		{
			
			Debug.Log ("OnEndDrag : " + gameObject.name);

			if (isBeanGame) {

				// START 

				// for parts in #M# line
				if (transform.parent.name.Contains ("Slot (")) {
					
					return;

				}

				if (gameObject.name.Contains ("#M#")) {
					
					if (!transform.parent.name.Contains ("#1#")) {

                        GameObject.FindGameObjectWithTag ("GameController").SendMessage 
						                           ("showmessagesPanel", "Wrong Place, Middle Component Must Stay In Middle Line...",
						                            SendMessageOptions.DontRequireReceiver);
                    }
                    
                }

				if (gameObject.name.Contains ("#D#")) {

					if (!transform.parent.name.Contains ("#0#")) {

						GameObject.FindGameObjectWithTag ("GameController").SendMessage 
						                               ("showmessagesPanel", "Wrong Place, Botton Component Must Stay In Botton Line...",
						                                SendMessageOptions.DontRequireReceiver);

					}

				}

				if (gameObject.name.Contains ("#SPAWN#")) {

					if(transform.parent.name.Contains ("#2#")) {

						// Takes the text between the last pair of parentheses. For a parent named
						// "X#2#(7)", idx_1=4, idx_2=6, len=2, and Substring(5,1) gives "7".
						int idx_1 = transform.parent.name.LastIndexOf ('(');
						int idx_2 = transform.parent.name.LastIndexOf (')');
						int len = idx_2 - idx_1;

						string _val = transform.parent.name.Substring(idx_1 + 1, len - 1);
						Debug.Log ("idx_1 : " + idx_1 + " idx_2 : " + idx_2 + " lenght : " + len + " _val : " + _val);

						// For a name like "a#SPAWN#b#c#d#e", index 5 is "e". Fewer than six
						// '#'-separated parts would throw here.
						string[] nameParts = gameObject.name.Split('#');
						string[] spawnSetting = new string[3] {nameParts [5], _val, GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBBeanGameController>().currentLevelId.ToString()  };
						GameObject.FindGameObjectWithTag ("GameController").GetComponent<BBBeanGameController> ().gotCurrentSpawnObjectSetting (spawnSetting);
                    
					} else {
						
						GameObject.FindGameObjectWithTag ("GameController").SendMessage 
						                               ("showmessagesPanel", "Wrong Place, Top Component Must Stay In Top Line...",
						                                SendMessageOptions.DontRequireReceiver);

					}
					
				}

				// END

			} else {

				// START

				if (gameObject.name.Contains ("starting")) {

					Text existingLabel = gameObject.GetComponentInChildren<Text> ();

					// A label is added only if none exists, so dropping the same piece again
					// doesn't renumber it.
					if (existingLabel == null) {

						GameObject label = Instantiate (Resources.Load ("textOnTrackPart")) as GameObject;
						label.GetComponent<Text>().text = "0";
                        label.transform.parent = this.transform;
                        label.transform.localPosition = Vector3.zero;
                        label.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }

					return;
				}

				if (gameObject.name.Contains ("new")) {

					Text existingLabel = gameObject.GetComponentInChildren<Text> ();

					if (existingLabel == null) {

						GameObject label = Instantiate (Resources.Load ("textOnTrackPart")) as GameObject;
						// This is a shared running counter, so each new part gets the next number.
						// If it holds 3, the label reads "4".
						BBStaticData.progressiveTrackRoad += 1;
						label.GetComponent<Text>().text = BBStaticData.progressiveTrackRoad.ToString();
                        label.transform.parent = this.transform;
                        label.transform.localPosition = Vector3.zero;
                        label.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

					}

				}

				// END

				// CHECK FOR ENABLING CREATE GAME BUTTON

				if (BBStaticData.tempNumberOfDraggedParts > 5) {

                    // The counter goes up on each drop that isn't a "starting" part. Starting from
                    // 0, drops one to six raise it to 6, and the seventh drop sends the message
                    // and resets it.
                    GameObject.FindGameObjectWithTag("GameController").SendMessage ("gotPartsForCreateGame", SendMessageOptions.DontRequireReceiver);
                    BBStaticData.tempNumberOfDraggedParts = 0;

                } else {

					BBStaticData.tempNumberOfDraggedParts += 1;
                    
                }

			}

		}

	}

    #endregion

    #region IDragHandler implementation

    /// <summary>
    /// Outside bean mode the piece follows the pointer only if a PinchZoom was found in Start.
    /// </summary>
    public void OnDrag (PointerEventData eventData)
	{
		
		if (isBeanGame) {

			transform.position = Input.mousePosition;

		} else if(_pinchZoom){
			
			transform.position = Input.mousePosition;

		}
	}

	#endregion

	#region IBeginDragHandler implementation

    public void OnBeginDrag (PointerEventData eventData)
	{
		
		itemBeingDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;

        // Moving the piece under the root empties its slot, because Slot.item counts children.
        itemBeingDragged.transform.parent = transform.root;

        GetComponent<CanvasGroup>().blocksRaycasts = false;
        
	}

	#endregion
    
}
