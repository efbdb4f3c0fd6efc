/*
 * Echoes a message straight back to a BBGameController as a two-word server reply, with no network
 * involved.
 */
using UnityEngine;
using UnityEngine.UI;


public class BBSoketServerSimulator : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
    public void gotSocketMessage(BBGameController _goScript, string message)
    {
        string serverMessage = "[Server]->[" + message + "]";

		// Element 0 is the wrapped text, so "hi" gives "[Server]->[hi]"; element 1 is the original
		// message.
		string[] wordsBackFromServer = {serverMessage, message};

        _goScript.gotServerMessage(wordsBackFromServer);
    }
}
