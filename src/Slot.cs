/*
 * Drop target that takes the dragged piece as its child, but only while it has no child of its
 * own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour, IDropHandler {
	
	/// <summary>
	/// Takes the first child, or null when empty.
	/// </summary>
	public GameObject item
	{
		get
		{
			if (transform.childCount > 0)
			{
                
				return transform.GetChild(0).gameObject; 


			}
			else 
			{
                return null;
			}
		}
        

	}

	public void OnDrop(PointerEventData eventData)
	{

		// The empty check keeps a slot to one piece at most.
		if (!item && BBDragHandler.itemBeingDragged != null) {
			BBDragHandler.itemBeingDragged.transform.SetParent (transform);
			Debug.Log ("onDrop...............################## item : " + item.name);
		}

	}
}
