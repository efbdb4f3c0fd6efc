/*
 * Each physics step, reads two named input axes and passes them to a CameraControl on the same
 * object.
 */
using UnityEngine;

/// <summary>
/// Handles input for a basic <see cref="CameraControl"/>
/// </summary>
[DisallowMultipleComponent]
[AddComponentMenu("RVP/C#/Camera/Basic Camera Input", 1)]
public class BasicCameraInput : MonoBehaviour
{
    private CameraControl cam;
    /// <summary>
    /// The name of the X axis to use
    /// </summary>
    public string xInputAxis;
    /// <summary>
    /// The name of the Y axis to use
    /// </summary>
    public string yInputAxis;

    void Start()
    {
        cam = GetComponent<CameraControl>();
    }

    void FixedUpdate()
    {
        // Skipped when there is no CameraControl or when either axis name is empty.
        if (cam && !string.IsNullOrEmpty(xInputAxis) && !string.IsNullOrEmpty(yInputAxis))
            cam.SetInput(Input.GetAxis(xInputAxis), Input.GetAxis(yInputAxis));
    }
}
