/*
 * Shared state of the toy war game across scenes: whose levels are played, and which level.
 */
public static class BBStaticDataToyWar
{
	public static string currentNickName = string.Empty;
	public static bool isCurrentGameForPlay = false;
	public static bool imPlayingLevelsGame = false;
	public static int CurrentGameForPlayLevelNumber = 0;
	public static int maxNumberOfSlotToInsertParts = 120;
}
