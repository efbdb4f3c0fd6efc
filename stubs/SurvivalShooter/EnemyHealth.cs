// Stand-in for the survival shooter tutorial's EnemyHealth, as the toy war's enemies carry it: its
// death (the message Death, sent by the player's `send`, as nothing here shoots) adds the enemy's
// score value to the score, tells the game controller gotEnemyDie(enemy) and removes the enemy.
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
	public int scoreValue = 10;

	void Death()
	{
		ScoreManager.score += scoreValue;
		GameObject.FindGameObjectWithTag("GameController").SendMessage("gotEnemyDie", gameObject);
		Destroy(gameObject);
	}
}
