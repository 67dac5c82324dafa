/*
 * Moves the player in the XZ plane from the D/Q and Z/S keys, at ShiftSpeed while Left Shift is
 * held and at Speed otherwise. It does nothing while Scene-State reports the menu.
 */
using UnityEngine;

public class Character_Movement : MonoBehaviour {

	public float Speed;
	public float ShiftSpeed;
	public float m_XBoundaryMax = 10;
	public float m_ZBoundaryMax = 5;
	public float m_XBoundaryMin = 10;
	public float m_ZBoundaryMin = 5;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(GameObject.Find ("Scene-State").GetComponent<SceneState> ().InMenu) {
			return;
		}

		Vector3 motion = Vector3.zero;
		// Each axis is -1, 0 or 1, and opposite keys cancel out.
		motion.x = (Input.GetKey(KeyCode.D) ? 1 : 0) - (Input.GetKey(KeyCode.Q) ? 1 : 0);
		motion.z = (Input.GetKey(KeyCode.Z) ? 1 : 0) - (Input.GetKey (KeyCode.S) ? 1 : 0);
		if(Input.GetKey(KeyCode.LeftShift))
			transform.Translate(motion * Time.deltaTime * ShiftSpeed);
		else
			transform.Translate(motion * Time.deltaTime * Speed);

		// After the move, the world position is clamped to the min and max bounds on x and z, one
		// axis at a time.
		if(transform.position.x <= m_XBoundaryMin) {
			transform.position = new Vector3(m_XBoundaryMin, transform.position.y, transform.position.z);
		}
		if(transform.position.x >= m_XBoundaryMax) {
			transform.position = new Vector3(m_XBoundaryMax, transform.position.y, transform.position.z);
		}
		if(transform.position.z <= m_ZBoundaryMin) {
			transform.position = new Vector3(transform.position.x, transform.position.y, m_ZBoundaryMin);
		}
		if(transform.position.z >= m_ZBoundaryMax) {
			transform.position = new Vector3(transform.position.x, transform.position.y,  m_ZBoundaryMax);
		}
	}
}
