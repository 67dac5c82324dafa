/*
 * Drives an enemy either by a fixed axis pair or toward a target point, as chosen by _moveMethod,
 * where true means axis mode. OutputPositionAI steers it through Teleport, SetUseTarget and
 * SetTarget.
 */
using UnityEngine;

public class Enemy_Movement : MonoBehaviour {

	private float _axisHorizontal;
	private float _axisVertical;
	public Vector3 _target;
	public bool _moveMethod;
	public float Speed;
	
	// Use this for initialization
	void Start () 
	{
		_axisHorizontal = 0.0f;
		_axisVertical = 0.0f;
		_target = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_moveMethod) {
			Vector3 motion = Vector3.zero;
			motion.x = _axisHorizontal;
			motion.z = _axisVertical;
			transform.Translate(motion * Time.deltaTime * Speed);
		}
		else {
			Vector3 motion = Vector3.zero;
			Vector3 dir = _target - transform.position;
			// The direction is normalized before its y part is dropped, so a target at a different
			// height slows horizontal motion.
			dir.Normalize();
			motion.x = dir.x;
			motion.z = dir.z;
			// Motion halts once the enemy is within 0.1 units of the target.
			if(Vector3.Distance(_target, transform.position) > 0.1)
				transform.Translate(motion * Time.deltaTime * Speed);
		}
	}

	void SetAxis(float x, float z) {
		_axisHorizontal = x;
		_axisVertical = z;
	}

	public void SetUseTarget(bool useTarget) 
	{
		_moveMethod = !useTarget;
	}

	public void SetTarget(Vector3 target) {
		_target = target;
	}
	public void Teleport(Vector3 target) {
		transform.position = target;
	}
}
