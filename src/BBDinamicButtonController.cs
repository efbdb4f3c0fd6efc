/*
 * Relays clicks on gallery image buttons to the panels that own the images, passing the path or
 * label text through SendMessage. The buttonOn mode decides whether zoom and save act, and only
 * ThumbinailView does anything.
 */
using UnityEngine;
using UnityEngine.UI;
using Ionic.Zip;

public class BBDinamicButtonController : MonoBehaviour {



	public enum ButtonOn
	{
		ThumbinailView,
		MacView,
		IOSView
	}
	public ButtonOn buttonOn;
	public Text imageLinkZoom;
	public Text imageLinkSave;
	public Text textOnMacView;



	public void gotClickOnSave(GameObject _go)
	{
		switch (buttonOn) {
		case ButtonOn.ThumbinailView:
			string imagePath = imageLinkSave.text;
				// GameObject.Find matches active objects by name; if the panel is missing or
				// inactive, handle is null and SendMessage throws.
				GameObject handle = GameObject.Find ("PanelScrollItemsTumbinalView");
				handle.SendMessage ("gotSaveClicked", imagePath, SendMessageOptions.DontRequireReceiver);
			
			
			break;
		case ButtonOn.MacView:
			
			break;
		}
	}



	public void gotClickOnZoom(GameObject _go)
	{
		switch (buttonOn) {
		case ButtonOn.ThumbinailView:
				string imagePath = imageLinkZoom.text;
				GameObject handle = GameObject.Find ("PanelScrollItemsTumbinalView");
				handle.SendMessage ("gotTumbClicked", imagePath, SendMessageOptions.DontRequireReceiver);


			break;
		case ButtonOn.MacView:

			break;
		}

	}


	public void gotButtonDeleteOnMacView(GameObject _go)
	{
		// Whichever of the two panels is active receives the text.
		GameObject iphonePanel = GameObject.Find ("PanelSaveImagesIPHONE");
		if (iphonePanel)
		iphonePanel.SendMessage ("gotDeleteImageButton", textOnMacView.text, SendMessageOptions.DontRequireReceiver);

		GameObject macPanel = GameObject.Find ("PanelSaveImagesMac");
		if (macPanel)
		macPanel.SendMessage ("gotDeleteImageButton", textOnMacView.text, SendMessageOptions.DontRequireReceiver);
	}
}
