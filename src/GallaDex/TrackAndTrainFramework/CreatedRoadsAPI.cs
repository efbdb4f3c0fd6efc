/*
 * The framework's road kinds: each saved track belongs to one, and the kind picks the container
 * prefab, the list in BBTracksContainerScriptable and the Resources folder of its pieces.
 */
namespace GallaDex.TrackAndTrainFramework
{
	public class CreatedRoadsAPI
	{
		public enum TrackTypeAPI
		{
			KartTrack,
			RedAndYellowRaceTrack,
			HQDRoad,
			SimpleCityRoad,
			RailAndRoad
		}
	}
}
