// Stand-in for the survival shooter tutorial's ScoreManager: the score of the running level, zero
// when its HUD text wakes, shown on that text each frame.
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
	public static int score;
	Text text;

	void Awake() { text = GetComponent<Text>(); score = 0; }
	void Update() { text.text = "Score: " + score; }
}
