using UnityEngine;

/// <summary>
/// Destroys every object in objectToRemoveOnMobile on Start; there is no platform check here, so it
/// does this wherever the component is enabled.
/// </summary>
public class BBMobileObjectController : MonoBehaviour
{

    public GameObject[] objectToRemoveOnMobile;

    // Use this for initialization
    void Start()
    {
        foreach (GameObject tmp in objectToRemoveOnMobile)
        {
            Destroy(tmp);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
