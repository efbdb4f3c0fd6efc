/*
 * Sends game-choice polls and scene-close events: a coroutine posts the chosen game's name with
 * the stored country code, and two static hooks either log a scene load or report a gameOver
 * custom event to Unity Analytics.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class BBLevelAccessControl : MonoBehaviour {

	public static bool showAdvertising = false;

	/// <summary>
	/// Static, so callers must run it through some MonoBehaviour's StartCoroutine; the result is
	/// only printed.
	/// </summary>
	public static IEnumerator insertPoll(string gameName)
	{
		string postDataURL = "https://dev-server.example/_newapps/gamemakersocial/insert_poll.php";				
		
		WWWForm form = new WWWForm();
		form.AddField("gamename", gameName);		
		form.AddField("country", PlayerPrefs.GetString("countryCode"));	

		
		WWW dataPost = new WWW(postDataURL, form);
		yield return dataPost;
		if(dataPost.error == null)
		{
			print ("Success insertPoll : " + dataPost.text);
		}else
		{
			print ("There was an error insertPoll : " + dataPost.error);
		}  	
	}
	


	public static void gotSceneJustLoaded(string sceneName, bool isForPlay)
	{
		Debug.Log ("gotSceneJustLoaded -------> : " + sceneName + " isForPlay : " + isForPlay);
	}
	
	public static void gotSceneBeforeClose(string sceneName, bool isForPlay)
	{
	
		Analytics.CustomEvent("gameOver", new Dictionary<string, object>
		                      {
			{ "sceneName", sceneName },
			{ "isForPlay", isForPlay },
		});
	}		
}
