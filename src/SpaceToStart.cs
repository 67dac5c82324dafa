/*
 * Pulses the scale of the object named SpaceToStart until Space is pressed, then shows menuScreen
 * and hides this object.
 */
using UnityEngine;

public class SpaceToStart : MonoBehaviour {
	
    public bool sizeUp = true;
    private float size;
    private float startSize;

    public GameObject menuScreen;
    
	// Use this for initialization
	void Start () {
        startSize = GameObject.Find("SpaceToStart").GetComponent<Transform>().localScale.x;
        size = startSize;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            menuScreen.SetActive(true);
            // Deactivating stops further Update calls, so the menu switch happens once.
            gameObject.SetActive(false);
        }
        else
        {

            if (sizeUp)
            {
                size += 0.005f;
            }
            else
            {
                size -= 0.005f;
            }

            // Size swings 0.2 above and below the starting x scale at 0.005 per frame, so one
            // sweep takes about 80 frames.
            if (size > (startSize + 0.2f))
            {
                sizeUp = false;
            }

            if (size < (startSize - 0.2f))
            {
                sizeUp = true;
            }

            GameObject.Find("SpaceToStart").GetComponent<Transform>().localScale = new Vector3(size, size, size);
        }
	}
}
