using UnityEngine;

public class Character_Spawner_Switcher : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.LeftShift)) {
			// Shift narrows the player's spread to 5 degrees; otherwise 30.
			gameObject.GetComponent<Base_Character_Spawner>().Angle = 5;
		}
		else {
			gameObject.GetComponent<Base_Character_Spawner>().Angle = 30;
		}
	}
}
