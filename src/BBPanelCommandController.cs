/*
 * Turns clicks and dropdown choices on the editing panels into text commands, such as "create
 * enemy 5 rifle red run", and passes each to BBGameController.sendMessage. Position buttons carry
 * their position id in their name. Opening a settings panel stores that id in
 * currentActivePositionId, and the panel's confirm handler maps its dropdown indices to command
 * words through the support methods and builds the command for that id. A button's label doubles
 * as its state: after a create it reads "Remove" and is tinted green, and clicking it then sends a
 * remove command and sets it back to "Set" in red.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BBPanelCommandController : MonoBehaviour {

    /// <summary>
    /// Settings panels opened from position buttons. Each stays hidden until its button is clicked
    /// and is hidden again by its confirm handler.
    /// </summary>
    public GameObject panelSettingsBuildings;
    public GameObject panelSettingsEnemiesSoldier;
    public GameObject panelSettingsEnemiesHeli;
    public GameObject panelSettingsEnemiesTank;
    public GameObject panelSettingsPlayer;
    public GameObject panelGeneralSettings;
    public GameObject SliderTILT;
    public GameObject scrollViewSkyBox;
    public InputField InputFieldConsigli;

    /// <summary>
    /// Found by the GameController tag in Start and used for every send, so it is null until Start
    /// has run.
    /// </summary>
    private BBGameController _BBGameController;

    /// <summary>
    /// Set while the general settings panel is opening, so that change events raised by loading the
    /// saved colour don't schedule the panel to hide. The next colour or damage change handler
    /// clears it.
    /// </summary>
    bool isDropChangeOnOpen;

    /// <summary>
    /// Position id of the panel opened last, read by the confirm handlers. It starts at "0" and
    /// keeps the previous id until another position button is clicked.
    /// </summary>
    string currentActivePositionId = "0";

    void OnEnable()
    {

    }

    /// <summary>
    /// Runs through Invoke two seconds after a user change to colour or damage, closing the panel
    /// and the skybox list.
    /// </summary>
    void hideGeneralSettingsPanel() 
    { 
        panelGeneralSettings.SetActive(false);
        scrollViewSkyBox.SetActive(false);
    }

    /// <summary>
    /// Maps the dropdown index to a damage value, e.g. index 1 sends "set enemies damage 5".
    /// </summary>
    public void onSetGeneralEnemyDamageChange(Dropdown dd) 
    {
        string valToSend = "set enemies damage " + getEnemyDamageFromDrop(dd.value);
        _BBGameController.sendMessage(valToSend);

        // A change raised while the panel opens only clears the flag and leaves the panel open.
        if (!isDropChangeOnOpen)
            Invoke("hideGeneralSettingsPanel", 2);
        else
            isDropChangeOnOpen = false;

    }

    /// <summary>
    /// Index 2 sends "set global color orange". Hiding follows the same rule as for the damage
    /// dropdown.
    /// </summary>
    public void onSetGeneralColorChange(Dropdown dd) 
    {
        string valToSend = "set global color " + getColorFromDropValue(dd.value);
        _BBGameController.sendMessage(valToSend);

        if (!isDropChangeOnOpen)
            Invoke("hideGeneralSettingsPanel", 2);
        else
            isDropChangeOnOpen = false;
    }


    /// <summary>
    /// Reads the number after the first '#' in the button's name and sends it plus one, so a button
    /// named x#2 sends "set skybox 3". A name without '#', or without a number after it, throws.
    /// </summary>
    void setSkyboxButton(GameObject _go)
    {
        string[] splitGo = _go.name.Split('#');

        int valToSend = int.Parse(splitGo[1]);
        valToSend=valToSend+1;

        string valCommand = "set skybox " + valToSend.ToString();
        _BBGameController.sendMessage(valCommand);

        scrollViewSkyBox.SetActive(false);
        panelGeneralSettings.SetActive(false);
    }

    /// <summary>
    /// Dispatches on the clicked button's name. Cases that only show or hide panels leave
    /// commandToProcess empty, so the send at the end runs only for the build and publish buttons.
    /// </summary>
    void gotGeneralSettingsPanelButton(GameObject _go) 
    { 
        string commandToProcess=string.Empty;

        switch (_go.name)
        { 
            case "ButtonOpenPanelGeneralSettings":
                isDropChangeOnOpen = true;
                panelGeneralSettings.SetActive(true);

                // GameObject.Find returns only active objects, so this hides the label only if it
                // is currently shown.
                GameObject tmp = GameObject.Find("TextINUP_FEATURE");
                if (tmp)
                {
                    tmp.SetActive(false);
                }


                // Takes the first stored general setting that contains globalColorSetting and uses
                // the text after its first '#' as the colour code. For example, an entry
                // globalColorSetting#green gives green, which selects index 1.
                string sTmp = null;
                BBProtocolController _BBProtocolController = GameObject.FindGameObjectWithTag("GameController").GetComponent<BBProtocolController>();
                for (int i=0;i< _BBProtocolController.generalSettingsCreatedList.Count; i++)
                {
                    Debug.Log("--------------------------globalColorSetting -> : " + _BBProtocolController.generalSettingsCreatedList[i]);
                    if (_BBProtocolController.generalSettingsCreatedList[i].Contains("globalColorSetting"))
                    {
                        string[] splitVal = _BBProtocolController.generalSettingsCreatedList[i].Split('#');
                        sTmp = splitVal[1];
                        Debug.Log("--------s------------------globalColorSetting -> : " + sTmp);
                        break;
                    }
                }
                // With no stored colour, the dropdown keeps its current value.
                if (sTmp != null)
                {
                    int idx = getIdxByColorCode(sTmp);
                    Dropdown dropColore = panelGeneralSettings.transform.Find("DropdownColor").GetComponent<Dropdown>();
                    // A new value raises the dropdown's change event and so sends "set global color"
                    // again.
                    dropColore.value = idx;
                }
                // Cleared here too, as an unchanged value raises no change event.
                isDropChangeOnOpen = false;
            break;

            case "ButtonCloseGeneralSettings":
                panelGeneralSettings.SetActive(false);
                scrollViewSkyBox.SetActive(false);
                if (InputFieldConsigli.text.Length>4)
                {
                }
                break;

            // Toggles the skybox list on each click.
            case "ButtonShowSkyBoxPanel":
                if (scrollViewSkyBox.activeSelf)
                {
                    scrollViewSkyBox.SetActive(false);
                }
                else
                {
                    scrollViewSkyBox.SetActive(true);
                }
            break;

            case "ButtonBuildGame":
                commandToProcess = "build game";
            break;

            case "ButtonPublishGame":
                commandToProcess = "publish apply";
            break;

            case ("ButtonUNPublishGame"):
                commandToProcess = "publish remove";
            break;

        }

        // Empty for the panel buttons, while each of the three command strings is longer than five
        // characters.
        if (commandToProcess.Length > 5)
        {
            _BBGameController.sendMessage(commandToProcess);
            panelGeneralSettings.SetActive(false);
            scrollViewSkyBox.SetActive(false);
        } 
    }

    /// <summary>
    /// Takes the third underscore part of the name as the position id, e.g. ButtonPanelSet_player_4
    /// gives 4. It shows the id on the player panel and keeps it for gotClickOnPanelCommandPlayer.
    /// </summary>
    void gotButtonCommandOnPanelPlayer(GameObject _go) 
    {
        Debug.Log("gotButtonCommandOnPanelPlayer -----------------> : " + _go.name);
        string[] splitGo = _go.name.Split('_');

        panelSettingsPlayer.SetActive(true);
        Text posTitle = panelSettingsPlayer.transform.Find("Text_position").GetComponent<Text>();
        posTitle.text = "Pos ID : " + splitGo[2];

        currentActivePositionId = splitGo[2];
    }

    /// <summary>
    /// The label decides the action. "Remove" sends remove building for the id in the name and
    /// resets the matching button; any other label opens the building panel for that id.
    /// </summary>
    void gotButtonCommandOnPanelBuilding(GameObject _go)
    {
        Debug.Log("gotButtonCommandOnPanelBuilding -----------------> : " + _go.name);
        string[] splitGo = _go.name.Split('_');

        if (_go.GetComponentInChildren<Text>().text=="Remove")
        {
            string cmdToSend = "remove building " + splitGo[2];
            _BBGameController.sendMessage(cmdToSend);

            // The name is built from the same id, so this finds the button whose id was parsed.
            GameObject tmpBtnRemove = GameObject.Find("ButtonPanelSet_building_"+splitGo[2]);
            if (tmpBtnRemove!=null)
            {
                tmpBtnRemove.GetComponent<Image>().color=Color.red;
                tmpBtnRemove.GetComponentInChildren<Text>().text = "Set";
            }
           
        }
        else
        {
            panelSettingsBuildings.SetActive(true);
            Text posTitleBuilding = panelSettingsBuildings.transform.Find("Text_position").GetComponent<Text>();
            posTitleBuilding.text = "Pos ID : " + splitGo[2];

            currentActivePositionId = splitGo[2];
        }

        Debug.Log("gotButtonCommandOnPanelBuilding -----------------> : " + _go.name + " currentActivePositionId : " + currentActivePositionId);
    }
    /// <summary>
    /// The second underscore part of the clicked name is the colour, e.g. a button named x_red with
    /// position 7 sends "create building 7 red". Any other colour leaves the command empty, and the
    /// empty string is still sent.
    /// </summary>
    void gotClickOnPanelCommandBuilding(GameObject _go)
    {
        Debug.Log("gotClickOnPanelCommandBuilding -----------------> : " + _go.name);

        string commandToSend = string.Empty;

        string[] splitGo = _go.name.Split('_');

        string commandColor = splitGo[1];

        switch (commandColor)
        {
            case "blue":
                commandToSend = "create building " + currentActivePositionId + " " + commandColor;
                break;
            case "green":
                commandToSend = "create building " + currentActivePositionId + " " + commandColor;
                break;
            case "orange":
                commandToSend = "create building " + currentActivePositionId + " " + commandColor;
                break;
            case "red":
                commandToSend = "create building " + currentActivePositionId + " " + commandColor;
                break;
            case "white":
                commandToSend = "create building " + currentActivePositionId + " "+ commandColor;
                break;
            case "yellow":
                commandToSend = "create building " + currentActivePositionId + " " + commandColor;
                break;
        }

        _BBGameController.sendMessage(commandToSend);

        // Marks the position's button as occupied, so its next click takes the remove path.
        GameObject tmpBtnRemove = GameObject.Find("ButtonPanelSet_building_"+currentActivePositionId);
        if (tmpBtnRemove!=null)
        {
            tmpBtnRemove.GetComponent<Image>().color = Color.green;
            tmpBtnRemove.GetComponentInChildren<Text>().text = "Remove";
        }

        panelSettingsBuildings.SetActive(false);
    }

    /// <summary>
    /// Names split into four underscore parts: the third is the enemy type and the fourth the
    /// position id, e.g. ButtonPanelSet_enemy_heli_2. A "Remove" label sends that type's remove
    /// command, and other labels open that type's panel. Any other type does nothing.
    /// </summary>
    void gotButtonCommandOnPanelEnemy(GameObject _go)
    {
      string[] splitGo = _go.name.Split('_');
      

      switch (splitGo[2])
      { 
          case "soldier":
              if (_go.GetComponentInChildren<Text>().text=="Remove")
              {
                  // Soldiers use the plain "remove enemy" form, while heli and tank add their type
                  // word.
                  string cmdToSend = "remove enemy "+splitGo[3];
                  _BBGameController.sendMessage(cmdToSend);

                  GameObject tmpBtnRemove = GameObject.Find("ButtonPanelSet_enemy_soldier_" + splitGo[3]);
                  if (tmpBtnRemove != null)
                  {
                      tmpBtnRemove.GetComponent<Image>().color = Color.red;
                      tmpBtnRemove.GetComponentInChildren<Text>().text = "Set";
                  }

               }
               else
               {
                   panelSettingsEnemiesSoldier.SetActive(true);
                   Text posTitleEnemy = panelSettingsEnemiesSoldier.transform.Find("Text_position").GetComponent<Text>();
                   posTitleEnemy.text = "Pos ID : " + splitGo[3];

                   currentActivePositionId = splitGo[3];
               }
          break;
          case "heli":
              if (_go.GetComponentInChildren<Text>().text=="Remove")
              {
                  string cmdToSend = "remove enemy helicopter "+splitGo[3];
                  _BBGameController.sendMessage(cmdToSend);

                  GameObject tmpBtnRemove = GameObject.Find("ButtonPanelSet_enemy_heli_" + splitGo[3]);
                  if (tmpBtnRemove != null)
                  {
                      tmpBtnRemove.GetComponent<Image>().color = Color.red;
                      tmpBtnRemove.GetComponentInChildren<Text>().text = "Set";
                  }
              }
              else
              {
                  panelSettingsEnemiesHeli.SetActive(true);
                  Text posTitleEnemy = panelSettingsEnemiesHeli.transform.Find("Text_position").GetComponent<Text>();
                  posTitleEnemy.text = "Pos ID : " + splitGo[3];

                  currentActivePositionId = splitGo[3];
              }
          break;
          case "tank":
              if (_go.GetComponentInChildren<Text>().text=="Remove")
              {
                  string cmdToSend = "remove enemy tank "+splitGo[3];
                  _BBGameController.sendMessage(cmdToSend);

                  GameObject tmpBtnRemove = GameObject.Find("ButtonPanelSet_enemy_tank_" + splitGo[3]);
                  if (tmpBtnRemove != null)
                  {
                      tmpBtnRemove.GetComponent<Image>().color = Color.red;
                      tmpBtnRemove.GetComponentInChildren<Text>().text = "Set";
                  }
              }
              else
              {
                  panelSettingsEnemiesTank.SetActive(true);
                  Text posTitleEnemy = panelSettingsEnemiesTank.transform.Find("Text_position").GetComponent<Text>();
                  posTitleEnemy.text = "Pos ID : " + splitGo[3];

                  currentActivePositionId = splitGo[3];
              }
          break;
      }
    }

    /// <summary>
    /// Builds "set player &lt;id&gt; &lt;weapon&gt; &lt;colour&gt; &lt;life&gt;" from the three
    /// dropdowns. For example, weapon index 2 and colour index 0 at position 4 give "set player 4
    /// m79 blue", followed by the value from BBStaticData.getLifeValueFromLifeDropdown.
    /// </summary>
    void gotClickOnPanelCommandPlayer(GameObject _go)
    {
        string commandToSend = string.Empty;

        #region check dropdown command value
        int 
        idxSelectedColor = 
        panelSettingsPlayer.transform.Find("DropdownColor").GetComponent<Dropdown>().value;

        int
        idxSelectedWeapon =
        panelSettingsPlayer.transform.Find("DropdownPlayerWeapon").GetComponent<Dropdown>().value;

        int
        idxSelectedLife =
        panelSettingsPlayer.transform.Find("DropdownPlayerLife").GetComponent<Dropdown>().value;


        string commandColor = this.getColorFromDropValue(idxSelectedColor);

        string commandWeapon = this.getPlayerWeaponFromDropValue(idxSelectedWeapon);

        commandToSend = 
            "set player " 
            + currentActivePositionId 
            + " " 
            + commandWeapon 
            + " " 
            + commandColor 
            + " "+BBStaticData.getLifeValueFromLifeDropdown(idxSelectedLife);
        #endregion

        _BBGameController.sendMessage(commandToSend);

        // Only the tint changes here and the label stays as it is. The player button handler does
        // not read the label.
        GameObject tmpBtnRemove = GameObject.Find("ButtonPanelSet_player_" + currentActivePositionId);
        if (tmpBtnRemove != null)
        {
            tmpBtnRemove.GetComponent<Image>().color = Color.green;
        }

        panelSettingsPlayer.SetActive(false);
    }

    /// <summary>
    /// Sends "create enemy &lt;id&gt; &lt;weapon&gt; &lt;colour&gt; &lt;move&gt;". For example,
    /// weapon 1, colour 3 and move 2 at position 5 give "create enemy 5 rifle red run".
    /// </summary>
    void gotClickOnPanelCommandEnemySoldier(GameObject _go)
    {
        string commandToSend = string.Empty;
        #region check dropdown command value
        int
        idxSelectedColor =
        panelSettingsEnemiesSoldier.transform.Find("DropdownColor").GetComponent<Dropdown>().value;

        int
        idxSelectedWeapon =
        panelSettingsEnemiesSoldier.transform.Find("DropdownWeapon").GetComponent<Dropdown>().value;

        int
        idxSelectedMove =
        panelSettingsEnemiesSoldier.transform.Find("DropdownMove").GetComponent<Dropdown>().value;


        string commandColor = this.getColorFromDropValue(idxSelectedColor);

        string commandWeapon = this.getEnemyWeaponFromDropValue(idxSelectedWeapon);

        string commandMove = this.getEnemyMoveFromDropValue(idxSelectedMove);

        commandToSend = "create enemy " + currentActivePositionId + " " + commandWeapon + " " + commandColor + " " + commandMove;

        Debug.Log("gotClickOnPanelCommandEnemySoldier----->>>>> currentActivePositionId : " + currentActivePositionId + " commandWeapon : " + commandWeapon + " commandColor : " + commandColor + " commandMove : " + commandMove + " moveVal : " + idxSelectedMove);
        #endregion

        _BBGameController.sendMessage(commandToSend);

        GameObject tmpBtnRemove = GameObject.Find("ButtonPanelSet_enemy_soldier_" + currentActivePositionId);
        if (tmpBtnRemove != null)
        {
            tmpBtnRemove.GetComponent<Image>().color = Color.green;
            tmpBtnRemove.GetComponentInChildren<Text>().text = "Remove";
        }

        panelSettingsEnemiesSoldier.SetActive(false);
    }
    /// <summary>
    /// Helicopters take only colour and fire rate, e.g. colour 1 and rate 2 at position 3 give
    /// "create enemy helicopter 3 green 50".
    /// </summary>
    void gotClickOnPanelCommandEnemyHeli(GameObject _go)
    {
        string commandToSend = string.Empty;

        #region check dropdown command value
        int
        idxSelectedColor =
        panelSettingsEnemiesHeli.transform.Find("DropdownColor").GetComponent<Dropdown>().value;

        int
        idxSelectedFireRate =
        panelSettingsEnemiesHeli.transform.Find("DropdownHELIFireRate").GetComponent<Dropdown>().value;


        string commandColor = this.getColorFromDropValue(idxSelectedColor);

        string commandFireRate = this.getEnemyTankHeliFireRate (idxSelectedFireRate);

        commandToSend = "create enemy helicopter " + currentActivePositionId + " " + commandColor + " " + commandFireRate;
        #endregion

        _BBGameController.sendMessage(commandToSend);

        GameObject tmpBtnRemove = GameObject.Find("ButtonPanelSet_enemy_heli_" + currentActivePositionId);
        if (tmpBtnRemove != null)
        {
            tmpBtnRemove.GetComponent<Image>().color = Color.green;
            tmpBtnRemove.GetComponentInChildren<Text>().text = "Remove";
        }

        panelSettingsEnemiesHeli.SetActive(false);
    }
    /// <summary>
    /// Works like the heli handler with its own panel and the "create enemy tank" prefix. Rate
    /// index 0 sends 5.
    /// </summary>
    void gotClickOnPanelCommandEnemyTank(GameObject _go)
    {
        string commandToSend = string.Empty;

        #region check dropdown command value
        int
        idxSelectedColor =
        panelSettingsEnemiesTank.transform.Find("DropdownColor").GetComponent<Dropdown>().value;

        int
        idxSelectedFireRate =
        panelSettingsEnemiesTank.transform.Find("DropdownTANKFireRate").GetComponent<Dropdown>().value;


        string commandColor = this.getColorFromDropValue(idxSelectedColor);

        string commandFireRate = this.getEnemyTankHeliFireRate(idxSelectedFireRate);

        commandToSend = "create enemy tank " + currentActivePositionId + " " + commandColor + " " + commandFireRate;
        #endregion

        _BBGameController.sendMessage(commandToSend);

        GameObject tmpBtnRemove = GameObject.Find("ButtonPanelSet_enemy_tank_" + currentActivePositionId);
        if (tmpBtnRemove != null)
        {
            tmpBtnRemove.GetComponent<Image>().color = Color.green;
            tmpBtnRemove.GetComponentInChildren<Text>().text = "Remove";
        }

        panelSettingsEnemiesTank.SetActive(false);
    }

    void Start () 
    {
        _BBGameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<BBGameController>();
	}
	
	void Update () {
	}

    #region support
    /// <summary>
    /// set enemies damage
    /// </summary>
    string getEnemyDamageFromDrop(int val) 
    {
        // Indices 0 to 2 give 2, 5 and 10. Any other index falls back to 2.
        string retVal = "2";
        switch (val)
        {

            case 0:
                retVal = "2";
                break;
            case 1:
                retVal = "5";
                break;
            case 2:
                retVal = "10";
                break;
        }
        return retVal;
    }

    /// <summary>
    /// tank heli fire rate
    /// </summary>
    string getEnemyTankHeliFireRate(int val)
    {
        // Indices 0 to 2 give 5, 10 and 50. Other indices keep 10, the same as index 1.
        string retVal = "10";
        switch (val)
        {

            case 0:
                retVal = "5";
                break;
            case 1:
                retVal = "10";
                break;
            case 2:
                retVal = "50";
                break;
        }
        return retVal;
    }

    /// <summary>
    /// cases
    /// 0 stopped
    /// 1 walk
    /// 2 run
    /// </summary>
    string getEnemyMoveFromDropValue(int val)
    {
        // Indices outside 0 to 2 fall back to stopped.
        string retVal = "stopped";
        switch (val)
        {

            case 0:
                retVal = "stopped";
                break;
            case 1:
                retVal = "walk";
                break;
            case 2:
                retVal = "run";
                break;
        }
        return retVal;
    }

    /// <summary>
    /// Indices 0 to 2 give gun, rifle and rpg. Other indices fall back to gun.
    /// </summary>
    string getEnemyWeaponFromDropValue(int val)
    {
        string retVal = "gun";
        switch (val)
        {

            case 0:
                retVal = "gun";
                break;
            case 1:
                retVal = "rifle";
                break;
            case 2:
                retVal = "rpg";
                break;
        }
        return retVal;
    }

    /// <summary>
    /// Inverse of getColorFromDropValue for the six colour words, so both depend on the same
    /// dropdown order. Unknown codes select index 0, blue.
    /// </summary>
    int getIdxByColorCode(string col) 
    {
        int retVal = 0;

        switch (col)
        {

            case "blue":
                retVal =  0;
                break;
            case "green":
                retVal =  1;
                break;
            case "orange":
                retVal = 2;
                break;
            case "red":
                retVal =  3;
                break;
            case "white":
                retVal =  4;
                break;
            case "yellow":
                retVal = 5;
                break;
        }
        return retVal;
    }

    string getColorFromDropValue(int val)
    {
        // Out-of-range indices give red, the same as index 3.
        string retVal = "red";
        switch (val)
        {

            case 0:
                retVal = "blue";
                break;
            case 1:
                retVal = "green";
                break;
            case 2:
                retVal = "orange";
            break;
            case 3:
                retVal = "red";
            break;
            case 4:
                retVal = "white";
            break;
            case 5:
                retVal = "yellow";
                break;
        }
        return retVal;
    }

    /// <summary>
    /// Index order has to match the player weapon dropdown's options. Indices outside 0 to 8 give
    /// all.
    /// </summary>
    string getPlayerWeaponFromDropValue(int val)
    {
        string retVal = "all";
        switch (val)
        {

            case 0:
                retVal = "all";
                break;
            case 1:
                retVal = "grenade";
            break;
            case 2:
                retVal = "m79";
            break;
            case 3:
                retVal = "m8";
            break;
            case 4:
                retVal = "mp5k";
            break;
            case 5:
                retVal = "rpg";
            break;
            case 6:
                retVal = "sniper";
            break;
            case 7:
                retVal = "stw";
            break;
            case 8:
                retVal = "deagle";
                break;
        }
        return retVal;
    }
    #endregion
}
