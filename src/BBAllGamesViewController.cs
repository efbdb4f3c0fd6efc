/*
 * Fetches lists of player-made games through web coroutines in BBStaticData and fills the scroll
 * panel "PanelScrollRoot" with one instantiated item per returned row. A "ButtonGetData" click,
 * showDataDirect or Start first clears old items tagged "scrollViewItem" (Start does not), then
 * workingOnGame picks which fetch method runs. Each fetch handles its rows inside a callback,
 * passing single-level rows to addListItem. Multilevel rows are gathered and passed to
 * executeAddMultilevelItem after the loop, but only when the fetch is for published games or
 * isGetBuildedOnMainMenu is set. addListItem itself waits on a second coroutine for the rating, so
 * its item is created only when that callback runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Linq;
using System.Text;

public class BBAllGamesViewController : MonoBehaviour {

	/// <summary>
	/// When on, rows whose player name does not contain InputFieldFilterUserName's text are
	/// skipped. This applies to single-level published rows, and to built rows when
	/// isGetBuildedOnMainMenu is false.
	/// </summary>
	public Toggle ToggleFilterUserName;
	public InputField InputFieldFilterUserName;

	public GameObject mainMenuPanel;
	public GameObject playLocalGamePanel;
		
	public GameObject PaneldAllGamesView;
	/// <summary>
	/// Makes Start fetch built games, labels the player's own items "Play" instead of "Your", and
	/// keeps their button interactable.
	/// </summary>
	public bool isForPlayLocalGame = false;
	public Text labelLoading;
	
	/// <summary>
	/// Only addListItem honours this: it shows the "US" flag instead of the row's country.
	/// executeAddMultilevelItem always uses the row's country.
	/// </summary>
	public bool useFakeCountryID = false;
	/// <summary>
	/// When set, the built-games fetch sends rows whose isMultilevel is not "0" to
	/// executeAddMultilevelItem and ignores the name filter.
	/// </summary>
	public bool isGetBuildedOnMainMenu = false;
	
	/// <summary>
	/// Decides which fetch method runs, which table name is queried, which GameType is passed to
	/// the rating lookup, and which item prefab is used.
	/// </summary>
	public WorkingOnGame workingOnGame = WorkingOnGame.fpsShooter;
	
	/// <summary>
	/// When set, each item's button message is sent to wizardPanelRoot with auto-find turned off,
	/// instead of its default target.
	/// </summary>
	public bool isOnWizardMenu = false;
	public GameObject wizardPanelRoot;
	
	/// <summary>
	/// Reloads the list without a button. The toyWar, flappy, beans, newFPS, heli3d and zombi types
	/// all go through getAllToyWarPublishedGamesFromWeb; for fpsShooter and carRace nothing is
	/// fetched.
	/// </summary>
	public void showDataDirect()
	{
		GameObject.Find ("LabelLoading").GetComponent<Text> ().text = "Loadind...";
		GameObject.Find ("LabelYourNickName").GetComponent<Text> ().text = "Your Nick : " + PlayerPrefs.GetString ("PlayerNickName");
		
		// Old items are removed before the fetch so that repeated loads do not stack entries.
		// Unity's Destroy takes effect at the end of the frame.
		GameObject[] allItem =  GameObject.FindGameObjectsWithTag("scrollViewItem");
		foreach (GameObject r in allItem) 
		{
			Destroy(r);
		}
		switch (workingOnGame) 
		{
		case WorkingOnGame.beans:
			getAllToyWarPublishedGamesFromWeb();
			break;
		case WorkingOnGame.toyWar:
			getAllToyWarPublishedGamesFromWeb();
			break;
		case WorkingOnGame.flappy:
			getAllToyWarPublishedGamesFromWeb();
			break;
		case WorkingOnGame.newFPSdesert:
			getAllToyWarPublishedGamesFromWeb();
			break;
		case WorkingOnGame.newFPSIsle:
			getAllToyWarPublishedGamesFromWeb();
			break;
		case WorkingOnGame.heli3d:
			getAllToyWarPublishedGamesFromWeb();
			break;
		case WorkingOnGame.zombi:
			getAllToyWarPublishedGamesFromWeb();
			break;

		}
		
		
	}
	
	// Use this for initialization
	void Start () {

		// Only the local-play screen loads on start; other screens wait for a button click or for
		// showDataDirect.
		if (isForPlayLocalGame == true)
		{
			labelLoading.text = "Loading...";
			getAllBuildedGamesFromWeb();
		} 

	}
	
	
	/// <summary>
	/// Only a GameObject named "ButtonGetData" triggers anything; any other name is logged and
	/// ignored.
	/// </summary>
	void gotButtonClick(GameObject _go)
	{
		Debug.Log ("gotButtonClick : " + _go.name);
		
		switch (_go.name) {
		case "ButtonGetData":
				GameObject.Find ("LabelLoading").GetComponent<Text> ().text = "Loadind...";
				GameObject.Find ("LabelYourNickName").GetComponent<Text> ().text = "Your Nick : " + PlayerPrefs.GetString ("PlayerNickName");
			GameObject[] allItem =  GameObject.FindGameObjectsWithTag("scrollViewItem");
			foreach (GameObject r in allItem) 
			{
				Destroy(r);
			}
			switch (workingOnGame) 
			{
			case WorkingOnGame.fpsShooter:
				// fpsShooter is the only type that uses the built-games list, when
				// isForPlayLocalGame is set.
				if (isForPlayLocalGame == true)
				{
					getAllBuildedGamesFromWeb ();
				} 
				else
				{
					getAllPublishedGamesFromWeb ();
				}
				// Only for fpsShooter, the button is disabled after one press, so it cannot start
				// a second overlapping fetch; the other types leave it usable.
				_go.GetComponent<BBUIButtonMessageForUUI>().enabled = false;
				_go.GetComponent<Button>().interactable = false;
				
				break;
			case WorkingOnGame.carRace:
				getAllCarRacePublishedGamesFromWeb();
				break;
			case WorkingOnGame.toyWar:
				getAllToyWarPublishedGamesFromWeb();
				break;
			case WorkingOnGame.flappy:
				getAllToyWarPublishedGamesFromWeb();
				break;
			case WorkingOnGame.beans:
				getAllToyWarPublishedGamesFromWeb();
				break;
			case WorkingOnGame.newFPSdesert:
			case WorkingOnGame.newFPSIsle:
			case WorkingOnGame.heli3d:
			case WorkingOnGame.zombi:
				getAllToyWarPublishedGamesFromWeb();
				break;
				
			}
			break;
		};
		
	}
	
	
	/// <summary>
	/// Builds one list item for a single row. It first maps workingOnGame to a GameType, using FPS
	/// as the default for fpsShooter. It then starts the rating coroutine and creates the item only
	/// inside that coroutine's callback.
	/// </summary>
	private void addListItem(BBStaticData.PlayerGameTableAllRows raw)
	{
		
		GameObject viewGamesItem = null;
		GameObject PanelDataRoot = GameObject.Find("PanelScrollRoot");
				
		BBStaticData.GameType gType = BBStaticData.GameType.FPS;
			
		if (workingOnGame == WorkingOnGame.carRace)
		{
			gType = BBStaticData.GameType.CARRACE;
		}
		
		if (workingOnGame == WorkingOnGame.toyWar)
		{
			gType = BBStaticData.GameType.TOYWAR;
		}
		
		if (workingOnGame == WorkingOnGame.flappy)
		{
			gType = BBStaticData.GameType.FLAPPY;
		}
		
		if (workingOnGame == WorkingOnGame.beans)
		{
			gType = BBStaticData.GameType.BEAR;
		}
		
		if (workingOnGame == WorkingOnGame.newFPSIsle)
		{
			gType = BBStaticData.GameType.NEWFPSISLE;
		}
		
		if (workingOnGame == WorkingOnGame.newFPSdesert)
		{
			gType = BBStaticData.GameType.NEWFPSDESERT;
		}
		
		if (workingOnGame == WorkingOnGame.heli3d)
		{
			gType = BBStaticData.GameType.HELY3D;
		}
		if (workingOnGame == WorkingOnGame.zombi)
		{
			gType = BBStaticData.GameType.DUZOMBI;
		}
		
		if ((workingOnGame == WorkingOnGame.carRace) || (workingOnGame == WorkingOnGame.toyWar)  || (workingOnGame == WorkingOnGame.flappy) || (workingOnGame == WorkingOnGame.beans))
		{
			viewGamesItem = Resources.Load ("ItemGameDataWithRating") as GameObject;
		}else
		{
			viewGamesItem = Resources.Load ("ItemGameData") as GameObject;
		}
		
		
		StartCoroutine(BBStaticData.getRatingValue(raw.name,raw.gameType,gType,(BBStaticData.RatingData value) => {
           
		//addList Data
		string theButtonName = "gameItemButt_" + raw.gameType + "_" + raw.levelCode + "_" + raw.sceneName + "_" + raw.gameName + "_" + raw.name;
		GameObject NewObj = Instantiate(viewGamesItem);
		
		if (isOnWizardMenu == true)
		{
			NewObj.transform.GetComponentInChildren<BBUIButtonMessageForUUI>().toSendGameObject = wizardPanelRoot;
			NewObj.transform.GetComponentInChildren<BBUIButtonMessageForUUI>().wantAutoFind = false;
		}
        
		// The false argument keeps the prefab's local layout values instead of its world position.
		NewObj.transform.SetParent(PanelDataRoot.transform, false);
		NewObj.name = theButtonName;
		
		if (raw.gameType == "FPS")
		{
			Sprite overrideingS = Resources.Load<Sprite>("fps"); 
			NewObj.transform.GetComponentInChildren<Button>().GetComponent<Image>().overrideSprite = overrideingS;		
		}
		
		if ((gType == BBStaticData.GameType.CARRACE) || (gType == BBStaticData.GameType.TOYWAR) || (gType == BBStaticData.GameType.FLAPPY) || (gType == BBStaticData.GameType.BEAR))
		{	
			// If no rating sprite came back, the prefab's default rating image and count stay as
			// they are.
			if (value.sprite != null)
			{
				NewObj.transform.Find("ImageRating").GetComponent<Image>().overrideSprite = value.sprite;
				NewObj.transform.Find("TextRatedNumber").GetComponent<Text>().text = value.ratedNumber.ToString();
			}
		}
		
		
		string country = "EN";
		if (useFakeCountryID == true)
		{
			country = "US";
		}else
		{
			country = raw.country;
		}
		
		Texture countryTexture =  BBStaticData.getTextureByCountryCode(country);
		NewObj.transform.Find ("ImageCountry").GetComponent<RawImage> ().texture = countryTexture;
		
		// Avatars are resources named "playerAvatar_" plus the row's userIcon. When no such
		// resource exists, Resources.Load returns null and the icon is left without a texture.
		Texture avatarTexture = Resources.Load ("playerAvatar_" + raw.userIcon) as Texture;
		NewObj.transform.Find ("ImageGameIcon").GetComponent<RawImage> ().texture = avatarTexture;
		
		
		//add subclass button action
		NewObj.transform.GetComponentInChildren<Button>().gameObject.name = theButtonName;
		// Rows by the locally saved nickname are highlighted in yellow and red. Outside local
		// play, their button is disabled, and so is the message component, because a player cannot
		// work on their own game.
		if (raw.name == PlayerPrefs.GetString("PlayerNickName"))
		{
			if (isForPlayLocalGame == true)
			{
				NewObj.transform.GetComponentInChildren<Button>().gameObject.GetComponentInChildren<Text>().text = "Play";
			}else
			{
				NewObj.transform.GetComponentInChildren<Button>().gameObject.GetComponentInChildren<Text>().text = "Your";
			}
			NewObj.transform.GetComponentInChildren<Button>().gameObject.GetComponentInChildren<Text>().color = Color.yellow;
			NewObj.transform.Find("TextOnPanel").GetComponent<Text>().text = raw.gameName + " By: " + raw.name + " Type : " + raw.gameType + " Level : " + raw.levelCode;
			NewObj.transform.Find("TextOnPanel").GetComponent<Text>().color = Color.red;
			
			if (isForPlayLocalGame == true)
			{
				NewObj.transform.GetComponentInChildren<Button>().interactable = true;
			}else
			{
				//non posso workare su me stesso
				NewObj.transform.GetComponentInChildren<Button>().interactable = false;
				NewObj.transform.GetComponentInChildren<BBUIButtonMessageForUUI>().enabled = false;
			}

			
		}else
		{
			NewObj.transform.GetComponentInChildren<Button>().gameObject.GetComponentInChildren<Text>().text = "Play";		
			NewObj.transform.Find("TextOnPanel").GetComponent<Text>().text = raw.gameName + " By: " + raw.name + " Type : " + raw.gameType + " Level : " + raw.levelCode;
		}

		}));

	}

	/// <summary>
	/// Adds one item per multilevel row. It skips any row whose scene, game and player tail already
	/// appears in the name of an existing "scrollViewItem" object, whatever its prefix or level
	/// code. For example, "_S_G_Bob" matches both "gameItemButt_FPS_2_S_G_Bob" and
	/// "MgameItemButt_FPS_1_S_G_Bob". Items created here use the plain prefab with no rating, and
	/// show "Multilevel" instead of the level code.
	/// </summary>
	private void executeAddMultilevelItem(List<BBStaticData.PlayerGameTableAllRows> theList)
	{
        //addList Data
        foreach (BBStaticData.PlayerGameTableAllRows raw in theList)  
		{
			GameObject viewGamesItem = Resources.Load ("ItemGameData") as GameObject;
			GameObject PanelDataRoot = GameObject.Find("PanelScrollRoot");
			// The "M" prefix separates multilevel items from addListItem's "gameItemButt_" names,
			// while the suffix format stays the same.
			string theButtonName = "MgameItemButt_" + raw.gameType + "_" + raw.levelCode + "_" + raw.sceneName + "_" + raw.gameName + "_" + raw.name;
			string stuffToFind = "_"  + raw.sceneName + "_" + raw.gameName + "_" + raw.name;
			
			bool giaPresente = false;
			
			GameObject[] allItem =  GameObject.FindGameObjectsWithTag("scrollViewItem");
			foreach (GameObject r in allItem) 
			{
				if (r.name.Contains(stuffToFind))
				{
					giaPresente = true;
					break;
				}
			}
			
			if (giaPresente == false)
			{
				GameObject NewObj = Instantiate(viewGamesItem);
				NewObj.transform.SetParent(PanelDataRoot.transform, false);
				NewObj.name = theButtonName;
				
				if (raw.gameType == "FPS")
				{
					Sprite overrideingS = Resources.Load<Sprite>("fps"); 
					NewObj.transform.GetComponentInChildren<Button>().GetComponent<Image>().overrideSprite = overrideingS;		
				}
				
				string country = "EN";
				country = raw.country;
				
				Texture countryTexture =  BBStaticData.getTextureByCountryCode(country);
				NewObj.transform.Find ("ImageCountry").GetComponent<RawImage> ().texture = countryTexture;
				
				Texture avatarTexture = Resources.Load ("playerAvatar_" + raw.userIcon) as Texture;
				NewObj.transform.Find ("ImageGameIcon").GetComponent<RawImage> ().texture = avatarTexture;
				
				
				//add subclass button action
				NewObj.transform.GetComponentInChildren<Button>().gameObject.name = theButtonName;
				// This matches addListItem's own-game handling, except that the panel text here is
				// yellow rather than red.
				if (raw.name == PlayerPrefs.GetString("PlayerNickName"))
				{
					if (isForPlayLocalGame == true)
					{
						NewObj.transform.GetComponentInChildren<Button>().gameObject.GetComponentInChildren<Text>().text = "Play";
					}else
					{
						NewObj.transform.GetComponentInChildren<Button>().gameObject.GetComponentInChildren<Text>().text = "Your";
					}
					NewObj.transform.GetComponentInChildren<Button>().gameObject.GetComponentInChildren<Text>().color = Color.yellow;
					NewObj.transform.Find("TextOnPanel").GetComponent<Text>().text = raw.gameName + " By: " + raw.name + " Type : " + raw.gameType + " Level : Multilevel";
					NewObj.transform.Find("TextOnPanel").GetComponent<Text>().color = Color.yellow;
					
					if (isForPlayLocalGame == true)
					{
						NewObj.transform.GetComponentInChildren<Button>().interactable = true;
					}else
					{
						//non posso workare su me stesso
						NewObj.transform.GetComponentInChildren<Button>().interactable = false;
						NewObj.transform.GetComponentInChildren<BBUIButtonMessageForUUI>().enabled = false;
					}
					
					
				}else
				{
					NewObj.transform.GetComponentInChildren<Button>().gameObject.GetComponentInChildren<Text>().text = "Play";		
					NewObj.transform.Find("TextOnPanel").GetComponent<Text>().text = raw.gameName + " By: " + raw.name + " Type : " + raw.gameType + " Level : Multilevel";
				}
            }
        }
		
	}
	
	public enum WorkingOnGame
	{
		fpsShooter,
		carRace,
		toyWar,
		flappy,
		beans,
		heli3d,
		zombi,
		newFPSIsle,
		newFPSdesert
	}
	
	/// <summary>
	/// Requests the list of built games. It logs every field of each row, then routes rows by
	/// isGetBuildedOnMainMenu. When that flag is off, multilevel rows go through addListItem like
	/// any other row.
	/// </summary>
	private void getAllBuildedGamesFromWeb()
	{
		Debug.Log("getAllPublishedGamesFromWeb");
		BBStaticData.PlayerGameTableAllRows[] retVal = null;
		
		List<BBStaticData.PlayerGameTableAllRows> tmpListForMultilevel = new List<BBStaticData.PlayerGameTableAllRows>();
		bool tmpIsMultilevel = false;
		
		StartCoroutine(BBStaticData.getAllBuildedGames((BBStaticData.PlayerGameTableAllRows[] value) => {
            retVal = value;
			
			Debug.Log("getLocalPlayerGamesList retVal isNull : " + (retVal == null) );
			if (retVal != null)
			{
				for (int x=0; x < retVal.Length; x++)
				{
					Debug.Log("retVal name: " + retVal[x].name + 
					" : retVal gameType: " + retVal[x].gameType + 
					" : retVal country: " + retVal[x].country + 
					" : retVal gameIcon: " + retVal[x].gameIcon + 
					" : retVal description: " + retVal[x].description + 
					" : retVal sceneName: " + retVal[x].sceneName + 
					" : retVal levelCode: " + retVal[x].levelCode +
					" : retVal uniqueId: " + retVal[x].uniqueId + 
					" : retVal gameName: " + retVal[x].gameName +
					" : retVal userIcon: " + retVal[x].userIcon +
					" : retVal es2FileIdentifier: " + retVal[x].es2FileIdentifier +
					" : retVal isMultilevel: " + retVal[x].isMultilevel);
					
					Debug.Log("---------------------------- x : " + x);
					
					if (isGetBuildedOnMainMenu == true)
					{
						// The isMultilevel field is a string, and only the exact value "0" counts
						// as single-level.
						if (retVal[x].isMultilevel != "0")
						{
							tmpListForMultilevel.Add(retVal[x]);
							tmpIsMultilevel = true;
						}else{
							
							addListItem(retVal[x]);
						}
					}else
					{
						if (ToggleFilterUserName.isOn == true)
						{
							if (retVal[x].name.Contains(InputFieldFilterUserName.text))
							{
								addListItem(retVal[x]);
							}
						}else
						{
							addListItem(retVal[x]);
						}
					}
				}	
				// This path updates the labelLoading field, while the other fetches look up
				// "LabelLoading" by name.
				labelLoading.text = "Done";
				
				// Multilevel items are added only after the single-level rows have been processed.
				if (tmpIsMultilevel == true)
				{
					executeAddMultilevelItem(tmpListForMultilevel);
				}
			}else
			{
				// A null result means no data; the message goes to a separately named alert text,
				// and the loading label is left unchanged.
				GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = "No Data Found...";
			}

        }));
		
		
		
	}
	
	/// <summary>
	/// Despite its name, this serves every per-table game type. It picks the server table from
	/// workingOnGame and adds each returned row with addListItem, without filtering. For fpsShooter
	/// or carRace, theTableName stays empty.
	/// </summary>
	private void getAllToyWarPublishedGamesFromWeb()
	{
		Debug.Log("getAllToyWarPublishedGamesFromWeb");
		
		BBStaticData.PlayerGameTableAllRows[] retVal = null;
		
		string theTableName = string.Empty;
		switch (workingOnGame) 
		{
		case WorkingOnGame.toyWar:
			theTableName = "playerstoywargames";
			break;
		case WorkingOnGame.flappy:
			theTableName = "playersflappygames";
			break;
		case WorkingOnGame.beans:
			theTableName = "playersbeansgames";
			break;
		case WorkingOnGame.newFPSdesert:
			theTableName = "newfps_forest";
			break;
		case WorkingOnGame.newFPSIsle:
			theTableName = "newfps_isle";
			break;
		case WorkingOnGame.heli3d:
			theTableName = "playersheli3dgame";
			break;
		case WorkingOnGame.zombi:
			theTableName = "zombi_dun";
			break;
			
		}
		
		StartCoroutine(BBStaticData.getAllPublishedToyWarGames(theTableName,(BBStaticData.PlayerGameTableAllRows[] value) => {
            retVal = value;
			
			Debug.Log("getLocalPlayerGamesList retVal number : " + (retVal == null ? 0 : retVal.Length));
			if (retVal != null)
			{
				for (int x=0; x < retVal.Length; x++)
				{
					addListItem(retVal[x]);
				}	
				GameObject.Find("LabelLoading").GetComponent<Text>().text = "Done...";
			}else
			{
				GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = "No Data Found...";
			}

        }));
		
	}
	
	/// <summary>
	/// Adds every car race row unfiltered and, unlike the other fetches, never sets a "Done" label.
	/// </summary>
	private void getAllCarRacePublishedGamesFromWeb()
	{
		Debug.Log("getAllCarRacePublishedGamesFromWeb");
		
		BBStaticData.PlayerGameTableAllRows[] retVal = null;
		StartCoroutine(BBStaticData.getAllPublishedCarRaceGames((BBStaticData.PlayerGameTableAllRows[] value) => {
            retVal = value;
			
			Debug.Log("getLocalPlayerGamesList retVal isNull : " + (retVal == null) );
			if (retVal != null)
			{
				for (int x=0; x < retVal.Length; x++)
				{
					addListItem(retVal[x]);
				}	

			}else
			{
				GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = "No Data Found...";
			}

        }));
		

	}
	
	/// <summary>
	/// Requests the published games. It also rebuilds the allGamesFilteredList of the
	/// BBLoadGamesController tagged "GameController", so that list mirrors what this fetch shows.
	/// </summary>
	private void getAllPublishedGamesFromWeb()
	{
		Debug.Log("getAllPublishedGamesFromWeb");
		
		BBStaticData.PlayerGameTableAllRows[] retVal = null;
		
		List<BBStaticData.PlayerGameTableAllRows> tmpListForMultilevel = new List<BBStaticData.PlayerGameTableAllRows>();
		
		BBLoadGamesController _BBLoadGamesController = GameObject.FindGameObjectWithTag("GameController").GetComponent<BBLoadGamesController>();
		// The list is cleared before the request starts. While the request is pending the list
		// stays empty, and on a null result it stays empty.
		_BBLoadGamesController.allGamesFilteredList.Clear();
		
		StartCoroutine(BBStaticData.getAllPublishedGames((BBStaticData.PlayerGameTableAllRows[] value) => {
            retVal = value;
			
			Debug.Log("getLocalPlayerGamesList retVal Length : " + (retVal == null ? 0 : retVal.Length));
			if (retVal != null)
			{
				for (int x=0; x < retVal.Length; x++)
				{
					// Multilevel rows go into the controller list without the name filter.
					// Single-level rows are added to both the panel and the list only when they
					// pass the filter.
					if (retVal[x].isMultilevel != "0")
					{
						tmpListForMultilevel.Add(retVal[x]);
						_BBLoadGamesController.allGamesFilteredList.Add(retVal[x]);
					}else{
						
						if (ToggleFilterUserName.isOn == true)
						{
							if (retVal[x].name.Contains(InputFieldFilterUserName.text))
							{
								addListItem(retVal[x]);
								_BBLoadGamesController.allGamesFilteredList.Add(retVal[x]);
							}
						}else
						{
							addListItem(retVal[x]);
							_BBLoadGamesController.allGamesFilteredList.Add(retVal[x]);
						}
					}
					
				}
				
				if (tmpListForMultilevel.Count > 0)
				{
					executeAddMultilevelItem(tmpListForMultilevel);
				}
				GameObject.Find("LabelLoading").GetComponent<Text>().text = "Done...";
			}else
			{
				GameObject.Find("TextAlertDeleteGameResult").GetComponent<Text>().text = "No Data Found...";
			}

        }));
		
	}
	
	
}
