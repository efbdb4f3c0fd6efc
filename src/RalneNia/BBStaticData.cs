/*
 * Shared state of the helicopter game across scenes.
 */
namespace RalneNia
{
	public static class BBStaticData
	{
		public static bool isGameForPlay = false;
		public static string currentNickName = string.Empty;
		public static int lastLevelPlayedForPlay = 0;
		public static int numberOfTotalLevelesPlayedForPlay = 0;

		// The text between the two characters, as the track framework reads it.
		public static string getValueBetweenChar(char first, char second, string completeString)
		{
			return GallaDex.TrackAndTrainFramework.CommonStaticData.getValueBetweenChar(first, second, completeString);
		}
	}
}
