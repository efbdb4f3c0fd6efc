// Stand-in for the vehicle physics kit the car race drives (its old global-namespace version), with
// the project's FollowAI.canMove: the vehicle, its transmission and motor, stunts, assists, the AI
// driver that follows the track's waypoints, and the chase camera. Only the members the scripts use.
using UnityEngine;

public class GlobalControl : MonoBehaviour
{
	public static Vector3 worldUpDir = Vector3.up;
}

// The vehicle's root: its speed is its Rigidbody's.
public class VehicleParent : MonoBehaviour
{
	public bool brakeIsReverse;
	public float velMag { get { Rigidbody rb = GetComponent<Rigidbody>(); return rb ? rb.velocity.magnitude : 0f; } }
}

public class Transmission : MonoBehaviour
{
	public bool automatic = true;
}

// Gear 0 is reverse, 1 neutral, 2 the first.
public class GearboxTransmission : Transmission
{
	public int currentGear = 1;
}

public class ContinuousTransmission : Transmission
{
	public float currentRatio;
}

public class Motor : MonoBehaviour
{
	public float targetPitch, minPitch, maxPitch = 1f, boost, maxBoost;
}

public class StuntDetect : MonoBehaviour
{
	public string stuntString = string.Empty;
	public float score;
}

public class PropertyToggleSetter : MonoBehaviour { }
public class VehicleAssist : MonoBehaviour { }
public class FlipControl : MonoBehaviour { }
public class VehicleDebug : MonoBehaviour { }

// A point of the AI's route; nextPoint is the one after it.
public class VehicleWaypoint : MonoBehaviour
{
	public VehicleWaypoint nextPoint;
}

// Drives its car toward the target waypoint while canMove, at speed (a share of its top speed), and
// on reaching it goes on to the waypoint's nextPoint. Stopped, the car stands still.
public class FollowAI : MonoBehaviour
{
	const float topSpeed = 20f, reach = 2f;
	public Transform target;
	public float speed = 1f;
	public bool canMove;

	void FixedUpdate()
	{
		Rigidbody rb = GetComponent<Rigidbody>();
		if (!canMove || !target) {
			if (rb) rb.velocity = Vector3.zero;
			return;
		}
		Vector3 to = target.position - transform.position;
		to.y = 0;
		VehicleWaypoint wp = target.GetComponent<VehicleWaypoint>();
		if (to.magnitude < reach && wp && wp.nextPoint) {
			target = wp.nextPoint.transform;
			to = target.position - transform.position;
			to.y = 0;
		}
		if (to.sqrMagnitude < 0.0001f) return;
		transform.rotation = Quaternion.LookRotation(to);
		Vector3 v = to.normalized * topSpeed * speed;
		if (rb) rb.velocity = v; else transform.position += v * Time.fixedDeltaTime;
	}
}

// Follows its target from behind and above; SetInput turns the view around it (x: around, y: up and
// down); stayFlat keeps the view level whatever the car's pitch and roll.
public class CameraControl : MonoBehaviour
{
	const float distance = 6f, height = 2f, turnRate = 90f;
	public Transform target;
	public bool stayFlat;
	float xInput, yInput, orbitX, orbitY;

	public void Initialize()
	{
		orbitX = orbitY = 0;
		Follow();
	}

	public void SetInput(float x, float y)
	{
		xInput = x;
		yInput = y;
	}

	void LateUpdate()
	{
		orbitX = Mathf.Repeat(orbitX + xInput * turnRate * Time.deltaTime, 360f);
		orbitY = Mathf.Clamp(orbitY + yInput * turnRate * Time.deltaTime, -30f, 60f);
		Follow();
	}

	void Follow()
	{
		if (!target) return;
		Quaternion look = stayFlat ? Quaternion.Euler(0, target.eulerAngles.y, 0) : target.rotation;
		look = look * Quaternion.Euler(orbitY, orbitX, 0);
		transform.position = target.position + look * new Vector3(0, height, -distance);
		transform.LookAt(target);
	}
}
