/*
 * Shared state of the zombie dungeon game across scenes.
 */
namespace DungeonProject
{
	public static class BBStaticData
	{
		public static bool isGameForPlay = false;
		public static string currentNickName = string.Empty;
		public static int lastlevelPlayedForPlay = 0;
		public static int numberOfTotalLevelesPlayedForPlay = 0;
		public static int playerDamageToApply = 0;
		public static int zombiDamageToApply = 0;
	}
}
