/*
 * Swings a gate around a pivot once openGate has been called. It turns the gate each frame until
 * its yaw passes blockAngle, then disables itself so Update stops running.
 */
using UnityEngine;

public class BBOpenStartingGate : MonoBehaviour {

    public Transform _pivot;
    public Vector3 rotateDir;
    bool canRotate;
    public float blockAngle =180.0f;
    public bool angleIsMinus = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (!canRotate)
            return;

        // eulerAngles.y is read in the 0 to 360 range. With blockAngle 180 and angleIsMinus true,
        // turning stops on the first frame the yaw drops below 180.
        if (angleIsMinus)
        {
            if (transform.eulerAngles.y<blockAngle)
            {
                this.enabled=false;
            }
            else
            {
                transform.RotateAround(_pivot.position, rotateDir, 30 * Time.deltaTime);
            }
        }
        else
        {
            if (transform.eulerAngles.y>blockAngle)
            {
                this.enabled=false;
            }
            else
            {
                transform.RotateAround(_pivot.position, rotateDir, 30 * Time.deltaTime);
            }
        }
    }

    public void openGate() 
    {
        canRotate = true;
    }
}
