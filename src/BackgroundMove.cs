using UnityEngine;

public class BackgroundMove : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Scrolls toward negative z each frame; the step is per frame, not per second, so speed
		// follows frame rate.
		transform.Translate(new Vector3 (0f,0f,-0.8f));
		if(transform.position.z <= -205) {
			transform.position = new Vector3(transform.position.x,transform.position.y, 195);
		}
	}
}
