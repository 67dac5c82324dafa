/*
 * Rolls the ship angleDif degrees while D or Q is held and eases it back on release, except in the
 * menu.
 */
using UnityEngine;

public class Ship_Tilt : MonoBehaviour {
	private Vector3 targetRotation;
    private Vector3 rotation;
    private Vector3 standardRotation = new Vector3(-90, -90, 90);

	public float angleDif = 30.0f;

	// Use this for initialization
	void Start () {
        rotation = standardRotation;
        targetRotation = standardRotation; 
	}
	
	// Update is called once per frame
	void Update () {
        if (GameObject.Find("Scene-State").GetComponent<SceneState>().InMenu) return;

    	int move = (Input.GetKey(KeyCode.D) ? 1 : 0) - (Input.GetKey(KeyCode.Q) ? 1 : 0);
		
		targetRotation = new Vector3(-90 - move * angleDif, -90, 90);
		
		Vector3 velocity = (targetRotation - rotation);
		// Closes a quarter of the remaining gap each frame, so a 30 degree tilt moves 7.5 degrees
		// in the first frame.
		rotation+= (velocity/4f);

		transform.rotation = Quaternion.Euler(rotation);
	}
}
