/*
 * Runs the wave loop while the game is active. A wave spawns every TimeBetweenWaves seconds, or
 * TimeAfterDefeat seconds after no Enemy-tagged object remains, and the slider shows that
 * countdown or the time since the last wave. _SpawnCounter holds -10 when no post-defeat countdown
 * is running. GameOver stops the loop and removes enemies, and HardMode jumps the wave index and
 * steepens wave growth.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelScript : MonoBehaviour {
	private int _WaveIndex;
	public GameObject[] _EnemyTypes = new GameObject[0];
	public float TimeBetweenWaves = 10;
	public float TimeAfterDefeat = 5;
	private float _SpawnCounter = -10;
	public List<Transform> SpawnPoints = new List<Transform> ();

	private bool _hardMode;
	private bool _gameOver;
	public UnityEngine.UI.Slider WaveSlider;
	// Use this for initialization
	void Start () {
		WaveSlider.maxValue = TimeBetweenWaves;
	}

	private float _timePassed;

	// Update is called once per frame
	void Update () {
		if(_gameOver) {
			return;
		}
		if(GameObject.Find ("Scene-State").GetComponent<SceneState> ().InMenu) {
			return;
		}

		_timePassed += Time.deltaTime;
		if(_SpawnCounter > 0) {
			_SpawnCounter -= Time.deltaTime;
		}
		// Unity's object-to-bool conversion makes this true when no enemy exists.
		if (!GameObject.FindGameObjectWithTag ("Enemy") && _SpawnCounter == -10) {
						_SpawnCounter = TimeAfterDefeat;
				}

		// A countdown that has just crossed 0 spawns the next wave and restores the -10 marker.
		if (_SpawnCounter < 0 && _SpawnCounter > -10) {
			_WaveIndex++;
			SpawnWave (_WaveIndex);
			_timePassed = 0;
			_SpawnCounter = -10;
				}

		if (_timePassed > TimeBetweenWaves && _SpawnCounter == -10) {
			_WaveIndex++;
			SpawnWave (_WaveIndex);
			_timePassed = 0;
		}

		
		if(_SpawnCounter > 0) {
			WaveSlider.value = _SpawnCounter;
			WaveSlider.maxValue = TimeAfterDefeat;
		}
		else {
			WaveSlider.value = _timePassed;
			WaveSlider.maxValue = TimeBetweenWaves;
		}
		
	}

	void SpawnWave(int wave) {
		// Wave 4 gives 3 enemies and wave 9 gives 4; in hard mode, wave 26 gives 14. Each enemy
		// also gets that count added to its Health.
		int amount = Mathf.FloorToInt (Mathf.Sqrt(wave)) + 1;
		if(_hardMode) {
			amount = Mathf.FloorToInt(wave / 2) + 1;
		}
		for (int i = 0; i < amount; i++) {
						int index = Random.Range (0, _EnemyTypes.Length);
						GameObject enemy = (GameObject)Instantiate (_EnemyTypes [index]);
			enemy.GetComponent<Enemy_Health>().Health += amount;
				}
	}

	public void HardMode() {
		_WaveIndex = 25;
		_hardMode = true;
		GameObject.Find ("Score-Screen").GetComponent<Score_Keeper> ().HardMode ();
	}

	public void GameOver() {
		_gameOver = true;
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Enemy")) {
			Destroy(g);
		}
	}

	public void Restart() {
		Application.LoadLevel(Application.loadedLevel);
	}
}
