/*
 * The root of the new FPS levels' enemy prefab (desert and isle). The level's piece sets its weapon,
 * stance and move (BBNewFPSGameController.setEnemyData), then activateEnemy() arms the soldier: the
 * model of its weapon shows, and the BBEnemyController beside it gets the stance, the move and the
 * weapon's reach and pace, and starts acting.
 */
using UnityEngine;

namespace RensaLor
{
	public class BBEnemyControllerRoot : MonoBehaviour
	{
		public enum WeaponsInUse
		{
			BlaserR93,
			Deagle,
			M67,
			M79,
			M87T,
			MP5KA4,
			RPG
		}

		public WeaponsInUse weaponsInUse = WeaponsInUse.MP5KA4;
		public BBEnemyController.MainAction mainAction = BBEnemyController.MainAction.Stand;
		public BBEnemyController.MoveAction moveAction = BBEnemyController.MoveAction.Idle;
		// one model a weapon, in the order of WeaponsInUse, all hidden in the prefab
		public GameObject[] weaponModels = new GameObject[0];

		// a weapon's reach (m) and seconds between shots: sniper rifle, pistol, hand grenade,
		// grenade launcher, pump shotgun, submachine gun, rocket launcher
		static readonly float[] weaponRange = { 80f, 25f, 15f, 40f, 15f, 30f, 60f };
		static readonly float[] weaponPause = { 3f, 1f, 4f, 4f, 1.5f, 0.5f, 6f };

		public void activateEnemy ()
		{
			int w = (int)weaponsInUse;
			for (int i = 0; i < weaponModels.Length; i++) {
				weaponModels [i].SetActive (i == w);
			}
			BBEnemyController ec = GetComponent<BBEnemyController> ();
			ec.mainAction = mainAction;
			ec.moveAction = moveAction;
			ec.shootDistance = weaponRange [w];
			ec.shootPause = weaponPause [w];
			ec.enabled = true;
		}
	}
}
