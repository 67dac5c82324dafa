/*
 * Keeps the player's health in step with the object named Shield, which holds the value: hits and
 * periodic recharges are applied there and read back. When health falls to 0 or below, it
 * deactivates the player, shows the end screen, saves the score and tells the level the game is
 * over.
 */
using UnityEngine;

public class Character_Health : MonoBehaviour {

	public float health;
	private float _rechargePassed;
	private float InvincibilityTime = 0.5f;
	private float InvincibilityLeft = -1;
	public float recharge = 40;
	public GameObject endScreen;
	// Use this for initialization
	void Start () {
		GameObject.Find ("Shield").GetComponent<Shield_Hit> ().Health = health;
	}
	
	// Update is called once per frame
	void Update () {
		// A negative value means no invincibility window is running.
		if(InvincibilityLeft >= 0) {
			InvincibilityLeft -= Time.deltaTime;
		}
		_rechargePassed += Time.deltaTime;
		if(_rechargePassed > recharge) {
			_rechargePassed = 0;
			GameObject.Find ("Shield").GetComponent<Shield_Hit>().Recharge();
			health = GameObject.Find ("Shield").GetComponent<Shield_Hit>().Health;
		}
		// Deactivating this object stops further Updates, so this game-over sequence runs once.
		if(health <= 0) {
			gameObject.SetActive(false);
			endScreen.SetActive(true);
			GameObject.Find("Score-Screen").GetComponent<Score_Keeper> ().SaveScore ();
			GameObject.Find("MainLevel").GetComponent<LevelScript>().GameOver();
		}

	}

	public void OnHit() {
		// After a hit, further hits are ignored for InvincibilityTime seconds.
		if(InvincibilityLeft >= 0 )
			return;
		GameObject.Find ("Shield").GetComponent<Shield_Hit> ().OnHit ();
		health = GameObject.Find ("Shield").GetComponent<Shield_Hit> ().Health;
		InvincibilityLeft = InvincibilityTime;
	}
}
