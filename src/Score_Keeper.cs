/*
 * Tracks the run's score, shows it counting up, and on game over appends it to the saved
 * high-score table.
 */
using UnityEngine;

public class Score_Keeper : MonoBehaviour {
	private float visual_score;
	public int  myScore;
	private bool _hardMode;
	private Score highScore = new Score();

	// Use this for initialization
	void Start () {
		visual_score = myScore;
	}
	
	// Update is called once per frame
	void Update () {
		// The shown score climbs 0.4 per frame, plus 10.4 more in hard mode while it is more than
		// 10 behind.
		if (visual_score < myScore) {
			visual_score += 0.4f;
			if (_hardMode) {
				if (visual_score+10 < myScore) {
					visual_score += 10.4f;
				}
			}
		}

		gameObject.GetComponent<UnityEngine.UI.Text>().text = "Score: " + Mathf.FloorToInt (visual_score);
	}

	public void AddScore(int amount) {
		myScore += amount;
		if(_hardMode) {
			// Hard mode pays five times the amount: 10 points become 50.
			myScore += amount * 4;
		}
	}

	public void SaveScore() {
		// Reloading first keeps entries saved by earlier runs before the new one is appended.
		highScore.LoadScores ();
		highScore.SaveScore (myScore, "No-Name");
		highScore.ShowHighScore ();
	}

	public void ChangeName() {
		highScore.ChangeName (GameObject.Find ("Name-Input-Field").GetComponent<UnityEngine.UI.Text> ().text);
	}

	public void HardMode() {
		_hardMode = true;
	}
}
