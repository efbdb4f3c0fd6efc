/*
 * Empty component in the framework namespace, with no fields or behaviour.
 */
using UnityEngine;

namespace GallaDex.TrackAndTrainFramework
{
    public class BBRailStationController : MonoBehaviour
    {

	
	
	}
}
