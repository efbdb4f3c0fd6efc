/*
 * Reads image file paths from the Android MediaStore through Unity's Java bridge, for a picture
 * picker. When wantPopolateScrollAtStart is set, Start fills allPicturesThumb from the thumbnails
 * table and then sends "popolatePicturesView" to this GameObject's components; no error is raised
 * if none of them handle it. GetAllGalleryImagePaths reads the full images table, and SetImage
 * loads the first of those paths into m_image. Both query methods scan the external then the
 * internal content URI and keep only png, jpg and jpeg files. If an exception is thrown, they log
 * it and return the rows collected up to that point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine.UI;

public class BBAndroidActivityAccess : MonoBehaviour {

	public bool wantPopolateScrollAtStart = false;
	
	public List<string> allPictures = new List<string> ();
	public List<String[]> allPicturesThumb = new List<String[]> ();

    private RawImage m_image;

    void Start () {
		if (wantPopolateScrollAtStart == true)
		{

            allPicturesThumb = GetAllGalleryImagePathsThumb();

            // The message is sent only after the list is fully built, so the receiver sees every
            // collected thumbnail.
            SendMessage("popolatePicturesView",SendMessageOptions.DontRequireReceiver);
		}

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private List<String[]> GetAllGalleryImagePathsThumb()
    {

        List<String[]> retVal = new List<String[]>();

        
        HashSet<string> validExtensions = new HashSet<string>() { ".png", ".jpg", ".jpeg" };

        try
        {
			//get images folder
            //get thumbnails folder
			
            AndroidJavaClass imageTypeColumns = new AndroidJavaClass("android.provider.MediaStore$Images$Thumbnails");

            // "_data" is the file path column, and "image_id" is the thumbnail row's image_id
            // column.
            var projection = new string[] { "_data", "image_id" };

            AndroidJavaClass unityPlayerType = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayerType.GetStatic<AndroidJavaObject>("currentActivity");
            string[] mediaStoreImageTypeImagesUriFieldNames =  { "EXTERNAL_CONTENT_URI", "INTERNAL_CONTENT_URI" };
            foreach (var fieldName in mediaStoreImageTypeImagesUriFieldNames)
            {

                AndroidJavaObject externalImagesUri = imageTypeColumns.GetStatic<AndroidJavaObject>(fieldName);

                // The three nulls mean no selection, no selection arguments and no sort order, so
                // all rows are returned in the provider's order.
                AndroidJavaObject cursor = currentActivity.Call<AndroidJavaObject>("managedQuery", externalImagesUri, projection, null, null, null);

                // moveToFirst returns false on an empty cursor, so that URI adds nothing.
                bool hasCursorData = cursor.Call<bool>("moveToFirst");

                while (hasCursorData)
                {

                    int dataIndex = cursor.Call<int>("getColumnIndex", projection[0]);
                    int imageIdIndex = cursor.Call<int>("getColumnIndex", projection[1]);

                    var fullPathImage = cursor.Call<string>("getString", dataIndex);
                    var image_id = cursor.Call<string>("getString", imageIdIndex);

                    Debug.Log("=============================> : " + dataIndex + " : " + imageIdIndex + " : " + fullPathImage  + " : " + image_id );

                    // Only png/jpg/jpeg are kept, whatever the letter case; a row without a path
                    // is skipped.
                    if (fullPathImage != null && validExtensions.Contains(Path.GetExtension(fullPathImage).ToLower()))
                    {

                        string fullPathImageS = "file:///" + fullPathImage;

                        String[] fullPathImageA = { fullPathImageS, image_id };
                        retVal.Add(fullPathImageA);

                    }

                    // moveToNext returns false after the last row, which ends the loop.
                    hasCursorData = cursor.Call<bool>("moveToNext");

                }

            }
        }
        catch (Exception ex)
        {
            Debug.Log("ERROR+++++++++++++++++++++++++++++++ : " + ex.Message);
        }

        return retVal;
    }



    /// <summary>
    /// A diagnostic routine: for each row it logs the index of the "_data" column and every column
    /// name, and it returns nothing.
    /// </summary>
    private void getOnlyPath()
    {

        AndroidJavaClass imageTypeColumns = new AndroidJavaClass("android.provider.MediaStore$Images$ImageColumns");
        var projection = new string[] { "_data", "image_id" };

        AndroidJavaClass unityPlayerType = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayerType.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject cursor = currentActivity.Call<AndroidJavaObject>("managedQuery", "MediaStore$Images$Media$EXTERNAL_CONTENT_URI", null, null, null, null);
        bool hasCursorData = cursor.Call<bool>("moveToFirst");

        while (hasCursorData)
        {
            int dataIndex = cursor.Call<int>("getColumnIndex", projection[0]);
            string[] names= cursor.Call<string[]>("getColumnNames");
            string colName = cursor.Call<string>("getColumnName", dataIndex);

            Debug.Log("dataIndex : " + dataIndex + " colName : " + colName);
            foreach (string name in names)
            {
                Debug.Log("names :" + name);
            }
            hasCursorData = cursor.Call<bool>("moveToNext");
        }
    }

    private List<string> GetAllGalleryImagePaths()
    {

        List<string> retVal = new List<string>();

        HashSet<string> validExtensions = new HashSet<string>() { ".png", ".jpg", ".jpeg" };

        try
        {

            AndroidJavaClass imageTypeColumns = new AndroidJavaClass("android.provider.MediaStore$Images$Media");

            // Only "_data" contributes to the result; the "mini_thumb_magic" value is read just
            // for the log.
            var projection = new string[] { "_data", "mini_thumb_magic" };

            AndroidJavaClass unityPlayerType = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayerType.GetStatic<AndroidJavaObject>("currentActivity");
            string[] mediaStoreImageTypeImagesUriFieldNames = { "EXTERNAL_CONTENT_URI", "INTERNAL_CONTENT_URI" };
            foreach (var fieldName in mediaStoreImageTypeImagesUriFieldNames)
            {

                AndroidJavaObject externalImagesUri = imageTypeColumns.GetStatic<AndroidJavaObject>(fieldName);

                AndroidJavaObject cursor = currentActivity.Call<AndroidJavaObject>("managedQuery", externalImagesUri, projection, null, null, null);

                bool hasCursorData = cursor.Call<bool>("moveToFirst");

                while (hasCursorData)
                {

                    int dataIndexThumb = cursor.Call<int>("getColumnIndex", projection[1]);
                    int dataIndex = cursor.Call<int>("getColumnIndex", projection[0]);

                    
                    var dataThumb = cursor.Call<string>("getString", dataIndexThumb);
                    var data = cursor.Call<string>("getString", dataIndex);

                    Debug.Log("+++++++++++++++++++++++++++++++++++++++++++++++ dataThumb : " + dataThumb);


                    if (data != null && validExtensions.Contains(Path.GetExtension(data).ToLower()))
                    {

                        string fileUrl = "file:///" + data;
                        retVal.Add(fileUrl);

                    }

                    hasCursorData = cursor.Call<bool>("moveToNext");

                }

            }
        }
        catch (Exception ex)
        {
            Debug.Log("ERROR+++++++++++++++++++++++++++++++ : " + ex.Message);
        }

        return retVal;
    }

    /// <summary>
    /// Loads the first gallery image into m_image, once downloaded; an empty gallery loads nothing.
    /// </summary>
    public IEnumerator SetImage()
    {
        List<string> paths = GetAllGalleryImagePaths();
        if (paths.Count == 0) yield break;

        // The 2x2 size is only a placeholder; LoadImageIntoTexture resizes the texture to the
        // downloaded image.
        Texture2D tex = new Texture2D(2, 2);

        WWW www = new WWW(paths[0]);
        // The coroutine pauses here until the download finishes, and only then copies the image.
        yield return www;

        www.LoadImageIntoTexture(tex);

        m_image.texture = tex;
    }



}
