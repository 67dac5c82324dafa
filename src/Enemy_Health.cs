using UnityEngine;

public class Enemy_Health : MonoBehaviour {

	public int Health;
	private int currentHealth;

	public int Score;
	// Use this for initialization
	void Start () 
	{
		currentHealth = Health;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GetHit() {
		currentHealth--;
		// Dies one hit after health reaches zero, so Health 3 takes 4 hits.
		if(currentHealth < 0) {
			GameObject.Find("Score-Screen").GetComponent<Score_Keeper>().AddScore(this.Score);
			Destroy(gameObject);
		}
	}
}
