using UnityEngine;

public class SceneState : MonoBehaviour {

	public bool InMenu = true;
	public GameObject GuiMenu;
	public GameObject GuiGame;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetInmenu(bool inmenu) {
		// Also switches the camera between menu and game views.
		InMenu = inmenu;
		GuiMenu.SetActive (inmenu);
		GuiGame.SetActive (!inmenu);
		GameObject.Find ("Camera").GetComponent<CameraController> ().InMenu (inmenu);
	}
}
