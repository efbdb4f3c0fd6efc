/*
 * On a track piece prefab: its optional parts, kept inactive in the prefab. CreateTrackRunTimeDemo
 * switches them on when extras are asked for; the ghost race hides the kart trees. A part a piece
 * does not have stays unassigned.
 */
using UnityEngine;

namespace GallaDex.TrackAndTrainFramework
{
	public class DataOnTrackPrefab : MonoBehaviour
	{
		public GameObject KartTrackProps, KartTrackRails, KartTrackTrees;
		public GameObject RaceLamps, RaceTires;
		// a light switched on with enabled
		public Light RaceSpotlight;
		public GameObject HQDTrackLamps, HQDTrackProps, HQDTrackTrafficLight;
		public GameObject RoadAndRailTrackLamps, RoadAndRailTrackPowerPole, RoadAndRailTrackProps, RoadAndRailTrackTrafficLight;
	}
}
