/*
 * Moves the camera toward one of two anchor objects and, while lookAtTarget is set, keeps it
 * facing the player. Hits shake it sideways for a short time, and low health adds a constant
 * tremor. InMenu switches anchors, while GetHit and Recharge supply the health figures.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	
	private float _hitTime;
	private bool _hit;
	public GameObject player;
	public GameObject target1;
	public GameObject target2;
	private GameObject _currentTarget;
	private float _hitLength = 0.3f;
	private float _hitForce = 0.2f;
	private bool lookAtTarget = true;
	private float _lastReportedHealth = 6;

	// Use this for initialization
	void Start () {
		_currentTarget = target2;
	}
	
	// Update is called once per frame
	void Update () {
		if(_hit) {
			_hitTime += Time.deltaTime;
			if(_hitTime > _hitLength) {
				_hitTime = 0;
				_hit = false;
			}
			transform.Translate(new Vector3(Random.Range(-_hitForce, _hitForce), 0, 0));
		}
		else {
			// Covers 40% of the remaining distance each frame, so the approach slows near the
			// anchor; this is skipped while shaking.
			transform.position = Vector3.Lerp(transform.position,_currentTarget.transform.position, 0.4f);
		}

		if(lookAtTarget) {
			transform.LookAt (player.transform.position);
		}

		if(_lastReportedHealth < 3) {
			transform.Translate(new Vector3(Random.Range(-0.5f, 0.5f), 0, 0));
		}
	}

	public void GetHit(float health, float maxHealth) {
		_hit = true;
		_lastReportedHealth = health;
		// Shake strength is the missing share of health: 2 of 6 left gives 0.67.
		_hitForce = Mathf.Clamp((maxHealth - health)/maxHealth, 0f, 1f);
	}

	public void Recharge(float health) {
		_lastReportedHealth = health;
	}

	public void InMenu(bool inmenu) {
		if(inmenu) {
			_currentTarget = target2;
			lookAtTarget = true;
		}
		else {
			_currentTarget = target1;
			lookAtTarget = false;
			transform.rotation = Quaternion.Euler(new Vector3(46,0,0));
		}
	}
}
