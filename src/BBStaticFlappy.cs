/*
 * Shared state of the flappy game across scenes.
 */
public static class BBStaticFlappy
{
	public static bool isCurrentGameForPlay = false;
	public static string currentNickName = string.Empty;
}
