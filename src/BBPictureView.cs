/*
 * Lists the device's pictures as thumbnails in a scroll panel, shows one enlarged on demand, and
 * saves a chosen picture as a personal image under a numbered slot. Thumbnails come from
 * _BBAndroidActivityAccess.allPicturesThumb and are built one at a time by addPictureItem, which
 * also marks pictures already saved by checking listOfPersonalImages. A save click loads the full
 * file, resizes it into imageTextureNewToSaveAsPersonal and opens the slot picker. Confirming the
 * slot writes the image and the updated list through ES2, then rebuilds every thumbnail so the
 * saved markers refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine.UI;

public class BBPictureView : MonoBehaviour {

    public GameObject panelScrollDataRoot;
    public GameObject PanelMainMenu;
	/// <summary>
	/// Taken from this same GameObject in Start; its allPicturesThumb list drives every thumbnail
	/// rebuild.
	/// </summary>
	private BBAndroidActivityAccess _BBAndroidActivityAccess;
	public Text LabelLoading;
	public RawImage imageZoomed;
	public ImagePickerPlugin _ImagePickerPlugin;
	public GameObject PanelSelectPersonalImageID;
	public Dropdown DropdownPersonalImgID;
	/// <summary>
	/// Resized copy from the latest save click; it is shown in imageZoomed and is what gets written
	/// on save, so the texture cleanup in the click handlers skips it.
	/// </summary>
	private Texture2D imageTextureNewToSaveAsPersonal;
	/// <summary>
	/// Holds only the file name after the last '/', such as "a.jpg", which becomes the first part
	/// of each stored list entry.
	/// </summary>
	private string fileNameToSaveAsPersonal = string.Empty;
	/// <summary>
	/// Entries have the form "fileName#slot", such as "a.jpg#2".
	/// </summary>
	private List<string> listOfPersonalImages=new List<string>();

	void Start () {

		_BBAndroidActivityAccess = GetComponent<BBAndroidActivityAccess>();
		_ImagePickerPlugin.SetCallback (Callback);
		_ImagePickerPlugin.Init ();
		// Loaded once here so that thumbnails built before any save can still show which pictures
		// already have a slot.
		listOfPersonalImages = ES2.LoadList<string> ("listOfPersonalImages");

	}

	public void Callback (string action, bool success)
	{
		Debug.Log ("ImagePickerSample Callback called" + action);
		
		string sourcePath = null;
		// Both "pick" and "capture" read the same plugin path, and only when success is true.
		switch (action) {
			case "pick":
			if (success) {
				sourcePath = GetComponent<ImagePickerPlugin>().GetImagePath();
			}
			break;
			case "capture":
			if (success) {
				sourcePath = GetComponent<ImagePickerPlugin>().GetImagePath();
			}
			break;
		}
		if (sourcePath != null) {
		}
	}
	private void popolatePicturesView(){
		Debug.Log ("----------------got------->>> popolatePicturesView");
	}

    /// <summary>
    /// Each picturePath holds a loadable thumbnail URL at [0] and a picker id at [1]; idx is the
    /// picture's position in allPicturesThumb.
    /// </summary>
    IEnumerator addPictureItem(string[] picturePath, string idx)
    {
		string realImageID=_ImagePickerPlugin.GetImagePathFromId(picturePath[1]);
		// For "/storage/pics/a.jpg" the last '/' sits before "a.jpg", so realImageIDFileName is
		// "a.jpg"; with no '/' at all, LastIndexOf gives -1 and the whole string is kept.
		int posToTruncateInitStringPath=realImageID.LastIndexOf('/');
		string realImageIDFileName=realImageID.Substring(posToTruncateInitStringPath+1);
		Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx realImageID : "+realImageID+ " realImageIDFileName : "+realImageIDFileName);
        GameObject itemPrefab = Resources.Load("ItemPictureView") as GameObject;
        GameObject toParent = panelScrollDataRoot;
        Texture2D thumbTexture = new Texture2D(2,2);
        WWW www=new WWW(picturePath[0]);
        yield return www;
        // The 2x2 texture is only a starting size; loading the image data gives it the picture's
        // real dimensions.
        www.LoadImageIntoTexture(thumbTexture);
		string itemName="PictureID#"+idx;
        GameObject go = Instantiate(itemPrefab);
        go.transform.SetParent(toParent.transform, false);
        go.name=itemName;
        go.transform.Find("ImagePicture").GetComponent<RawImage>().texture = thumbTexture;

		string panelItemText="Picture Counter = < "+idx+" >";
		Color panelItemTextColor=Color.green;
		// Every entry is checked with no break, so if several entries match, the last one decides
		// the slot shown.
		for(int i=0;i<listOfPersonalImages.Count;i++){
			string[] entryParts=listOfPersonalImages[i].Split('#');
			Debug.Log ("-------------------------->> realImageID : "+realImageID+" --> : "+listOfPersonalImages[i] );

			// An entry "a.jpg#2" matches "/storage/pics/a.jpg", turning the label red and showing
			// "2" as the saved index code.
			if(realImageID.Contains(entryParts[0])){
				panelItemTextColor=Color.red;
				panelItemText="Picture Already Saved Index Code : "+entryParts[1];
			}
		}
		go.transform.Find("TextOnPanel").GetComponent<Text>().text=panelItemText;
		go.transform.Find("TextOnPanel").GetComponent<Text>().color=panelItemTextColor;

        Text thumbLink = go.transform.Find("ButtonZoom").Find("Text").GetComponent<Text>();
        thumbLink.text = picturePath[1];


		Text saveLink = go.transform.Find("ButtonSave").Find("Text").GetComponent<Text>();
		// Gives the "id#idx" text that gotSaveClicked later splits on '#' to get the picker id.
		saveLink.text = picturePath[1]+"#"+idx;

		yield break;
    }

    IEnumerator getPictures(GameObject _go) {
		if(_go.name == "ButtonLoadDataPaneldAllGamesView") {
			LabelLoading.text="Loading Please Wait...";
			// Each thumbnail finishes before the next one starts, so items are added in list
			// order.
			for (int i=0; i< _BBAndroidActivityAccess.allPicturesThumb.Count ; i++) {
			    yield return StartCoroutine(addPictureItem(_BBAndroidActivityAccess.allPicturesThumb[i],i.ToString()));
			}
			LabelLoading.text="Done Loaded : "+_BBAndroidActivityAccess.allPicturesThumb.Count.ToString()+" Images";
		} else if (_go.name == "ButtonClosePaneldAllGamesView") {
			gameObject.SetActive(false);
			PanelMainMenu.SetActive(true);
		}
		Debug.Log("getPictures");
    }
	IEnumerator loadZoomed(string path){
		Texture2D t = new Texture2D(2,2);
		WWW www = new WWW(path);
		yield return www;
		imageZoomed.texture=www.texture;
	}


	/// <summary>
	/// Takes an "id#idx" link, loads that picture's full file, resizes it, shows the result
	/// enlarged and opens the slot picker.
	/// </summary>
	private void gotSaveClicked(string link){

		// The shown texture is destroyed to free it, unless it is the kept save copy, which is
		// destroyed separately below.
		if (imageZoomed.texture != imageTextureNewToSaveAsPersonal) Destroy(imageZoomed.texture);
		imageZoomed.texture = null;
		string[] linkDataSaveClicked = link.Split('#');
		string tmpLink = _ImagePickerPlugin.GetImagePathFromId (linkDataSaveClicked[0]);
		string fileUrl = "file://"+tmpLink;
		string completeData=link+"#"+fileUrl;
		Debug.Log("gotSaveClicked link : "+link+" completeData : "+completeData);

		int posToTruncateInitStringPath=completeData.LastIndexOf('/');
		string fileName=completeData.Substring(posToTruncateInitStringPath+1); 
		fileNameToSaveAsPersonal = fileName;
		// image texture bytes
		Texture2D imageTexture=new Texture2D(128,128);
		byte[] imageBytes=LoadBytes (tmpLink);
		imageTexture.LoadImage (imageBytes);
		
		Debug.Log ("========1====================>> imageTexture  : "+imageTexture.width+" : "+imageTexture.height);
		Debug.Log("=======2=====================>> gotTumbClicked link : "+link+" completeData : "+completeData+" fileName : "+fileName);

		// The copy kept from an earlier pick is released before the resized result replaces it.
		Destroy(imageTextureNewToSaveAsPersonal);
		// Gives the copy a fixed 1024x512 size before it is saved; the source texture is then
		// destroyed because only the resized copy is kept.
		imageTextureNewToSaveAsPersonal=BBStaticData.Resize(imageTexture,1024,512);
		Destroy(imageTexture);
		
		byte[] rawTextureData=imageTextureNewToSaveAsPersonal.GetRawTextureData();
		Debug.Log ("======= *****tSize***** =====================>> imageTextureNewToSaveAsPersonal.GetRawTextureData : "+rawTextureData.Length+" : "+imageTextureNewToSaveAsPersonal.width+" : "+imageTextureNewToSaveAsPersonal.height);
		
		imageZoomed.texture=imageTextureNewToSaveAsPersonal;
		PanelSelectPersonalImageID.SetActive (true);
	}

	private void gotTumbClicked(string link){
		LabelLoading.text=string.Empty;
		if (imageZoomed.texture != imageTextureNewToSaveAsPersonal) Destroy(imageZoomed.texture);
		imageZoomed.texture = null;
		string tmpLink = _ImagePickerPlugin.GetImagePathFromId (link);
		string fileUrl = "file://"+tmpLink;
		Debug.Log("gotTumbClicked : "+link+" tmpLink : " + tmpLink+" : " +fileUrl);
		Texture2D imageTexture=new Texture2D(128,128);
		byte[] imageBytes = LoadBytes (tmpLink);
		imageTexture.LoadImage (imageBytes);
		imageZoomed.texture=imageTexture;

	}
    /// <summary>
    /// Reads a whole file into memory and closes the reader before returning.
    /// </summary>
    private byte[] LoadBytes(string path)
    {
        try
        {
            FileStream StreamObj = new FileStream(path, FileMode.Open, FileAccess.Read);
            BinaryReader binaryReadObj = new BinaryReader(StreamObj);
            byte[] byteVar = binaryReadObj.ReadBytes((int)binaryReadObj.BaseStream.Length);
            Debug.Log("LoadBytes : " + byteVar.Length);
            binaryReadObj.Close();
            return byteVar;
        }catch(Exception e){
            Debug.Log("ERROR+++++++++++++++++++++++++++++++ : " + e.Message);
			LabelLoading.text="ERROR Loading Image : "+e.Message;
            return null;
        }

    }



	IEnumerator e_gotSavePersonalPicturesButton(GameObject _go) {
		if(_go.name == "ButtonExitPersonalImage"){
			PanelSelectPersonalImageID.SetActive (false);
		} else if (_go.name == "ButtonSavePersonalImage") {

			// The image key depends only on the player nickname and the slot number, so saving
			// again to the same slot reuses the same key.
			string toSave = PlayerPrefs.GetString("PlayerNickName")+"#PersImgId#"+"tmpPersonalImage#"+DropdownPersonalImgID.value.ToString();
			List<string> tmpList=new List<string>();
			bool gotStringToDelete=false;
			if(ES2.Exists("listOfPersonalImages")){
				tmpList = ES2.LoadList<string> ("listOfPersonalImages");
				// Only the first entry already using the chosen slot is removed, keeping at most
				// one new duplicate per slot.
				for(int g=0;g<tmpList.Count;g++){
					string[] tmpParts = tmpList[g].Split('#');
					if(tmpParts[1]==DropdownPersonalImgID.value.ToString()){
						gotStringToDelete=true;
						string keyToDelete=PlayerPrefs.GetString("PlayerNickName")+"#PersImgId#"+tmpList[g]+".png";
						tmpList.RemoveAt(g);
						ES2.Delete(keyToDelete);
						break;
					}
				}
				// Both branches append the same new entry and write the image the same way; the
				// flag does not change what is saved.
				if(gotStringToDelete){
					tmpList.Add(fileNameToSaveAsPersonal+"#"+DropdownPersonalImgID.value.ToString());
					ES2.SaveImage(imageTextureNewToSaveAsPersonal, toSave+".png");
				} else {
					tmpList.Add(fileNameToSaveAsPersonal+"#"+DropdownPersonalImgID.value.ToString());
					ES2.SaveImage(imageTextureNewToSaveAsPersonal, toSave+".png");
				}
					
				ES2.Save (tmpList, "listOfPersonalImages");
			} else {
				tmpList.Add(fileNameToSaveAsPersonal+"#"+DropdownPersonalImgID.value.ToString());
				ES2.Save (tmpList, "listOfPersonalImages");
				ES2.SaveImage(imageTextureNewToSaveAsPersonal, toSave+".png");
			}

			foreach(string entry in tmpList){
				Debug.Log ("gotSavePersonalPicturesButton ======3======================>> toSave  : "+toSave+" ----->> : "+entry);
			}
			LabelLoading.text="Image Saved As ID : "+DropdownPersonalImgID.value.ToString();
			PanelSelectPersonalImageID.SetActive (false);

			listOfPersonalImages.Clear();
			// The in-memory list is reloaded from storage so the rebuilt thumbnails use the
			// entries just saved.
			listOfPersonalImages = ES2.LoadList<string> ("listOfPersonalImages");

			GameObject[] allViewItems = GameObject.FindGameObjectsWithTag ("scrollViewItem");
			foreach(GameObject _gos in allViewItems) {
				// Thumbnail textures are destroyed only for items under panelScrollDataRoot; every
				// tagged item is destroyed either way.
				if (_gos.transform.parent == panelScrollDataRoot.transform) Destroy(_gos.transform.Find("ImagePicture").GetComponent<RawImage>().texture);
				Destroy(_gos);
			}
				// Rebuilds all thumbnails one after another so each label reflects the updated
				// saved list.
				for (int i=0; i< _BBAndroidActivityAccess.allPicturesThumb.Count ; i++) {
					yield return StartCoroutine(addPictureItem(_BBAndroidActivityAccess.allPicturesThumb[i],i.ToString()));
				}

		}
	}
	/// <summary>
	/// Starts the coroutine so that a plain method call can run the whole save and rebuild across
	/// several frames.
	/// </summary>
	private void gotSavePersonalPicturesButton(GameObject _go) {
		StartCoroutine(e_gotSavePersonalPicturesButton (_go));
	}

}
