/*
 * Shared state of the new FPS games (desert and isle) across scenes.
 */
namespace GarviLia
{
	public static class GarviLiaStaticData
	{
		public enum NewFPSType
		{
			ISLE,
			DESERT
		}

		public static NewFPSType newFPSType = NewFPSType.ISLE;
		public static bool isGameForPlay = false;
		public static string currentNickName = string.Empty;
		public static int lastlevelPlayedForPlay = 0;
		public static int numberOfTotalLevelesPlayedForPlay = 0;
		public static bool useFirstPersonPlayer = false;
		public static string currentFileSaveingData = string.Empty;
		/// <summary>
		/// Taken off a soldier's life on each hit in BBEnemyController.ApplyDamage, whatever damage
		/// that hit passes in.
		/// </summary>
		public static float bulletDamagePlayerToEnemy = 0f;
		/// <summary>
		/// Taken off the player life all the level's soldiers share, once a shot at each soldier's
		/// weapon pace.
		/// </summary>
		public static float bulletDamageEnemyToPlayer = 0f;
	}
}
