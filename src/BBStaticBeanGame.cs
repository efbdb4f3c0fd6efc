/*
 * Shared state of the bean game across scenes.
 */
public static class BBStaticBeanGame
{
	public static bool isGameForPlay = false;
	public static string currentNickName = string.Empty;
	public static int onMultilevelTotalLevels = 0;
	public static int onMultilevelPlayingLevNum = 0;
}
