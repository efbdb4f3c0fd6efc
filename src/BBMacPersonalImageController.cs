/*
 * Drives a menu panel for personal pictures. Button handlers pick and resize a picture through a
 * bundle dialog coroutine, preview it, and save it as a PNG named from the player nickname and the
 * dropdown slot. An ES2 list, keyed by nickname plus "_listOfPersonalImages", indexes the saved
 * entries as "tmpPersonalImage#slot". Showing, saving and deleting all read or rewrite that list.
 * The picked texture is held in a field between the pick handler and the save button, so saving
 * must follow a successful pick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BBMacPersonalImageController : MonoBehaviour
{
	public GameObject panelScrollDataRoot;
	public GameObject panelmainMenu;
	public GameObject PanelSelectPersonalImageID;
	public Dropdown DropdownPersonalImgID;
	public Text TextAlert;
	private BBMacBundleAccess _BBMacBundleAccess;
	public Vector2 imageSize;
	public RawImage RawImageZoomed;
	private Texture2D currentSavedPersonalImage;

	void Start()
	{
		// Needs an object named "_MACOpenDialog" carrying BBMacBundleAccess in the scene; if it is
		// absent, GetComponent is called on null and throws.
		_BBMacBundleAccess = GameObject.Find("_MACOpenDialog").GetComponent<BBMacBundleAccess>();
	}

	/// <summary>
	/// Dispatches on the clicked button's name, and names it does not list do nothing. It clears
	/// the alert first so an earlier error does not linger.
	/// </summary>
	void getPictures(GameObject _go)
	{
		TextAlert.text = string.Empty;
		switch (_go.name)
		{
			case "ButtonLoadDataPaneldAllGamesView":

				// The dialog opens here, and the coroutine waits for its pick.
				_BBMacBundleAccess.requestOpenFileDialogAndSaveAndResize(this.imageSize.x, this.imageSize.y);
				StartCoroutine(
					BBMacBundleController.openFileDialogToSaveAndResize(this.imageSize.x, this.imageSize.y, value =>
					{
						// A null texture from the dialog is reported as the 1MB size error.
						// Otherwise the slot panel opens with the texture previewed and kept for
						// the save button.
						if (value != null)
						{
							PanelSelectPersonalImageID.SetActive(true);
							RawImageZoomed.texture = value;
							currentSavedPersonalImage = value;
						}
						else
						{
							TextAlert.text = "[ERROR] File Too Big Max 1MB";
						}
					})
					);

				// Rows tagged scrollViewItem are destroyed right after the dialog coroutine
				// starts, not when it finishes.
				GameObject[] goLisDeleteItem = GameObject.FindGameObjectsWithTag("scrollViewItem");
				foreach (GameObject go in goLisDeleteItem)
				{
					if (go.transform.parent == panelScrollDataRoot.transform) Destroy(go.transform.Find("ImagePicture").GetComponent<RawImage>().texture);
					Destroy(go);
				}
				break;
			case "ButtonClosePaneldAllGamesView":
				GameObject[] goLisDeleteItemOnClose = GameObject.FindGameObjectsWithTag("scrollViewItem");
				foreach (GameObject go in goLisDeleteItemOnClose)
				{
					if (go.transform.parent == panelScrollDataRoot.transform) Destroy(go.transform.Find("ImagePicture").GetComponent<RawImage>().texture);
					Destroy(go);
				}
				panelmainMenu.SetActive(true);
				this.gameObject.SetActive(false);
				break;
			case "ButtonShowSavedImages":
				GameObject[] goLisDeleteItemOnShow = GameObject.FindGameObjectsWithTag("scrollViewItem");
				foreach (GameObject go in goLisDeleteItemOnShow)
				{
					if (go.transform.parent == panelScrollDataRoot.transform) Destroy(go.transform.Find("ImagePicture").GetComponent<RawImage>().texture);
					Destroy(go);
				}
				StartCoroutine(showSavedPersonalImages());
				break;
		}
	}
	/// <summary>
	/// With nickname P and dropdown value 2, the list entry is "tmpPersonalImage#2" and the file is
	/// "P#PersImgId#tmpPersonalImage#2.png". Substring(1) drops the leading slash.
	/// </summary>
	void savePersonalImage(Texture2D imageTex)
	{
		//save personal image to
		//playerName#PersImgId#tmpPersonalImage#idxDropdown.png

		string varNameList = "/tmpPersonalImage".Substring(1)
		+ "#"
		+ DropdownPersonalImgID.value;

		string varPath = PlayerPrefs.GetString("PlayerNickName")
		+ "#" + "PersImgId"
		+ "#" + "/tmpPersonalImage".Substring(1)
		+ "#" + DropdownPersonalImgID.value;

		var tmpList = new List<string>();
		string fileListname = PlayerPrefs.GetString("PlayerNickName") + "_listOfPersonalImages";
		if (ES2.Exists(fileListname))
		{
			tmpList = ES2.LoadList<string>(fileListname);

			// Saving again to a used slot removes the old entry and appends it anew, so each slot
			// is listed once and the newest save moves to the end. The PNG path for that slot
			// stays the same.
			if (tmpList.Contains(varNameList))
			{ //there's same idx value
				/*Remove Item*/
				int itemIDX = tmpList.IndexOf(varNameList);
				tmpList.RemoveAt(itemIDX);
			}
			tmpList.Add(varNameList);
		}
		else
		{
			tmpList.Add(varNameList);
		}
		ES2.Save(tmpList, fileListname);

		ES2.SaveImage(imageTex, varPath + ".png");
	}

	/// <summary>
	/// Only "ButtonSavePersonalImage" acts: it saves the held texture and hides the slot panel.
	/// </summary>
	void gotSavePersonalPicturesButton(GameObject _go)
	{
		switch (_go.name)
		{
			case "ButtonSavePersonalImage":
				savePersonalImage(currentSavedPersonalImage);
				PanelSelectPersonalImageID.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Instantiates the "ItemPictureViewOnMac" prefab under the scroll root. With data, it loads
	/// the PNG and labels the row with its ID. It also writes the full path into the delete
	/// button's text, which is what gotDeleteImageButton later receives. Without data, it hides the
	/// picture and the delete button.
	/// </summary>
	IEnumerator addPictureItem(string picturePath, string idx, bool haveData)
	{
		if (haveData)
		{ //Have Data
			GameObject goPicture = Resources.Load("ItemPictureViewOnMac") as GameObject;
			GameObject panData = panelScrollDataRoot;
			Texture2D pictureTexture = ES2.LoadImage(picturePath);
			GameObject goIns = Instantiate(goPicture);
			goIns.transform.SetParent(panData.transform, false);
			goIns.transform.Find("ImagePicture").GetComponent<RawImage>().texture = pictureTexture;
			goIns.transform.Find("TextOnPanel").GetComponent<Text>().text = "Your Code ID : " + idx;
			goIns.transform.Find("ButtonDelete/TextOnButtonDelete").GetComponent<Text>().text = picturePath;
		}
		else
		{ //No Data Found
			GameObject goPicture = Resources.Load("ItemPictureViewOnMac") as GameObject;
			GameObject panData = panelScrollDataRoot;
			GameObject goIns = Instantiate(goPicture);
			goIns.transform.SetParent(panData.transform, false);
			goIns.transform.Find("ImagePicture").GetComponent<RawImage>().enabled = false;
			goIns.transform.Find("TextOnPanel").GetComponent<Text>().text = "No Data Found...";
			goIns.transform.Find("ButtonDelete").gameObject.SetActive(false);
		}

		yield break;
	}
	IEnumerator showSavedPersonalImages()
	{
		var tmpList = new List<string>();
		string fileListname = PlayerPrefs.GetString("PlayerNickName") + "_listOfPersonalImages";
		if (ES2.Exists(fileListname))
		{
			tmpList = ES2.LoadList<string>(fileListname);
			if (tmpList.Count > 0)
			{
				for (int i = 0; i < tmpList.Count; i++)
				{
					// Splitting "tmpPersonalImage#2" gives entryParts[1] = "2", which rebuilds the
					// same path savePersonalImage wrote. Rows are started without yielding, so
					// they are all added in this frame.
					string[] entryParts = tmpList[i].Split('#');
					string linkToUse = PlayerPrefs.GetString("PlayerNickName")
					+ "#" + "PersImgId"
					+ "#" + "tmpPersonalImage"
					+ "#" + entryParts[1]
					+ ".png";

					//Debug
					Debug.Log("link : " + linkToUse);
					//Debug
					StartCoroutine(addPictureItem(linkToUse, entryParts[1], true)); //true for have data
				}
			}
			else
			{
				//No Data Found				
				yield return StartCoroutine(addPictureItem(null, "0", false)); //false for 0 Data
			}
		}
		else
		{
			//No Data Found			
			yield return StartCoroutine(addPictureItem(null, "0", false)); //false for 0 Data
		}
	}
	void gotDeleteImageButton(string linkToDelete)
	{
		var tmpList = new List<string>();
		string fileListname = PlayerPrefs.GetString("PlayerNickName") + "_listOfPersonalImages";
		if (ES2.Exists(fileListname))
		{
			tmpList = ES2.LoadList<string>(fileListname);

			foreach (string _st in tmpList)
			{
				Debug.Log("tmpList : " + _st);
			}

			// The path "P#PersImgId#tmpPersonalImage#2.png" gives linkParts[2] "tmpPersonalImage"
			// and linkParts[3] "2.png", trimmed to "2". Together they form "tmpPersonalImage#2",
			// the list entry format.
			string[] linkParts = linkToDelete.Split('#');
			string[] slotAndExtension = linkParts[3].Split('.');
			string toFindSingle = linkParts[2] + "#" + slotAndExtension[0];

			//Debug
			Debug.Log("toFindSingle : " + toFindSingle);
			//Debug

			int itemIDX = tmpList.IndexOf(toFindSingle);
			tmpList.RemoveAt(itemIDX);

			ES2.Delete(linkToDelete);

			//Save
			ES2.Save(tmpList, fileListname);

			// Old rows are cleared before the rebuild so the deleted picture disappears and no
			// rows are duplicated.
			GameObject[] goLisDeleteItem = GameObject.FindGameObjectsWithTag("scrollViewItem");
			foreach (GameObject go in goLisDeleteItem)
			{
				if (go.transform.parent == panelScrollDataRoot.transform) Destroy(go.transform.Find("ImagePicture").GetComponent<RawImage>().texture);
				Destroy(go);
			}
			StartCoroutine(showSavedPersonalImages());
		}
	}

	/// <summary>
	/// Closes the slot panel without saving; the held texture stays for a later save.
	/// </summary>
	void ButtonExitPersonalImage(GameObject _go) {
		PanelSelectPersonalImageID.SetActive(false);
	}
}
