/*
 * A start or finish line of the ghost race, on a trigger collider of the level's starting point.
 * The player's car (tagged Player) crossing the start line once it may move starts the race: the
 * clock, the recording and the ghosts. Crossing the finish line during the race ends it. A ghost
 * crossing the finish line during the race is one more car ahead of the player.
 */
using UnityEngine;

namespace galladex.raceShare
{
	public class RaceLineTrigger : MonoBehaviour
	{
		public bool isFinishLine = false;

		GameController gameController;

		void Start()
		{
			gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		}

		void OnTriggerEnter(Collider other)
		{
			GameObject car = other.transform.root.gameObject;
			if (car.CompareTag("Player")) {
				if (!isFinishLine && !gameController.isRaceStarted && car.GetComponent<CarUserControl>().canMove) {
					gameController.gotRaceStart();
				} else if (isFinishLine && gameController.isRaceStarted) {
					gameController.gotRaceEnds();
				}
			} else if (isFinishLine && gameController.isRaceStarted && car.GetComponent<GhostCarController>() != null) {
				gameController.gotRaceEndsGhost();
			}
		}
	}
}
