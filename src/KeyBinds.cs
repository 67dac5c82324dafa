using UnityEngine;

public class KeyBinds : MonoBehaviour {

	/// <summary>
	/// Not read by Character_Movement, which uses fixed keys.
	/// </summary>
	public KeyCode Forward = KeyCode.Z;
	public KeyCode Backward = KeyCode.S;
	public KeyCode Left = KeyCode.Q;
	public KeyCode Right = KeyCode.D;
	public KeyCode Fire = KeyCode.J;
	public KeyCode Accurate = KeyCode.LeftShift;

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
