/*
 * Scales the interface while two fingers pinch by changing the width of a CanvasScaler's reference
 * resolution, and can restore the width captured at Start. canDrag is set every frame: false
 * during a two-finger touch, true otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinchZoom : MonoBehaviour
{
	UnityEngine.UI.CanvasScaler cs;
    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the reference resolution while pinching.
    public float orthoZoomSpeed = 0.5f;
	Vector2 initialResolution = Vector2.zero;
	[HideInInspector]
	public bool canDrag;

	// Use this for initialization
	void Start () 
	{
		cs = GetComponent<CanvasScaler>();
		initialResolution = cs.referenceResolution;
	}

	/// <summary>
	/// Works only after Start has run, since Start fills cs and initialResolution.
	/// </summary>
	void gotResetInitialResolution()
	{
		cs.referenceResolution = initialResolution;
	}

	// Update is called once per frame
	void Update () 
	{
        // If there are two touches on the device...
        if (Input.touchCount == 2)
        {
			canDrag = false;
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			// Example: fingers 200 apart in the last frame and 150 apart now give a difference of
			// 50, so at speed 0.5 the reference width grows by 25; spreading the fingers shrinks
			// it instead. The height is kept, and no limit is applied to the width.
			float value = cs.referenceResolution.x;
			value += deltaMagnitudeDiff * perspectiveZoomSpeed;
			Vector2 final = new Vector2(value, cs.referenceResolution.y);
			cs.referenceResolution = final;
        }
		else
			canDrag = true;
	}
}
